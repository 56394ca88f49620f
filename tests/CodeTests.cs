/*
 * Checks two features against a backend connection named Code1. The "Set default code" menu
 * replaces a format's text with a fixed skeleton, and dropping a tree node puts that node's
 * snippet at the editor's caret. Each test opens the tool window and creates the connection. In a
 * finally block it undoes the backend check-out and deletes the connection, so a failing assertion
 * leaves the backend and the shared add-in state as they were for the next test.
 */
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using VisualStudio;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Default code (J27) and drag and drop (J28) in generated files.</summary>
    public class CodeTests
    {
        /// <summary>
        /// Tree path from the connection root down to the main template. At("Template Body",
        /// "Presentation") extends it to seven segments.
        /// </summary>
        static readonly string[] Main = { "Code1", "Sites", "Main Site", "Templates", "Main Template" };

        static string[] At(params string[] path)
        {
            return Main.Concat(path).ToArray();
        }

        /// <summary>
        /// Selects the main template, presses Check out and answers the Check out dialog with its
        /// "recursive" box ticked, so the template's body, pages and objects are checked out
        /// together; the later edits and drops need that.
        /// </summary>
        static void CheckOutMainTemplate()
        {
            Host.Select(Host.Node(Main));
            new Answers().Then("Check out", form =>
            {
                Answers.All(form).OfType<CheckBox>().First(c => c.Name == "recursive").Checked = true;
                Answers.Click(form, "OK");
            }).While(() => Host.Button("Check out"));
        }

        /// <summary>
        /// Reverts the check-out directly on the backend as user editor, recursively for the
        /// template with Id 1. This works whatever state the add-in's UI was left in.
        /// </summary>
        static void UndoCheckOutOnBackend()
        {
            Host.Backend("editor").UndoCheckOut(new[] { new OperationEntryPoint { HierarchyElementName = "Templates", Id = 1, Recursive = true } }, false);
        }

        [Fact]
        public void DefaultCodeGoesIntoOpenAndClosedDocuments()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Code1");
                try
                {
                    CheckOutMainTemplate();
                    string[] presentation = At("Template Body", "Presentation");
                    Host.DoubleClick(Host.Node(presentation));
                    // The presentation document is already open when the menu runs. The
                    // code-behind below is tested with no editor open, so the menu has to open one
                    // itself.
                    Editor editor = Host.Vs.ActiveEditor;
                    Assert.True(Host.Menu(Host.Node(presentation), "Set default code"));
                    Assert.Equal("<html>\n<head><title></title></head>\n<body>\n</body>\n</html>\n", editor.Box.Text);

                    string[] codeBehind = At("Template Body", "Code Behind");
                    // Precondition for the closed-document case: no .ascx.cs editor is open yet.
                    Assert.DoesNotContain(Host.Vs.Editors, e => e.FullName.EndsWith(".ascx.cs"));
                    Assert.True(Host.Menu(Host.Node(codeBehind), "Set default code"));
                    Assert.EndsWith(".ascx.cs", Host.Vs.ActiveEditor.FullName);
                    Assert.Equal("protected void Page_Load(object sender, EventArgs e)\n{\n}\n", Host.Vs.ActiveEditor.Box.Text);
                }
                finally
                {
                    // Runs even after a failed assertion, so the next test finds nothing checked
                    // out and no Code1 connection.
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Code1");
                }
            });
        }

        /// <summary>
        /// The tool window's drag: the editor takes the dragged text at the caret, then the add-in
        /// puts the node's snippet in its place.
        /// </summary>
        static string Drop(Editor editor, string[] node)
        {
            editor.Activate();
            // The caret goes just before the generated marker that ends user code. The assertions
            // expect the snippet to be followed directly by that marker.
            int caret = editor.Box.Text.IndexOf("<%-- QA_Assembling: user code ends");
            editor.Box.Select(caret, 0);
            // The underscore is the dragged text the editor takes. The tests expect it to be gone
            // afterwards, replaced by the snippet or removed when the drop is refused.
            editor.Box.SelectedText = "_";
            AddinManager.DoDrop(Host.Node(node));
            return editor.Box.Text;
        }

        [Fact]
        public void DroppedNodesInsertTheirSnippetsWhereTheRulesAllow()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Code1");
                try
                {
                    string[] header = At("Template Objects", "Header");
                    string[] newsList = At("Template Objects", "News List");
                    string[] title = newsList.Concat(new[] { "Template Object Fields", "Title" }).ToArray();

                    // With no document open the drop is refused, and the host's UI is left as it was.
                    AddinManager.DoDrop(Host.Node(header));
                    Assert.False(Host.Vs.SuppressUI);

                    // Not checked out, and the check-out that is offered declined: the drop is undone.
                    Host.DoubleClick(Host.Node(At("Template Body", "Presentation")));
                    Editor template = Host.Vs.ActiveEditor;
                    string before = template.Box.Text;
                    string after = null;
                    // after is assigned inside While because Drop only returns once the check-out
                    // prompt has been answered.
                    new Answers().Then("CheckOut file", "No").While(() => after = Drop(template, header));
                    Assert.Equal(before, after);

                    CheckOutMainTemplate();
                    Host.DoubleClick(Host.Node(At("Template Body", "Presentation")));
                    template = Host.Vs.ActiveEditor;
                    // After the check-out, dropping the Header template object gives a placeholder
                    // control that names it.
                    Assert.Contains("<qp:placeholder calls=\"Header\" runat=\"server\"/><%-- QA_Assembling: user code ends", Drop(template, header));

                    Host.DoubleClick(Host.Node(newsList.Concat(new[] { "Template Object Formats", "List", "Presentation" }).ToArray()));
                    Editor list = Host.Vs.ActiveEditor;
                    // A field dropped into its own object's list format becomes a data-binding
                    // expression over the current row.
                    Assert.Contains("<%# Field(((DataRowView)(Container.DataItem)), \"Title\")%><%-- QA_Assembling: user code ends", Drop(list, title));

                    // A field belongs to its own object's formats only.
                    Host.DoubleClick(Host.Node(header.Concat(new[] { "Template Object Formats", "Default", "Presentation" }).ToArray()));
                    Editor headerFormat = Host.Vs.ActiveEditor;
                    before = headerFormat.Box.Text;
                    Assert.Equal(before, Drop(headerFormat, title));
                }
                finally
                {
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Code1");
                }
            });
        }
    }
}
