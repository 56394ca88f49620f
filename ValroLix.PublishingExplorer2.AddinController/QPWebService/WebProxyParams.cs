/*
 * Holds a proxy's host, port and credentials as plain settable properties so XmlSerializer can
 * write and read them, and turns them into or out of a WebProxy. FromProxy reads a WebProxy's
 * address and NetworkCredential into a new instance, and CreateProxy builds a fresh WebProxy from
 * the stored values.
 */
namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Net;
	using System.Xml.Serialization;

	/// <summary>
	/// Proxy of a connection. The credentials are kept as plain strings, so that they come back
	/// whole from the XML file.
	/// </summary>
	public class WebProxyParams
	{
		private string host;
		private int port;
		private string userName;
		private string password;
		private string domain;

		public string Host
		{
			get { return host; }
			set { host = value; }
		}

		public int Port
		{
			get { return port; }
			set { port = value; }
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public string Domain
		{
			get { return domain; }
			set { domain = value; }
		}

		/// <summary>
		/// The credential object stays out of the XML, which stores its three parts through
		/// UserName, Password and Domain; the getter builds a new NetworkCredential on each read,
		/// even when all three are null.
		/// </summary>
		[XmlIgnore]
		public NetworkCredential Credentials
		{
			get { return new NetworkCredential(userName, password, domain); }
			set
			{
				userName = value.UserName;
				password = value.Password;
				domain = value.Domain;
			}
		}

		internal WebProxy CreateProxy()
		{
			WebProxy webProxy = new WebProxy(host, port);
			webProxy.Credentials = Credentials;
			return webProxy;
		}

		/// <summary>
		/// Null when no proxy is set.
		/// </summary>
		internal static WebProxyParams FromProxy(WebProxy webProxy)
		{
			WebProxyParams result = null;
			// A proxy without an address gives null, just like no proxy at all.
			if (webProxy != null && webProxy.Address != null)
			{
				result = new WebProxyParams();
				result.Host = webProxy.Address.Host;
				result.Port = webProxy.Address.Port;
				NetworkCredential credential = webProxy.Credentials as NetworkCredential;
				// Credentials of any other type, such as a CredentialCache, are not kept, and the
				// three strings stay null.
				if (credential != null)
				{
					result.Credentials = credential;
				}
			}
			return result;
		}
	}
}
