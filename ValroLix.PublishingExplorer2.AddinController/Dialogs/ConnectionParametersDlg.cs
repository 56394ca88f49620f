/*
 * Edits the address, login, password, customer code and proxy of an existing web service client.
 * Init must run before the dialog is shown: it copies the client's values into the embedded panel
 * and keeps the client. When the dialog closes with OK, the form check runs first, and only if it
 * passes are the trimmed values written back into that same client. Closing with Cancel leaves the
 * client untouched.
 */
using System;
using System.Net;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Changes URL, credentials and proxy of a connection's live web service client. They are
    /// saved with the connection's offline data.
    /// </summary>
    internal class ConnectionParametersDlg : Form
    {
        private ConnectionParameters connectionParameters;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// This is the client given to Init. The closing handler writes into it, so Init must come
        /// first.
        /// </summary>
        private ProgressClient webService;

        public ConnectionParametersDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.connectionParameters = new ConnectionParameters();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.connectionParameters.Location = new System.Drawing.Point(12, 12);
            this.connectionParameters.TabIndex = 0;

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(198, 284);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(289, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 319);
            this.Controls.Add(this.connectionParameters);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ConnectionParametersDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connection parameters";
            this.FormClosing += new FormClosingEventHandler(this.ConnectionParametersDlg_FormClosing);
            this.ResumeLayout(false);
        }

        public void Init(ProgressClient client)
        {
            webService = client;
            ConnectionParameters cp = connectionParameters;
            cp.txtURL.Text = client.Url;
            cp.txtLogin.Text = client.SecurityHeaderValue.Username;
            cp.txtPassword.Text = client.SecurityHeaderValue.Password;
            cp.txtCustomerCode.Text = client.SecurityHeaderValue.CustomerCode;
            // The as cast gives null for a proxy of another type. When no proxy parameters result,
            // the box stays unchecked and the proxy boxes stay empty.
            WebProxyParams proxy = WebProxyParams.FromProxy(client.Proxy as WebProxy);
            // Changing Checked raises the panel's handler, which enables the proxy boxes to match.
            cp.cbUseProxy.Checked = proxy != null;
            if (proxy != null)
            {
                cp.txtHost.Text = proxy.Host;
                cp.txtPort.Text = proxy.Port.ToString();
                cp.txtCredentialUserName.Text = proxy.UserName;
                cp.txtCredentialPassword.Text = proxy.Password;
                cp.txtCredentialDomain.Text = proxy.Domain;
            }
        }

        private void ConnectionParametersDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // A failed check keeps the dialog open and writes nothing to the client.
                e.Cancel = !FormChecker.Check(this);
                if (!e.Cancel)
                {
                    ConnectionParameters cp = connectionParameters;
                    webService.Url = cp.txtURL.Text.Trim();
                    webService.SecurityHeaderValue.Username = cp.txtLogin.Text.Trim();
                    webService.SecurityHeaderValue.Password = cp.txtPassword.Text.Trim();
                    webService.SecurityHeaderValue.CustomerCode = cp.txtCustomerCode.Text.Trim();
                    WebProxyParams proxy = null;
                    if (cp.cbUseProxy.Checked)
                    {
                        proxy = new WebProxyParams();
                        proxy.Host = cp.txtHost.Text.Trim();
                        // The port text is trimmed before conversion, so "8080 " becomes 8080.
                        proxy.Port = Convert.ToInt32(cp.txtPort.Text.Trim());
                        proxy.Credentials = new NetworkCredential(cp.txtCredentialUserName.Text.Trim(), cp.txtCredentialPassword.Text.Trim(), cp.txtCredentialDomain.Text.Trim());
                    }
                    // With the box unchecked, the client's proxy becomes null, which drops any
                    // earlier proxy.
                    webService.Proxy = proxy != null ? proxy.CreateProxy() : null;
                }
            }
        }
    }
}
