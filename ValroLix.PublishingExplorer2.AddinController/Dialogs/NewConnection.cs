/*
 * Collects a new connection's name, parameters and offline choice, which the caller reads from the
 * internal fields after an OK close. On load, the text boxes are filled with remembered values. On
 * an OK close, the form check runs first and then the name check. Only when both pass are the
 * entered values added to the recent list and saved.
 */
using System;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Loaders;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Asks for the name and the parameters of a new connection. The name becomes a folder and a
    /// tree node, so symbols that the tree would change are refused.
    /// </summary>
    internal class NewConnection : Form
    {
        private Label lblConnectionName;
        internal TextBox txtConnectionName;
        internal CheckBox cbSaveDataOffline;
        internal ConnectionParameters connectionParameters;
        private Button btnOK;
        private Button btnCancel;

        public NewConnection()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblConnectionName = new Label();
            this.txtConnectionName = new TextBox();
            this.cbSaveDataOffline = new CheckBox();
            this.connectionParameters = new ConnectionParameters();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblConnectionName.AutoSize = true;
            this.lblConnectionName.Location = new System.Drawing.Point(15, 15);
            this.lblConnectionName.Text = "Connection name:";

            this.txtConnectionName.BorderStyle = BorderStyle.FixedSingle;
            this.txtConnectionName.Location = new System.Drawing.Point(122, 12);
            this.txtConnectionName.Name = "txtConnectionName";
            this.txtConnectionName.Size = new System.Drawing.Size(250, 20);
            this.txtConnectionName.TabIndex = 0;

            this.connectionParameters.Location = new System.Drawing.Point(12, 38);
            this.connectionParameters.TabIndex = 1;

            this.cbSaveDataOffline.AutoSize = true;
            this.cbSaveDataOffline.Checked = true;
            this.cbSaveDataOffline.FlatStyle = FlatStyle.Flat;
            this.cbSaveDataOffline.Location = new System.Drawing.Point(18, 308);
            this.cbSaveDataOffline.Name = "cbSaveDataOffline";
            this.cbSaveDataOffline.TabIndex = 2;
            this.cbSaveDataOffline.Text = "Save data offline";

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(198, 334);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(289, 334);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 369);
            this.Controls.Add(this.lblConnectionName);
            this.Controls.Add(this.txtConnectionName);
            this.Controls.Add(this.connectionParameters);
            this.Controls.Add(this.cbSaveDataOffline);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "NewConnection";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add new connection";
            this.Load += new EventHandler(this.NewConnection_Load);
            this.FormClosing += new FormClosingEventHandler(this.NewConnection_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void NewConnection_Load(object sender, EventArgs e)
        {
            TextBoxRecentList.Instance.Fill(this.Controls);
        }

        private void NewConnection_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                e.Cancel = !FormChecker.Check(this);
                // The name passes only if normalizing it changes nothing. The check is skipped
                // once the form check has failed.
                if (!e.Cancel && LoaderStrategy.NormalizeTreeNodeName(txtConnectionName.Text) != txtConnectionName.Text)
                {
                    MessageBox.Show(Resources.ForbiddenSymbolsInConnectionName, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                if (!e.Cancel)
                {
                    // Values are remembered only for an accepted dialog, so refused input never
                    // enters the recent list.
                    TextBoxRecentList.Instance.AddNewToRecent(this.Controls);
                    TextBoxRecentList.Instance.Save();
                }
            }
        }
    }
}
