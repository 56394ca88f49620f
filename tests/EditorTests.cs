/*
 * Checks how the add-in watches the host's editors on files generated for the Print Template.
 * Typing or pasting into a file whose element is not checked out raises a check-out prompt: No
 * reverts the change, and Yes locks the element and makes the file writable. Saving writes the
 * text back into the element's data, activating an editor selects its tree node, and Debug.Start
 * saves changed files and writes one Web.config for the site. Cleanup undoes the check-out on the
 * backend and deletes the connection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using VisualStudio;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Generated files in the host's editors: editing (J14), saving (J15), following (J16), Start (J17).</summary>
    public class EditorTests
    {
        /// <summary>
        /// Path from a connection's root to the print template. At puts the connection name first,
        /// so At("Edit1") ends at Print Template itself.
        /// </summary>
        static readonly string[] Print = { "Sites", "Main Site", "Templates", "Print Template" };

        static string[] At(string connection, params string[] path)
        {
            return new[] { connection }.Concat(Print).Concat(path).ToArray();
        }

        static void UndoCheckOutOnBackend()
        {
            // Reverts the print template's check-out on the backend by its Id 2, so later steps
            // and tests find it unlocked.
            Host.Backend("editor").UndoCheckOut(new[] { new OperationEntryPoint { HierarchyElementName = "Templates", Id = 2 } }, false);
        }

        [Fact]
        public void EditingFileOfElementNotCheckedOutOffersCheckOut()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Edit1");
                try
                {
                    // A paste with no document open (in the tree) leaves the host's UI as it was.
                    Host.Vs.ExecuteCommand("Edit.Paste");
                    Assert.False(Host.Vs.SuppressUI);

                    string[] presentation = At("Edit1", "Template Body", "Presentation");
                    Host.DoubleClick(Host.Node(presentation));
                    Editor editor = Host.Vs.ActiveEditor;
                    string before = editor.Box.Text;
                    // Answering No must leave the text exactly as it was before the keystroke.
                    new Answers().Then("CheckOut file", "No").While(() => Ui.Type(editor.Box, "x"));
                    Assert.Equal(before, editor.Box.Text);

                    new Answers().Then("CheckOut file", "Yes").While(() => Ui.Type(editor.Box, "x"));
                    // Yes locks the template and clears the read-only attribute of its generated
                    // file.
                    Assert.Equal(LockedState.Locked, Host.Controller(At("Edit1")).Locked);
                    string file = ((FormatController)Host.Node(presentation).Tag).ProjectItemPath;
                    Assert.Equal((FileAttributes)0, File.GetAttributes(file) & FileAttributes.ReadOnly);

                    // A key whose file cannot be read (the file is gone) leaves later keys working.
                    editor = Host.Vs.ActiveEditor;
                    File.Move(file, file + ".away");
                    // The file is missing only during the y keystroke. The z keystroke afterwards
                    // must add exactly one character, showing the handler still runs.
                    Ui.Type(editor.Box, "y");
                    File.Move(file + ".away", file);
                    string typed = editor.Box.Text;
                    Ui.Type(editor.Box, "z");
                    Assert.Equal(typed.Length + 1, editor.Box.Text.Length);
                    // Closing without saving drops the typed text, so the next part starts from
                    // the file as stored.
                    new Answers().Then("unsaved changes", "No").While(() => Host.Vs.CloseByUser(editor));

                    // A paste into a file left writable is put back after the check-out.
                    UndoCheckOutOnBackend();
                    Host.Select(Host.Node(At("Edit1")));
                    // Get latest version refreshes the connection after the check-out was undone
                    // behind the add-in's back.
                    new Answers().Then("Get latest version", "OK").While(() => Host.Button("Get latest version"));
                    Host.DoubleClick(Host.Node(presentation));
                    // Cleared by hand here, unlike the Yes answer above, so the file is writable
                    // while the element is not checked out.
                    File.SetAttributes(file, FileAttributes.Normal);
                    Clipboard.SetText("<b>pasted</b>");
                    editor = Host.Vs.ActiveEditor;
                    editor.Box.Select(editor.Box.Text.IndexOf("Print Template</div>"), 0);
                    new Answers().Then("CheckOut file", "Yes").While(() => Host.Vs.ExecuteCommand("Edit.Paste"));
                    Assert.Contains("<b>pasted</b>Print Template</div>", Host.Vs.ActiveEditor.Box.Text);
                }
                finally
                {
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Edit1");
                }
            });
        }

        [Fact]
        public void SavingFollowingAndStartingWorkOnGeneratedFiles()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Save1");
                try
                {
                    Host.Select(Host.Node(At("Save1")));
                    new Answers().Then("Check out", "OK").While(() => Host.Button("Check out"));
                    Host.DoubleClick(Host.Node(At("Save1", "Template Body", "Presentation")));
                    Editor print = Host.Vs.ActiveEditor;
                    print.Box.Text = print.Box.Text.Replace("Print Template</div>", "Print Template, saved</div>");
                    Host.Vs.ExecuteCommand("File.SaveSelectedItems");
                    // Saving through the host's command copies the editor text, trailing newline
                    // included, into the element's Presentation column.
                    Assert.Equal("<div class=\"print\">Print Template, saved</div>\n", Host.Controller(At("Save1")).BrowsablePresentation.Row["Presentation"]);

                    // Opening the main template's editor moves the selection away. Reactivating
                    // the print editor must select its node again once the activation events have
                    // been pumped.
                    Host.DoubleClick(Host.Node("Save1", "Sites", "Main Site", "Templates", "Main Template", "Template Body", "Presentation"));
                    print.Activate();
                    Ui.Pump(100);
                    Assert.Same(Host.Node(At("Save1", "Template Body", "Presentation")), Host.Tree.SelectedNode);

                    print.Box.Text = print.Box.Text.Replace("saved", "started");
                    // Debug.Start with unsaved text asks to save. Yes saves the editor, and the
                    // site gets a Web.config with InternalExpirationTime and no other .config file
                    // beside it.
                    new Answers().Then("Save changed files", "Yes").While(() => Host.Vs.ExecuteCommand("Debug.Start"));
                    Assert.True(print.Saved);
                    string site = Path.Combine(Settings.Default.CommonAddinPath, "Save1", "Sites", "Site1");
                    Assert.Contains("InternalExpirationTime", File.ReadAllText(Path.Combine(site, "Web.config")));
                    Assert.Single(Directory.GetFiles(site, "*.config"));
                }
                finally
                {
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Save1");
                }
            });
        }
    }
}
