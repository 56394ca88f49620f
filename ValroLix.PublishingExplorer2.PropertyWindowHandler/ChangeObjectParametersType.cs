/*
 * Modal dialog that lets a caller choose content for an object, and for the form type also a
 * submission response page and a script flag. ShowDialog(DataRow, decimal) fills the combos from
 * the row's DataSet through CommonUtils, filtered by the row's site, and enables only the controls
 * that fit the given type. It then shows the form. The caller reads the chosen values from the
 * internal controls once the result is OK. InitializeComponent builds a fixed layout in which OK
 * and Cancel are also the form's Accept and Cancel buttons, so Enter and Escape close it with
 * those results.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler
{
	#region ChangeObjectParametersType
	
	internal class ChangeObjectParametersType : Form
	{
		private System.ComponentModel.IContainer components;
		private Label lblSubmission;
		private Label lblContent;
		/// <summary>
		/// Internal rather than private so the caller can read SelectedValue and Checked after the
		/// dialog returns.
		/// </summary>
		internal ComboBox comboSubmission;
		internal CheckBox cbGenerateScript;
		internal ComboBox comboContent;
		private Button btnOK;
		private Button btnCancel;

		#region Constructors
		public ChangeObjectParametersType()
		{
			InitializeComponent();
		}
		#endregion

		#region ShowDialog
		/// <summary>
		/// Returns Cancel without showing the form when dr is null or the type id is neither 2 nor
		/// 9. The controls are internal so the caller can read the choices after OK.
		/// </summary>
		public DialogResult ShowDialog(DataRow dr, decimal objectParametersTypeId)
		{
			DialogResult dialogResult = DialogResult.Cancel;
			
			if (dr != null)
			{
				DataSet dataSet = dr.Table.DataSet;
				// The same site id filters both the content list and the submission list.
				decimal siteId = CommonUtils.GetSiteId(dr);
				
				// Everything is disabled first so a reused form does not keep controls enabled by
				// an earlier type 9 call.
				comboContent.Enabled = cbGenerateScript.Enabled = comboSubmission.Enabled = false;
				
				if (objectParametersTypeId == ElementWrapperBase.PublishingContainerObjectTypeId || objectParametersTypeId == ElementWrapperBase.PublishingFormObjectTypeId)
				{
					// The flag is true only for the container type, so a form-type object gets the
					// other content list. The trailing null passes no current value.
					CommonUtils.FillContent(dataSet, comboContent, objectParametersTypeId == ElementWrapperBase.PublishingContainerObjectTypeId, siteId, null);
					comboContent.Enabled = true;
					
					if (objectParametersTypeId == ElementWrapperBase.PublishingFormObjectTypeId)
					{
						CommonUtils.FillSubmission(dataSet, comboSubmission, siteId, null);
						cbGenerateScript.Enabled = comboSubmission.Enabled = true;
					}

					// The result comes from btnOK or btnCancel. Closing the window any other way
					// yields Cancel.
					dialogResult = ShowDialog();
				}
			}
			
			return dialogResult;
		}
		#endregion
		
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
			this.comboSubmission = new ComboBox();
			this.lblSubmission = new Label();
			this.cbGenerateScript = new CheckBox();

			this.comboContent = new ComboBox();
			this.lblContent = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.SuspendLayout();
			
			// comboSubmission
			this.comboSubmission.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboSubmission.Enabled = false;
			this.comboSubmission.FlatStyle = FlatStyle.Flat;
			this.comboSubmission.FormattingEnabled = true;
			this.comboSubmission.Location = new Point(152, 74);
			this.comboSubmission.Name = "comboSubmission";
			this.comboSubmission.Size = new Size(252, 21);
			this.comboSubmission.TabIndex = 22;

			// lblSubmission
			this.lblSubmission.AutoSize = true;
			this.lblSubmission.ImeMode = ImeMode.NoControl;
			this.lblSubmission.Location = new Point(13, 77);
			this.lblSubmission.Name = "lblSubmission";
			this.lblSubmission.Size = new Size(133, 13);
			this.lblSubmission.TabIndex = 21;
			this.lblSubmission.Text = "Submission response page";

			// cbGenerateScript
			this.cbGenerateScript.AutoSize = true;
			this.cbGenerateScript.FlatStyle = FlatStyle.Flat;
			this.cbGenerateScript.ImeMode = ImeMode.NoControl;
			this.cbGenerateScript.Location = new Point(16, 45);
			this.cbGenerateScript.Name = "cbGenerateScript";
			this.cbGenerateScript.Size = new Size(246, 17);
			this.cbGenerateScript.TabIndex = 20;
			this.cbGenerateScript.Text = "Generate script for updating/appending Articles";
			this.cbGenerateScript.UseVisualStyleBackColor = true;

			// comboContent
			this.comboContent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboContent.Enabled = false;
			this.comboContent.FlatStyle = FlatStyle.Flat;
			this.comboContent.FormattingEnabled = true;
			this.comboContent.Location = new Point(152, 12);
			this.comboContent.Name = "comboContent";
			this.comboContent.Size = new Size(252, 21);
			this.comboContent.TabIndex = 19;

			// lblContent
			this.lblContent.AutoSize = true;
			this.lblContent.ImeMode = ImeMode.NoControl;
			this.lblContent.Location = new Point(13, 15);
			this.lblContent.Name = "lblContent";
			this.lblContent.Size = new Size(47, 13);
			this.lblContent.TabIndex = 18;
			this.lblContent.Text = "Content:";
			
			// btnOK
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.FlatStyle = FlatStyle.Flat;
			this.btnOK.ImeMode = ImeMode.NoControl;
			this.btnOK.Location = new Point(244, 111);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 23;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;

			// btnCancel
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatStyle = FlatStyle.Flat;
			this.btnCancel.ImeMode = ImeMode.NoControl;
			this.btnCancel.Location = new Point(329, 111);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 24;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			
			// ChangeObjectParametersType
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(416, 149);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.comboSubmission);
			this.Controls.Add(this.lblSubmission);
			this.Controls.Add(this.cbGenerateScript);
			this.Controls.Add(this.comboContent);
			this.Controls.Add(this.lblContent);
			
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "ChangeObjectParametersType";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Changing object parameters type";
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
	#endregion
}
