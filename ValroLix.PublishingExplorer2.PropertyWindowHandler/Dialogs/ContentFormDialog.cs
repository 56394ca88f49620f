/*
 * Dialog that edits an object's CONTENT_FORM parameters row through ObjectParametersDialog. Init
 * fills the content, .NET language and submission combos and sets the script checkbox from that
 * row. It then clears the changed flag. Every control's change event feeds
 * ObjectParametersDataChanged, so a user edit marks the data as changed. EndSuccessEdit writes all
 * four values back in one edit, but only when that flag is set. CancelEdit rolls back a pending
 * row edit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
	#region ContentFormDialog
	
	internal class ContentFormDialog : ObjectParametersDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboSubmission;
		private System.Windows.Forms.Label lblSubmission;
		private System.Windows.Forms.CheckBox cbGenerateScript;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.ComboBox comboLanguage;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ComboBox comboContent;
		private System.Windows.Forms.Label lblContent;

		#region Dispose
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
            this.comboSubmission = new System.Windows.Forms.ComboBox();
            this.lblSubmission = new System.Windows.Forms.Label();
            this.cbGenerateScript = new System.Windows.Forms.CheckBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.comboContent = new System.Windows.Forms.ComboBox();
            this.lblContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboSubmission
            // 
            this.comboSubmission.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboSubmission.Enabled = false;
            this.comboSubmission.FlatStyle = FlatStyle.Flat;
            this.comboSubmission.FormattingEnabled = true;
            this.comboSubmission.Location = new System.Drawing.Point(156, 78);
            this.comboSubmission.Name = "comboSubmission";
            this.comboSubmission.Size = new System.Drawing.Size(252, 21);
            this.comboSubmission.TabIndex = 20;
            this.comboSubmission.SelectedIndexChanged += new System.EventHandler(this.ObjectParametersDataChanged);
            // 
            // lblSubmission
            // 
            this.lblSubmission.AutoSize = true;
            this.lblSubmission.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSubmission.Location = new System.Drawing.Point(17, 81);
            this.lblSubmission.Name = "lblSubmission";
            this.lblSubmission.Size = new System.Drawing.Size(133, 13);
            this.lblSubmission.TabIndex = 19;
            this.lblSubmission.Text = "Submission response page";
            // 
            // cbGenerateScript
            // 
            this.cbGenerateScript.AutoSize = true;
            this.cbGenerateScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbGenerateScript.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbGenerateScript.Location = new System.Drawing.Point(20, 10);
            this.cbGenerateScript.Name = "cbGenerateScript";
            this.cbGenerateScript.Size = new System.Drawing.Size(246, 17);
            this.cbGenerateScript.TabIndex = 18;
            this.cbGenerateScript.Text = "Generate script for updating/appending Articles";
            this.cbGenerateScript.UseVisualStyleBackColor = true;
            this.cbGenerateScript.CheckedChanged += new System.EventHandler(this.ObjectParametersDataChanged);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(17, 117);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(83, 13);
            this.lblLanguage.TabIndex = 21;
            this.lblLanguage.Text = ".NET Language";
            // 
            // comboLanguage
            // 
            this.comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboLanguage.Enabled = false;
            this.comboLanguage.FlatStyle = FlatStyle.Flat;
            this.comboLanguage.FormattingEnabled = true;
            this.comboLanguage.Location = new System.Drawing.Point(156, 114);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(252, 21);
            this.comboLanguage.TabIndex = 22;
            this.comboLanguage.SelectedIndexChanged += new System.EventHandler(this.ObjectParametersDataChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(333, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(252, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // comboContent
            // 
            this.comboContent.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboContent.Enabled = false;
            this.comboContent.FlatStyle = FlatStyle.Flat;
            this.comboContent.FormattingEnabled = true;
            this.comboContent.Location = new System.Drawing.Point(156, 42);
            this.comboContent.Name = "comboContent";
            this.comboContent.Size = new System.Drawing.Size(252, 21);
            this.comboContent.TabIndex = 26;
            this.comboContent.SelectedIndexChanged += new System.EventHandler(this.ObjectParametersDataChanged);
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblContent.Location = new System.Drawing.Point(17, 45);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(44, 13);
            this.lblContent.TabIndex = 25;
            this.lblContent.Text = "Content";
            // 
            // ContentFormDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(429, 188);
            this.Controls.Add(this.comboContent);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.comboLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.comboSubmission);
            this.Controls.Add(this.lblSubmission);
            this.Controls.Add(this.cbGenerateScript);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ContentFormDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        #region Constructors
        /// <summary>
        /// The controls must exist before Init fills them, so any use of the dialog goes through
        /// this constructor first.
        /// </summary>
        public ContentFormDialog()
		{
			InitializeComponent();
		}
		#endregion

		#region ObjectParametersTableName

		/// <summary>
		/// Must match the table name the editor searches by object id when it picks this dialog.
		/// </summary>
		protected override string ObjectParametersTableName
		{
			get { return "CONTENT_FORM"; }
		}
		#endregion

		#region ObjectParametersDataChanged
		/// <summary>
		/// One EventHandler-shaped handler is shared by the three combos and the checkbox. It
		/// forwards to the base change tracking, which EndSuccessEdit later checks.
		/// </summary>
		void ObjectParametersDataChanged(object sender, System.EventArgs e)
		{
			ObjectParametersDataChanged();
		}
		#endregion

		#region Init
		public override void Init(DataRow row, bool enable)
		{
			base.Init(row, enable);
			// Without a row or its parameters row the base leaves the form disabled.
			if (ObjectParametersRow == null)
				return;
			
			// The lookup fills read from the same DataSet that holds the object row.
			DataSet dataSet = ObjectRow.Table.DataSet;
			decimal siteId = CommonUtils.GetSiteId(ObjectRow);
			
			// Unlike the container case, false is passed here. Each fill also receives the row's
			// stored value for that column.
			CommonUtils.FillContent(dataSet, comboContent, false, siteId, ObjectParametersRow["content_id"]);
			CommonUtils.FillNetLanguage(dataSet, comboLanguage, ObjectParametersRow["NET_LANGUAGE_ID"]);
			CommonUtils.FillSubmission(dataSet, comboSubmission, siteId, ObjectParametersRow["thank_you_page_id"]);

			// A DBNull flag counts as unchecked, and so does any stored number other than 1.
			cbGenerateScript.Checked = ObjectParametersRow["generate_update_script"] != DBNull.Value && Convert.ToDecimal(ObjectParametersRow["generate_update_script"]) == 1;
			
			// Setting the checkbox and the combo selections above can raise the change handlers,
			// so the dialog's own setup is reset here and not counted as a user edit.
			SetObjectParametersDataUnchanged();
		}
		#endregion

		#region CancelEdit
		protected override void CancelEdit()
		{
			if (ObjectParametersRow != null)
            {
                // DataRow.CancelEdit discards values set since BeginEdit. When no edit is pending,
                // nothing changes.
                ObjectParametersRow.CancelEdit();
            }    
		}
		#endregion

		#region EndSuccessEdit
		protected override void EndSuccessEdit()
		{
			// If nothing changed, the row is left untouched, so it keeps its original values and
			// row state.
			if (ObjectParametersRow != null && ObjectParametersRowDataChanged)
			{
                // The four assignments are committed together at EndEdit. The flag is written as 1
                // or 0 to match how Init reads it.
                ObjectParametersRow.BeginEdit();

				// Example: a checked box stores 1, which Init later reads back as checked.
				// Unchecked stores 0.
				ObjectParametersRow["generate_update_script"] = cbGenerateScript.Checked ? 1 : 0;
				ObjectParametersRow["content_id"] = comboContent.SelectedValue;
                ObjectParametersRow["thank_you_page_id"] = comboSubmission.SelectedValue;
				ObjectParametersRow["NET_LANGUAGE_ID"] = comboLanguage.SelectedValue;

                ObjectParametersRow.EndEdit();
			}
		}
		#endregion
	}
	#endregion
}
