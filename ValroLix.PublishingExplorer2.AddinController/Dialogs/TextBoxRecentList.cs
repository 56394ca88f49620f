/*
 * Keeps a per-TextBox history of entered values in an XML file under the common add-in path and
 * feeds it back as autocomplete suggestions. The single instance is built on first access and
 * either loads the file or writes a new one holding only an empty root. Fill walks a control tree
 * and loads stored values into each autocompleting TextBox. AddNewToRecent walks the same way and
 * adds each non-empty text not already stored, but only in memory, so Save must follow to keep the
 * changes.
 */
namespace ValroLix.PublishingExplorer2.AddinController.Dialogs {
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;
	using ValroLix.PublishingExplorer2.AddinController.Properties;

	/// <summary>
	/// Class for storing TextBox autocomplete recent list
	/// </summary>
	internal class TextBoxRecentList {

		/// <summary>
		/// Singleton
		/// </summary>
		private static TextBoxRecentList instance;

		/// <summary>
		/// Singleton property
		/// </summary>
		public static TextBoxRecentList Instance {
			get {
				if (instance == null) {
					instance = new TextBoxRecentList();
				}
				return instance;
			}
		}

		/// <summary>
		/// Xml document for storing 
		/// </summary>
		private XmlDocument document;

		/// <summary>
		/// Recent File name
		/// </summary>
		private static string RecentListFileName {
			get {
				return Settings.Default.CommonAddinPath + @"\RecentList.xml";
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private TextBoxRecentList() {
			document = new XmlDocument();
			// An existing file is loaded as is; otherwise a document with an empty root element is
			// saved at once, so later runs find the file.
			if (File.Exists(RecentListFileName)) {
				document.Load(RecentListFileName);
			} else {
				XmlNode root = document.CreateNode(XmlNodeType.Element, "root", string.Empty);
				document.AppendChild(root);
				Save();
			}
		}

		/// <summary>
		/// Fill TB recent from the document
		/// </summary>
		/// <param name="cc">Control collection</param>
		public void Fill(Control.ControlCollection cc) {
			if (cc != null) {
				foreach (Control c in cc) {
					TextBox tb = c as TextBox;
					if (tb != null) {
						if (tb.AutoCompleteMode != AutoCompleteMode.None) {
							// Values are stored under an element named after the TextBox's Name,
							// so each box keeps its own list.
							XmlNode boxNode = document.SelectSingleNode(string.Format("//root/{0}", tb.Name));
							if ((boxNode != null) && (boxNode.ChildNodes.Count > 0)) {
								string[] recentValues = new string[boxNode.ChildNodes.Count];
								for (int i = 0; i < recentValues.Length; i++) {
									recentValues[i] = boxNode.ChildNodes[i].Attributes["value"].Value;
								}
								tb.AutoCompleteCustomSource.AddRange(recentValues);
								// With exactly one stored value the box is also prefilled with it;
								// with two or more, the values are only offered as suggestions.
								if (recentValues.Length == 1) {
									tb.Text = recentValues[0];
								}
							}
						}
					} else {
						// Controls that are not TextBoxes are searched recursively, so boxes
						// inside panels or group boxes are reached.
						this.Fill(c.Controls);
					}
				}
			}
		}

		/// <summary>
		/// Add TBs texts to recent and save it
		/// </summary>
		public void AddNewToRecent(Control.ControlCollection cc) {
			if (cc != null) {
				foreach (Control c in cc) {
					TextBox tb = c as TextBox;
					if (tb != null) {
						if ((tb.AutoCompleteMode != AutoCompleteMode.None) && (tb.Text.Length > 0)) {
							XmlNode boxNode = document.SelectSingleNode(string.Format("//root/{0}", tb.Name));
							XmlNode itemNode = null;
							if (boxNode == null) {
								boxNode = document.CreateNode(XmlNodeType.Element, tb.Name, string.Empty);
								document.DocumentElement.AppendChild(boxNode);
							} else {
								// Existing items are scanned so a repeated text is not stored
								// twice; entering "abc" in two sessions leaves one item.
								foreach (XmlNode item in boxNode.SelectNodes("item")) {
									XmlAttribute itemValue = item.Attributes["value"];
									if ((itemValue != null) && (itemValue.Value == tb.Text)) {
										itemNode = item;
										break;
									}
								}
							}
							if (itemNode == null) {
								itemNode = document.CreateNode(XmlNodeType.Element, "item", string.Empty);
								XmlAttribute attr = document.CreateAttribute("value");
								attr.Value = tb.Text;
								itemNode.Attributes.Append(attr);
								boxNode.AppendChild(itemNode);
							}
						}
					} else {
						this.AddNewToRecent(c.Controls);
					}
				}
			}
		}

		/// <summary>
		/// Save recent file to maintain new links into it
		/// </summary>
		public void Save() {
			// Overwrites the file with the whole in-memory document.
			document.Save(RecentListFileName);
		}
	}
}
