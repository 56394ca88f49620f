// Stand-in: small working replacement of the outside assembling library (QA_Assembling), written
// from its callers in part 001. This file holds the C#/VB text of the generated code-behinds.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QA_Assembling
{
	/// <summary>
	/// Writes the code-behind files in the language chosen by NET_LANGUAGE_ID (2 = VB, anything
	/// else = C#). Lines end with CRLF; members are passed as unindented lines.
	/// </summary>
	internal sealed class CodeWriter
	{
		internal const string NewLine = "\r\n";

		private static readonly string[] DefaultImports = { "System", "System.Data", "System.Web", "System.Web.UI", "System.Web.UI.WebControls" };

		private readonly bool visualBasic;
		private readonly CodeDomProvider provider;

		internal CodeWriter(object netLanguageId)
		{
			int id = 0;
			if (netLanguageId != null && !(netLanguageId is DBNull))
				id = Convert.ToInt32(netLanguageId, CultureInfo.InvariantCulture);

			visualBasic = id == 2;
			provider = visualBasic ? (CodeDomProvider)new Microsoft.VisualBasic.VBCodeProvider() : new Microsoft.CSharp.CSharpCodeProvider();
		}

		/// <summary>
		/// File extension of the code-behind: "cs" or "vb".
		/// </summary>
		internal string Extension
		{
			get { return visualBasic ? "vb" : "cs"; }
		}

		/// <summary>
		/// Value of the Language attribute of a Page/Control directive.
		/// </summary>
		internal string DirectiveLanguage
		{
			get { return visualBasic ? "VB" : "C#"; }
		}

		/// <summary>
		/// A valid identifier made of name: other characters become '_', a leading digit gets a
		/// '_' before it, keywords are escaped (@class, [End]).
		/// </summary>
		internal string Identifier(string name)
		{
			return provider.CreateEscapedIdentifier(Sanitize(name));
		}

		internal static string Sanitize(string name)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in name ?? string.Empty)
				result.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');

			if (result.Length == 0 || char.IsDigit(result[0]) || (result.Length == 1 && result[0] == '_'))
				result.Insert(0, '_');

			return result.ToString();
		}

		internal string Comment(string text)
		{
			return (visualBasic ? "' " : "// ") + SingleLine(text);
		}

		/// <summary>
		/// Text safe inside a one-line comment of any kind (//, ', &lt;%-- --%&gt;).
		/// </summary>
		internal static string SingleLine(string text)
		{
			return (text ?? string.Empty).Replace("\r", " ").Replace("\n", " ").Replace("--", "- -").Replace("%>", "% >");
		}

		/// <summary>
		/// A string literal; in VB, control characters are joined in as ChrW(n).
		/// </summary>
		internal string StringLiteral(string value)
		{
			if (visualBasic)
			{
				List<string> parts = new List<string>();
				StringBuilder run = new StringBuilder();
				foreach (char c in value ?? string.Empty)
				{
					if (c < ' ' || c == '\u0085' || c == '\u2028' || c == '\u2029')
					{
						if (run.Length > 0)
							parts.Add("\"" + run.ToString().Replace("\"", "\"\"") + "\"");
						run.Length = 0;
						parts.Add(string.Format(CultureInfo.InvariantCulture, "ChrW({0})", (int)c));
					}
					else
					{
						run.Append(c);
					}
				}

				if (run.Length > 0 || parts.Count == 0)
					parts.Add("\"" + run.ToString().Replace("\"", "\"\"") + "\"");

				return string.Join(" & ", parts.ToArray());
			}

			StringBuilder result = new StringBuilder("\"");
			foreach (char c in value ?? string.Empty)
			{
				if (c == '"' || c == '\\')
					result.Append('\\').Append(c);
				else if (c < ' ' || c == '\u0085' || c == '\u2028' || c == '\u2029')
					result.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
				else
					result.Append(c);
			}

			return result.Append('"').ToString();
		}

		internal string IntConstant(string name, int value)
		{
			return visualBasic
				? string.Format(CultureInfo.InvariantCulture, "Public Const {0} As Integer = {1}", Identifier(name), value)
				: string.Format(CultureInfo.InvariantCulture, "public const int {0} = {1};", Identifier(name), value);
		}

		internal string StringConstant(string name, string value)
		{
			return visualBasic
				? string.Format("Public Const {0} As String = {1}", Identifier(name), StringLiteral(value))
				: string.Format("public const string {0} = {1};", Identifier(name), StringLiteral(value));
		}

		internal string ProtectedField(string typeName, string name)
		{
			return visualBasic
				? string.Format("Protected {0} As {1}", Identifier(name), typeName)
				: string.Format("protected {0} {1};", typeName, Identifier(name));
		}

		/// <summary>
		/// A static method that returns the object's variable values as a NameValueCollection.
		/// </summary>
		internal List<string> ValuesMethod(string name, IEnumerable<KeyValuePair<string, string>> values)
		{
			const string collection = "System.Collections.Specialized.NameValueCollection";
			List<string> lines = new List<string>();
			if (visualBasic)
			{
				lines.Add(string.Format("Protected Shared Function {0}() As {1}", Identifier(name), collection));
				lines.Add(string.Format("\tDim values As New {0}()", collection));
				foreach (KeyValuePair<string, string> value in values)
					lines.Add(string.Format("\tvalues.Add({0}, {1})", StringLiteral(value.Key), StringLiteral(value.Value)));
				lines.Add("\tReturn values");
				lines.Add("End Function");
			}
			else
			{
				lines.Add(string.Format("protected static {0} {1}()", collection, Identifier(name)));
				lines.Add("{");
				lines.Add(string.Format("\t{0} values = new {0}();", collection));
				foreach (KeyValuePair<string, string> value in values)
					lines.Add(string.Format("\tvalues.Add({0}, {1});", StringLiteral(value.Key), StringLiteral(value.Value)));
				lines.Add("\treturn values;");
				lines.Add("}");
			}

			return lines;
		}

		/// <summary>
		/// The user's code-behind file: header comments, imports, and a partial class whose body is
		/// the generated members (if any) followed by the user's text between the two markers.
		/// baseClass may be null (the base class is then declared in the system code-behind).
		/// </summary>
		internal string UserCodeBehind(IEnumerable<string> header, IEnumerable<string> imports, string className, string baseClass, IList<string> members, string userText)
		{
			StringBuilder text = new StringBuilder();
			AppendHeader(text, header);
			AppendImports(text, imports);
			AppendClassStart(text, className, baseClass);
			AppendMembers(text, members);
			if (members != null && members.Count > 0)
				text.Append(NewLine);

			text.Append('\t').Append(Comment(AssembleControllerBase.UserCodeBegins)).Append(NewLine);
			text.Append(userText ?? string.Empty).Append(NewLine);
			text.Append('\t').Append(Comment(AssembleControllerBase.UserCodeEnds)).Append(NewLine);
			AppendClassEnd(text);

			return text.ToString();
		}

		/// <summary>
		/// The generated partial code-behind: header comments and the partial class with its base
		/// class and generated members.
		/// </summary>
		internal string SystemCodeBehind(IEnumerable<string> header, string className, string baseClass, IList<string> members)
		{
			StringBuilder text = new StringBuilder();
			AppendHeader(text, header);
			AppendClassStart(text, className, baseClass);
			AppendMembers(text, members);
			AppendClassEnd(text);

			return text.ToString();
		}

		private void AppendHeader(StringBuilder text, IEnumerable<string> header)
		{
			foreach (string line in header)
				text.Append(Comment(line)).Append(NewLine);
			text.Append(NewLine);
		}

		private void AppendImports(StringBuilder text, IEnumerable<string> imports)
		{
			List<string> names = new List<string>(DefaultImports);
			foreach (string name in imports)
			{
				if (!names.Contains(name))
					names.Add(name);
			}

			foreach (string name in names)
				text.Append(visualBasic ? "Imports " + name : "using " + name + ";").Append(NewLine);
			text.Append(NewLine);
		}

		private void AppendClassStart(StringBuilder text, string className, string baseClass)
		{
			bool hasBase = !string.IsNullOrEmpty(baseClass);
			if (visualBasic)
			{
				text.Append("Partial Public Class ").Append(className).Append(NewLine);
				if (hasBase)
					text.Append("\tInherits ").Append(baseClass).Append(NewLine).Append(NewLine);
			}
			else
			{
				text.Append("public partial class ").Append(className);
				if (hasBase)
					text.Append(" : ").Append(baseClass);
				text.Append(NewLine).Append('{').Append(NewLine);
			}
		}

		private static void AppendMembers(StringBuilder text, IList<string> members)
		{
			if (members == null)
				return;

			foreach (string member in members)
			{
				if (member.Length > 0)
					text.Append('\t').Append(member);
				text.Append(NewLine);
			}
		}

		private void AppendClassEnd(StringBuilder text)
		{
			text.Append(visualBasic ? "End Class" : "}").Append(NewLine);
		}
	}
}
