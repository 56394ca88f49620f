/*
 * Integration tests of get latest, check out, check in and undo check out for templates. The
 * backend is reached as two users, "editor" and "other". ChangeAsOther writes data as the other
 * user, so a test can see what the add-in does with a change it did not make. The tests press
 * toolbar buttons and answer their confirmation dialogs. They then check the controller's lock
 * state, the read-only attribute on the template's file and the backend's stored rows. Each
 * finally block restores the backend and removes the connection.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Get latest (J10), check out (J11), check in (J12), undo check out (J13).</summary>
    public class SourceControlTests
    {
        static string[] Template(string connection, string site, string name)
        {
            return new[] { connection, "Sites", site, "Templates", name };
        }

        static string[] Presentation(string[] template)
        {
            return template.Concat(new[] { "Template Body", "Presentation" }).ToArray();
        }

        static bool ReadOnly(string[] path)
        {
            // The file behind the Presentation node, found through its FormatController's
            // ProjectItemPath, is read-only exactly while the template is not checked out.
            return (File.GetAttributes(((FormatController)Host.Node(path).Tag).ProjectItemPath) & FileAttributes.ReadOnly) != 0;
        }

        static OperationEntryPoint[] Point(string table, decimal id)
        {
            // Recursive is left unset here, so only the element itself is affected.
            return new[] { new OperationEntryPoint { HierarchyElementName = table, Id = id } };
        }

        /// <summary>Another user changes a template's column on the backend.</summary>
        static void ChangeAsOther(decimal templateId, string column, object value)
        {
            ProgressClient other = Host.Backend("other");
            // The other user must hold the lock before the check-in is accepted. Only the changed
            // row, taken with GetChanges, is sent back.
            other.CheckOut(Point("Templates", templateId), false);
            DataSet ds = other.GetLatestVersion(Point("Templates", templateId));
            ds.Tables["Templates"].Rows.Find(templateId)[column] = value;
            other.CheckIn(ds.GetChanges(), Point("Templates", templateId), false);
        }

        static void Run(string toolbarButton, string dialog)
        {
            // Presses the toolbar button and answers OK to the dialog with the given title.
            new Answers().Then(dialog, "OK").While(() => Host.Button(toolbarButton));
        }

        [Fact]
        public void GetLatestVersionTakesTheBackendsData()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Glv1");
                try
                {
                    string[] print = Template("Glv1", "Main Site", "Print Template");
                    // Template 2 is Print Template. It is changed on the backend before the add-in
                    // asks for it.
                    ChangeAsOther(2, "DESCRIPTION", "Changed by other");
                    Host.Select(Host.Node(print));
                    Run("Get latest version", "Get latest version");
                    Assert.Equal("Changed by other", Host.Controller(print).BrowsablePresentation.Row["DESCRIPTION"]);
                }
                finally
                {
                    Host.DeleteConnection("Glv1");
                }
            });
        }

        [Fact]
        public void CheckOutAndUndoFollowTheLocks()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Lock1");
                try
                {
                    string[] main = Template("Lock1", "Main Site", "Main Template");
                    string[] shop = Template("Lock1", "Shop Site", "Shop Template");
                    Assert.Equal(LockedState.NonLocked, Host.Controller(main).Locked);
                    // In the seed data, Shop Template is already locked by another user.
                    Assert.Equal(LockedState.LockedByAnotherUser, Host.Controller(shop).Locked);
                    Assert.True(ReadOnly(Presentation(main)));

                    Host.Select(Host.Node(main));
                    // Until it is checked out, the template appears in the grid through its
                    // read-only wrapper.
                    Assert.IsType<TemplatesReadOnly>(Host.Vs.PropertyGrid.SelectedObject);
                    Run("Check out", "Check out");
                    Assert.Equal(LockedState.Locked, Host.Controller(main).Locked);
                    Assert.False(ReadOnly(Presentation(main)));
                    Host.Select(Host.Node(main));
                    Assert.IsType<Templates>(Host.Vs.PropertyGrid.SelectedObject);

                    // The backend refuses a lock that another user holds, and the add-in offers to reload.
                    Host.Select(Host.Node(shop));
                    // The check-out is confirmed, the backend refuses it, and the follow-up offer
                    // to reload is accepted. The lock stays with the other user.
                    new Answers().Then("Check out", "OK").Then("Reload element(s)?", "OK").While(() => Host.Button("Check out"));
                    Assert.Equal(LockedState.LockedByAnotherUser, Host.Controller(shop).Locked);

                    Host.Select(Host.Node(main));
                    Run("Undo check out", "Undo check out");
                    Assert.Equal(LockedState.NonLocked, Host.Controller(main).Locked);
                    Assert.True(ReadOnly(Presentation(main)));
                }
                finally
                {
                    Host.DeleteConnection("Lock1");
                }
            });
        }

        [Fact]
        public void CheckInSendsChangesAndRefusesWhatTheBackendRefuses()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("In1");
                string[] print = Template("In1", "Main Site", "Print Template");
                try
                {
                    // The whole connection, with nothing checked out.
                    Host.Select(Host.Node("In1"));
                    // A check-in with nothing checked out still runs through its dialog.
                    Run("Check in", "Check in");

                    Host.Select(Host.Node(print));
                    Run("Check out", "Check out");
                    Host.Select(Host.Node(print));
                    PropertyGridEdit.Edit(Host.Vs.PropertyGrid.SelectedObject, "DESCRIPTION", c =>
                    {
                        Host.Text(c, "txtValue", "Checked in");
                        PropertyGridEdit.Press(c, Keys.Enter);
                    });
                    Run("Check in", "Check in");
                    DataRow stored = Host.Backend("editor").GetLatestVersion(Point("Templates", 2)).Tables["Templates"].Rows.Find(2m);
                    Assert.Equal("Checked in", stored["DESCRIPTION"]);
                    // The lock column becomes DBNull once the check-in has succeeded.
                    Assert.Equal(System.DBNull.Value, stored["LOCKED_BY"]);
                    Assert.Equal(LockedState.NonLocked, Host.Controller(print).Locked);

                    // A name the backend takes for another template meanwhile is refused at check-in.
                    Host.Select(Host.Node(print));
                    Run("Check out", "Check out");
                    Host.Select(Host.Node(print));
                    PropertyGridEdit.Edit(Host.Vs.PropertyGrid.SelectedObject, "TEMPLATE_NAME", c =>
                    {
                        Host.Text(c, "txtValue", "Print Layout");
                        PropertyGridEdit.Press(c, Keys.Enter);
                    });
                    // The other user gives template 1 the same new name, so the local rename now
                    // clashes.
                    ChangeAsOther(1, "TEMPLATE_NAME", "Print Layout");
                    // The node is looked up by its new local name, since the rename has already
                    // been applied in the tree.
                    Host.Select(Host.Node(Template("In1", "Main Site", "Print Layout")));
                    string refusal = null;
                    // The error dialog's text is kept for the assertion before OK closes it.
                    new Answers().Then("Check in", "OK").Then("Error", form => { refusal = Answers.Describe(form); Answers.Click(form, "OK"); }).While(() => Host.Button("Check in"));
                    Assert.Contains("Element type: Templates, name: Print Layout", refusal);
                    // The backend kept the old name because the check-in was refused.
                    Assert.Equal("Print Template", Host.Backend("editor").GetLatestVersion(Point("Templates", 2)).Tables["Templates"].Rows.Find(2m)["TEMPLATE_NAME"]);
                }
                finally
                {
                    // Template 1 gets its seed name back, and template 2 is released, so that
                    // later tests start from the seed state.
                    ChangeAsOther(1, "TEMPLATE_NAME", "Main Template");
                    Host.Backend("editor").UndoCheckOut(Point("Templates", 2), false);
                    Host.DeleteConnection("In1");
                }
            });
        }
    }
}
