/*
 * Turns exceptions into user-facing messages. GetExceptionParams lifts message, type and an
 * optional needTestConnection flag from a SoapException's Detail/Exception node into an
 * ExceptionResult. RegisterException uses that result to choose which box to show or whether to
 * show one at all. ProcessDBConcurrencyException offers a reload for concurrency faults and lets
 * every other fault propagate.
 */
using System;
using System.Data;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.Forms;
namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	internal static class ExceptionLogger
	{
		internal static ExceptionResult GetExceptionParams(SoapException ex)
		{
			ExceptionResult er = new ExceptionResult();
			if (ex != null)
			{
				er.Message = ex.Message;
				er.Type = ex.GetType().ToString();
				// Detail may be null. Without an Exception child, the result keeps ex.Message and
				// the CLR type name of the SoapException.
				XmlNode root = ex.Detail != null ? ex.Detail.SelectSingleNode("Exception") : null;
				if (root != null)
				{
					// Once the Exception node exists, its message and type attributes are read
					// without a null check; only needTestConnection is optional.
					er.Message = root.Attributes["message"].Value;
					er.Type = root.Attributes["type"].Value;
					XmlAttribute needTestConnection = root.Attributes["needTestConnection"];
					if (needTestConnection != null)
					{
						er.NeedTestConnection = bool.Parse(root.Attributes["needTestConnection"].Value);
					}
				}
			}
			return er;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "SoapException extends Exception.")]
		public static void RegisterException(Exception ex)
		{
			if (ex != null)
			{
				// Messages containing both "time" and "out", for example "The operation has timed
				// out", are dropped silently.
				if (!ex.Message.Contains("time") || !ex.Message.Contains("out"))
				{
					string msg = ex.Message;
					bool showMessageBox = true;
					SoapException soapException = ex as SoapException;
					if (soapException != null)
					{
						ExceptionResult er = GetExceptionParams(soapException);
						msg = er.Message;
						// When the server asks for a connection test, ExtendedMessageBox is shown
						// instead, and the standard error box below is suppressed.
						showMessageBox = !er.NeedTestConnection;
						if (!showMessageBox)
						{
							ExtendedMessageBox.Show(msg, "Error");
						}
					}
					else if (ex is InvalidOperationException)
					{
						msg = "Check connection parameters or web services configuration." + Environment.NewLine + Environment.NewLine;
						// Keeps at most the first 200 characters, adding "..." when the message is
						// cut.
						msg += ex.Message.Length < 200 ? ex.Message : ex.Message.Substring(0, 200) + "...";
					}
					if (showMessageBox)
					{
						MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		public static void ProcessDBConcurrencyException(SoapException ex, IController controller, bool recursive)
		{
			ExceptionResult exResult = GetExceptionParams(ex);
			// Compares type names as strings, because the type arrives as text in the SOAP detail.
			if (exResult.Type == typeof(DBConcurrencyException).ToString())
			{
				if (DialogResult.OK == MessageBox.Show(
					exResult.Message + Environment.NewLine +
					"Reload element(s)?", "Reload element(s)?",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Error))
				{
					controller.GetLatestVersion(recursive);
				}
			}
			else
			{
				// Any fault that is not a concurrency fault is thrown again to the caller.
				throw ex;
			}
		}

	}
}
