/*
 * Hosts the explorer panel: a multi-select tree whose node Tags carry controllers, a toolbar, a
 * context menu and a progress bar, all wired to handlers here that pass user commands on to the
 * AddinManager singleton or its static methods. InitAddinManager hands the Visual Studio solution,
 * the tree and the progress bar to that manager. Each selection change asks the selected node's
 * controller which StandartOperations flags it allows and enables toolbar buttons to match. When
 * the context menu opens, it reuses those button states for the source-control items and reads
 * fresh flags for the rest. Most command handlers disable the whole control while the call runs,
 * pass any exception to RegisterException, and then enable it again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ValroLix.PublishingExplorer2.PublishingAddin2.HostControl
{
    public partial class PublishingExplorerControl : UserControl
    {
        public PublishingExplorerControl()
        {
            // The designer code must run first because it creates treeView; subscribing to
            // OnClearSelection before that would dereference a null field.
            InitializeComponent();
            this.treeView.OnClearSelection += new TreeViewEventHandler(treeView_OnClearSelection);
        }

        /// <summary>
        /// Static because it uses no instance state; it only forwards the node reported by the
        /// tree's OnClearSelection event to the manager's static ClearNodeSelection.
        /// </summary>
        private static void treeView_OnClearSelection(object sender, TreeViewEventArgs e)
        {
            ValroLix.PublishingExplorer2.AddinController.AddinManager.ClearNodeSelection(e.Node);
        }

        /// <summary>
        /// Passes the tree and progress bar to the manager so it can populate nodes and report
        /// progress, together with the BlockCommands value from the user settings.
        /// </summary>
        internal void InitAddinManager(EnvDTE80.Solution2 solution)
        {
            ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.Init(solution, this.treeView, this.progressBar, Properties.Settings.Default.BlockCommands);
        }

        #region TreeView

        /// <summary>
        /// Values compared against node ImageIndex when a node expands or collapses: OPENED is 0
        /// and CLOSED is 1.
        /// </summary>
        private enum FOLDER_IMAGE_INDEX
        {
            OPENED,
            CLOSED
        }

        /// <summary>
        /// Runs only in multiple selection mode; in single selection mode any new selection goes
        /// through.
        /// </summary>
        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!this.treeView.MultipleSelectionMode)
                return;

            // When the node currently selected has no Tag, the new selection is cancelled, so the
            // selection stays on that node.
            if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Tag == null)
            {
                e.Cancel = true;
                return;
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The designer sets SelectedImageIndex to 0 for the whole tree, so without this
                // copy a selected node would switch to image 0; copying ImageIndex keeps the
                // node's own icon while it is highlighted.
                e.Node.SelectedImageIndex = e.Node.ImageIndex;
                // The manager learns of the new node first, so the toolbar refresh that follows
                // reads the selection the manager now holds.
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.NewSelection(e.Node);
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
        }

        private void treeView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The double-click acts on the manager's current item, not on the node under the
                // mouse, so it relies on AfterSelect having already reported the clicked node.
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.OpenCurrentItem(false);
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
        }

        /// <summary>
        /// Only a node whose icon is exactly image 1 changes, to image 0; nodes with any other
        /// icon, such as the site, page or file images, keep their image when they expand.
        /// </summary>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Node.ImageIndex == (int)FOLDER_IMAGE_INDEX.CLOSED)
            {
                e.Node.ImageIndex = (int)FOLDER_IMAGE_INDEX.OPENED;                
            }
        }

        /// <summary>
        /// Reverse of the expand handler: a node showing image 0 gets image 1, and every other icon
        /// is left alone.
        /// </summary>
        private void treeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Node.ImageIndex == (int)FOLDER_IMAGE_INDEX.OPENED)
            {
                e.Node.ImageIndex = (int)FOLDER_IMAGE_INDEX.CLOSED;
            }
        }

        #endregion

        #region TreeView Drag

        /// <summary>
        /// Starts a drag for a tree node that has a parent; root nodes never drag.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            if (node != null && node.Parent != null)
            {
                // A node counts as a field when its parent's Name contains "FIELDS" in any letter
                // case, because ToUpper makes the test case-insensitive. Such nodes drag even when
                // their Tag holds no controller.
                bool isField = node.Parent.Name.ToUpper().Contains("FIELDS");
                ValroLix.PublishingExplorer2.AddinController.Controllers.IController controller = node.Tag as ValroLix.PublishingExplorer2.AddinController.Controllers.IController;

                if ((controller != null && controller.CanDragDrop) || isField)
                {
                    // DoDragDrop blocks until the user drops or cancels, and it returns the effect
                    // the drop target accepted. The payload is only the fixed string, so the drop
                    // target gets no node data from it.
                    DragDropEffects effects = this.treeView.DoDragDrop(@"_", DragDropEffects.Copy);
                    // The manager's DoDrop gets the dragged node itself, and only after the target
                    // reports Copy or Move; a cancelled drag returns None and nothing is dropped.
                    if ((effects & DragDropEffects.Copy) == DragDropEffects.Copy ||
                        (effects & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        ValroLix.PublishingExplorer2.AddinController.AddinManager.DoDrop(node);
                    }
                }
            }
        }

        #endregion

        #region ToolBar

        /// <summary>
        /// Recomputes the toolbar's enabled states from the selected node. It is called after every
        /// selection change and after each command that can change a node's state.
        /// </summary>
        private void UpdateToolbarButtons()
        {
            // With no selected node, or a node whose Tag is not a controller, the flags stay None
            // and every source-control button and Assemble end up disabled.
            bool allowDeleteConnection = false;
            ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations allowedOperations = ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.None;

            TreeNode selectedNode = this.treeView.SelectedNode;
            
            if (selectedNode != null)
            {
                ValroLix.PublishingExplorer2.AddinController.Controllers.IController controller = selectedNode.Tag as ValroLix.PublishingExplorer2.AddinController.Controllers.IController;
                if (controller != null)
                {                    
                    // With several nodes selected the controller reports the operations allowed
                    // for the whole group, otherwise only those allowed for its own node.
                    allowedOperations = this.treeView.MultipleSelection ? controller.AllowGroupStandartOperation() : controller.AllowStandartOperation();
                }

                // Delete connection is enabled only for a root node, whatever its controller
                // allows.
                allowDeleteConnection = (selectedNode.Parent == null);
            }

            // Each button tests its own bit. For example, allowed flags of Checkout plus Open
            // enable only btnCheckout, and Get latest, Check in, Undo and Assemble stay disabled.
            bool canGetVersion = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.GetLatestVersion) > 0;
            bool canCheckIn = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Checkin) > 0;
            bool canCheckOut = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Checkout) > 0;
            bool canUndoCheckOut = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.UndoCheckout) > 0;
            bool canAssemble = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Assemble) > 0;

            this.btnGetLatestVersion.Enabled = canGetVersion;
            this.btnCheckin.Enabled = canCheckIn;
            this.btnCheckout.Enabled = canCheckOut;
            this.btnUndoCheckout.Enabled = canUndoCheckOut;

            // Settings, New connection and Exit are never touched here and stay enabled.
            this.btnDeleteConnection.Enabled = allowDeleteConnection;
            this.btnAssemble.Enabled = canAssemble;
        }
        #endregion

        #region ContextMenu

        /// <summary>
        /// Decides whether the context menu may appear and which items it shows; setting Cancel
        /// suppresses the menu entirely.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {            
            TreeNode selectedNode = this.treeView.SelectedNode;
            if (selectedNode == null)
            {
                e.Cancel = true;
                return;
            }

            // The menu appears only when the cursor lies inside the selected node's bounds. A
            // right click elsewhere in the tree, which leaves the selection unchanged, therefore
            // opens no menu.
            Rectangle bounds = ValroLix.PublishingExplorer2.Forms.MultiSelectTreeView.GetNodeBounds(selectedNode);
            bool refuseMenu = !bounds.Contains(treeView.PointToClient(Cursor.Position)) || selectedNode.Tag == null || !(selectedNode.Tag is ValroLix.PublishingExplorer2.AddinController.Controllers.IController);

            if (refuseMenu)
            {
                e.Cancel = true;
                // A selected node with no Tag gets no menu, but the manager's ProcessGroupTreeNode
                // runs instead.
                if (selectedNode.Tag == null)
                {
                    ValroLix.PublishingExplorer2.AddinController.AddinManager.ProcessGroupTreeNode();
                }
                return; 
            }

            ValroLix.PublishingExplorer2.AddinController.Controllers.IController controller = selectedNode.Tag as ValroLix.PublishingExplorer2.AddinController.Controllers.IController;
            if (controller != null)
            {
                ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations allowedOperations =
                    (this.treeView.MultipleSelection ? controller.AllowGroupStandartOperation() : controller.AllowStandartOperation());
                
                if (allowedOperations == ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.None)
                {
                    e.Cancel = true;
                    return;
                }

                bool canOpen = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Open) > 0;
                bool canUpdateReferences = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.UpdateReferences) > 0;
                bool canUpdateApp = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.UpdateAppFolders) > 0;
                bool canPreview = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Preview) > 0;
                bool canDelete = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Delete) > 0;
                bool canPromote = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.PromoteToTemplateLevel) > 0;                
                bool canLinkToBackend = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenElementInBackend) > 0;
                bool canLinkToArticleListInBackend = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenArticlesListInBackend) > 0;
                bool canLinkToLiveFrontEnd = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenLiveFrontEnd) > 0;
                bool canLinkToStageFrontEnd = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenStageFrontEnd) > 0;
                bool canLinkToFormatHistory = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenFormatHistory) > 0;
                bool canSetDefaultFormat = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.SetDefaultValue) > 0;
                bool canCreateLike = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.CreateLike) > 0;
                bool canOpenWebConfig = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.OpenWebConfig) > 0;

                bool canCheckOutRecursive = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.CheckoutRecursive) > 0;

                this.open.Visible = canOpen;
                // The four source-control items copy the toolbar buttons' Enabled states rather
                // than the fresh flags, so they are only as current as the last toolbar refresh.
                this.getLatestVersion.Visible = this.btnGetLatestVersion.Enabled;
                this.checkin.Visible = this.btnCheckin.Enabled;
                this.checkout.Visible = this.btnCheckout.Enabled;

                // Reset on each opening, then shown only for a single selection whose flags
                // include CheckoutRecursive, so it never appears for a group.
                this.checkoutRecursive.Visible = false;
                if (this.treeView.SingleSelection && canCheckOutRecursive)
                {
                    this.checkoutRecursive.Visible = true;
                }

                this.undoCheckout.Visible = this.btnUndoCheckout.Enabled;

                // The separator after Open appears only when both Open and Get latest version
                // show; otherwise there would be nothing to separate.
                this.openSeparator.Visible = canOpen && this.btnGetLatestVersion.Enabled;

                // Update references and its separator share one flag. Update ASP.NET folders has
                // no separator of its own, so it sits under the references separator and loses it
                // when references are hidden.
                this.updateReferences.Visible = this.updateReferencesSeparator.Visible = canUpdateReferences;
                this.updateAppFolders.Visible = canUpdateApp;

                this.preview.Visible = this.previewSeparator.Visible = canPreview;

                this.delete.Visible = this.deleteSeparator.Visible = canDelete;

                this.promoteToTemplateLevel.Visible = this.promoteSeparator.Visible = canPromote;

                // The Links submenu and its separator show if any of the four backend or front-end
                // link flags is set; the format history flag alone does not make the submenu
                // visible.
                this.links.Visible = this.linksSeparator.Visible = 
                    canLinkToBackend || canLinkToArticleListInBackend || canLinkToLiveFrontEnd || canLinkToStageFrontEnd;

                this.openElementInBackend.Visible = canLinkToBackend;
                this.openArticlesListInBackend.Visible = canLinkToArticleListInBackend;
                this.openLiveFrontEnd.Visible = canLinkToLiveFrontEnd;
                this.openStageFrontEnd.Visible = canLinkToStageFrontEnd;
                this.openFormatHistory.Visible = canLinkToFormatHistory;

                this.setDefault.Visible = this.setDefaultSeparator.Visible = canSetDefaultFormat;

                this.createLike.Visible = this.createLikeSeparator.Visible = canCreateLike;

                this.openWebConfig.Visible = this.openWebConfigSeparator.Visible = canOpenWebConfig;
            }
        }

        private void open_Click(object sender, EventArgs e)
        {
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.OpenCurrentItems();
                // Puts keyboard focus back on this control after the manager opens the chosen
                // items.
                this.Focus();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
        }

        #endregion

        #region Handlers

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Disabling the whole control blocks further clicks and key handling while the command
            // runs. Because the catch swallows the exception, the re-enable after it runs whether
            // the command succeeds or fails.
            this.Enabled = false;           
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.EditSettings();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void btnNewConnection_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.CreateNewConnection();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void btnDeleteConnection_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.DeleteConnection();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Closes the add-in straight away, with no disabling, exception handling or toolbar
        /// refresh.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.CloseAddin();
        }

        /// <summary>
        /// Shared by the Check out menu item, the Check out recursive menu item and the toolbar's
        /// Check out button.
        /// </summary>
        private void checkout_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                // The call is recursive only when the click came from the Check out recursive menu
                // item. The plain menu item and the toolbar button both pass false.
                ValroLix.PublishingExplorer2.AddinController.AddinManager.CheckOut(sender == checkoutRecursive);
                // A checkout changes what the node allows, so the toolbar is refreshed before the
                // control is enabled again.
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Shared by the Undo check out menu item and its toolbar button.
        /// </summary>
        private void undoCheckout_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.UndoCheckOut();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Shared by the Check in menu item and its toolbar button; afterwards the toolbar is
        /// refreshed to match the new state.
        /// </summary>
        private void checkin_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.CheckIn();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Shared by the Get latest version menu item and its toolbar button.
        /// </summary>
        private void getLatestVersion_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.GetLatestVersion();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Static, and unlike most handlers it leaves the control enabled while Assemble runs and
        /// does not refresh the toolbar afterwards.
        /// </summary>
        private static void btnAssemble_Click(object sender, EventArgs e)
        {
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.Assemble();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
        }
        
        /// <summary>
        /// Leaves the toolbar as it is, like the other handlers below that skip
        /// UpdateToolbarButtons.
        /// </summary>
        private void updateReferences_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.UpdateReferences();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void preview_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.Preview();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Also reached from treeView_KeyDown when the Delete key is pressed, so both paths share
        /// the disable, refresh and error handling.
        /// </summary>
        private void delete_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.Delete();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void promoteToTemplateLevel_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.PromoteToTemplateLevel();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// The link handlers call static manager methods; none of them refreshes the toolbar.
        /// </summary>
        private void openElementInBackend_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.OpenElementInBackend();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void openArticlesListInBackend_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.OpenArticleListInBackend();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void openLiveFrontEnd_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.OpenLiveFrontEnd();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void openStageFrontEnd_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.OpenStageFrontEnd();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void openFormatHistory_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.OpenFormatHistory();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void setDefault_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.SetFormatToDefault();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        private void createLike_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.CreateLike();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Passes a key press in an open document to the manager and returns whether the manager
        /// handled it.
        /// </summary>
        internal bool ProcessKeyPressedInDocument()
        {
            bool result = false;
            // While a handler has the control disabled, the key is ignored and false is returned.
            if (this.Enabled)
            {
                try
                {
                    result = ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.ProcessKeyPressedInDocument();
                    // Only a handled key triggers a toolbar refresh; an exception counts as not
                    // handled.
                    if (result)
                        UpdateToolbarButtons();
                }
                catch (Exception ex)
                {
                    ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
                }
            }
            return result;
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode selectedNode = this.treeView.SelectedNode;
            // Only the Delete key on a selected node that carries a controller is acted on; every
            // other key is left to the tree's default handling.
            if (e.KeyCode == Keys.Delete && selectedNode != null)
            {
                ValroLix.PublishingExplorer2.AddinController.Controllers.IController controller = selectedNode.Tag as ValroLix.PublishingExplorer2.AddinController.Controllers.IController;
                if (controller != null)
                {                    
                    // Reads the group operation set whether one node or several are selected, so
                    // the check can differ from what the context menu uses for a single node.
                    ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations allowedOperations = controller.AllowGroupStandartOperation();
                    bool canDelete = (allowedOperations & ValroLix.PublishingExplorer2.AddinController.Controllers.StandartOperations.Delete) > 0;
                    if (canDelete)
                    {
                        // Runs the same path as the Delete menu item, with this control as the
                        // sender.
                        this.delete_Click(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the toolbar after opening, like the commands that can change node state.
        /// </summary>
        private void openWebConfig_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.OpenWebConfig();
                UpdateToolbarButtons();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Wired to the Update ASP.NET folders menu item, which shows when UpdateAppFolders is
        /// among the allowed flags.
        /// </summary>
        private void updateASPNETFoldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.Instance.UpdateAppFolders();
            }
            catch (Exception ex)
            {
                ValroLix.PublishingExplorer2.AddinController.AddinManager.RegisterException(ex);
            }
            this.Enabled = true;
        }

        #endregion

    }
}
