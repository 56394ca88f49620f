/*
 * Wraps a connection's web service client for a property grid. The grid shows the URL, login and
 * customer code, all read live from the client, under the Connection category. None of these
 * properties has a setter; the Url property names an editor type for the grid to use.
 */
using System.ComponentModel;
using System.Drawing.Design;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    /// <summary>
    /// What the Properties window shows for a connection node. The URL opens the connection
    /// parameters dialog.
    /// </summary>
    public class ConnectionPresentation
    {
        private ProgressClient webService;

        internal ConnectionPresentation(ProgressClient webService)
        {
            this.webService = webService;
        }

        /// <summary>
        /// The property is internal, so the grid, which lists public properties, does not show it.
        /// </summary>
        internal ProgressClient WebService
        {
            get { return webService; }
        }

        [Category("Connection")]
        [DisplayName("URL")]
        [Description("Web service URL, credentials and proxy of the connection")]
        [Editor(typeof(ConnectionParametersEditor), typeof(UITypeEditor))]
        public string Url
        {
            // Url needs no header check because it is read from the client itself.
            get { return webService.Url; }
        }

        [Category("Connection")]
        [DisplayName("Login")]
        public string Login
        {
            // This returns an empty string when the client has no security header, so the grid
            // shows a blank instead of failing on null.
            get { return webService.SecurityHeaderValue != null ? webService.SecurityHeaderValue.Username : string.Empty; }
        }

        [Category("Connection")]
        [DisplayName("Customer code")]
        public string CustomerCode
        {
            get { return webService.SecurityHeaderValue != null ? webService.SecurityHeaderValue.CustomerCode : string.Empty; }
        }
    }
}
