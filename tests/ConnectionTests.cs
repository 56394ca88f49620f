/*
 * Covers the life of a backend connection in the tool window. Creating one lists its sites and
 * writes its solution, schema and parameter files. Bad names, empty fields, duplicates and a wrong
 * password are refused through dialogs. A saved connection loads lazily after the window is
 * reopened, leaving the add-in saves edited files, and the settings dialog moves the common
 * folder. Folder maps a connection name to its directory, so effects can be checked on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Connections: new (J3), load (J4), delete (J5), exit (J6), settings (J2).</summary>
    public class ConnectionTests
    {
        [Fact]
        public void ProgressBarMovesWhileDataComesDown()
        {
            Ui.Run(() =>
            {
                WatchedProgressBar progressBar = new WatchedProgressBar();
                ProgressClient client = new ProgressClient();
                // The client reports download progress through Progress to the watched bar. The
                // test needs a bar that rose above zero during GetAllHierarchy and was reset to
                // zero by the end.
                client.Progress = new Progress(progressBar);
                client.Url = Host.BackendUrl;
                client.SecurityHeaderValue = new SecurityHeader { Username = "editor", Password = "editor", CustomerCode = "qp" };
                Assert.NotNull(client.GetAllHierarchy());
                // Highest holds the peak, because Value read after the call is already back at 0.
                Assert.True(progressBar.Highest > 0);
                Assert.Equal(0, progressBar.Value);
            });
        }

        /// <summary>Keeps the highest value the bar showed: Mono's bar refreshes on every change of its value.</summary>
        class WatchedProgressBar : ProgressBar
        {
            /// <summary>
            /// Running maximum of Value seen at each Refresh. It starts at 0, so a bar that never
            /// refreshed fails the check above.
            /// </summary>
            public int Highest;

            public override void Refresh()
            {
                Highest = Math.Max(Highest, Value);
                base.Refresh();
            }
        }

        /// <summary>
        /// For example, Folder("New1") joins CommonAddinPath with New1. The setting is read at each
        /// call, so the result follows a location change.
        /// </summary>
        static string Folder(string connection)
        {
            return Path.Combine(Settings.Default.CommonAddinPath, connection);
        }

        [Fact]
        public void NewConnectionShowsSitesAndWritesFiles()
        {
            Ui.Run(() =>
            {
                Host.Open();
                TreeNode connection = Host.NewConnection("New1");
                try
                {
                    // The site names are sorted before comparing, so the tree's order of sites
                    // does not matter.
                    Assert.Equal(new[] { "Main Site", "Shop Site" }, connection.Nodes["Sites"].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                    foreach (string file in new[] { "New1.sln", "New1.xml", "New1.xsd", "New1-addinParams.xml" })
                        Assert.True(File.Exists(Path.Combine(Folder("New1"), file)), file);
                    // The path on disk uses Site1 and main rather than the names shown in the
                    // tree.
                    string template = Path.Combine(Folder("New1"), "Sites", "Site1", "main", "template_controls__MainTemplate", "MainTemplate.ascx");
                    Assert.Contains("<div class=\"main\">Main Template</div>", File.ReadAllText(template));
                }
                finally
                {
                    Host.DeleteConnection("New1");
                }
                // Checked after the finally block, confirming that the delete removed both the
                // folder and the tree node.
                Assert.False(Directory.Exists(Folder("New1")));
                Assert.Null(Host.Tree.Nodes["New1"]);
            });
        }

        [Fact]
        public void NewConnectionRefusesBadNamesAndReportsBackendFault()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Dup1");
                try
                {
                    using (Answers answers = new Answers())
                    {
                        // All three attempts happen in one dialog session. Each OK with bad input
                        // raises a message box, which the Then chain answers in order, and the
                        // dialog stays open for the next fill. The last attempt reuses the
                        // existing name Dup1.
                        Host.ConnectionDialog(answers, form =>
                        {
                            Host.FillConnection(form, "Bad/Name", "editor", "editor");
                            Answers.Click(form, "OK");
                            Host.FillConnection(form, "Dup1", "", "editor");
                            Answers.Click(form, "OK");
                            Host.FillConnection(form, "Dup1", "editor", "editor");
                            Answers.Click(form, "OK");
                        });
                        answers.Then("Forbidden symbols", "OK").Then("Some fields are not filled out", "OK").Then("Connection already exists", "OK");
                        Host.Button("Add new connection");
                        // Pumps messages so the queued dialogs are shown and answered before the
                        // assertions run.
                        Ui.Pump(300);
                    }
                    Assert.Null(Host.Tree.Nodes["Bad/Name"]);
                }
                finally
                {
                    Host.DeleteConnection("Dup1");
                }

                string message = null;
                using (Answers answers = new Answers())
                {
                    // The password "wrong" makes the backend fail. The first text box of the Error
                    // dialog holds the message, captured before OK closes it.
                    Host.NewConnection("Fault1", "editor", answers, true, "wrong", then => then.Then("Error", form =>
                    {
                        message = Answers.All(form).OfType<TextBox>().First().Text;
                        Answers.Click(form, "OK");
                    }));
                }
                // The fault text must mention the password, and the failed connection must leave
                // no node.
                Assert.Contains("password", message);
                Assert.Null(Host.Tree.Nodes["Fault1"]);
            });
        }

        [Fact]
        public void SavedConnectionLoadsOnDoubleClick()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Load1");
                Host.NewConnection("Load2");
                try
                {
                    Host.Exit();
                    Host.Open();
                    // After reopening, each listed connection shows only a placeholder child.
                    // Double-clicking the placeholder loads the full hierarchy.
                    Assert.Equal("Double click to load connection...", Host.Node("Load2").Nodes[0].Text);
                    Host.DoubleClick(Host.Node("Load1", "Double click to load connection..."));
                    Assert.Equal(2, Host.Node("Load1", "Sites").Nodes.Count);
                    Assert.NotNull(Host.Node("Load1", "Sites", "Main Site", "Templates", "Main Template", "Template Body", "Presentation"));

                    // Leaving while a connection that is only listed is selected.
                    Host.Select(Host.Node("Load2"));
                    Host.Exit();
                    // Exit has to hide the window even with an unloaded connection selected. The
                    // window is reopened so the deletes in finally have a tree to work on.
                    Assert.False(Host.ToolWindow.Visible);
                    Host.Open();
                }
                finally
                {
                    Host.DeleteConnection("Load1");
                    Host.DeleteConnection("Load2");
                }
            });
        }

        [Fact]
        public void ExitOffersUnsavedFilesAndSavesEveryConnection()
        {
            Ui.Run(() =>
            {
                Host.Open();
                // The assertions after exit expect ExitA's folder to be gone, while ExitB keeps
                // its folder and gets the edit written into ExitB.xml.
                Host.NewConnection("ExitA", false);
                Host.NewConnection("ExitB");
                string[] template = { "ExitB", "Sites", "Main Site", "Templates", "Main Template" };
                Host.Select(Host.Node(template));
                new Answers().Then("Check out", "OK").While(() => Host.Button("Check out"));
                Host.DoubleClick(Host.Node(template.Concat(new[] { "Template Body", "Presentation" }).ToArray()));
                VisualStudio.Editor editor = Host.Vs.ActiveEditor;
                editor.Box.Text = editor.Box.Text.Replace("Main Template</div>", "Main Template, edited</div>");

                // Answering Yes to the save prompt on exit is what writes the edited presentation
                // into ExitB.xml.
                new Answers().Then("Save changed files", "Yes").While(() => Host.Button("Exit addin"));
                Assert.False(Host.ToolWindow.Visible);
                Assert.True(Host.Vs.SolutionExplorer.Visible);
                Assert.False(Directory.Exists(Folder("ExitA")));
                Assert.Contains("Main Template, edited", File.ReadAllText(Path.Combine(Folder("ExitB"), "ExitB.xml")));

                // The tree was closed on exit, so ExitB is reloaded before its check-out is undone
                // through the UI and it is deleted.
                Host.Open();
                Host.Load("ExitB");
                Host.Select(Host.Node(template));
                new Answers().Then("Undo check out", "OK").While(() => Host.Button("Undo check out"));
                Host.DeleteConnection("ExitB");
            });
        }

        [Fact]
        public void SettingsMoveTheFilesLocation()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Move1");
                Host.DeleteConnection("Move1");
                string oldLocation = Settings.Default.CommonAddinPath;
                // A GUID in "N" form, 32 hex digits, makes the folder name unique for each run.
                string newLocation = Path.Combine(Host.Root, "moved" + Guid.NewGuid().ToString("N"));
                // RecentList.xml was written in the old location by the connection just created
                // and deleted. Moving must carry it over and remove the old folder.
                Assert.True(File.Exists(Path.Combine(oldLocation, "RecentList.xml")));
                new Answers()
                    .Then("Settings", form =>
                    {
                        Host.Text(form, "txtLocation", newLocation);
                        Answers.Click(form, "OK");
                    })
                    .Then("location was changed", "OK")
                    .Then("Reload Visual Studio", "OK")
                    .While(() =>
                    {
                        // Pumping keeps the two confirmations that follow OK showing and answered
                        // inside While.
                        Host.Button("Settings");
                        Ui.Pump(500);
                    });
                Assert.Equal(newLocation, Settings.Default.CommonAddinPath);
                Assert.True(File.Exists(Path.Combine(newLocation, "RecentList.xml")));
                Assert.False(Directory.Exists(oldLocation));
            });
        }
    }
}
