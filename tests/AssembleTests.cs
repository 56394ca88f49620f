using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Assemble (J22), and the operations each node kind offers for J22-J26.</summary>
    public class AssembleTests
    {
        /// <summary>
        /// Node paths below a connection node; At puts the connection's name in front.
        /// </summary>
        static readonly string[] Home = { "Sites", "Main Site", "Templates", "Main Template", "Template Pages", "Home" };
        static readonly string[] Promo = Home.Concat(new[] { "Page Objects", "Promo" }).ToArray();
        static readonly string[] PromoFormat = Promo.Concat(new[] { "Page Object Formats", "Promo" }).ToArray();
        static readonly string[] NewsList = { "Sites", "Main Site", "Templates", "Main Template", "Template Objects", "News List" };

        static string[] At(string connection, params string[] path)
        {
            return new[] { connection }.Concat(path).ToArray();
        }

        static ToolStripItem AssembleButton
        {
            // The first ToolStrip in the tool window, and on it the item whose text is "Assemble".
            get { return Answers.All(Host.ToolWindow.Control).OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().First(i => i.Text == "Assemble"); }
        }

        /// <summary>The log window of a running or ended assembly (not modal), or null.</summary>
        static Form LogWindow()
        {
            // Found among the open forms by its name, and only while visible, so a closed log
            // gives null.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "AssembleMessageBox" && f.Visible);
        }

        static Button LogButton(Form window, string name)
        {
            return Answers.All(window).OfType<Button>().First(b => b.Name == name);
        }

        /// <summary>Selects the node and clicks the toolbar's Assemble, which the node must allow.</summary>
        static void ClickAssemble(string[] path)
        {
            Host.Select(Host.Node(path));
            // The path is the failure message, so a node that does not allow Assemble is named.
            Assert.True(AssembleButton.Enabled, string.Join("\\", path));
            Host.Button("Assemble");
        }

        /// <summary>Waits until the assembly has ended, then returns the log and closes its window.</summary>
        static string Finish(Form window)
        {
            Button close = LogButton(window, "btnCancel");
            // Up to 300 pumps of 50 ms, about 15 seconds: the wait ends once the cancel button
            // reads "Close" and the progress is no longer initialised.
            for (int i = 0; i < 300 && (close.Text != "Close" || AddinManager.Instance.Progress.IsInit); i++)
                Ui.Pump(50);
            // A last pump lets the final log lines reach the text box before it is read.
            Ui.Pump(100);
            string log = Answers.All(window).OfType<TextBox>().First().Text;
            close.PerformClick();
            // Clicking Close must leave no visible log window.
            Assert.Null(LogWindow());
            return log;
        }

        static string Assemble(string[] path)
        {
            ClickAssemble(path);
            // The log window is not modal, so ClickAssemble returns while it is open and LogWindow
            // finds it.
            return Finish(LogWindow());
        }

        /// <summary>The page row was stamped assembled since then.</summary>
        static bool Stamped(DataRow page, DateTime since)
        {
            // A DBNull ASSEMBLED fails the type test, so an unstamped page gives false.
            return page["ASSEMBLED"] is DateTime && (DateTime)page["ASSEMBLED"] >= since;
        }

        [Fact]
        public void AssembleFromEveryNodeKindStampsThePages()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Asm1");
                try
                {
                    // Taken a second early, giving the >= check in Stamped a one-second margin.
                    DateTime start = DateTime.Now.AddSeconds(-1);
                    string log = Assemble(At("Asm1"));
                    // Assembling the connection covers the pages of both sites.
                    foreach (string page in new[] { "Home", "Contacts", "Thank You", "Print", "Catalog", "Order Done" })
                        Assert.Contains("The page '" + page + "' assembled", log);
                    DataRow home = Host.Controller(At("Asm1", Home)).BrowsablePresentation.Row;
                    Assert.True(Stamped(home, start));
                    // After assembling, the page is no longer marked for reassembly and the row
                    // has no pending change.
                    Assert.False((bool)home["REASSEMBLE"]);
                    Assert.Equal(DataRowState.Unchanged, home.RowState);

                    log = Assemble(At("Asm1", "Sites", "Shop Site"));
                    Assert.Contains("The template 'Shop Template' assembled", log);
                    Assert.Contains("The page 'Order Done' assembled", log);
                    // A site assembles only its own pages, so Main Site's Home is absent.
                    Assert.DoesNotContain("'Home'", log);

                    log = Assemble(At("Asm1", "Sites", "Main Site", "Templates", "Print Template"));
                    // A template reports how many pages it assembled, here its single page Print.
                    Assert.Contains("The template 'Print Template' assembled: 1 page(s).", log);
                    Assert.Contains("The page 'Print' assembled", log);

                    Assert.Contains("The page 'Home' assembled: 1 page(s).", Assemble(At("Asm1", Home)));
                    Assert.Contains("The page object 'Promo' assembled", Assemble(At("Asm1", Promo)));
                    // A format and its file assemble their object.
                    Assert.Contains("The template object 'News List' assembled", Assemble(At("Asm1", NewsList.Concat(new[] { "Template Object Formats", "List" }).ToArray())));
                    // A format's Presentation file node assembles the page object that owns it.
                    Assert.Contains("The page object 'Promo' assembled", Assemble(At("Asm1", PromoFormat.Concat(new[] { "Presentation" }).ToArray())));
                }
                finally
                {
                    Host.DeleteConnection("Asm1");
                }
            });
        }

        [Fact]
        public void CancelAndTerminateStopTheAssembly()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Asm2");
                try
                {
                    // Cancel lets the page being assembled end, then stops.
                    ClickAssemble(At("Asm2"));
                    Form window = LogWindow();
                    // Cancel is clicked at once, while the first page is being assembled.
                    LogButton(window, "btnCancel").PerformClick();
                    string log = Finish(window);
                    Assert.Contains("The page 'Home' assembled", log);
                    Assert.DoesNotContain("'Contacts'", log);

                    // Terminate stops the worker at once, while it waits to report the first page.
                    DateTime start = DateTime.Now;
                    ClickAssemble(At("Asm2"));
                    window = LogWindow();
                    // One second passes without pumping messages before Terminate is clicked.
                    System.Threading.Thread.Sleep(1000);
                    Button terminate = LogButton(window, "btnTerminate");
                    terminate.PerformClick();
                    // Terminate disables itself and gives the add-in's controls back at once,
                    // before the log is finished.
                    Assert.False(terminate.Enabled);
                    Assert.True(AddinManager.Instance.ControlEnabled);
                    log = Finish(window);
                    Assert.DoesNotContain("'Contacts'", log);
                    // start is not moved back here, so only a stamp from this run would count;
                    // Contacts must have none.
                    Assert.False(Stamped(Host.Controller(At("Asm2", "Sites", "Main Site", "Templates", "Main Template", "Template Pages", "Contacts")).BrowsablePresentation.Row, start));
                }
                finally
                {
                    Host.DeleteConnection("Asm2");
                }
            });
        }

        [Fact]
        public void ChangesNotCheckedInAreOfferedForCheckInFirst()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Asm3");
                // A second backend client reads and restores the stored format apart from the
                // add-in.
                ProgressClient editor = Host.Backend("editor");
                // Page object format 5; its key column is decimal, hence Find(5m).
                OperationEntryPoint[] format = { new OperationEntryPoint { HierarchyElementName = "Page_Object_Formats", Id = 5 } };
                // Kept so the finally block can put back Presentation and DESCRIPTION.
                DataRow original = editor.GetLatestVersion(format).Tables["Page_Object_Formats"].Rows.Find(5m);
                try
                {
                    Host.Select(Host.Node(At("Asm3", PromoFormat)));
                    Host.Button("Check out");
                    // Checking the format out, editing its Presentation file and saving it leaves
                    // a change that is not checked in, which triggers the prompt below.
                    Host.DoubleClick(Host.Node(At("Asm3", PromoFormat.Concat(new[] { "Presentation" }).ToArray())));
                    VisualStudio.Editor file = Host.Vs.ActiveEditor;
                    file.Box.Text = file.Box.Text.Replace("Welcome</div>", "Welcome, assembled</div>");
                    Host.Vs.ExecuteCommand("File.SaveSelectedItems");

                    // Cancel assembles nothing, from every kind of node.
                    foreach (string[] path in new[] { PromoFormat, Promo, Home, new[] { "Sites", "Main Site", "Templates", "Main Template" }, new[] { "Sites", "Main Site" }, new string[0] })
                    {
                        // The prompt titled "Locked elements exist" is answered with Cancel while
                        // the click runs.
                        new Answers().Then("Locked elements exist", "Cancel").While(() => ClickAssemble(At("Asm3", path)));
                        // Cancel opens no log window and leaves the add-in's controls enabled.
                        Assert.Null(LogWindow());
                        Assert.True(AddinManager.Instance.ControlEnabled);
                    }
                    // Edits are followed again.
                    ElementController formatController = (ElementController)Host.Controller(At("Asm3", PromoFormat));
                    // Reset, then an edit to the selected format's row must set it again.
                    formatController.DataChanged = false;
                    Host.Select(Host.Node(At("Asm3", PromoFormat)));
                    formatController.BrowsablePresentation.Row["DESCRIPTION"] = "Assembled";
                    Assert.True(formatController.DataChanged);

                    // No assembles without checking in.
                    new Answers().Then("Locked elements exist", "No").While(() => ClickAssemble(At("Asm3", Home)));
                    Assert.Contains("The page 'Home' assembled", Finish(LogWindow()));
                    // The server still holds the original Presentation, so the saved edit was not
                    // checked in.
                    Assert.Equal(original["Presentation"], editor.GetLatestVersion(format).Tables["Page_Object_Formats"].Rows.Find(5m)["Presentation"]);

                    // Yes checks in first and keeps the lock.
                    new Answers().Then("Locked elements exist", "Yes").While(() => ClickAssemble(At("Asm3", Promo)));
                    Assert.Contains("The page object 'Promo' assembled", Finish(LogWindow()));
                    DataRow stored = editor.GetLatestVersion(format).Tables["Page_Object_Formats"].Rows.Find(5m);
                    Assert.Contains("Welcome, assembled", (string)stored["Presentation"]);
                    // The server row stays locked by the editor's user after the check-in.
                    Assert.Equal(editor.GetUserId(), stored["LOCKED_BY"]);
                    Assert.Equal(LockedState.Locked, Host.Controller(At("Asm3", PromoFormat)).Locked);
                }
                finally
                {
                    // The format is checked out again, its two changed columns are restored and
                    // only those changes are checked in, then the connection is removed.
                    editor.CheckOut(format, false);
                    DataSet ds = editor.GetLatestVersion(format);
                    DataRow row = ds.Tables["Page_Object_Formats"].Rows.Find(5m);
                    row["Presentation"] = original["Presentation"];
                    row["DESCRIPTION"] = original["DESCRIPTION"];
                    editor.CheckIn(ds.GetChanges(), format, false);
                    Host.DeleteConnection("Asm3");
                }
            });
        }

        const StandartOperations Assembles = StandartOperations.Assemble;
        const StandartOperations Preview = StandartOperations.Preview;
        const StandartOperations Backend = StandartOperations.OpenElementInBackend;
        const StandartOperations Articles = StandartOperations.OpenArticlesListInBackend;
        const StandartOperations FrontEnds = StandartOperations.OpenLiveFrontEnd | StandartOperations.OpenStageFrontEnd;
        const StandartOperations History = StandartOperations.OpenFormatHistory;
        const StandartOperations SiteFiles = StandartOperations.UpdateReferences | StandartOperations.UpdateAppFolders;
        /// <summary>The operations of the jobs J22-J26.</summary>
        const StandartOperations Jobs = Assembles | Preview | Backend | Articles | FrontEnds | History | SiteFiles | StandartOperations.OpenWebConfig;

        [Fact]
        public void EachNodeKindAllowsItsOperations()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Ops1");
                try
                {
                    string[] main = { "Sites", "Main Site", "Templates", "Main Template" };
                    string[] header = main.Concat(new[] { "Template Objects", "Header" }).ToArray();
                    // For each node path the operations it allows when selected alone; the empty
                    // path is the connection.
                    var expected = new[]
                    {
                        new { Path = new string[0], Single = Assembles },
                        new { Path = new[] { "Sites", "Main Site" }, Single = Assembles | Backend | FrontEnds | SiteFiles | StandartOperations.OpenWebConfig },
                        new { Path = main, Single = Assembles | Backend | FrontEnds },
                        new { Path = main.Concat(new[] { "Template Body", "Presentation" }).ToArray(), Single = Assembles },
                        new { Path = Home, Single = Assembles | Backend | FrontEnds },
                        // Objects and their formats are previewed; a container or form object has its articles.
                        new { Path = header, Single = Assembles | Preview | Backend | FrontEnds },
                        new { Path = NewsList, Single = Assembles | Preview | Backend | FrontEnds | Articles },
                        new { Path = Home.Take(5).Concat(new[] { "Contacts", "Page Objects", "Feedback Form" }).ToArray(), Single = Assembles | Preview | Backend | FrontEnds | Articles },
                        new { Path = header.Concat(new[] { "Template Object Formats", "Default" }).ToArray(), Single = Assembles | Preview | Backend | FrontEnds | History },
                        new { Path = NewsList.Concat(new[] { "Template Object Formats", "List" }).ToArray(), Single = Assembles | Preview | Backend | FrontEnds | Articles | History },
                        new { Path = PromoFormat, Single = Assembles | Preview | Backend | FrontEnds | History },
                        new { Path = PromoFormat.Concat(new[] { "Code Behind" }).ToArray(), Single = Assembles },
                    };
                    foreach (var node in expected)
                        Assert.Equal(node.Single, ((IController)Host.Node(At("Ops1", node.Path)).Tag).AllowStandartOperation() & Jobs);

                    // Of several nodes, sites update their files together and elements assemble together.
                    Assert.Equal(SiteFiles, Host.Controller("Ops1", "Sites", "Main Site").AllowGroupStandartOperation() & Jobs);
                    Assert.Equal(Assembles, Host.Controller(At("Ops1", main)).AllowGroupStandartOperation() & Jobs);
                    Assert.Equal(Assembles, Host.Controller(At("Ops1", Promo)).AllowGroupStandartOperation() & Jobs);
                    Assert.Equal(StandartOperations.None, Host.Controller(At("Ops1", PromoFormat)).AllowGroupStandartOperation() & Jobs);
                }
                finally
                {
                    Host.DeleteConnection("Ops1");
                }
            });
        }
    }
}
