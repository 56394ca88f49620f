/*
 * Captures tree view and editor state before the tree is rebuilt, then reapplies it afterwards.
 * Save records expanded node paths, the selected path, the top node, and the paths of open and
 * active DTE documents. Restore re-expands matching nodes, reopens format documents that were
 * open, and reselects the node. Save calls BeginUpdate and sets SuppressUI, while Restore undoes
 * both, so each Save must be followed by a Restore. The static helpers do the expansion part alone
 * by way of GetTreeNodeByPath.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Properties;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	internal class TreeStateSaver
	{
		private StringCollection expandedPaths = new StringCollection();
		private StringCollection openedFormatDocuments = new StringCollection();
		private bool isSaved;
		private string selectedNodePath;
		private string activeDocumentPath;
		private TreeNode topNode;

        /// <summary>
        /// Records the FullPath of every expanded node in the subtree, including those under
        /// collapsed parents.
        /// </summary>
        private void SaveExpandedPaths(TreeNode treeNode)
		{
            if (treeNode.IsExpanded)
			{
				expandedPaths.Add(treeNode.FullPath);
			}
            foreach (TreeNode node in treeNode.Nodes)
			{
                SaveExpandedPaths(node);
			}
		}

		/// <summary>
		/// Lets C# and VB code-behind match: "Foo.ascx.cs" and "Foo.ascx.vb" both become
		/// "Foo.ascx.". Replace acts anywhere in the path.
		/// </summary>
		private static string GetLanguageIndependentDocumentPath(string path)
		{
			string replace = ".ascx.";
			return path.Replace(".ascx.cs", replace).Replace(".ascx.vb", replace);
		}

		/// <summary>
		/// Expands saved paths, then reopens each child's format document if it was the active
		/// document (exact path) or an open one (normalized path). Documents are opened before
		/// recursing into that child.
		/// </summary>
		private void ExpandNode(TreeNode treeNode)
		{
			if(expandedPaths.Contains(treeNode.FullPath))
			{
				treeNode.Expand();
			}

			foreach (TreeNode node in treeNode.Nodes)
			{
				FormatController formatController = node.Tag as FormatController;
				if (formatController != null && !String.IsNullOrEmpty(formatController.ProjectItemPath))
				{
					if ((!String.IsNullOrEmpty(activeDocumentPath) && activeDocumentPath == formatController.ProjectItemPath) ||
						openedFormatDocuments.Contains(GetLanguageIndependentDocumentPath(formatController.ProjectItemPath)))
					{
						formatController.Open();
					}
				}
				ExpandNode(node);
			}
		}

		public void Save()
		{
            AddinManager.Instance.Tree.BeginUpdate();
			AddinManager.Instance.Solution.DTE.SuppressUI = true;
            // With an empty tree, nothing is recorded apart from isSaved, and the fields keep the
            // values from the previous Save.
            if (AddinManager.Instance.Tree.Nodes.Count > 0)
			{
                topNode = AddinManager.Instance.Tree.TopNode;

				expandedPaths.Clear();
                selectedNodePath = AddinManager.Instance.Tree.SelectedNode != null ? AddinManager.Instance.Tree.SelectedNode.FullPath : String.Empty;
                // Nested expanded nodes are visited again from each expanded ancestor, so a path
                // may be stored more than once; Contains is unaffected.
                foreach (TreeNode node in GetExpandedNodes(AddinManager.Instance.Tree.Nodes))
				{
					SaveExpandedPaths(node);
				}

				openedFormatDocuments.Clear();
				foreach (EnvDTE.Document doc in AddinManager.Instance.Solution.DTE.Documents)
				{
					openedFormatDocuments.Add(GetLanguageIndependentDocumentPath(doc.FullName));
				}

				// The active path is stored un-normalized, so ExpandNode compares it to
				// ProjectItemPath exactly.
				activeDocumentPath = AddinManager.Instance.Solution.DTE.ActiveDocument != null ? AddinManager.Instance.Solution.DTE.ActiveDocument.FullName : String.Empty;
			}
			isSaved = true;
		}

		public void Restore()
		{
			// Re-expansion and reselection happen only when the last Save saw a selected node;
			// EndUpdate, top node and focus are applied in any case.
			if (isSaved && !String.IsNullOrEmpty(selectedNodePath))
			{
                foreach (TreeNode node in AddinManager.Instance.Tree.Nodes)
				{
					ExpandNode(node);
				}
				TreeNode selectedNode = GetTreeNodeByPath(selectedNodePath);
				if (selectedNode != null)
				{
					AddinManager.Instance.Tree.SelectedNode = selectedNode;
				}
			}
            AddinManager.Instance.Tree.EndUpdate();
            try
            {
                // Reauerment tree even on not saved state (insert, delete, update).
                AddinManager.Instance.Tree.TopNode = topNode;
            }
            catch { }

			// Re-enables DTE UI only after the tree is restored, matching the SuppressUI set in
			// Save.
			AddinManager.Instance.Solution.DTE.SuppressUI = false;
            AddinManager.Instance.Tree.Focus();
		}

		/// <summary>
		/// Resolves a saved FullPath, assuming the tree uses '\' as its path separator. The last
		/// segment is the Find key, searched by node Name over the whole tree. Format nodes match
		/// when ProjectItemPath, minus the CommonAddinPath prefix and separator, equals nodePath;
		/// other nodes match on FullPath. Returns null if nothing matches.
		/// </summary>
		public static TreeNode GetTreeNodeByPath(string nodePath)
		{
            TreeNode treeNode = null;

			char treeNodeDelimiter = '\\';
			string[] pathParts = nodePath.Split(treeNodeDelimiter);
			if (pathParts.Length > 0)
			{
				string nodeName = pathParts[pathParts.Length - 1];
				int ascxIndex = nodeName.IndexOf(".ascx");
				// Format nodes are named by role, not by file. For example, "A\Foo.ascx.cs"
				// searches for "CODE BEHIND" and "A\Foo.ascx" searches for "PRESENTATION".
				if (ascxIndex > 0)
				{
					nodeName = nodeName.IndexOf(".cs") > 0 || nodeName.IndexOf(".vb") > 0 ?
						"CODE BEHIND" :
						"PRESENTATION";
				}
                TreeNode[] possibleNodes = AddinManager.Instance.Tree.Nodes.Find(nodeName, true);
				if (possibleNodes.Length > 0)
				{
					string projectPath = Settings.Default.CommonAddinPath + treeNodeDelimiter.ToString();
					for (int i = 0; i < possibleNodes.Length; i++)
					{
						FormatController fc = possibleNodes[i].Tag as FormatController;
						if (fc != null)
						{
							string existPath = fc.ProjectItemPath.Remove(0, projectPath.Length);
							if (nodePath == existPath)
							{
								treeNode = possibleNodes[i];
								break;
							}
						}
                        else if (possibleNodes[i].FullPath == nodePath)
						{
                            treeNode = possibleNodes[i];
							break;
						}
					}
				}
			}
			return treeNode;
		}

		/// <summary> 
		/// Return an array of all expanded nodes in the tree, including the nodes that are expanded in the tree but
		/// are not currently visible because a node that it's under is collapsed. In other words, return all nodes
		/// that would be seen if a FullExpand() were performed on the tree. 
		/// </summary> 
		private static TreeNode[] GetExpandedNodes(TreeNodeCollection nodes)
		{
			List<TreeNode> retNodes = new List<TreeNode>();

			foreach (TreeNode n in nodes)
			{
				if (n.IsExpanded)
				{
					retNodes.Add(n);
				}
				// Builds the list in pre-order, so a parent comes before its descendants;
				// RestoreExpandedNodes relies on this order.
				if (n.Nodes.Count > 0)
				{
					retNodes.AddRange(GetExpandedNodes(n.Nodes));
				}
			}

			return retNodes.ToArray();
		}

        /// <summary>
        /// Returns the full paths of the expanded descendants of node, not node itself; a null or
        /// childless node gives an empty array.
        /// </summary>
        public static string[] SaveExpandedNodes(TreeNode node)
        {
			StringCollection expandedNodes = new StringCollection();

            if ((node != null) && (node.Nodes.Count > 0))
            {
				foreach (TreeNode expNode in GetExpandedNodes(node.Nodes))
				{
					expandedNodes.Add(expNode.FullPath);
				}
            }
			string[] retNodes = new string[expandedNodes.Count];
			expandedNodes.CopyTo(retNodes,0);
        	return retNodes;
        }

        /// <summary>
        /// A null array does nothing. Paths that no longer resolve are skipped, and the array is
        /// expanded in order, so parents open before their children.
        /// </summary>
        public static void RestoreExpandedNodes(string[] expandedPaths)
        {
            if (expandedPaths != null)
            {
                AddinManager.Instance.Tree.BeginUpdate();
                foreach (string nodePath in expandedPaths)
                {
                    TreeNode node = GetTreeNodeByPath(nodePath);
                    if (node != null)
                        node.Expand();
                }
                AddinManager.Instance.Tree.EndUpdate();
            }
        }
	}
}
