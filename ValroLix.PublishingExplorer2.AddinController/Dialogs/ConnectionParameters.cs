/*
 * Builds a panel of labelled text boxes for the service address, login, password, customer code
 * and proxy settings, placed down the panel in 26-pixel steps. The fields are internal so that the
 * owning dialogs fill and read them directly. Checking the proxy box enables or disables all five
 * proxy boxes together.
 */
using System;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Web service URL, credentials and proxy of a connection. The proxy boxes are enabled only
    /// while "Use proxy" is checked.
    /// </summary>
    internal class ConnectionParameters : UserControl
    {
        internal TextBox txtURL;
        internal TextBox txtLogin;
        internal TextBox txtPassword;
        internal TextBox txtCustomerCode;
        internal CheckBox cbUseProxy;
        internal TextBox txtHost;
        internal TextBox txtPort;
        internal TextBox txtCredentialUserName;
        internal TextBox txtCredentialPassword;
        internal TextBox txtCredentialDomain;

        public ConnectionParameters()
        {
            InitializeComponent();
            // Runs the handler once so that the proxy boxes start disabled to match the unchecked
            // box. CheckedChanged fires only on a later change.
            cbUseProxy_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts the label 3 pixels below the top of its box so that their text lines up. For
        /// example, top 29 puts the label at (3, 32) and the 250-wide box at (110, 29).
        /// </summary>
        private TextBox AddField(string label, string name, int top, bool recent)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new System.Drawing.Point(3, top + 3);
            lbl.Text = label;
            TextBox txt = new TextBox();
            txt.BorderStyle = BorderStyle.FixedSingle;
            txt.Location = new System.Drawing.Point(110, top);
            txt.Name = name;
            txt.Size = new System.Drawing.Size(250, 20);
            // The two password boxes pass false, so their values are never offered for completion.
            if (recent)
            {
                // Remembered values are offered by TextBoxRecentList.
                txt.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                txt.AutoCompleteSource = AutoCompleteSource.CustomSource;
            }
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            return txt;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtURL = AddField("Web service URL:", "txtURL", 3, true);
            this.txtLogin = AddField("Login:", "txtLogin", 29, true);
            this.txtPassword = AddField("Password:", "txtPassword", 55, false);
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtCustomerCode = AddField("Customer code:", "txtCustomerCode", 81, true);
            this.cbUseProxy = new CheckBox();
            this.cbUseProxy.AutoSize = true;
            this.cbUseProxy.FlatStyle = FlatStyle.Flat;
            this.cbUseProxy.Location = new System.Drawing.Point(6, 109);
            this.cbUseProxy.Name = "cbUseProxy";
            this.cbUseProxy.Text = "Use proxy";
            this.cbUseProxy.CheckedChanged += new EventHandler(this.cbUseProxy_CheckedChanged);
            this.Controls.Add(this.cbUseProxy);
            this.txtHost = AddField("Proxy host:", "txtHost", 133, true);
            this.txtPort = AddField("Proxy port:", "txtPort", 159, true);
            this.txtCredentialUserName = AddField("Proxy user:", "txtCredentialUserName", 185, true);
            this.txtCredentialPassword = AddField("Proxy password:", "txtCredentialPassword", 211, false);
            this.txtCredentialPassword.UseSystemPasswordChar = true;
            this.txtCredentialDomain = AddField("Proxy domain:", "txtCredentialDomain", 237, true);
            this.Name = "ConnectionParameters";
            this.Size = new System.Drawing.Size(365, 262);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            txtHost.Enabled = txtPort.Enabled = cbUseProxy.Checked;
            txtCredentialUserName.Enabled = txtCredentialPassword.Enabled = txtCredentialDomain.Enabled = cbUseProxy.Checked;
        }
    }
}
