/*
 * Two end-to-end tests drive the add-in inside its host through the Properties window and the tool
 * window. Each test opens the tool window, adds a connection and removes it again in a finally
 * block. The first test checks which wrapper object the grid receives for a node and edits the
 * connection's credentials through the Url editor's dialog. The second test opens a template's
 * presentation file by double-click and builds a two-node selection to check the toolbar and menu
 * offered for it.
 */
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Properties window (J7, J8), opening files (J9) and multi-selection in the tool window (J32).</summary>
    public class PropertiesTests
    {
        [Fact]
        public void PropertiesWindowShowsNodeAndEditsConnectionParameters()
        {
            // All work runs on the Ui thread because windows must be created on that thread.
            Ui.Run(() =>
            {
                Host.Open();
                // The returned node is kept so that the connection itself can be selected later
                // without walking the tree again.
                TreeNode connection = Host.NewConnection("Props1");
                try
                {
                    Host.Select(Host.Node("Props1", "Sites", "Main Site"));
                    // A site node is shown through its read-only wrapper, not an editable one.
                    Assert.IsType<SitesReadOnly>(Host.Vs.PropertyGrid.SelectedObject);

                    Host.Select(connection);
                    ConnectionPresentation presentation = Assert.IsType<ConnectionPresentation>(Host.Vs.PropertyGrid.SelectedObject);
                    Assert.Equal(Host.BackendUrl, presentation.Url);
                    // Editing Url opens a modal dialog rather than a text box, and the new login
                    // and password are entered there.
                    PropertyGridEdit.Edit(presentation, "Url", dialog =>
                    {
                        Host.Text(dialog, "txtLogin", "other");
                        Host.Text(dialog, "txtPassword", "other");
                        Answers.Click(dialog, "OK");
                    });
                    Assert.Equal("other", presentation.Login);
                    // The assertion expects user id 2 from the connection's web service once the
                    // credentials have changed.
                    Assert.Equal(2m, presentation.WebService.GetUserId());
                }
                finally
                {
                    // The connection is deleted even when an assertion fails, so that the name can
                    // be used again by the next run.
                    Host.DeleteConnection("Props1");
                }
            });
        }

        [Fact]
        public void OpenShowsFileAndMultiSelectionOffersGroupOperations()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Open1");
                try
                {
                    string[] templates = { "Open1", "Sites", "Main Site", "Templates" };
                    TreeNode main = Host.Node(templates.Concat(new[] { "Main Template" }).ToArray());
                    // Double-clicking the Presentation leaf under Template Body opens the
                    // template's file in the active editor.
                    Host.DoubleClick(main.Nodes["Template Body"].Nodes["Presentation"]);
                    Assert.EndsWith("MainTemplate.ascx", Host.Vs.ActiveEditor.FullName);
                    Assert.Contains("<div class=\"main\">Main Template</div>", Host.Vs.ActiveEditor.Box.Text);

                    Host.Select(main);
                    // Holding ctrl while the next node is selected adds that node to the selection
                    // instead of replacing it.
                    Ui.HoldKey(Host.Tree, "ctrl", () => Host.Select(main.NextNode));
                    Assert.True(Host.Tree.MultipleSelection);
                    ToolStrip toolbar = Answers.All(Host.ToolWindow.Control).OfType<ToolStrip>().First();
                    Assert.True(toolbar.Items.Cast<ToolStripItem>().First(i => i.Text == "Assemble").Enabled);
                    Assert.NotNull(Host.MenuItem(main.NextNode, "Delete"));
                    // The backend-only command is absent for the selection, while Delete is still
                    // offered.
                    Assert.Null(Host.MenuItem(main.NextNode, "Open element in backend"));
                    Assert.True(Host.Tree.MultipleSelection);
                }
                finally
                {
                    // Only the connection node is selected before the delete, which replaces the
                    // two-node selection.
                    Host.Select(Host.Node("Open1"));
                    Host.DeleteConnection("Open1");
                }
            });
        }
    }
}
