/*
 * Classifies a tree node as a template, a template object or format, a page, or a page object or
 * format from the number of parts in its full path and the text of part 5. It also picks up the
 * ElementController tags of the node and of ancestors at fixed distances. InitFields, called last
 * by the constructor, copies names, folders and the .NET language name from those controllers'
 * rows into fields. Each plain path property builds a relative path from those copies, while its
 * Actual twin rereads the rows on every read, so the two differ once a row changes. The WithNew
 * methods substitute one name part and omit the leading folders.
 */
using System;
using System.Web;
using System.Windows.Forms;

using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Loaders;


namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	class ElementControllerPathHelper
	{
		/// <summary>
		/// Set once by the constructor from the node's place in the tree. UNDEFINED remains for any
		/// path the constructor does not match; then the Enclosed properties fall to their
		/// "undefined" branch, and ElementName and ActualElementName return an empty string.
		/// </summary>
		public enum ElementTypes
		{
			UNDEFINED,
			TEMPLATE,
			TEMPLATE_OBJECT,
			TEMPLATE_OBJECT_FORMAT,
			TEMPLATE_PAGE,
			TEMPLATE_PAGE_OBJECT,
			TEMPLATE_PAGE_OBJECT_FORMAT
		}

		public enum EnclosedFileTypes
		{
			PRESENTATION,
			CODEBEHIND,
			PARTIAL,
			NOFILES
		}
		

		/// <summary>
		/// Copies taken by InitFields from the rows. They stay as read until InitFields runs again,
		/// and fields a type does not use stay null, for example parentPageName for
		/// TEMPLATE_OBJECT.
		/// </summary>
		ElementTypes elementType;
		string parentTemplateName;
		string parentTemplateFolderName;
		string parentPageName;
		string parentPageFolderName;
		string parentObjectName;
		string elementName;
		string elementNETLanguage;
		/// <summary>
		/// Controllers taken from node.Tag and ancestor tags. Only those the matched type needs are
		/// set, so an Actual owner property that dereferences an unset one throws
		/// NullReferenceException for that type.
		/// </summary>
		ElementController parentTemplateElement;
		ElementController parentPageElement;
		ElementController parentObjectElement;
		ElementController elementController;

		/// <summary>
		/// Every tag read here is cast to ElementController, so a Tag holding another type makes
		/// the cast throw InvalidCastException, while a null Tag casts to null and fails later in
		/// InitFields.
		/// </summary>
		public ElementControllerPathHelper(TreeNode node)
		{
   // Parts are counted after splitting FullPath on the tree's path separator. A template node sits
   // at part index 4, so its path has 5 parts. Every deeper kind has a grouping node at index 5
   // whose text selects the objects or the pages branch. The Length > 5 test runs before the index
   // 5 read, so that part is only read when it exists.
   if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 5)
			{
				elementController = (ElementController)node.Tag;
				elementType = ElementTypes.TEMPLATE;
			}
			else if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length > 5 && node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray())[5].Equals("Template Objects"))
			{

				// Определяем параметры и тип элемента по пути на дереве
				if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 7)
				{
					// A template object has 7 parts: the node is at index 6, its parent is the
					// "Template Objects" group at 5, and the template at 4 is two levels up.
					elementController = (ElementController)node.Tag;
					parentTemplateElement = (ElementController)node.Parent.Parent.Tag;
					elementType = ElementTypes.TEMPLATE_OBJECT;
				}
				else if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 9)
				{
					// With 9 parts the format is at index 8. Two levels up (index 6) is its object
					// and four levels up (index 4) is the template, each step skipping one
					// grouping node.
					elementController = (ElementController)node.Tag;
					parentObjectElement = (ElementController)node.Parent.Parent.Tag;
					parentTemplateElement = (ElementController)node.Parent.Parent.Parent.Parent.Tag;
					elementType = ElementTypes.TEMPLATE_OBJECT_FORMAT;
				}
			}
			else if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length > 5 && node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray())[5].Equals("Template Pages"))
			{
				// Under "Template Pages" a page node at index 6 has 7 parts, and its template is
				// two levels up at index 4.
				if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 7)
				{
					elementController = (ElementController)node.Tag;
					parentTemplateElement = (ElementController)node.Parent.Parent.Tag;
					elementType = ElementTypes.TEMPLATE_PAGE;
				}
				else if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 9)
				{
					elementController = (ElementController)node.Tag;
					parentPageElement = (ElementController)node.Parent.Parent.Tag;
					parentTemplateElement = (ElementController)node.Parent.Parent.Parent.Parent.Tag;
					elementType = ElementTypes.TEMPLATE_PAGE_OBJECT;
				}
				else if (node.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray()).Length == 11)
				{
					// With 11 parts the format is at index 10, its object two levels up at 8, the
					// page four up at 6 and the template six up at 4. Any other part count in
					// either branch leaves elementType UNDEFINED and all controllers null.
					elementController = (ElementController)node.Tag;
					parentObjectElement = (ElementController)node.Parent.Parent.Tag;
					parentPageElement = (ElementController)node.Parent.Parent.Parent.Parent.Tag;
					parentTemplateElement = (ElementController)node.Parent.Parent.Parent.Parent.Parent.Parent.Tag;
					elementType = ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT;
				}
			}

			// Runs for every node, including UNDEFINED ones. For those, InitFields copies nothing
			// and elementNETLanguage stays null because elementController is null.
			InitFields();
		}

		// Поля, определяемые для каждого из элементов в целом
		public ElementTypes ElementType
		{
			get { return elementType; }
		}

		public string ElementNETLanguage
		{
			get { return elementNETLanguage; }
		}

		/// <summary>
		/// Rereads the language id from the element's current row through ElementLoader on each
		/// access, unlike ElementNETLanguage, which keeps the value from InitFields. With no
		/// controller it returns an empty string.
		/// </summary>
		public string ActualElementNETLanguage
		{
			get
			{
				if (elementController != null)
				{
					int netLanguageId = ElementLoader.GetNetLanguageId(elementController.BrowsablePresentation.Row);
					return ElementLoader.GetNetLanguageName(netLanguageId);
				}
				return string.Empty;
			}
		}

		// Поля, определяемые для каждого из элементов напрямую
		public string ElementName
		{
			get
			{
				// Every matched type returns the same cached field; only UNDEFINED maps to an
				// empty string instead of the null field.
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return elementName;
					case ElementTypes.TEMPLATE_PAGE: return elementName;
					case ElementTypes.TEMPLATE_OBJECT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return elementName;
					case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return elementName;
					default: return string.Empty;
				}
			}
		}

		public string ActualElementName
		{
			get
			{
				// Each type reads a different column from its own row: template name, page file
				// name, object name or format name. Objects and formats under pages use the same
				// columns as those under templates.
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return elementController.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					case ElementTypes.TEMPLATE_PAGE: return elementController.BrowsablePresentation.Row["PAGE_FILENAME"].ToString();
					case ElementTypes.TEMPLATE_OBJECT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return elementController.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
					case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return elementController.BrowsablePresentation.Row["NET_FORMAT_NAME"].ToString();
					default: return string.Empty;
				}
			}
		}

		/// <summary>
		/// Null for a TEMPLATE node, which is why the folder and file properties use ElementName
		/// for that case instead.
		/// </summary>
		public string OwnerTemplateName
		{
			get { return parentTemplateName; }
		}

		public string ActualOwnerTemplateName
		{
			// Reads parentTemplateElement, which the constructor leaves null for a TEMPLATE node,
			// so this works only for the object, format and page types.
			get { return parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString(); }
		}

		/// <summary>
		/// Adds a trailing backslash so the result can be put directly in front of a folder or file
		/// name; for example, "site" gives "site\". An empty folder gives an empty prefix, so the
		/// path starts at the control folder.
		/// </summary>
		string OwnerTemplateFolderName
		{
			get
			{
				if (string.IsNullOrEmpty(parentTemplateFolderName))
					return string.Empty;
				else
					return string.Format("{0}\\", parentTemplateFolderName);
			}
		}

		/// <summary>
		/// A template reads TEMPLATE_FOLDER from its own row and every other type from its
		/// template's row. The trailing-backslash rule is the same as in OwnerTemplateFolderName.
		/// </summary>
		string ActualOwnerTemplateFolderName
		{
			get
			{
				string folderName;
				if (ElementType == ElementTypes.TEMPLATE)
					folderName = elementController.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
				else
					folderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();

				if (string.IsNullOrEmpty(folderName))
					return string.Empty;
				else
					return string.Format("{0}\\", folderName);
			}
		}

		/// <summary>
		/// Same value as parentTemplateFolderName without the trailing backslash, with null mapped
		/// to an empty string.
		/// </summary>
		string OwnerTemplateFolderNameOnly
		{
			get
			{
				if (string.IsNullOrEmpty(parentTemplateFolderName))
					return string.Empty;
				else
					return parentTemplateFolderName;
			}
		}

		string ActualOwnerTemplateFolderNameOnly
		{
			get
			{
				string folderName;
				if (ElementType == ElementTypes.TEMPLATE)
					folderName = elementController.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
				else
					folderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();

				if (string.IsNullOrEmpty(folderName))
					return string.Empty;
				else
					return folderName;
			}
		}

		/// <summary>
		/// Set only for the two format types and null otherwise.
		/// </summary>
		public string OwnerObjectName
		{
			get { return parentObjectName; }
		}

		public string ActualOwnerObjectName
		{
			get { return parentObjectElement.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString(); }
		}

		/// <summary>
		/// Set for page objects and page formats. For a TEMPLATE_PAGE, the page's own file name is
		/// in ElementName instead.
		/// </summary>
		public string OwnerPageName
		{
			get { return parentPageName; }
		}

		public string ActualOwnerPageName
		{
			get { return parentPageElement.BrowsablePresentation.Row["PAGE_FILENAME"].ToString(); }
		}

		/// <summary>
		/// Nests the page folder under the template folder prefix. For example, template folder
		/// "site" and page folder "news" give "site\news\", while an empty page folder gives just
		/// "site\". For TEMPLATE_PAGE, InitFields fills parentPageFolderName from the page's own
		/// row.
		/// </summary>
		string OwnerPageFolderName
		{
			get
			{
				if (string.IsNullOrEmpty(parentPageFolderName))
					return OwnerTemplateFolderName;
				else
					return string.Format("{0}{1}\\", OwnerTemplateFolderName, parentPageFolderName);
			}
		}

		/// <summary>
		/// Current-row version: a page reads page_folder from its own row, and any other type from
		/// parentPageElement, which is set only for page objects and page formats.
		/// </summary>
		string ActualOwnerPageFolderName
		{
			get
			{
				string folderName;
				if (ElementType == ElementTypes.TEMPLATE_PAGE)
					folderName = elementController.BrowsablePresentation.Row["page_folder"].ToString();
				else
					folderName = parentPageElement.BrowsablePresentation.Row["page_folder"].ToString();

				if (string.IsNullOrEmpty(folderName))
					return ActualOwnerTemplateFolderName;
				else
					return string.Format("{0}{1}\\", ActualOwnerTemplateFolderName, folderName);
			}
		}

		/// <summary>
		/// Returns only the page's own folder, with no template prefix and no trailing backslash.
		/// </summary>
		public string OwnerPageFolderNameOnly
		{
			get
			{
				if (string.IsNullOrEmpty(parentPageFolderName))
					return string.Empty;
				else
					return parentPageFolderName;
			}
		}

		public string ActualOwnerPageFolderNameOnly
		{
			get
			{
				string folderName;
				if (ElementType == ElementTypes.TEMPLATE_PAGE)
					folderName = elementController.BrowsablePresentation.Row["page_folder"].ToString();
				else
					folderName = parentPageElement.BrowsablePresentation.Row["page_folder"].ToString();

				if (string.IsNullOrEmpty(folderName))
					return string.Empty;
				else
					return folderName;
			}
		}

		// Поля для элемента, имя которого задается в качестве аргумента
		public string EnclosedFolderName
		{
			get
			{
				// Gives the control folder holding the element's files, relative to the same root
				// as the owner folder prefix. A template and its objects and formats use
				// template_controls__ plus the template name. A page and its objects and formats
				// use page_controls__ plus the page file name with dots replaced by underscores.
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}", OwnerTemplateFolderName, ElementName);
					case ElementTypes.TEMPLATE_OBJECT:
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}", OwnerTemplateFolderName, OwnerTemplateName);
					// For example, page "index.aspx" with folder prefix "site\news\" gives
					// "site\news\page_controls__index_aspx".
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}page_controls__{1}", OwnerPageFolderName, ElementName.Replace(".", "_"));
					case ElementTypes.TEMPLATE_PAGE_OBJECT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}", OwnerPageFolderName, OwnerPageName.Replace(".", "_"));
					default: return "undefined";
				}
			}
		}

		public string ActualEnclosedFolderName
		{
			get
			{
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}", ActualOwnerTemplateFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_OBJECT:
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}", ActualOwnerTemplateFolderName, ActualOwnerTemplateName);
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}page_controls__{1}", ActualOwnerPageFolderName, ActualElementName.Replace(".", "_"));
					case ElementTypes.TEMPLATE_PAGE_OBJECT:
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"));
					default: return "undefined";
				}
			}
		}

		/// <summary>
		/// A page's markup file is the page file name itself, with no control subfolder. An object
		/// is named "&lt;object&gt;.ascx" and a format "&lt;object&gt;_&lt;format&gt;.ascx" inside
		/// the owner's control folder.
		/// </summary>
		public string EnclosedPresentationFileName
		{
			get
			{
				switch (elementType)
				{
					// {1} appears twice, so a template's markup is named after the template inside
					// its own control folder; for example, template "main" in folder "site" gives
					// "site\template_controls__main\main.ascx".
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx", OwnerTemplateFolderName, ElementName);
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}{1}", OwnerPageFolderName, ElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx", OwnerTemplateFolderName, OwnerTemplateName, ElementName);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx", OwnerTemplateFolderName, OwnerTemplateName, OwnerObjectName, ElementName);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), ElementName);
					// For example, format "short" of object "menu" on page "index.aspx" under
					// "site\news\" gives "site\news\page_controls__index_aspx\menu_short.ascx".
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), OwnerObjectName, ElementName);
					default: return "undefined";
				}
			}
		}

		/// <summary>
		/// As the cached version, from the current rows: an object file is "&lt;object&gt;.ascx",
		/// and a format file is "&lt;object&gt;_&lt;format&gt;.ascx".
		/// </summary>
		public string ActualEnclosedPresentationFileName
		{
			get
			{
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx", ActualOwnerTemplateFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualElementName);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualOwnerObjectName, ActualElementName);
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}{1}", ActualOwnerPageFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualElementName);
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualOwnerObjectName, ActualElementName);
					default: return "undefined";
				}
			}
		}

		public string EnclosedCodebehindFileName
		{
			get
			{
				switch (elementType)
				{
					// A template's code-behind always ends in ".ascx.cs", and a page's is the page
					// file name plus ".vb", whatever ElementNETLanguage holds. The other types
					// append the language name cached by InitFields after ".ascx.".
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx.cs", OwnerTemplateFolderName, ElementName);
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}{1}.vb", OwnerPageFolderName, ElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx.{3}", OwnerTemplateFolderName, OwnerTemplateName, ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx.{4}", OwnerTemplateFolderName, OwnerTemplateName, OwnerObjectName, ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx.{3}", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx.{4}", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), OwnerObjectName, ElementName, ElementNETLanguage);
					default: return "undefined";
				}
			}
		}

		public string ActualEnclosedCodebehindFileName
		{
			get
			{
				switch (elementType)
				{
					// Same extension rules as EnclosedCodebehindFileName, but the language suffix
					// comes from ActualElementNETLanguage, which is looked up again on each read.
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx.cs", ActualOwnerTemplateFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx.{3}", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx.{4}", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualOwnerObjectName, ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE: return string.Format("{0}{1}.vb", ActualOwnerPageFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx.{3}", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx.{4}", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualOwnerObjectName, ActualElementName, ActualElementNETLanguage);
					default: return "undefined";
				}
			}
		}

		public string EnclosedPartialFileName
		{
			get
			{
				// There is no TEMPLATE_PAGE case, so a page falls to the default and yields
				// "undefined". The partial file inserts "_partial" after ".ascx", as in
				// "menu_short.ascx_partial.<language>".
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx_partial.cs", OwnerTemplateFolderName, ElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx_partial.{3}", OwnerTemplateFolderName, OwnerTemplateName, ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx_partial.{4}", OwnerTemplateFolderName, OwnerTemplateName, OwnerObjectName, ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx_partial.{3}", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), ElementName, ElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx_partial.{4}", OwnerPageFolderName, OwnerPageName.Replace(".", "_"), OwnerObjectName, ElementName, ElementNETLanguage);
					default: return "undefined";
				}
			}
		}

		public string ActualEnclosedPartialFileName
		{
			get
			{
				switch (elementType)
				{
					case ElementTypes.TEMPLATE: return string.Format("{0}template_controls__{1}\\{1}.ascx_partial.cs", ActualOwnerTemplateFolderName, ActualElementName);
					case ElementTypes.TEMPLATE_OBJECT: return string.Format("{0}template_controls__{1}\\{2}.ascx_partial.{3}", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_OBJECT_FORMAT: return string.Format("{0}template_controls__{1}\\{2}_{3}.ascx_partial.{4}", ActualOwnerTemplateFolderName, ActualOwnerTemplateName, ActualOwnerObjectName, ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT: return string.Format("{0}page_controls__{1}\\{2}.ascx_partial.{3}", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualElementName, ActualElementNETLanguage);
					case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT: return string.Format("{0}page_controls__{1}\\{2}_{3}.ascx_partial.{4}", ActualOwnerPageFolderName, ActualOwnerPageName.Replace(".", "_"), ActualOwnerObjectName, ActualElementName, ActualElementNETLanguage);
					default: return "undefined";
				}
			}
		}

		// Инициализация полей
		public void InitFields()
		{
			// Switches on the type the constructor set and reads only the controllers that type
			// has, so elementType and the controllers must be assigned before this runs. A
			// TEMPLATE takes its own TEMPLATE_FOLDER as parentTemplateFolderName, and a
			// TEMPLATE_PAGE takes its own page_folder as parentPageFolderName, so the owner folder
			// properties also work for the element itself. Calling it again rereads every row,
			// after which the plain and Actual properties agree again.
			switch (ElementType)
			{
				case ElementTypes.TEMPLATE:
					elementName = elementController.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = elementController.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
				case ElementTypes.TEMPLATE_OBJECT:
					elementName = elementController.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
					parentTemplateName = parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
				case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					elementName = elementController.BrowsablePresentation.Row["NET_FORMAT_NAME"].ToString();
					parentObjectName = parentObjectElement.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
					parentTemplateName = parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
				case ElementTypes.TEMPLATE_PAGE:
					elementName = elementController.BrowsablePresentation.Row["PAGE_FILENAME"].ToString();
					parentPageFolderName = elementController.BrowsablePresentation.Row["page_folder"].ToString();
					parentTemplateName = parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
				case ElementTypes.TEMPLATE_PAGE_OBJECT:
					elementName = elementController.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
					parentPageName = parentPageElement.BrowsablePresentation.Row["PAGE_FILENAME"].ToString();
					parentPageFolderName = parentPageElement.BrowsablePresentation.Row["page_folder"].ToString();
					parentTemplateName = parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
				case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
					elementName = elementController.BrowsablePresentation.Row["NET_FORMAT_NAME"].ToString();
					parentObjectName = parentObjectElement.BrowsablePresentation.Row["NET_OBJECT_NAME"].ToString();
					parentPageName = parentPageElement.BrowsablePresentation.Row["PAGE_FILENAME"].ToString();
					parentPageFolderName = parentPageElement.BrowsablePresentation.Row["page_folder"].ToString();
					parentTemplateName = parentTemplateElement.BrowsablePresentation.Row["NET_TEMPLATE_NAME"].ToString();
					parentTemplateFolderName = parentTemplateElement.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
					break;
			}

			InitNETLanguageField();
		}

		/// <summary>
		/// Looks up the language id in the element's own row and stores its name. Without a
		/// controller the field keeps its previous value, which is null on the first run.
		/// </summary>
		void InitNETLanguageField()
		{
			if (elementController != null)
			{
				int netLanguageId = ElementLoader.GetNetLanguageId(elementController.BrowsablePresentation.Row);
				elementNETLanguage = ElementLoader.GetNetLanguageName(netLanguageId);
			}
		}

		// Поля для файлов с новыми именами элемента
		public string EnclosedPresentationFileNameWithNewName(string newName)
		{
			// The result has no template or page folder prefix, unlike the Enclosed properties. It
			// joins newName and the current ElementName with an underscore; for example, newName
			// "menu" and ElementName "short" give "menu_short.ascx" inside the owner's control
			// folder. TEMPLATE and TEMPLATE_PAGE return "undefined".
			switch (elementType)
			{
				case ElementTypes.TEMPLATE_OBJECT:
				case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					return string.Format("template_controls__{0}\\{1}_{2}.ascx", OwnerTemplateName, newName, ElementName);
				case ElementTypes.TEMPLATE_PAGE_OBJECT:
				case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
					return string.Format("page_controls__{0}\\{1}_{2}.ascx", OwnerPageName.Replace(".", "_"), newName, ElementName);
				default:
					return "undefined";
			}
		}

		/// <summary>
		/// Same shape as EnclosedPresentationFileNameWithNewName with ".ascx.&lt;language&gt;" at
		/// the end, using the language copied by InitFields.
		/// </summary>
		public string EnclosedCodebehindFileNameWithNewName(string newName)
		{
			switch (elementType)
			{
				case ElementTypes.TEMPLATE_OBJECT:
				case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					return string.Format("template_controls__{0}\\{1}_{2}.ascx.{3}", OwnerTemplateName, newName, ElementName, ElementNETLanguage);
				case ElementTypes.TEMPLATE_PAGE_OBJECT:
				case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
					return string.Format("page_controls__{0}\\{1}_{2}.ascx.{3}", OwnerPageName.Replace(".", "_"), newName, ElementName, ElementNETLanguage);
				default:
					return "undefined";
			}
		}

		// Поля для файлов с новыми именем формата
		public string EnclosedPresentationFileNameWithNewFormat(string newFormat)
		{
			// Keeps the owner object name and puts newFormat after the underscore; for example,
			// object "menu" and newFormat "long" give "menu_long.ascx" under the owner's control
			// folder, again with no leading folders.
			switch (elementType)
			{
				case ElementTypes.TEMPLATE_OBJECT:
				case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					return string.Format("template_controls__{0}\\{1}_{2}.ascx", OwnerTemplateName, OwnerObjectName, newFormat);
				case ElementTypes.TEMPLATE_PAGE_OBJECT:
				case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
					return string.Format("page_controls__{0}\\{1}_{2}.ascx", OwnerPageName.Replace(".", "_"), OwnerObjectName, newFormat);
				default:
					return "undefined";
			}
		}

		/// <summary>
		/// Same as EnclosedPresentationFileNameWithNewFormat but with the cached language suffix
		/// after ".ascx.", as in "menu_long.ascx.&lt;language&gt;".
		/// </summary>
		public string EnclosedCodebehindFileNameWithNewFormat(string newFormat)
		{
			switch (elementType)
			{
				case ElementTypes.TEMPLATE_OBJECT:
				case ElementTypes.TEMPLATE_OBJECT_FORMAT:
					return string.Format("template_controls__{0}\\{1}_{2}.ascx.{3}", OwnerTemplateName, OwnerObjectName, newFormat, ElementNETLanguage);
				case ElementTypes.TEMPLATE_PAGE_OBJECT:
				case ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
					return string.Format("page_controls__{0}\\{1}_{2}.ascx.{3}", OwnerPageName.Replace(".", "_"), OwnerObjectName, newFormat, ElementNETLanguage);
				default:
					return "undefined";
			}
		}
	}
}
