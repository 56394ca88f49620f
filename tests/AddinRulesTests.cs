using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using ValroLix.PublishingExplorer2.Forms;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Rules of part 001 that its jobs rest on and that need no host.</summary>
    public class AddinRulesTests
    {
        [Fact]
        public void MergeTakesServerRowsAndDropsPlaceholderParameters()
        {
            DataSet current = TestData.Load();
            DataSet fromServer = TestData.Load();
            fromServer.Tables["Templates"].Rows.Find(1)["TEMPLATE_NAME"] = "From server";
            DataRow placeholder = current.Tables["CONTAINER"].NewRow();
            placeholder["OBJECT_ID"] = -1;
            current.Tables["CONTAINER"].Rows.Add(placeholder);
            int values = current.Tables["OBJECT_VALUES"].Rows.Count;

            DataMerger.Merge(current, fromServer);

            Assert.Equal("From server", current.Tables["Templates"].Rows.Find(1)["TEMPLATE_NAME"]);
            Assert.Null(current.Tables["CONTAINER"].Rows.Find(-1));
            // Rows of the keyless OBJECT_VALUES table are not doubled.
            Assert.Equal(values, current.Tables["OBJECT_VALUES"].Rows.Count);
        }

        [Fact]
        public void ConstructorTableForPageTakesSiteValuesOfTheProject()
        {
            DataSet ds = TestData.Load();
            DataTable table = new TablesCreator(ds).ConstructorTableForPage;
            TablesAdaptor.FillConstructorTableForPage(ds, table, 1, "localhost", "main", "/sites/main", "/bin/main");

            DataRow row = table.Rows[0];
            Assert.Equal("Home", row["PAGE_NAME"]);
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);
            Assert.Equal(1m, row["SITE_ID"]);
            Assert.Equal("1", row["IS_LIVE"].ToString());
            Assert.Equal("localhost", row["DNS"]);
            Assert.Equal("main", row["SITE_NAME"]);
            Assert.Equal("/sites/main", row["LIVE_DIRECTORY"]);
            Assert.Equal(ds.Tables["Templates"].Rows.Find(1)["charset"], row["template_charset"]);

            Assert.ThrowsAny<System.Exception>(() => TablesAdaptor.FillConstructorTableForPage(ds, table, 99, "localhost", "main", "/sites/main", "/bin/main"));
        }

        [Fact]
        public void ExpandedNodesAreRestoredByTheirPaths()
        {
            Ui.Run(() =>
            {
                Host.Open();
                MultiSelectTreeView tree = Host.Tree;
                TreeNode root = tree.Nodes.Add("paths", "paths");
                try
                {
                    TreeNode site = root.Nodes.Add("Sites", "Sites").Nodes.Add("Main Site", "Main Site");
                    site.Nodes.Add("Templates", "Templates").Nodes.Add("Main Template", "Main Template");
                    root.ExpandAll();
                    string[] saved = TreeStateSaver.SaveExpandedNodes(root);
                    Assert.Contains(@"paths\Sites\Main Site\Templates", saved);

                    root.Collapse(false);
                    TreeStateSaver.RestoreExpandedNodes(saved);
                    Assert.True(site.Nodes[0].IsExpanded);
                    Assert.Same(site, TreeStateSaver.GetTreeNodeByPath(@"paths\Sites\Main Site"));
                    Assert.Null(TreeStateSaver.GetTreeNodeByPath(@"paths\Sites\Gone"));
                }
                finally
                {
                    root.Remove();
                }
            });
        }

        [Fact]
        public void ConnectionParametersSurviveTheirFile()
        {
            StartAddinParams saved = new StartAddinParams();
            saved.Url = "http://127.0.0.1:8210/QPWebService.asmx";
            saved.SecurityHeader = new SecurityHeader { Username = "editor", Password = "editor", CustomerCode = "qp" };
            saved.Proxy = new WebProxyParams { Host = "proxy.local", Port = 3128, Credentials = new NetworkCredential("puser", "psecret", "dom") };
            XmlSerializer serializer = new XmlSerializer(typeof(StartAddinParams));
            StringWriter file = new StringWriter();
            serializer.Serialize(file, saved);

            StartAddinParams read = (StartAddinParams)serializer.Deserialize(new StringReader(file.ToString()));
            ProgressClient client = new ProgressClient();
            decimal userId;
            string[] expanded;
            read.Restore(client, out userId, out expanded);

            Assert.Equal(saved.Url, client.Url);
            Assert.Equal("editor", client.SecurityHeaderValue.Password);
            NetworkCredential credential = (NetworkCredential)((WebProxy)client.Proxy).Credentials;
            Assert.Equal("psecret", credential.Password);
            Assert.Equal(3128, ((WebProxy)client.Proxy).Address.Port);
        }
    }
}
