// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (AssemblePageControllerWrapper, ElementController).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace QA_Assembling
{
	/// <summary>
	/// Generates a page (TEMPLATE_PAGE) and the formats of its objects. The page is an .aspx in
	/// "{TEMPLATE_FOLDER}\{page_folder}\" holding the template's Presentation, with a code-behind
	/// holding the template's Code_Behind and the page's generated members; the formats go to
	/// "page_controls__{PAGE_FILENAME with '.' as '_'}\" beside it.
	/// </summary>
	public class AssemblePageController : AssembleControllerBase
	{
		private readonly int pageId;
		private readonly DataRow row;
		private readonly string pageFileName;

		/// <summary>
		/// row is in the ConstructorTableForPage layout (page, template and site columns).
		/// </summary>
		public AssemblePageController(int pageId, DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			this.pageId = pageId;
			this.row = row;

			pageFileName = Text(row, "PAGE_FILENAME").Trim();
			if (pageFileName.Length == 0)
				pageFileName = string.Format(CultureInfo.InvariantCulture, "page{0}.aspx", pageId);

			string pageFolder = Folder(Text(row, "TEMPLATE_FOLDER")) + Folder(Text(row, "page_folder"));
			string controlsFolder = pageFolder + "page_controls__" + pageFileName.Replace('.', '_') + "\\";

			SiteRoot = GetSiteRoot(row);
			ControlsFolder = controlsFolder;
			OwnerClassName = "Page_" + pageId.ToString(CultureInfo.InvariantCulture) + "_" + CodeWriter.Sanitize(pageFileName);
			OwnerDescription = string.Format(CultureInfo.InvariantCulture, "page \"{0}\" (PAGE_ID {1})", Text(row, "PAGE_NAME"), pageId);
			OwnerImports = ParseImports(Text(row, "using"));

			Info = new PageAssembleInfo(new PagePaths(SiteRoot, pageFolder, controlsFolder));
		}

		public PageAssembleInfo Info { get; private set; }

		internal override AssembleInfo Tables
		{
			get { return Info; }
		}

		/// <summary>
		/// The page's files: "{PAGE_FILENAME}" and "{PAGE_FILENAME}.cs|vb" (language of the
		/// template); SystemCodeBehind is null, the generated members are in the code-behind.
		/// Built anew on each read, from the row and the current Info tables.
		/// </summary>
		public Code PageCode
		{
			get
			{
				CodeWriter writer = new CodeWriter(Value(row, "NET_LANGUAGE_ID"));
				string className = OwnerClassName;
				string codeBehindFile = pageFileName + "." + writer.Extension;
				int templateId = Number(row, "PAGE_TEMPLATE_ID");
				string[] header =
				{
					string.Format(CultureInfo.InvariantCulture, "Page \"{0}\" (PAGE_ID {1}) of template \"{2}\" (PAGE_TEMPLATE_ID {3}).",
						Text(row, "PAGE_NAME"), pageId, Text(row, "TEMPLATE_NAME"), templateId),
					HintLine
				};

				string attributes = ViewStateAttribute(Flag(row, "page_enable_viewstate"));
				if (Flag(row, "GENERATE_TRACE") == true)
					attributes += " Trace=\"true\"";
				string charset = FirstNonEmpty(Text(row, "page_charset"), Text(row, "template_charset"));
				if (charset.Length > 0)
					attributes += string.Format(" ResponseEncoding=\"{0}\"", Attribute(charset));
				int locale = Number(row, "LOCALE") > 0 ? Number(row, "LOCALE") : Number(row, "locale");
				if (locale > 0)
					attributes += string.Format(CultureInfo.InvariantCulture, " LCID=\"{0}\"", locale);

				string directive = Directive("Page", writer, codeBehindFile, className, attributes);
				string presentation = FramePresentation(directive, header, Text(row, "Presentation"));

				string baseClass = FirstNonEmpty(Text(row, "page_custom_class"), Text(row, "custom_class_for_pages"), "System.Web.UI.Page");
				List<string> members = new List<string>();
				members.Add(writer.IntConstant("PageId", pageId));
				members.Add(writer.IntConstant("TemplateId", templateId));
				members.AddRange(ObjectFields(writer, templateId, pageId));
				string codeBehind = writer.UserCodeBehind(header, OwnerImports, className, baseClass, members, Text(row, "Code_Behind"));

				return new Code(
					new CodeFile(presentation, pageFileName),
					new CodeFile(codeBehind, codeBehindFile),
					null,
					Info.Paths.PageFolderPath,
					Info.Paths.PageFolder);
			}
		}

		/// <summary>
		/// The files of a page object format from a ControlsDataTableForPage row, in the page's
		/// controls folder.
		/// </summary>
		public Code GetControlCode(DataRow row)
		{
			return BuildControlCode(row);
		}
	}
}
