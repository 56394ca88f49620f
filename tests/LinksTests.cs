/*
 * Drives the add-in through its tree context menus and AddinManager calls inside Ui.Run, then
 * checks what reaches the Web Browser pane, the browser log file, the site folders on disk and the
 * solution's web-site projects. The static constructor puts the stubs/Browser folder first on PATH
 * and sets BROWSER_LOG to a fresh temp file, so each URL handed to the browser becomes one line of
 * that file; Count and Opened compare line counts taken before and after a click. Each test
 * creates its own connection through Host, reaches nodes by name paths built with At, and deletes
 * the connection in finally, so the next test starts from the same tree.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using VisualStudio;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>
    /// Preview (J23), links to the browser (J24), a site's references and ASP.NET folders (J25),
    /// its web.config (J26).
    /// </summary>
    public class LinksTests
    {
        /// <summary>
        /// Paths below a connection root, without the connection name, which At prefixes; List goes
        /// two levels further, to the format named List under the News List object.
        /// </summary>
        static readonly string[] NewsList = { "Sites", "Main Site", "Templates", "Main Template", "Template Objects", "News List" };
        static readonly string[] List = NewsList.Concat(new[] { "Template Object Formats", "List" }).ToArray();

        /// <summary>The URLs the browser stand-in (stubs/Browser/xdg-open, first on PATH) was given.</summary>
        static readonly string BrowserLog = Path.Combine(Path.GetTempPath(), "publishing-browser-" + Guid.NewGuid().ToString("N") + ".log");

        /// <summary>
        /// Runs before the first test of the class creates an instance, so PATH and BROWSER_LOG are
        /// set before any test can make the add-in start a browser.
        /// </summary>
        static LinksTests()
        {
            // Climbs four directories up from the test assembly's base directory to reach the
            // stubs/Browser folder.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "Browser"));
            // Because the folder comes first on PATH, its xdg-open is found before any other on
            // the system.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("BROWSER_LOG", BrowserLog);
        }

        /// <summary>
        /// At("Link1", NewsList) gives { "Link1", "Sites", "Main Site", ... }, which is the form
        /// Host.Node expects.
        /// </summary>
        static string[] At(string connection, params string[] path)
        {
            return new[] { connection }.Concat(path).ToArray();
        }

        /// <summary>Waits for the browser to get the next URL and returns it.</summary>
        static string Opened(int count)
        {
            // Pumps up to 100 times at 50 ms while the log is missing or still has only count
            // lines or fewer.
            for (int i = 0; i < 100 && (!File.Exists(BrowserLog) || File.ReadAllLines(BrowserLog).Length <= count); i++)
                Ui.Pump(50);
            // Demands exactly count + 1 lines, so a click that opens two URLs fails; with count 2
            // it needs three lines and returns the one at index 2.
            Assert.True(File.Exists(BrowserLog) && File.ReadAllLines(BrowserLog).Length == count + 1, "browser started once");
            return File.ReadAllLines(BrowserLog)[count];
        }

        static int Count()
        {
            // Zero before the browser has ever been started, because the log file is not created
            // until then.
            return File.Exists(BrowserLog) ? File.ReadAllLines(BrowserLog).Length : 0;
        }

        static string SiteFolder(string connection, int site)
        {
            // SiteFolder("Refs1", 2) gives <CommonAddinPath>/Refs1/Sites/Site2; the same number is
            // passed as the site id to GetBinDlls later in this class.
            return Path.Combine(Settings.Default.CommonAddinPath, connection, "Sites", "Site" + site);
        }

        [Fact]
        public void PreviewShowsTheBackendsHtmlInTheHostsBrowser()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Prev1");
                try
                {
                    // The template node itself must not offer Preview; only the object and its
                    // format do.
                    Assert.Null(Host.MenuItem(Host.Node("Prev1", "Sites", "Main Site", "Templates", "Main Template"), "Preview"));
                    foreach (string[] path in new[] { NewsList, List })
                    {
                        Assert.True(Host.Menu(Host.Node(At("Prev1", path)), "Preview"));
                        // Single also asserts that both previews share one Web Browser pane.
                        Pane browser = Host.Vs.Panes.Single(p => p.Caption == "Web Browser");
                        // The pane's first text line is the URL of the saved .htm file; the
                        // remaining text is the page, which the last Contains checks.
                        string url = browser.Control.Text.Split('\r', '\n')[0];
                        Assert.EndsWith(".htm", url);
                        // The page title quotes the node name, e.g. 'News List'; &#39; is replaced
                        // so that an HTML-encoded apostrophe matches too.
                        Assert.Contains("'" + path.Last() + "'</title>", File.ReadAllText(new Uri(url).LocalPath).Replace("&#39;", "'"));
                        Assert.Contains("<ul class=\"news\">", browser.Control.Text);
                    }
                }
                finally
                {
                    Host.DeleteConnection("Prev1");
                }
            });
        }

        [Fact]
        public void LinksHandTheirUrlsToTheBrowser()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Link1");
                try
                {
                    string backend = new Uri(Host.BackendUrl).GetLeftPart(UriPartial.Authority);
                    var links = new[]
                    {
                        new { Path = new[] { "Sites", "Main Site" }, Item = "Open element in backend", Url = backend + "/ElementInfo?element=Sites&ids=1" },
                        new { Path = new[] { "Sites", "Main Site" }, Item = "Open live front end", Url = "http://main.example.test/" },
                        new { Path = NewsList, Item = "Open stage front end", Url = "http://stage.main.example.test/stage" },
                        new { Path = NewsList, Item = "Open articles list in backend", Url = backend + "/ElementInfo?element=Articles&ids=1,10" },
                        new { Path = List, Item = "Open format history", Url = backend + "/FormatHistory?element=Template_Object_Formats&ids=1,1,2,2" },
                    };
                    foreach (var link in links)
                    {
                        // Taken before each click so that Opened waits for exactly one new line.
                        int count = Count();
                        Assert.True(Host.Menu(Host.Node(At("Link1", link.Path)), link.Item), link.Item);
                        Assert.Equal(link.Url, Opened(count));
                    }
                }
                finally
                {
                    Host.DeleteConnection("Link1");
                }
            });
        }

        [Fact]
        public void FrontEndUrlIsTheSitesDnsAndVirtualRoot()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Front1");
                try
                {
                    // The site's DataRow is edited directly below to try combinations of DNS and
                    // virtual roots without going through the backend.
                    DataRow site = Host.Controller("Front1", "Sites", "Shop Site").BrowsablePresentation.Row;
                    // The static AddinManager calls act on the selection, so selecting a template
                    // under Shop Site makes them produce shop.example.test URLs.
                    Host.Select(Host.Node("Front1", "Sites", "Shop Site", "Templates", "Shop Template"));
                    int count = Count();
                    AddinManager.OpenLiveFrontEnd();
                    // count++ passes the current count and then advances it, so each call must add
                    // exactly one line.
                    Assert.Equal("http://shop.example.test/", Opened(count++));
                    AddinManager.OpenStageFrontEnd();
                    Assert.Equal("http://stage.shop.example.test/stage", Opened(count++));

                    // Stage falls back to live.
                    site["STAGE_VIRTUAL_ROOT"] = DBNull.Value;
                    AddinManager.OpenStageFrontEnd();
                    Assert.Equal("http://shop.example.test/", Opened(count++));
                    site["LIVE_VIRTUAL_ROOT"] = "/shop";
                    site["STAGE_DNS"] = DBNull.Value;
                    AddinManager.OpenStageFrontEnd();
                    Assert.Equal("http://shop.example.test/shop", Opened(count++));

                    // Without a DNS or virtual root the user is told what to set.
                    site["LIVE_VIRTUAL_ROOT"] = DBNull.Value;
                    // Answers expects a message box with this text and clicks OK while the call
                    // runs; no URL reaches the browser.
                    new Answers().Then("Set virtual root in site properties", "OK").While(() => AddinManager.OpenLiveFrontEnd());
                    // With DNS also cleared, the stage call asks for the DNS instead of the
                    // virtual root.
                    site["DNS"] = DBNull.Value;
                    new Answers().Then("Set DNS in site properties", "OK").While(() => AddinManager.OpenStageFrontEnd());
                    Ui.Pump(300);
                    // After both refused calls the log still has count lines.
                    Assert.Equal(count, Count());
                }
                finally
                {
                    Host.DeleteConnection("Front1");
                }
            });
        }

        [Fact]
        public void UpdateReferencesAndAspNetFoldersOfTwoSites()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Refs1");
                try
                {
                    // Recursive Delete throws when a folder is missing, so the new connection must
                    // already have created both folders; anything found there afterwards was
                    // written by the update commands.
                    foreach (int site in new[] { 1, 2 })
                        foreach (string folder in new[] { "Bin", "App_Code" })
                            Directory.Delete(Path.Combine(SiteFolder("Refs1", site), folder), true);
                    TreeNode main = Host.Node("Refs1", "Sites", "Main Site");
                    Host.Select(main);
                    // Holding Ctrl while selecting the next site adds it to the selection, so one
                    // menu command covers both sites, as the file checks after it show.
                    Ui.HoldKey(Host.Tree, "ctrl", () => Host.Select(main.NextNode));
                    Assert.True(Host.Tree.MultipleSelection);
                    Assert.True(Host.Menu(main.NextNode, "Update references"));
                    Assert.True(Host.Menu(main.NextNode, "Update ASP.NET folders"));

                    var files = new[] { new { Site = 1, Dll = "MainSite.Controls.dll", Code = "SiteHelper.cs" }, new { Site = 2, Dll = "ShopSite.Controls.dll", Code = "ShopHelper.vb" } };
                    foreach (var site in files)
                    {
                        string dll = Path.Combine(SiteFolder("Refs1", site.Site), "Bin", site.Dll);
                        // The file on disk must be byte-for-byte the single DLL that the backend
                        // returns for that site id.
                        Assert.Equal(Host.Backend("editor").GetBinDlls(site.Site).Single().DllBody, File.ReadAllBytes(dll));
                        // Trailing slashes of either kind are trimmed so EndsWith("Site1") matches
                        // the folder name.
                        WebSite project = ((SolutionFile)Host.Vs.Solution).Sites.Single(s => s.FullName.TrimEnd('\\', '/').EndsWith("Site" + site.Site));
                        // Reference paths are normalised to forward slashes before comparing them
                        // with the Path.Combine result.
                        Assert.Contains(dll, project.ReferencePaths.Select(p => p.Replace('\\', '/')));
                        Assert.True(File.Exists(Path.Combine(SiteFolder("Refs1", site.Site), "App_Code", site.Code)), site.Code);
                    }
                }
                finally
                {
                    // Selecting the connection root alone ends the two-site selection before the
                    // delete.
                    Host.Select(Host.Node("Refs1"));
                    Host.DeleteConnection("Refs1");
                }
            });
        }

        [Fact]
        public void OpenWebConfigOpensTheSitesWebConfig()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Config1");
                try
                {
                    // Shop Site is the one whose files live in the Site2 folder.
                    Assert.True(Host.Menu(Host.Node("Config1", "Sites", "Shop Site"), "Open web.config"));
                    Editor editor = Host.Vs.ActiveEditor;
                    string webConfig = Path.Combine(SiteFolder("Config1", 2), "Web.config");
                    Assert.Equal(webConfig, editor.FullName.Replace('\\', '/'));
                    Assert.Contains("<configuration", editor.Box.Text);

                    // Typed and saved into the site's one web.config; the add-in has no node of it to refresh.
                    editor.Box.Select(editor.Box.TextLength, 0);
                    Ui.Type(editor.Box, "xy");
                    // Saving raises a "Cache refresh error" message, which is acknowledged so the
                    // save can complete.
                    new Answers().Then("Cache refresh error", "OK").While(() => Host.Vs.ExecuteCommand("File.SaveSelectedItems"));
                    Assert.EndsWith("xy", File.ReadAllText(webConfig));
                    // A single .config file shows that the save wrote into the existing Web.config
                    // and created no second file.
                    Assert.Single(Directory.GetFiles(SiteFolder("Config1", 2), "*.config"));
                }
                finally
                {
                    Host.DeleteConnection("Config1");
                }
            });
        }
    }
}
