// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001 (FormatController and the Assemble*ControllerWrapper classes).
namespace QA_Assembling
{
	/// <summary>
	/// The user's text of an element without the generated framing: what the row columns
	/// Presentation (FORMAT_BODY) and Code_Behind hold.
	/// </summary>
	public class InitialCode
	{
		internal InitialCode(string presentation, string codeBehind)
		{
			Presentation = presentation ?? string.Empty;
			CodeBehind = codeBehind ?? string.Empty;
		}

		public string Presentation { get; private set; }

		public string CodeBehind { get; private set; }
	}
}
