// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (ElementController, FormatController, the Assemble*ControllerWrapper
// classes and ElementControllerPathHelperQA).
namespace QA_Assembling
{
	/// <summary>
	/// The files of one generated element: the markup, the user code-behind and the generated
	/// ("system", partial) code-behind, all in one folder.
	/// </summary>
	public class Code
	{
		/// <summary>
		/// Wraps files read back from disk (FormatController hands them to GetInitialCode). The
		/// folder is taken from the first file path that has one; RelativePath is the site root.
		/// </summary>
		public Code(CodeFile presentation, CodeFile codeBehind, CodeFile systemCodeBehind)
			: this(presentation, codeBehind, systemCodeBehind, FirstFolder(presentation, codeBehind, systemCodeBehind), string.Empty)
		{
		}

		internal Code(CodeFile presentation, CodeFile codeBehind, CodeFile systemCodeBehind, string absolutePath, string relativePath)
		{
			Presentation = presentation;
			CodeBehind = codeBehind;
			SystemCodeBehind = systemCodeBehind;
			AbsolutePath = absolutePath ?? string.Empty;
			// The site root itself is ".\", so that the folder of the path is never asked of "".
			RelativePath = string.IsNullOrEmpty(relativePath) ? ".\\" : relativePath;
		}

		/// <summary>
		/// The .ascx (or, for a page, the .aspx) file.
		/// </summary>
		public CodeFile Presentation { get; private set; }

		/// <summary>
		/// The .cs or .vb file that holds the user's code-behind text.
		/// </summary>
		public CodeFile CodeBehind { get; private set; }

		/// <summary>
		/// The generated partial code-behind (".ascx_partial.cs|vb") of templates and formats.
		/// Null for a page: a page writes only two files and keeps its generated members in its
		/// code-behind.
		/// </summary>
		public CodeFile SystemCodeBehind { get; private set; }

		/// <summary>
		/// Absolute folder of the files, ending with a backslash (e.g. "C:\Site1\main\template_controls__Main\").
		/// </summary>
		public string AbsolutePath { get; private set; }

		/// <summary>
		/// The same folder relative to the site root, ending with a backslash (e.g.
		/// "main\template_controls__Main\", ".\" for the site root itself).
		/// </summary>
		public string RelativePath { get; private set; }

		private static string FirstFolder(params CodeFile[] files)
		{
			foreach (CodeFile file in files)
			{
				if (file != null && file.FolderPath.Length > 0)
					return file.FolderPath;
			}

			return string.Empty;
		}
	}
}
