using System;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.ComponentModel.Design;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	public static class ObjectViewer
	{
		/// <summary>
		/// Shows every public instance property and its value in a message box; null target shows
		/// nothing. Indexed properties (an indexer) have no single value and are skipped; a getter
		/// that throws makes GetValue throw.
		/// </summary>
		public static void ViewObjectProperties(object targetObject)
		{
			StringBuilder sb = new StringBuilder();
			if (targetObject != null)
			{
				Type type = targetObject.GetType();
				PropertyInfo[] properties = type.GetProperties();
				foreach (PropertyInfo property in properties)
				{
					if (property.GetIndexParameters().Length > 0)
						continue;
					string propertyName = property.Name;
					object value = property.GetValue(targetObject, null);
					sb.AppendLine(string.Format("{0}: {1}", propertyName, value ?? "null"));
				}
				MessageBox.Show(sb.ToString());
			}
		}
	}
}
