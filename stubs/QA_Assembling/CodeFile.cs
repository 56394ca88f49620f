// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (ElementController, FormatController, the Assemble*ControllerWrapper
// classes and ElementControllerPathHelperQA).
namespace QA_Assembling
{
	/// <summary>
	/// One generated file (or one file read back from disk): its text and its bare file name.
	/// </summary>
	public class CodeFile
	{
		/// <summary>
		/// filePath may be a bare name, a relative or an absolute path, with backslashes or slashes;
		/// only its last segment becomes <see cref="FileName"/>. Null is taken as empty.
		/// </summary>
		public CodeFile(string code, string filePath)
		{
			Code = code ?? string.Empty;

			string path = filePath ?? string.Empty;
			int separator = path.LastIndexOfAny(new char[] { '\\', '/' });

			FileName = path.Substring(separator + 1);
			FolderPath = path.Substring(0, separator + 1);
		}

		/// <summary>
		/// The file text, written to disk as is.
		/// </summary>
		public string Code { get; private set; }

		/// <summary>
		/// The bare file name, without folder; callers combine it with Code.AbsolutePath.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// The folder part of the path given to the constructor, with its trailing separator, or
		/// an empty string.
		/// </summary>
		internal string FolderPath { get; private set; }
	}
}
