/*
 * Small modal OK/Cancel dialog whose only option is the recursive checkbox. The checkbox is an
 * internal field that callers read after the dialog closes, and Enter and Esc map to OK and
 * Cancel.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    internal class GetLatestVersion : Form
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.CheckBox recursive;

        public GetLatestVersion()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.recursive = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(124, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(124, 43);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.recursive.AutoSize = true;
            this.recursive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recursive.Location = new System.Drawing.Point(12, 8);
            this.recursive.Name = "recursive";
            this.recursive.Size = new System.Drawing.Size(66, 17);
            this.recursive.TabIndex = 0;
            this.recursive.Text = "recursive";
            this.recursive.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.recursive.UseVisualStyleBackColor = true;

            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(215, 76);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(recursive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GetLatestVersion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Get latest version";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
