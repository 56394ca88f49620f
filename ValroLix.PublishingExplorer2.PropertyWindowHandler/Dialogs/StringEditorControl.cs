/*
 * Hosts a borderless multiline text box that fills the whole control, so a caller can edit one
 * string in it. The caller seeds the text with Init and later reads back Value and DialogResult,
 * which stays Cancel unless Enter is pressed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
    #region StringEditorControl

	internal class StringEditorControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private TextBox txtValue;
		private DialogResult dialogResult;
		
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
      this.txtValue = new TextBox();
      this.SuspendLayout();
      // 
      // txtValue
      // 
      this.txtValue.BorderStyle = BorderStyle.None;
      this.txtValue.Dock = DockStyle.Fill;
      this.txtValue.Location = new System.Drawing.Point(0, 0);
      this.txtValue.Multiline = true;
      this.txtValue.Name = "txtValue";
      this.txtValue.Size = new System.Drawing.Size(150, 150);
      this.txtValue.TabIndex = 0;
      // 
      // StringEditorControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.txtValue);
      this.Name = "StringEditorControl";
      this.ResumeLayout(false);
      this.PerformLayout();
		}

		#endregion

		#region Properties

		public string Value
		{
			get { return txtValue.Text; }
		}

		public DialogResult DialogResult
		{
			get { return dialogResult; }
		}


		#endregion
		
		public StringEditorControl()
		{
			InitializeComponent();
		}

		internal void Init(string value)
		{
			txtValue.Text = value;
			// Resetting here keeps an OK from an earlier edit from carrying over when the control
			// is reused.
			dialogResult = DialogResult.Cancel;
		}

		#region ProcessDialogKey
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Only a bare Enter matches, since keyData includes modifiers such as Shift.
			if (keyData == Keys.Enter)
			{
				dialogResult = DialogResult.OK;
			}

			// The key is still passed on to the base handling after the result is recorded.
			return base.ProcessDialogKey(keyData);
		}
		#endregion		
	}
	#endregion
}
