namespace ValroLix.PublishingExplorer2.PublishingAddin2.HostControl
{
    partial class PublishingExplorerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishingExplorerControl));
            this.treeView = new ValroLix.PublishingExplorer2.Forms.MultiSelectTreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.open = new System.Windows.Forms.ToolStripMenuItem();
            this.openSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.getLatestVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.checkout = new System.Windows.Forms.ToolStripMenuItem();
            this.checkoutRecursive = new System.Windows.Forms.ToolStripMenuItem();
            this.checkin = new System.Windows.Forms.ToolStripMenuItem();
            this.undoCheckout = new System.Windows.Forms.ToolStripMenuItem();
            this.updateReferencesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.updateReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.previewSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.preview = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this.promoteSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.promoteToTemplateLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.linksSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.links = new System.Windows.Forms.ToolStripMenuItem();
            this.openElementInBackend = new System.Windows.Forms.ToolStripMenuItem();
            this.openArticlesListInBackend = new System.Windows.Forms.ToolStripMenuItem();
            this.openLiveFrontEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.openStageFrontEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.openFormatHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.setDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.createLikeSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.createLike = new System.Windows.Forms.ToolStripMenuItem();
            this.openWebConfigSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.openWebConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnSettings = new System.Windows.Forms.ToolStripButton();
            this.separatorSettings = new System.Windows.Forms.ToolStripSeparator();
            this.btnNewConnection = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteConnection = new System.Windows.Forms.ToolStripButton();
            this.separatorEnd = new System.Windows.Forms.ToolStripSeparator();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.separatorAssemble = new System.Windows.Forms.ToolStripSeparator();
            this.btnAssemble = new System.Windows.Forms.ToolStripButton();
            this.separatorSCV = new System.Windows.Forms.ToolStripSeparator();
            this.btnGetLatestVersion = new System.Windows.Forms.ToolStripButton();
            this.btnCheckout = new System.Windows.Forms.ToolStripButton();
            this.btnCheckin = new System.Windows.Forms.ToolStripButton();
            this.btnUndoCheckout = new System.Windows.Forms.ToolStripButton();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.updateAppFolders = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.ContextMenuStrip = this.contextMenuStrip;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.ItemHeight = 18;
            this.treeView.Location = new System.Drawing.Point(3, 28);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(335, 463);
            this.treeView.TabIndex = 0;
            this.treeView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDoubleClick);
            this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.open,
            this.openSeparator,
            this.getLatestVersion,
            this.checkout,
            this.checkoutRecursive,
            this.checkin,
            this.undoCheckout,
            this.updateReferencesSeparator,
            this.updateReferences,
            this.updateAppFolders,
            this.previewSeparator,
            this.preview,
            this.deleteSeparator,
            this.delete,
            this.promoteSeparator,
            this.promoteToTemplateLevel,
            this.linksSeparator,
            this.links,
            this.setDefaultSeparator,
            this.setDefault,
            this.createLikeSeparator,
            this.createLike,
            this.openWebConfigSeparator,
            this.openWebConfig});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(198, 410);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // open
            // 
            this.open.Name = "open";
            this.open.Size = new System.Drawing.Size(197, 22);
            this.open.Text = "Open";
            this.open.Click += new System.EventHandler(this.open_Click);
            // 
            // openSeparator
            // 
            this.openSeparator.Name = "openSeparator";
            this.openSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // getLatestVersion
            // 
            this.getLatestVersion.Image = ((System.Drawing.Image)(resources.GetObject("getLatestVersion.Image")));
            this.getLatestVersion.Name = "getLatestVersion";
            this.getLatestVersion.Size = new System.Drawing.Size(197, 22);
            this.getLatestVersion.Text = "Get latest version";
            this.getLatestVersion.Click += new System.EventHandler(this.getLatestVersion_Click);
            // 
            // checkout
            // 
            this.checkout.Image = ((System.Drawing.Image)(resources.GetObject("checkout.Image")));
            this.checkout.Name = "checkout";
            this.checkout.Size = new System.Drawing.Size(197, 22);
            this.checkout.Text = "Check out";
            this.checkout.Click += new System.EventHandler(this.checkout_Click);
            // 
            // checkoutRecursive
            // 
            this.checkoutRecursive.Name = "checkoutRecursive";
            this.checkoutRecursive.Size = new System.Drawing.Size(197, 22);
            this.checkoutRecursive.Text = "Check out recursive";
            this.checkoutRecursive.Click += new System.EventHandler(this.checkout_Click);
            // 
            // checkin
            // 
            this.checkin.Image = ((System.Drawing.Image)(resources.GetObject("checkin.Image")));
            this.checkin.Name = "checkin";
            this.checkin.Size = new System.Drawing.Size(197, 22);
            this.checkin.Text = "Check in";
            this.checkin.Click += new System.EventHandler(this.checkin_Click);
            // 
            // undoCheckout
            // 
            this.undoCheckout.Image = ((System.Drawing.Image)(resources.GetObject("undoCheckout.Image")));
            this.undoCheckout.Name = "undoCheckout";
            this.undoCheckout.Size = new System.Drawing.Size(197, 22);
            this.undoCheckout.Text = "Undo check out";
            this.undoCheckout.Click += new System.EventHandler(this.undoCheckout_Click);
            // 
            // updateReferencesSeparator
            // 
            this.updateReferencesSeparator.Name = "updateReferencesSeparator";
            this.updateReferencesSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // updateReferences
            // 
            this.updateReferences.Name = "updateReferences";
            this.updateReferences.Size = new System.Drawing.Size(197, 22);
            this.updateReferences.Text = "Update references";
            this.updateReferences.Click += new System.EventHandler(this.updateReferences_Click);
            // 
            // previewSeparator
            // 
            this.previewSeparator.Name = "previewSeparator";
            this.previewSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // preview
            // 
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(197, 22);
            this.preview.Text = "Preview";
            this.preview.Click += new System.EventHandler(this.preview_Click);
            // 
            // deleteSeparator
            // 
            this.deleteSeparator.Name = "deleteSeparator";
            this.deleteSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // delete
            // 
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(197, 22);
            this.delete.Text = "Delete";
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // promoteSeparator
            // 
            this.promoteSeparator.Name = "promoteSeparator";
            this.promoteSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // promoteToTemplateLevel
            // 
            this.promoteToTemplateLevel.Name = "promoteToTemplateLevel";
            this.promoteToTemplateLevel.Size = new System.Drawing.Size(197, 22);
            this.promoteToTemplateLevel.Text = "Promote to template level";
            this.promoteToTemplateLevel.Click += new System.EventHandler(this.promoteToTemplateLevel_Click);
            // 
            // linksSeparator
            // 
            this.linksSeparator.Name = "linksSeparator";
            this.linksSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // links
            // 
            this.links.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openElementInBackend,
            this.openArticlesListInBackend,
            this.openLiveFrontEnd,
            this.openStageFrontEnd,
            this.openFormatHistory});
            this.links.Name = "links";
            this.links.Size = new System.Drawing.Size(197, 22);
            this.links.Text = "Links";
            // 
            // openElementInBackend
            // 
            this.openElementInBackend.Name = "openElementInBackend";
            this.openElementInBackend.Size = new System.Drawing.Size(207, 22);
            this.openElementInBackend.Text = "Open element in backend";
            this.openElementInBackend.Click += new System.EventHandler(this.openElementInBackend_Click);
            // 
            // openArticlesListInBackend
            // 
            this.openArticlesListInBackend.Name = "openArticlesListInBackend";
            this.openArticlesListInBackend.Size = new System.Drawing.Size(207, 22);
            this.openArticlesListInBackend.Text = "Open articles list in backend";
            this.openArticlesListInBackend.Click += new System.EventHandler(this.openArticlesListInBackend_Click);
            // 
            // openLiveFrontEnd
            // 
            this.openLiveFrontEnd.Name = "openLiveFrontEnd";
            this.openLiveFrontEnd.Size = new System.Drawing.Size(207, 22);
            this.openLiveFrontEnd.Text = "Open live front end";
            this.openLiveFrontEnd.Click += new System.EventHandler(this.openLiveFrontEnd_Click);
            // 
            // openStageFrontEnd
            // 
            this.openStageFrontEnd.Name = "openStageFrontEnd";
            this.openStageFrontEnd.Size = new System.Drawing.Size(207, 22);
            this.openStageFrontEnd.Text = "Open stage front end";
            this.openStageFrontEnd.Click += new System.EventHandler(this.openStageFrontEnd_Click);
            // 
            // openFormatHistory
            // 
            this.openFormatHistory.Name = "openFormatHistory";
            this.openFormatHistory.Size = new System.Drawing.Size(207, 22);
            this.openFormatHistory.Text = "Open format history";
            this.openFormatHistory.Click += new System.EventHandler(this.openFormatHistory_Click);
            // 
            // setDefaultSeparator
            // 
            this.setDefaultSeparator.Name = "setDefaultSeparator";
            this.setDefaultSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // setDefault
            // 
            this.setDefault.Name = "setDefault";
            this.setDefault.Size = new System.Drawing.Size(197, 22);
            this.setDefault.Text = "Set default code";
            this.setDefault.Click += new System.EventHandler(this.setDefault_Click);
            // 
            // createLikeSeparator
            // 
            this.createLikeSeparator.Name = "createLikeSeparator";
            this.createLikeSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // createLike
            // 
            this.createLike.Name = "createLike";
            this.createLike.Size = new System.Drawing.Size(197, 22);
            this.createLike.Text = "Create like";
            this.createLike.Click += new System.EventHandler(this.createLike_Click);
            // 
            // openWebConfigSeparator
            // 
            this.openWebConfigSeparator.Name = "openWebConfigSeparator";
            this.openWebConfigSeparator.Size = new System.Drawing.Size(194, 6);
            // 
            // openWebConfig
            // 
            this.openWebConfig.Name = "openWebConfig";
            this.openWebConfig.Size = new System.Drawing.Size(197, 22);
            this.openWebConfig.Text = "Open web.config";
            this.openWebConfig.Click += new System.EventHandler(this.openWebConfig_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder_closed.ico");
            this.imageList.Images.SetKeyName(1, "folder_opened.ico");
            this.imageList.Images.SetKeyName(2, "connection.ico");
            this.imageList.Images.SetKeyName(3, "site.ico");
            this.imageList.Images.SetKeyName(4, "site_locked.ico");
            this.imageList.Images.SetKeyName(5, "site_lockedBy.png");
            this.imageList.Images.SetKeyName(6, "stage_site.gif");
            this.imageList.Images.SetKeyName(7, "stage_site_locked.gif");
            this.imageList.Images.SetKeyName(8, "stage_site_lockedBy.gif");
            this.imageList.Images.SetKeyName(9, "template.ico");
            this.imageList.Images.SetKeyName(10, "template_locked.ico");
            this.imageList.Images.SetKeyName(11, "template_lockedBy.png");
            this.imageList.Images.SetKeyName(12, "page.ico");
            this.imageList.Images.SetKeyName(13, "page_locked.ico");
            this.imageList.Images.SetKeyName(14, "page_lockedBy.png");
            this.imageList.Images.SetKeyName(15, "asp.ico");
            this.imageList.Images.SetKeyName(16, "asp_locked.ico");
            this.imageList.Images.SetKeyName(17, "asp_lockedBy.png");
            this.imageList.Images.SetKeyName(18, "Container.gif");
            this.imageList.Images.SetKeyName(19, "Container_locked.gif");
            this.imageList.Images.SetKeyName(20, "Container_lockedBy.gif");
            this.imageList.Images.SetKeyName(21, "css.ico");
            this.imageList.Images.SetKeyName(22, "css_locked.ico");
            this.imageList.Images.SetKeyName(23, "css_lockedBy.gif");
            this.imageList.Images.SetKeyName(24, "js.ico");
            this.imageList.Images.SetKeyName(25, "js_locked.ico");
            this.imageList.Images.SetKeyName(26, "js_lockedBy.gif");
            this.imageList.Images.SetKeyName(27, "flash.ico");
            this.imageList.Images.SetKeyName(28, "flash_locked.ico");
            this.imageList.Images.SetKeyName(29, "flash_lockedBy.gif");
            this.imageList.Images.SetKeyName(30, "media.ico");
            this.imageList.Images.SetKeyName(31, "media_locked.gif");
            this.imageList.Images.SetKeyName(32, "media_lockedBy.gif");
            this.imageList.Images.SetKeyName(33, "xml.ico");
            this.imageList.Images.SetKeyName(34, "xml_locked.ico");
            this.imageList.Images.SetKeyName(35, "xml_lockedBy.gif");
            this.imageList.Images.SetKeyName(36, "xml.ico");
            this.imageList.Images.SetKeyName(37, "xml_locked.ico");
            this.imageList.Images.SetKeyName(38, "xml_lockedBy.gif");
            this.imageList.Images.SetKeyName(39, "form.gif");
            this.imageList.Images.SetKeyName(40, "form_locked.gif");
            this.imageList.Images.SetKeyName(41, "form_lockedBy.gif");
            this.imageList.Images.SetKeyName(42, "object_format.ico");
            this.imageList.Images.SetKeyName(43, "object_format_locked.ico");
            this.imageList.Images.SetKeyName(44, "object_format_lockedBy.png");
            this.imageList.Images.SetKeyName(45, "CodeBehind.gif");
            this.imageList.Images.SetKeyName(46, "CodeBehind_locked.gif");
            this.imageList.Images.SetKeyName(47, "CodeBehind_lockedBy.gif");
            this.imageList.Images.SetKeyName(48, "Presentation.gif");
            this.imageList.Images.SetKeyName(49, "Presentation_locked.gif");
            this.imageList.Images.SetKeyName(50, "Presentation_lockedBy.gif");
            this.imageList.Images.SetKeyName(51, "Field.png");
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSettings,
            this.separatorSettings,
            this.btnNewConnection,
            this.btnDeleteConnection,
            this.separatorEnd,
            this.btnExit,
            this.separatorAssemble,
            this.btnAssemble,
            this.separatorSCV,
            this.btnGetLatestVersion,
            this.btnCheckout,
            this.btnCheckin,
            this.btnUndoCheckout});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(341, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // btnSettings
            // 
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(23, 22);
            this.btnSettings.ToolTipText = "Settings";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // separatorSettings
            // 
            this.separatorSettings.Name = "separatorSettings";
            this.separatorSettings.Size = new System.Drawing.Size(6, 25);
            // 
            // btnNewConnection
            // 
            this.btnNewConnection.Image = ((System.Drawing.Image)(resources.GetObject("btnNewConnection.Image")));
            this.btnNewConnection.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnNewConnection.Name = "btnNewConnection";
            this.btnNewConnection.Size = new System.Drawing.Size(23, 22);
            this.btnNewConnection.ToolTipText = "Add new connection";
            this.btnNewConnection.Click += new System.EventHandler(this.btnNewConnection_Click);
            // 
            // btnDeleteConnection
            // 
            this.btnDeleteConnection.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteConnection.Image")));
            this.btnDeleteConnection.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnDeleteConnection.Name = "btnDeleteConnection";
            this.btnDeleteConnection.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteConnection.ToolTipText = "Delete connection";
            this.btnDeleteConnection.Click += new System.EventHandler(this.btnDeleteConnection_Click);
            // 
            // separatorEnd
            // 
            this.separatorEnd.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.separatorEnd.Name = "separatorEnd";
            this.separatorEnd.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExit
            // 
            this.btnExit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(23, 22);
            this.btnExit.ToolTipText = "Exit addin";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // separatorAssemble
            // 
            this.separatorAssemble.Name = "separatorAssemble";
            this.separatorAssemble.Size = new System.Drawing.Size(6, 25);
            // 
            // btnAssemble
            // 
            this.btnAssemble.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAssemble.Image = ((System.Drawing.Image)(resources.GetObject("btnAssemble.Image")));
            this.btnAssemble.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAssemble.Name = "btnAssemble";
            this.btnAssemble.Size = new System.Drawing.Size(23, 22);
            this.btnAssemble.Text = "Assemble";
            this.btnAssemble.Click += new System.EventHandler(btnAssemble_Click);
            // 
            // separatorSCV
            // 
            this.separatorSCV.Name = "separatorSCV";
            this.separatorSCV.Size = new System.Drawing.Size(6, 25);
            // 
            // btnGetLatestVersion
            // 
            this.btnGetLatestVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnGetLatestVersion.Image = ((System.Drawing.Image)(resources.GetObject("btnGetLatestVersion.Image")));
            this.btnGetLatestVersion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGetLatestVersion.Name = "btnGetLatestVersion";
            this.btnGetLatestVersion.Size = new System.Drawing.Size(23, 22);
            this.btnGetLatestVersion.Text = "Get latest version";
            this.btnGetLatestVersion.Click += new System.EventHandler(this.getLatestVersion_Click);
            // 
            // btnCheckout
            // 
            this.btnCheckout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckout.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckout.Image")));
            this.btnCheckout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckout.Name = "btnCheckout";
            this.btnCheckout.Size = new System.Drawing.Size(23, 22);
            this.btnCheckout.Text = "Check out";
            this.btnCheckout.Click += new System.EventHandler(this.checkout_Click);
            // 
            // btnCheckin
            // 
            this.btnCheckin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckin.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckin.Image")));
            this.btnCheckin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckin.Name = "btnCheckin";
            this.btnCheckin.Size = new System.Drawing.Size(23, 22);
            this.btnCheckin.Text = "Check in";
            this.btnCheckin.Click += new System.EventHandler(this.checkin_Click);
            // 
            // btnUndoCheckout
            // 
            this.btnUndoCheckout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUndoCheckout.Image = ((System.Drawing.Image)(resources.GetObject("btnUndoCheckout.Image")));
            this.btnUndoCheckout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUndoCheckout.Name = "btnUndoCheckout";
            this.btnUndoCheckout.Size = new System.Drawing.Size(23, 22);
            this.btnUndoCheckout.Text = "Undo check out";
            this.btnUndoCheckout.Click += new System.EventHandler(this.undoCheckout_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(3, 491);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(335, 23);
            this.progressBar.TabIndex = 2;
            // 
            // updateAppFolders
            // 
            this.updateAppFolders.Name = "updateAppFolders";
            this.updateAppFolders.Size = new System.Drawing.Size(197, 22);
            this.updateAppFolders.Text = "Update ASP.NET folders";
            this.updateAppFolders.Click += new System.EventHandler(this.updateASPNETFoldersToolStripMenuItem_Click);
            // 
            // PublishingExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.treeView);
            this.Name = "PublishingExplorerControl";
            this.Size = new System.Drawing.Size(341, 517);
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnNewConnection;
        private System.Windows.Forms.ToolStripButton btnDeleteConnection;
        private System.Windows.Forms.ToolStripButton btnSettings;
        private System.Windows.Forms.ToolStripSeparator separatorSettings;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem getLatestVersion;
        private System.Windows.Forms.ToolStripMenuItem checkin;
        private System.Windows.Forms.ToolStripMenuItem checkout;
        private System.Windows.Forms.ToolStripMenuItem undoCheckout;
        private System.Windows.Forms.ToolStripMenuItem open;
        private ValroLix.PublishingExplorer2.Forms.MultiSelectTreeView treeView;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.ToolStripSeparator separatorEnd;
        private System.Windows.Forms.ToolStripSeparator separatorAssemble;
        private System.Windows.Forms.ToolStripButton btnAssemble;
        private System.Windows.Forms.ToolStripMenuItem updateReferences;
        private System.Windows.Forms.ToolStripSeparator openSeparator;
        private System.Windows.Forms.ToolStripSeparator updateReferencesSeparator;
        private System.Windows.Forms.ToolStripSeparator previewSeparator;
        private System.Windows.Forms.ToolStripMenuItem preview;
        private System.Windows.Forms.ToolStripSeparator deleteSeparator;
        private System.Windows.Forms.ToolStripMenuItem delete;
        private System.Windows.Forms.ToolStripSeparator promoteSeparator;
        private System.Windows.Forms.ToolStripMenuItem promoteToTemplateLevel;
        private System.Windows.Forms.ToolStripSeparator linksSeparator;
        private System.Windows.Forms.ToolStripMenuItem links;
        private System.Windows.Forms.ToolStripMenuItem openElementInBackend;
        private System.Windows.Forms.ToolStripMenuItem openLiveFrontEnd;
        private System.Windows.Forms.ToolStripMenuItem openStageFrontEnd;
        private System.Windows.Forms.ToolStripSeparator setDefaultSeparator;
        private System.Windows.Forms.ToolStripMenuItem setDefault;
        private System.Windows.Forms.ToolStripSeparator createLikeSeparator;
        private System.Windows.Forms.ToolStripMenuItem createLike;
        private System.Windows.Forms.ToolStripSeparator separatorSCV;
        private System.Windows.Forms.ToolStripButton btnGetLatestVersion;
        private System.Windows.Forms.ToolStripButton btnCheckout;
        private System.Windows.Forms.ToolStripButton btnCheckin;
        private System.Windows.Forms.ToolStripButton btnUndoCheckout;
        private System.Windows.Forms.ToolStripMenuItem checkoutRecursive;
        private System.Windows.Forms.ToolStripMenuItem openArticlesListInBackend;
        private System.Windows.Forms.ToolStripMenuItem openFormatHistory;
        private System.Windows.Forms.ToolStripSeparator openWebConfigSeparator;
        private System.Windows.Forms.ToolStripMenuItem openWebConfig;
        private System.Windows.Forms.ToolStripMenuItem updateAppFolders;
    }
}
