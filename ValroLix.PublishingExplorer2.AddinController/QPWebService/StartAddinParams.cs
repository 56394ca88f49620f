namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Net;
	using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;

	/// <summary>
	/// What a connection needs to reach the web service again: URL, security header and proxy,
	/// with the user id and the expanded tree nodes. It is kept as
	/// &lt;connection&gt;-addinParams.xml beside the offline data.
	/// </summary>
	public class StartAddinParams
	{
		private SecurityHeader securityHeader;
		private string url;
		private WebProxyParams proxy;
		private decimal userId;
		private string[] expandedTreeNodes;

		public SecurityHeader SecurityHeader
		{
			get { return securityHeader; }
			set { securityHeader = value; }
		}

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		public WebProxyParams Proxy
		{
			get { return proxy; }
			set { proxy = value; }
		}

		public decimal UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string[] ExpandedTreeNodes
		{
			get { return expandedTreeNodes; }
			set { expandedTreeNodes = value; }
		}

		/// <summary>
		/// Sets URL, security header and proxy on the client.
		/// </summary>
		internal void Restore(ProgressClient webService, out decimal restoredUserId, out string[] restoredExpandedTreeNodes)
		{
			webService.Url = url;
			webService.SecurityHeaderValue = securityHeader;
			webService.Proxy = proxy != null ? proxy.CreateProxy() : null;
			restoredUserId = userId;
			restoredExpandedTreeNodes = expandedTreeNodes;
		}

		/// <summary>
		/// Takes URL, security header and proxy from the client.
		/// </summary>
		internal void Save(ProgressClient webService, decimal currentUserId, string[] currentExpandedTreeNodes)
		{
			url = webService.Url;
			securityHeader = webService.SecurityHeaderValue;
			proxy = WebProxyParams.FromProxy(webService.Proxy as WebProxy);
			userId = currentUserId;
			expandedTreeNodes = currentExpandedTreeNodes;
		}
	}
}
