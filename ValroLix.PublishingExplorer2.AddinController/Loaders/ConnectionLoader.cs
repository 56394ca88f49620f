/*
 * Builds the tree presentation and the on-disk solution for one named connection, with every path
 * derived from Settings.Default.CommonAddinPath and the connection name. PreLoad adds a root node
 * carrying the controller plus a placeholder child. Load either takes an existing node or creates
 * one, sizes the shared progress bar from row counts and makes sure the connection's solution is
 * open, creating it when its .sln file is missing. It then hands each row of the "Sites" table to
 * a SiteLoader, saves the solution, sorts the tree and expands the first two levels. The tree,
 * solution and progress bar are all reached through AddinManager.Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using ValroLix.PublishingExplorer2.AddinController.Properties;

namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
    internal class ConnectionLoader
    {
        #region constructors

        /// <summary>
        /// Serves as the folder name, the base name of every file inside that folder, and the text
        /// of the root tree node.
        /// </summary>
        private readonly string connectionName;

        public ConnectionLoader(string connectionName)
        {
            this.connectionName = connectionName;
        }

        #endregion

        #region paths

        public string SolutionPath
        {
            get
            {
                // With CommonAddinPath "C:\Addins" and connection "Main" this gives
                // "C:\Addins\Main", and SlnFilePath becomes "C:\Addins\Main\Main.sln".
                return string.Format("{0}\\{1}", Settings.Default.CommonAddinPath, connectionName);
            }
        }

        public string SlnFilePath
        {
            get
            {
                // путь к .sln файлу
                return string.Format("{0}\\{1}.sln", SolutionPath, connectionName);
            }
        }

        public string OffLineDataPath
        {
            get
            {
                // путь к .xml файлу c сохраненным состоянием
                return string.Format("{0}\\{1}.xml", SolutionPath, connectionName);
            }
        }

        public string OffLineDataSchemaPath
        {
            get
            {
                // путь к .xsd файлу c схемой для напрвки запроса к QP
                return string.Format("{0}\\{1}.xsd", SolutionPath, connectionName);
            }
        }

        public string AddinParamsPath
        {
            get
            {
                return string.Format("{0}\\{1}-addinParams.xml", SolutionPath, connectionName);
            }
        }

        #endregion

        public TreeNode ConnectionNode
        {
            get
            {
                var nodes = AddinManager.Instance.Tree.Nodes.Find(connectionName, false);
                // Only root nodes are searched, because false skips subtrees; null comes back both
                // when nothing matches and when several nodes share the name.
                return nodes.Length == 1 ? nodes[0] : null;
            }
        }

        private static void UpdateStatus(TreeNode connectionNode)
        {
            // The node's Tag must be an IController, or the cast throws; setting both indexes to
            // the same value keeps the icon unchanged when the node is selected.
            connectionNode.ImageIndex = connectionNode.SelectedImageIndex =
                ((IController) connectionNode.Tag).ImageIndex;
        }

        public void PreLoad(ConnectionController cc)
        {
            var connectionNode = CreateTreeViewPresentation(cc);
            UpdateStatus(connectionNode);

            // The placeholder makes the node expandable before any data is loaded; its Tag is a
            // string rather than an IController, so UpdateStatus must never be called on it.
            var loadNode = new TreeNode("Double click to load connection...");
            loadNode.Tag = "Double click to load connection...";
            AddinManager.ClearNodeSelection(loadNode);

            connectionNode.Nodes.Add(loadNode);
            connectionNode.Expand();
        }

        public void Load(TreeNode connectionNode, DataSet ds, Dictionary<decimal, SiteBinDll[]> references,
                         Dictionary<decimal, SiteBinDll[]> appfolders)
        {
            UpdateStatus(connectionNode);
            //require for solution file exists to Store
            int maxValue = CountRows(ds);
            // CountRows reads ds.Tables["Sites"] directly, so this path expects a non-null DataSet
            // containing that table.
            AddinManager.Instance.Progress.Initialize(maxValue);

            // The solution has to be open before the sites load and before SaveSolution, which
            // stores whatever the site loaders added.
            CreateOrLoadSolution();

            LoadSites(ds, connectionNode, references, appfolders);

            AddinManager.Instance.SaveSolution();

            AddinManager.Instance.Tree.Sort();

            connectionNode.Expand();
            // Only direct children such as the Sites group are expanded; deeper levels are left as
            // they are.
            foreach (TreeNode node in connectionNode.Nodes)
            {
                node.Expand();
            }

            AddinManager.Instance.Progress.Complete();
        }

        #region presentation
        
        #region initialize

        /// <summary>
        /// Create node for specifig table, node may be register in visualisation storage (i.e Tree)
        /// </summary>
        /// <param name="tableName">info table name</param>
        /// <returns>node info associated with</returns>
        private static TreeNode AddGroupTreeNode(string tableName)
        {
            var nodeId = LoaderStrategy.NormalizeTreeNodeName(tableName);
            var node = new TreeNode(nodeId) {Name = nodeId};
            AddinManager.Instance.Tree.Nodes.Add(node);
            return node;
        }

        private TreeNode CreateTreeViewPresentation(ConnectionController controller)
        {
            var connectionNode = AddGroupTreeNode(connectionName);
            connectionNode.Tag = controller;

            return connectionNode;
        }

        #endregion

        /// <summary>
        /// Creates a new root node tied to the controller and then runs the shared Load path on it.
        /// </summary>
        public void Load(DataSet loadedData, ConnectionController cc, Dictionary<decimal, SiteBinDll[]> references,
                         Dictionary<decimal, SiteBinDll[]> appfolders)
        {
            var connectionNode = CreateTreeViewPresentation(cc);
            Load(connectionNode, loadedData, references, appfolders);
        }

        private void CreateOrLoadSolution()
        {
            // открыть или создать solution

            if (AddinManager.Instance.Solution.FullName != SlnFilePath)
            {
                try
                {
                    // Close(true) saves before closing; if that COM call fails, the solution is
                    // closed without saving instead.
                    AddinManager.Instance.Solution.Close(true);
                }
                catch (COMException)
                {
                    AddinManager.Instance.Solution.Close(false);
                }
                if (File.Exists(SlnFilePath))
                {
                    AddinManager.Instance.Solution.Open(SlnFilePath);
                }
                else
                {
                    // When no .sln exists, the connection folder is cleared and recreated, so a
                    // fresh solution never sits beside leftover files.
                    DirectoryHelper.DeleteFolder(SolutionPath);
                    Directory.CreateDirectory(SolutionPath);
                    AddinManager.Instance.Solution.Create(SolutionPath, connectionName);
                    AddinManager.Instance.Solution.SaveAs(SlnFilePath);
                }
            }
        }

        private static void LoadSites(DataSet ds, TreeNode connectionNode, Dictionary<decimal, SiteBinDll[]> references,
                               Dictionary<decimal, SiteBinDll[]> appfolders)
        {
            #region Sites

            if (ds != null)
            {
                var sitesTableName = "Sites";
                var sitesView = ds.Tables[sitesTableName].DefaultView;
                // The Sites group node is added only when at least one site row exists; a null
                // DataSet adds nothing.
                if (sitesView.Count > 0)
                {
                    var sitesNode = LoaderStrategy.AddGroupTreeNode(connectionNode, sitesTableName, false);

                    foreach (DataRowView siteItem in sitesView)
                    {
                        var siteLoader = new SiteLoader(sitesNode);
                        SiteBinDll[] siteReferences = null;
                        if (references != null)
                        {
                            // The site id comes from the first primary-key column, so the table
                            // must define a primary key; the Dictionary indexer throws
                            // KeyNotFoundException if a site has no entry.
                            var siteId = Convert.ToDecimal(siteItem[siteItem.Row.Table.PrimaryKey[0].ColumnName]);
                            siteReferences = references[siteId];
                        }
                        SiteBinDll[] siteAppFolders = null;
                        if (appfolders != null)
                        {
                            var siteId = Convert.ToDecimal(siteItem[siteItem.Row.Table.PrimaryKey[0].ColumnName]);
                            siteAppFolders = appfolders[siteId];
                        }
                        // When a dictionary is null, the matching array stays null and is still
                        // passed on to the SiteLoader.
                        siteLoader.SetSiteReferences(siteReferences); siteLoader.SetSiteAppFolders(siteAppFolders);
                        siteLoader.Load(siteItem.Row);
                    }
                }
            }

            #endregion
        }

        #endregion

        #region helpers

        private static int CountRows(DataSet ds)
        {
            // Starts at 1 and adds each site's traversal count, so two sites counting 3 and 4 give
            // a progress maximum of 8.
            var result = 1;
            foreach (DataRow siteRow in ds.Tables["Sites"].Rows)
            {
                result += DataTraverser.Count(siteRow);
            }

            return result;
        }

        #endregion
    }
}
