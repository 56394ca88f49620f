/*
 * Works out, from a format node's place in the tree, whether it belongs to a page, a template or a
 * template body, and whether it is markup or code-behind. It then builds that file's path inside
 * the site's project. The constructor splits the node's FullPath, branches on the sixth segment,
 * and walks a fixed number of Parent links to pick up the element controllers it needs. The name
 * properties read columns from those elements' rows, returning empty when an element was not set.
 * FilePath joins the folder and file names onto the project's FileName.
 */
using System;
using System.Linq;
using System.IO;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using EnvDTE;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	class FormatControllerPathHelper
	{
		public enum OwnerTypeValues { PAGE, TEMPLATE, TEMPLATE_BODY };
		public enum FormatTypeValues { PRESENTATION, CODEBEHIND };

		private OwnerTypeValues ownerType;
		private FormatTypeValues formatType;

		private TreeNode elementTreeNode;

		/// <summary>
		/// Which of these are set depends on the owner: PAGE sets all four, TEMPLATE sets all but
		/// the page element, and TEMPLATE_BODY sets only the template element.
		/// </summary>
		private ElementController parentFormatElement;
		private ElementController parentTemplateElement;
		private ElementController parentPageElement;
		private ElementController parentObjectElement;

		public string TemplateName
		{
			get
			{
				if (parentTemplateElement == null)
					return string.Empty;
				else
				  return parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
			}
		}

		/// <summary>
		/// No null check on the template element, which every owner branch sets. A non-empty folder
		/// gets a trailing backslash, so "main" becomes "main\" and an empty value stays empty.
		/// </summary>
		public string TemplateFolderName
		{
			get
			{
				string s = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
				if (string.IsNullOrEmpty(s))
					return string.Empty;
				else
					return string.Format(@"{0}\", s);
			}
		}

		public string PageName
		{
			get
			{
				if (parentPageElement == null)
					return string.Empty;
				else
					return parentPageElement.BrowsablePresentation.Row["PAGE_FILENAME"].ToString();
			}
		}

		/// <summary>
		/// Nests the page folder under the template folder. With template folder "t\" and page
		/// folder "p", the result is "t\p\"; an empty page folder gives just "t\".
		/// </summary>
		public string PageFolderName
		{
			get
			{
				string s = this.parentPageElement.BrowsablePresentation.Row["page_folder"].ToString();
				if (string.IsNullOrEmpty(s))
					return TemplateFolderName;
				else
					return string.Format(@"{0}{1}\", TemplateFolderName, s);
			}
		}

		public string ObjectName
		{
			get
			{
				if (parentObjectElement == null)
					return string.Empty;
				else
					return parentObjectElement.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
			}
		}

		public string FormatName
		{
			get
			{
				if (parentFormatElement == null)
					return string.Empty;
				else
					return parentFormatElement.BrowsablePresentation.Row["NET_FORMAT_NAME"].ToString();
			}
		}

		public string RelativePath
		{
			get
			{
				return elementTreeNode.FullPath;
			}
		}

		/// <summary>
		/// A template body takes its language from the template row, because no object element is
		/// set for it; the other owners use the object row.
		/// </summary>
		public string NETLanguageName
		{
			get
			{
				int netLanguageId;

				if (this.OwnerType == OwnerTypeValues.TEMPLATE_BODY)
					netLanguageId = ElementLoader.GetNetLanguageId(this.parentTemplateElement.BrowsablePresentation.Row);
				else
					netLanguageId = ElementLoader.GetNetLanguageId(this.parentObjectElement.BrowsablePresentation.Row);

				return ElementLoader.GetNetLanguageName(netLanguageId);
			}
		}

		public OwnerTypeValues OwnerType { get { return this.ownerType; } }
		public FormatTypeValues FormatType { get { return this.formatType; } }

		/// <summary>
		/// If the sixth segment matches none of the three names, the fields keep their defaults:
		/// ownerType PAGE, formatType PRESENTATION, and every parent element null.
		/// </summary>
		public FormatControllerPathHelper(TreeNode formatNode)
		{
			// определяем тип FormatController и создаем ElementController'ы необходимые для просмотра
			this.elementTreeNode = formatNode;

			// The path must have at least six segments, because index 5 is read before any branch
			// is chosen.
			string[] pathParts = formatNode.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray());
			if (pathParts[5].Equals("Template Pages"))
			{
				// Page
				this.ownerType = OwnerTypeValues.PAGE;
				// Fixed depths: the format element is one level up, the object three, the page
				// five and the template seven.
				this.parentFormatElement = (ElementController)this.elementTreeNode.Parent.Tag;
				this.parentObjectElement = (ElementController)this.elementTreeNode.Parent.Parent.Parent.Tag;
				this.parentPageElement = (ElementController)this.elementTreeNode.Parent.Parent.Parent.Parent.Parent.Tag;
				this.parentTemplateElement = (ElementController)this.elementTreeNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Tag;
				// Only the text before the first dot of segment 11 is compared. "Presentation"
				// gives PRESENTATION, and any other value gives CODEBEHIND.
				if (pathParts[11].Split('.')[0].Equals("Presentation"))
					this.formatType = FormatControllerPathHelper.FormatTypeValues.PRESENTATION;
				else
					this.formatType = FormatControllerPathHelper.FormatTypeValues.CODEBEHIND;
				return;
			}

			if (pathParts[5].Equals("Template Objects"))
			{
				// Template
				this.ownerType = OwnerTypeValues.TEMPLATE;
				this.parentFormatElement = (ElementController)this.elementTreeNode.Parent.Tag;
				this.parentObjectElement = (ElementController)this.elementTreeNode.Parent.Parent.Parent.Tag;
				this.parentTemplateElement = (ElementController)this.elementTreeNode.Parent.Parent.Parent.Parent.Parent.Tag;
				if (pathParts[9].Split('.')[0].Equals("Presentation"))
					this.formatType = FormatControllerPathHelper.FormatTypeValues.PRESENTATION;
				else
					this.formatType = FormatControllerPathHelper.FormatTypeValues.CODEBEHIND;
				return;
			}

			if (pathParts[5].Equals("Template Body"))
			{
				// Template Body
				this.ownerType = OwnerTypeValues.TEMPLATE_BODY;
				// The template element is two levels up here, and the type comes from segment 6.
				this.parentTemplateElement = (ElementController)this.elementTreeNode.Parent.Parent.Tag;
				if (pathParts[6].Split('.')[0].Equals("Presentation"))
					this.formatType = FormatControllerPathHelper.FormatTypeValues.PRESENTATION;
				else
					this.formatType = FormatControllerPathHelper.FormatTypeValues.CODEBEHIND;
				return;
			}
		}

		/// <summary>
		/// Example for a page owner with page folder "t\p\", page file "index.aspx", object "news",
		/// format "list" and language name L: the folder is "t\p\page_controls__index_aspx\" and
		/// the file is "news_list.ascx", or "news_list.ascx.L" for code-behind. A template body
		/// uses only the template name, such as "T.ascx".
		/// </summary>
		public string FilePath
		{
			get
			{
				// получаем путь к файлу
				string folderName;
				switch (this.ownerType)
				{
					case OwnerTypeValues.PAGE:
						folderName = string.Format(@"{0}page_controls__{1}\",
							this.PageFolderName, this.PageName.Replace(".", "_"));
						break;
					case OwnerTypeValues.TEMPLATE:
					case OwnerTypeValues.TEMPLATE_BODY:
						folderName = string.Format(@"{0}template_controls__{1}\",
							this.TemplateFolderName, this.TemplateName);
						break;
					default:
						folderName = @"folder_name_error\";
						break;
				}

				string fileName;
				if (this.OwnerType != OwnerTypeValues.TEMPLATE_BODY)
				{
					switch (formatType)
					{
						case FormatTypeValues.CODEBEHIND:
							fileName = string.Format("{0}_{1}.ascx.{2}", this.ObjectName, this.FormatName, this.NETLanguageName);
							break;
						case FormatTypeValues.PRESENTATION:
							fileName = string.Format("{0}_{1}.ascx", this.ObjectName, this.FormatName);
							break;
						default:
							fileName = string.Format("file_name_{0}.error", this.elementTreeNode.Index);
							break;
					}

				}
				else
				{
					switch (this.formatType)
					{
						case FormatTypeValues.CODEBEHIND:
							fileName = string.Format("{0}.ascx.{1}", this.TemplateName, this.NETLanguageName);
							break;
						case FormatTypeValues.PRESENTATION:
							fileName = string.Format("{0}.ascx", this.TemplateName);
							break;
						default:
							fileName = string.Format("file_name_{0}.error", this.elementTreeNode.Index);
							break;
					}
				}

				Project project = SiteController.GetSiteController(this.elementTreeNode).GetProject();
				// The folder and file are combined first, then rooted at the project's FileName.
				return Path.Combine(project.FileName, Path.Combine(folderName, fileName));
			}
		}
	}
}
