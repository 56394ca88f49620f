/*
 * Shows a modal dialog for a new page under a parent template, reading from and writing to the
 * data rows Row and ParentRow. On load it fills the charset and locale lists from the parent row's
 * DataSet through AddNewTemplate's helpers. It then either shows the values of an existing page
 * being copied or takes charset and locale defaults from the parent row. When the dialog closes
 * with OK, the input is checked, and the close is cancelled if a check fails. The page fields are
 * written back into Row only when OK is accepted.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
	internal class AddNewPage : CommonAddNew
	{
	    private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox txtPageName;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.TextBox txtFolderName;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblPageName;
		private System.Windows.Forms.Label lblFilename;
		private System.Windows.Forms.Label lblFolderName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.GroupBox gbInternational;
		private System.Windows.Forms.ComboBox comboCharset;
		private System.Windows.Forms.Label lblCharset;
		private System.Windows.Forms.Label lblLocale;
		private System.Windows.Forms.ComboBox comboLocale;
		private System.Windows.Forms.GroupBox gbParameters;
		private System.Windows.Forms.CheckBox cbUseSeparateFolder;
		private System.Windows.Forms.CheckBox cbEnableViewState;
		private System.Windows.Forms.CheckBox cbSetLastModifiedHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		
		/// <summary>
		/// btnOK and btnCancel are inherited controls, so only their position and tab order are set
		/// here; the two group boxes hold every field this dialog adds.
		/// </summary>
		private void InitializeComponent()
		{
            this.txtPageName = new System.Windows.Forms.TextBox();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPageName = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.gbInternational = new System.Windows.Forms.GroupBox();
            this.comboCharset = new System.Windows.Forms.ComboBox();
            this.lblCharset = new System.Windows.Forms.Label();
            this.lblLocale = new System.Windows.Forms.Label();
            this.comboLocale = new System.Windows.Forms.ComboBox();
            this.gbParameters = new System.Windows.Forms.GroupBox();
            this.cbUseSeparateFolder = new System.Windows.Forms.CheckBox();
            this.cbEnableViewState = new System.Windows.Forms.CheckBox();
            this.cbSetLastModifiedHeader = new System.Windows.Forms.CheckBox();
            this.gbInternational.SuspendLayout();
            this.gbParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(386, 300);
            this.btnOK.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(471, 300);
            this.btnCancel.TabIndex = 3;
            // 
            // txtPageName
            // 
            this.txtPageName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPageName.Location = new System.Drawing.Point(9, 33);
            this.txtPageName.MaxLength = 255;
            this.txtPageName.Name = "txtPageName";
            this.txtPageName.Size = new System.Drawing.Size(272, 20);
            this.txtPageName.TabIndex = 1;
            // 
            // txtFilename
            // 
            this.txtFilename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilename.Location = new System.Drawing.Point(9, 74);
            this.txtFilename.MaxLength = 255;
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size(272, 20);
            this.txtFilename.TabIndex = 3;
            // 
            // txtFolderName
            // 
            this.txtFolderName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFolderName.Enabled = false;
            this.txtFolderName.Location = new System.Drawing.Point(9, 136);
            this.txtFolderName.MaxLength = 1024;
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.Size = new System.Drawing.Size(272, 20);
            this.txtFolderName.TabIndex = 6;
            // 
            // txtDescription
            // 
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescription.Location = new System.Drawing.Point(301, 33);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(229, 84);
            this.txtDescription.TabIndex = 8;
            // 
            // lblPageName
            // 
            this.lblPageName.AutoSize = true;
            this.lblPageName.Location = new System.Drawing.Point(6, 17);
            this.lblPageName.Name = "lblPageName";
            this.lblPageName.Size = new System.Drawing.Size(66, 13);
            this.lblPageName.TabIndex = 0;
            this.lblPageName.Text = "Page Name:";
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFilename.Location = new System.Drawing.Point(6, 58);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(52, 13);
            this.lblFilename.TabIndex = 2;
            this.lblFilename.Text = "Filename:";
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFolderName.Location = new System.Drawing.Point(6, 120);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(70, 13);
            this.lblFolderName.TabIndex = 5;
            this.lblFolderName.Text = "Folder Name:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDescription.Location = new System.Drawing.Point(298, 13);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "Description:";
            // 
            // gbInternational
            // 
            this.gbInternational.Controls.Add(this.comboCharset);
            this.gbInternational.Controls.Add(this.lblCharset);
            this.gbInternational.Controls.Add(this.lblLocale);
            this.gbInternational.Controls.Add(this.comboLocale);
            this.gbInternational.Location = new System.Drawing.Point(8, 178);
            this.gbInternational.Name = "gbInternational";
            this.gbInternational.Size = new System.Drawing.Size(538, 113);
            this.gbInternational.TabIndex = 1;
            this.gbInternational.TabStop = false;
            this.gbInternational.Text = "Regional and Language Settings";
            // 
            // comboCharset
            // 
            this.comboCharset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCharset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboCharset.FormattingEnabled = true;
            this.comboCharset.Location = new System.Drawing.Point(9, 34);
            this.comboCharset.Name = "comboCharset";
            this.comboCharset.Size = new System.Drawing.Size(521, 21);
            this.comboCharset.TabIndex = 1;
            // 
            // lblCharset
            // 
            this.lblCharset.AutoSize = true;
            this.lblCharset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCharset.Location = new System.Drawing.Point(6, 18);
            this.lblCharset.Name = "lblCharset";
            this.lblCharset.Size = new System.Drawing.Size(46, 13);
            this.lblCharset.TabIndex = 0;
            this.lblCharset.Text = "Charset:";
            // 
            // lblLocale
            // 
            this.lblLocale.AutoSize = true;
            this.lblLocale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLocale.Location = new System.Drawing.Point(6, 58);
            this.lblLocale.Name = "lblLocale";
            this.lblLocale.Size = new System.Drawing.Size(42, 13);
            this.lblLocale.TabIndex = 2;
            this.lblLocale.Text = "Locale:";
            // 
            // comboLocale
            // 
            this.comboLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLocale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboLocale.FormattingEnabled = true;
            this.comboLocale.Location = new System.Drawing.Point(9, 74);
            this.comboLocale.Name = "comboLocale";
            this.comboLocale.Size = new System.Drawing.Size(521, 21);
            this.comboLocale.TabIndex = 3;
            // 
            // gbParameters
            // 
            this.gbParameters.Controls.Add(this.cbSetLastModifiedHeader);
            this.gbParameters.Controls.Add(this.cbEnableViewState);
            this.gbParameters.Controls.Add(this.cbUseSeparateFolder);
            this.gbParameters.Controls.Add(this.txtFilename);
            this.gbParameters.Controls.Add(this.txtPageName);
            this.gbParameters.Controls.Add(this.txtFolderName);
            this.gbParameters.Controls.Add(this.txtDescription);
            this.gbParameters.Controls.Add(this.lblDescription);
            this.gbParameters.Controls.Add(this.lblPageName);
            this.gbParameters.Controls.Add(this.lblFolderName);
            this.gbParameters.Controls.Add(this.lblFilename);
            this.gbParameters.Location = new System.Drawing.Point(8, 4);
            this.gbParameters.Name = "gbParameters";
            this.gbParameters.Size = new System.Drawing.Size(538, 168);
            this.gbParameters.TabIndex = 0;
            this.gbParameters.TabStop = false;
            this.gbParameters.Text = "Parameters";
            // 
            // cbUseSeparateFolder
            // 
            this.cbUseSeparateFolder.AutoSize = true;
            this.cbUseSeparateFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbUseSeparateFolder.Location = new System.Drawing.Point(9, 100);
            this.cbUseSeparateFolder.Name = "cbUseSeparateFolder";
            this.cbUseSeparateFolder.Size = new System.Drawing.Size(120, 17);
            this.cbUseSeparateFolder.TabIndex = 4;
            this.cbUseSeparateFolder.Text = "Use Separate Folder";
            this.cbUseSeparateFolder.UseVisualStyleBackColor = true;
            this.cbUseSeparateFolder.CheckedChanged += new System.EventHandler(this.cbUseSeparateFolder_CheckedChanged);
            // 
            // cbEnableViewState
            // 
            this.cbEnableViewState.AutoSize = true;
            this.cbEnableViewState.Checked = true;
            this.cbEnableViewState.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnableViewState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbEnableViewState.Location = new System.Drawing.Point(301, 123);
            this.cbEnableViewState.Name = "cbEnableViewState";
            this.cbEnableViewState.Size = new System.Drawing.Size(107, 17);
            this.cbEnableViewState.TabIndex = 9;
            this.cbEnableViewState.Text = "Enable ViewState";
            this.cbEnableViewState.UseVisualStyleBackColor = true;
            // 
            // cbSetLastModifiedHeader
            // 
            this.cbSetLastModifiedHeader.AutoSize = true;
            this.cbSetLastModifiedHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSetLastModifiedHeader.Location = new System.Drawing.Point(301, 145);
            this.cbSetLastModifiedHeader.Name = "cbSetLastModifiedHeader";
            this.cbSetLastModifiedHeader.Size = new System.Drawing.Size(143, 17);
            this.cbSetLastModifiedHeader.TabIndex = 10;
            this.cbSetLastModifiedHeader.Text = "Set Last Modified Header";
            this.cbSetLastModifiedHeader.UseVisualStyleBackColor = true;
            // 
            // AddNewPage
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(553, 335);
            this.Controls.Add(this.gbParameters);
            this.Controls.Add(this.gbInternational);
            this.Name = "AddNewPage";
            this.ShowInTaskbar = false;
            this.Text = "Adding new page";
            this.Load += new System.EventHandler(this.AddNewPage_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewPage_FormClosing);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.gbInternational, 0);
            this.Controls.SetChildIndex(this.gbParameters, 0);
            this.gbInternational.ResumeLayout(false);
            this.gbInternational.PerformLayout();
            this.gbParameters.ResumeLayout(false);
            this.gbParameters.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		public AddNewPage() : base()
		{
			// The controls do not exist until this call, so the Load handler depends on it having
			// run.
			InitializeComponent();
		}

		private void AddNewPage_Load(object sender, System.EventArgs e)
		{
		    // ParentRow must belong to a table inside a DataSet, because the charset and locale
		    // lists are read from that DataSet.
		    DataSet ds = ParentRow.Table.DataSet;
			AddNewTemplate.FillCharset(ds, comboCharset);
			AddNewTemplate.FillLocale(ds, comboLocale);
			// A positive PAGE_ID means the row was filled from an existing page to be copied;
			// otherwise the new page takes charset and locale from the parent template.
			if ((decimal) Row["PAGE_ID"] > 0) 
			{
				// The name and the filename both get the CopyOf prefix; the folder and the other
				// settings are copied unchanged.
				txtPageName.Text = CopyOf + Row["PAGE_NAME"];
				txtFilename.Text = CopyOf + Row["PAGE_FILENAME"];
				// A DBNull folder gives an empty string from ToString, so it leaves the checkbox
				// off, the same as an empty folder.
				if ( Row["page_folder"] != null && Row["page_folder"].ToString().Length > 0 )
				{
					txtFolderName.Text = Row["page_folder"].ToString();
					cbUseSeparateFolder.Checked = true;
				}
				else
				{
					cbUseSeparateFolder.Checked = false;
				}
				txtDescription.Text = Row["DESCRIPTION"].ToString();
				comboCharset.SelectedValue = Row["CHARSET"];
				comboLocale.SelectedValue = Row["LOCALE"];
				// A DBNull flag is read as false, so unset source flags show unchecked.
				cbEnableViewState.Checked = Row["ENABLE_VIEWSTATE"] != DBNull.Value && Convert.ToBoolean(Row["ENABLE_VIEWSTATE"]);
				cbSetLastModifiedHeader.Checked = Row["SET_LAST_MODIFIED_HEADER"] != DBNull.Value && Convert.ToBoolean(Row["SET_LAST_MODIFIED_HEADER"]);
				// A copy must not keep the source page's id; setting it to -1 marks the row as
				// new, so the values loaded above are shown with a "copy of" prefix.
				Row["PAGE_ID"] = -1;
			}
			else 
			{
				// A brand-new page keeps ViewState on and the last-modified header off, as set in
				// InitializeComponent.
				comboCharset.SelectedValue = ParentRow["CHARSET"];
				comboLocale.SelectedValue = ParentRow["LOCALE"];
			}
		}
		/// <summary>
		/// The folder box is editable only while a separate folder is requested.
		/// </summary>
		private void cbUseSeparateFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			txtFolderName.Enabled = cbUseSeparateFolder.Checked;
		}

		private void AddNewPage_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel and other results close the dialog without checks and without writing to Row.
			if (DialogResult == DialogResult.OK) 
			{
				// OK is refused while the page name, the file name, or (when a separate folder is
				// checked) the folder name is empty, or when the page name normalizes to nothing
				// as a tree node name.
				e.Cancel = (txtPageName.Text.Length == 0) || (txtFilename.Text.Length == 0) || (cbUseSeparateFolder.Checked & (txtFolderName.Text.Length == 0)) ||
				           Loaders.LoaderStrategy.NormalizeTreeNodeName(txtPageName.Text).Length == 0;
				// Setting e.Cancel keeps the dialog open with the user's input intact, and nothing
				// is written to Row.
				if (!e.Cancel) 
				{
					Row["PAGE_NAME"] = txtPageName.Text;
					Row["PAGE_FILENAME"] = txtFilename.Text;
					// The folder text is stored only while the checkbox is on, so text left in the
					// disabled box is dropped.
					Row["page_folder"] = cbUseSeparateFolder.Checked ? txtFolderName.Text : string.Empty;
					Row["DESCRIPTION"] = txtDescription.Text;
					Row["CHARSET"] = comboCharset.SelectedValue;
					Row["LOCALE"]  = comboLocale.SelectedValue;
					// The flags are stored as booleans even where the copied values were not
					// booleans.
					Row["ENABLE_VIEWSTATE"] = cbEnableViewState.Checked;
					Row["SET_LAST_MODIFIED_HEADER"] = cbSetLastModifiedHeader.Checked;
					// The page is always attached to the parent row's template, even when copying
					// a page from elsewhere.
					Row["PAGE_TEMPLATE_ID"] = ParentRow["PAGE_TEMPLATE_ID"];
				}
			}
		}
	}
}
