// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (AssembleTemplateControllerWrapper, ElementController).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace QA_Assembling
{
	/// <summary>
	/// Generates a template and the formats of its objects, all in
	/// "{TEMPLATE_FOLDER}\template_controls__{NET_TEMPLATE_NAME}\".
	/// </summary>
	public class AssembleTemplateObjectsController : AssembleControllerBase
	{
		private readonly int templateId;

		/// <summary>
		/// row is in the ConstructorTableForTemplate layout (template and site columns).
		/// </summary>
		public AssembleTemplateObjectsController(int templateId, DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			this.templateId = templateId;

			string templateFolder = Folder(Text(row, "TEMPLATE_FOLDER"));
			string controlsFolder = ControlsFolderOf(row);

			SiteRoot = GetSiteRoot(row);
			ControlsFolder = controlsFolder;
			OwnerClassName = ClassNameOf(row);
			OwnerDescription = string.Format(CultureInfo.InvariantCulture, "template \"{0}\" (PAGE_TEMPLATE_ID {1})", Text(row, "TEMPLATE_NAME"), templateId);
			OwnerImports = ParseImports(Text(row, "using"));

			Info = new TemplateAssembleInfo(new TemplatePaths(SiteRoot, templateFolder, controlsFolder), new TemplateControls(row));
		}

		public TemplateAssembleInfo Info { get; private set; }

		internal override AssembleInfo Tables
		{
			get { return Info; }
		}

		/// <summary>
		/// For a template row (Info.Controls.TemplateRow, or a row of the Templates layout): the
		/// template's "{NET_TEMPLATE_NAME}.ascx", ".ascx.cs|vb" and ".ascx_partial.cs|vb". For a
		/// ControlsDataTableForTemplate row: the files of that object format.
		/// </summary>
		public Code GetControlCode(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			if (row.Table.Columns.Contains("current_format_id"))
				return BuildControlCode(row);

			return BuildTemplateCode(row);
		}

		private Code BuildTemplateCode(DataRow row)
		{
			CodeWriter writer = new CodeWriter(Value(row, "NET_LANGUAGE_ID"));
			string netName = Text(row, "NET_TEMPLATE_NAME");
			string className = ClassNameOf(row);
			string controlsFolder = ControlsFolderOf(row);
			string presentationFile = netName + ".ascx";
			string codeBehindFile = presentationFile + "." + writer.Extension;
			string systemFile = netName + ".ascx_partial." + writer.Extension;
			int id = Value(row, "PAGE_TEMPLATE_ID") == null ? templateId : Number(row, "PAGE_TEMPLATE_ID");
			string[] header =
			{
				string.Format(CultureInfo.InvariantCulture, "Template \"{0}\" (PAGE_TEMPLATE_ID {1}).", Text(row, "TEMPLATE_NAME"), id),
				HintLine
			};

			bool? viewState = Flag(row, "template_enable_viewstate") ?? Flag(row, "ENABLE_VIEWSTATE");
			string directive = Directive("Control", writer, codeBehindFile, className, ViewStateAttribute(viewState));
			string presentation = FramePresentation(directive, header, Text(row, "Presentation"));
			string codeBehind = writer.UserCodeBehind(header, ParseImports(Text(row, "using")), className, null, null, Text(row, "Code_Behind"));

			List<string> members = new List<string>();
			members.Add(writer.IntConstant("TemplateId", id));
			members.AddRange(ObjectFields(writer, id, 0));
			string baseClass = FirstNonEmpty(Text(row, "template_custom_class"), "System.Web.UI.UserControl");
			string systemCodeBehind = writer.SystemCodeBehind(SystemHeader(header), className, baseClass, members);

			return new Code(
				new CodeFile(presentation, presentationFile),
				new CodeFile(codeBehind, codeBehindFile),
				new CodeFile(systemCodeBehind, systemFile),
				SiteRoot + controlsFolder,
				controlsFolder);
		}

		private static string ControlsFolderOf(DataRow row)
		{
			return Folder(Text(row, "TEMPLATE_FOLDER")) + "template_controls__" + Text(row, "NET_TEMPLATE_NAME") + "\\";
		}

		private static string ClassNameOf(DataRow row)
		{
			return "Template_" + CodeWriter.Sanitize(Text(row, "NET_TEMPLATE_NAME"));
		}
	}
}
