using System.Data;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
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
            // Both sets start from the same test data, so any difference after the merge comes
            // from the edits below.
            DataSet current = TestData.Load();
            DataSet fromServer = TestData.Load();
            fromServer.Tables["Templates"].Rows.Find(1)["TEMPLATE_NAME"] = "From server";
            // A CONTAINER row with OBJECT_ID -1 exists only in the current set; the merge must
            // remove it rather than keep it.
            DataRow placeholder = current.Tables["CONTAINER"].NewRow();
            placeholder["OBJECT_ID"] = -1;
            current.Tables["CONTAINER"].Rows.Add(placeholder);
            // Counted before the merge: merging an identical keyless table must leave it at the
            // same count.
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
            // Page 1 with DNS "localhost", site "main" and live directory "/sites/main"; the
            // "/bin/main" argument is not checked below.
            TablesAdaptor.FillConstructorTableForPage(ds, table, 1, "localhost", "main", "/sites/main", "/bin/main");

            DataRow row = table.Rows[0];
            Assert.Equal("Home", row["PAGE_NAME"]);
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);
            // SITE_ID is stored as a decimal, hence 1m.
            Assert.Equal(1m, row["SITE_ID"]);
            Assert.Equal("1", row["IS_LIVE"].ToString());
            Assert.Equal("localhost", row["DNS"]);
            Assert.Equal("main", row["SITE_NAME"]);
            Assert.Equal("/sites/main", row["LIVE_DIRECTORY"]);
            Assert.Equal(ds.Tables["Templates"].Rows.Find(1)["charset"], row["template_charset"]);

            // A page id that is not in the test data makes the fill throw
            // IndexOutOfRangeException.
            Assert.Throws<System.IndexOutOfRangeException>(() => TablesAdaptor.FillConstructorTableForPage(ds, table, 99, "localhost", "main", "/sites/main", "/bin/main"));
        }

        [Fact]
        public void ExpandedNodesAreRestoredByTheirPaths()
        {
            Ui.Run(() =>
            {
                Host.Open();
                MultiSelectTreeView tree = Host.Tree;
                // A temporary root is added to the add-in's own tree and removed in finally, so
                // the tree is left as other tests expect.
                TreeNode root = tree.Nodes.Add("paths", "paths");
                try
                {
                    TreeNode site = root.Nodes.Add("Sites", "Sites").Nodes.Add("Main Site", "Main Site");
                    site.Nodes.Add("Templates", "Templates").Nodes.Add("Main Template", "Main Template");
                    root.ExpandAll();
                    string[] saved = TreeStateSaver.SaveExpandedNodes(root);
                    Assert.Contains(@"paths\Sites\Main Site\Templates", saved);

                    // Collapse(false) also collapses every child, so the expanded Templates node
                    // below can only come from the restore.
                    root.Collapse(false);
                    TreeStateSaver.RestoreExpandedNodes(saved);
                    Assert.True(site.Nodes[0].IsExpanded);
                    Assert.Same(site, TreeStateSaver.GetTreeNodeByPath(@"paths\Sites\Main Site"));
                    // A path naming a node that does not exist gives null.
                    Assert.Null(TreeStateSaver.GetTreeNodeByPath(@"paths\Sites\Gone"));
                }
                finally
                {
                    root.Remove();
                }
            });
        }
    }
}
