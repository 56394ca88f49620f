// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (AssemblePageControllerWrapper and AssembleTemplateControllerWrapper,
// which fill these tables from TablesCreator/TablesAdaptor).
using System.Data;

namespace QA_Assembling
{
	/// <summary>
	/// The site data an assembling controller reads besides its own row. The wrappers set every
	/// table right after constructing the controller; a table left null counts as empty.
	/// </summary>
	public abstract class AssembleInfo
	{
		internal AssembleInfo()
		{
		}

		/// <summary>
		/// Status types (SITE_ID, STATUS_TYPE_ID, STATUS_TYPE_NAME, ...).
		/// </summary>
		public DataTable Statuses { get; set; }

		/// <summary>
		/// The site's templates, in the Templates layout.
		/// </summary>
		public DataTable Templates { get; set; }

		/// <summary>
		/// Container statuses (OBJECT_ID, STATUS_TYPE_ID).
		/// </summary>
		public DataTable ContainerStatuses { get; set; }

		/// <summary>
		/// Object values (OBJECT_ID, VARIABLE_NAME, VARIABLE_VALUE).
		/// </summary>
		public DataTable ObjectValues { get; set; }

		/// <summary>
		/// Thank-you pages of forms (page_name, page_id, template_folder, page_folder, page_filename, object_id).
		/// </summary>
		public DataTable ThankYouPages { get; set; }

		/// <summary>
		/// File attributes of the site's contents.
		/// </summary>
		public DataTable FileAttributes { get; set; }

		/// <summary>
		/// Contents with workflow (CONTENT_ID, STATUS_TYPE_ID).
		/// </summary>
		public DataTable Workflow { get; set; }

		/// <summary>
		/// One row per object format (template_name, net_template_name, page_template_id, page_id,
		/// object_name, object_id, net_object_name, format_name, net_format_name, default_format_id,
		/// page_folder, current_format_id).
		/// </summary>
		public DataTable Objects { get; set; }
	}

	/// <summary>
	/// Info of an AssemblePageController.
	/// </summary>
	public class PageAssembleInfo : AssembleInfo
	{
		internal PageAssembleInfo(PagePaths paths)
		{
			Paths = paths;
		}

		public PagePaths Paths { get; private set; }
	}

	/// <summary>
	/// Info of an AssembleTemplateObjectsController.
	/// </summary>
	public class TemplateAssembleInfo : AssembleInfo
	{
		internal TemplateAssembleInfo(TemplatePaths paths, TemplateControls controls)
		{
			Paths = paths;
			Controls = controls;
		}

		public TemplatePaths Paths { get; private set; }

		public TemplateControls Controls { get; private set; }
	}

	/// <summary>
	/// Folders of a page. "...Folder"/"...FolderName" are relative to the site root, "...Path" are
	/// absolute; all end with a backslash (a relative folder at the site root is empty).
	/// </summary>
	public class PagePaths
	{
		internal PagePaths(string siteRoot, string pageFolder, string pageControlsFolderName)
		{
			PageFolder = pageFolder;
			PageFolderPath = siteRoot + pageFolder;
			PageControlsFolderName = pageControlsFolderName;
			PageControlsPath = siteRoot + pageControlsFolderName;
		}

		/// <summary>
		/// "{TEMPLATE_FOLDER}\{page_folder}\": holds the page file and its code-behind.
		/// </summary>
		public string PageFolder { get; private set; }

		public string PageFolderPath { get; private set; }

		/// <summary>
		/// "{PageFolder}page_controls__{PAGE_FILENAME with '.' as '_'}\": holds the page's format controls.
		/// </summary>
		public string PageControlsFolderName { get; private set; }

		public string PageControlsPath { get; private set; }
	}

	/// <summary>
	/// Folders of a template, relative ("...Folder"/"...FolderName") and absolute ("...Path"), all
	/// ending with a backslash (a relative folder at the site root is empty).
	/// </summary>
	public class TemplatePaths
	{
		internal TemplatePaths(string siteRoot, string templateFolder, string templateControlsFolderName)
		{
			TemplateFolder = templateFolder;
			TemplateFolderPath = siteRoot + templateFolder;
			TemplateControlsFolderName = templateControlsFolderName;
			TemplateControlsPath = siteRoot + templateControlsFolderName;
		}

		/// <summary>
		/// "{TEMPLATE_FOLDER}\".
		/// </summary>
		public string TemplateFolder { get; private set; }

		public string TemplateFolderPath { get; private set; }

		/// <summary>
		/// "{TemplateFolder}template_controls__{NET_TEMPLATE_NAME}\": holds the template control and
		/// the formats of the template's objects.
		/// </summary>
		public string TemplateControlsFolderName { get; private set; }

		public string TemplateControlsPath { get; private set; }
	}

	/// <summary>
	/// The controls of a template.
	/// </summary>
	public class TemplateControls
	{
		internal TemplateControls(DataRow templateRow)
		{
			TemplateRow = templateRow;
		}

		/// <summary>
		/// Rows in the ControlsDataTableForTemplate layout. Kept for the caller; the generated code
		/// does not depend on it (the wrapper assigns an empty table).
		/// </summary>
		public DataTable Data { get; set; }

		/// <summary>
		/// The row that stands for the template itself: the row the controller was built from.
		/// GetControlCode(TemplateRow) gives the template's own files.
		/// </summary>
		public DataRow TemplateRow { get; private set; }
	}
}
