using System;
using System.Diagnostics;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	/// <summary>
	/// Contains methods to interact with web browser
	/// </summary>
	internal static class Browser
	{
		/// <summary>
		/// Hands the URL to the browser. Mono finds the desktop's launcher for a URL but does not
		/// start it, so there the launcher (xdg-open) is started as a program.
		/// </summary>
		private static void Start(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				Process.Start("xdg-open", url);
			}
		}

		/// <summary>
		/// Opens info about selected element in backend
		/// </summary>
		public static void OpenElementInBackend()
		{
            if (AddinManager.Instance.Tree.SingleSelection)
            {
                ControllerBase controller = AddinManager.Instance.Tree.SelectedNode.Tag as ControllerBase;
                if (controller != null)
                {
                    string res = controller.GetElementInfoPageLocation();
                    if (!string.IsNullOrEmpty(res))
                    {
                        Start(res);
                    }
                }
            }
	    }
		/// <summary>
		/// Opens article list for selected element in backend
		/// </summary>
		public static void OpenArticleListInBackend()
		{
			if (AddinManager.Instance.Tree.SingleSelection)
			{
				ControllerBase controller = AddinManager.Instance.Tree.SelectedNode.Tag as ControllerBase;
				if (controller != null)
				{
					string res = controller.GetArticleListPageLocation();
					if (!string.IsNullOrEmpty(res))
					{
						Start(res);
                        return;
					}
                    // Shown only when a controller exists but gave no location.
                    MessageBox.Show("Unable to determine url to navigate to articles");
				}
			}
		}

        private static string OpenFrontEnd(string columnDNS, string columnVirtualRootName)
        {
            string error = string.Empty;
            if (AddinManager.Instance.Tree.SingleSelection)
            {
                //Получение данных сайта для выбранного элемента
                //По ним проверяется, заданы ли DNS и виртуальный корень
                System.Data.DataRow siteData = SiteController.GetSiteController(AddinManager.Instance.Tree.SelectedNode).BrowsablePresentation.Row;

                object webSite = siteData[columnDNS];
                object virtualRoot = siteData[columnVirtualRootName];
                if (webSite == DBNull.Value)
                {
                    error = "Set DNS in site properties";
                }
                else if (virtualRoot == DBNull.Value)
                {
                    error = "Set virtual root in site properties";
                }
                else
                {
                    Start(string.Format(@"http://{0}{1}", webSite, virtualRoot));
                }
            }
            return error;
        }

        /// <summary>
        /// Opens selected site's front-end
        /// </summary>
        public static void OpenLiveFrontEnd()
        {
            string error = OpenFrontEnd("DNS", "LIVE_VIRTUAL_ROOT");
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, "Error");
            }
        }
        /// <summary>
        /// Opens selected site's front-end for preview
        /// </summary>
        public static void OpenStageFrontEnd()
        {
            // Stage settings that are missing fall back silently to the live site.
            string error = OpenFrontEnd("STAGE_DNS", "STAGE_VIRTUAL_ROOT");
            if (!string.IsNullOrEmpty(error))
            {
                OpenLiveFrontEnd();
            }
        }

        /// <summary>
        /// Opens page history for selected node
        /// </summary>
        internal static void OpenFormatHistory()
        {
            if (AddinManager.Instance.Tree.SingleSelection)
            {
                ControllerBase controller = AddinManager.Instance.Tree.SelectedNode.Tag as ControllerBase;
                if (controller != null)
                {
                    string res = controller.GetOpenFormatHistoryPageLocation();
                    if (!string.IsNullOrEmpty(res))
                    {
                        Start(res);
                    }
                }
            }

        }
	}
}
