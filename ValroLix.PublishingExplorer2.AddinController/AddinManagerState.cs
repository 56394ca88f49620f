/*
 * Tracks add-in flags and brackets a tree operation with BeginOperation and EndOperation, which
 * must be called in that order because they share loadingNodePath. BeginOperation clears the
 * selection, saves the given node's path and unsubscribes that node's connection controller from
 * loaded-data changes. EndOperation reselects the node found by that path and resubscribes the
 * controller of the root node named by the path's first segment, or of the only root when no path
 * was saved.
 */
using System;
using EnvDTE80;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;

namespace ValroLix.PublishingExplorer2.AddinController
{
	public class AddinManagerState
	{
		private bool blockCommands;
		private bool isOpen;
		/// <summary>
		/// Holds the FullPath of the node passed to BeginOperation; an empty value means no node
		/// was given.
		/// </summary>
		private string loadingNodePath = "";
		private bool isLoading;
		#region Public properties

		public bool BlockCommands
		{
			get { return blockCommands; }
			set { blockCommands = value; }
		}

		public bool IsOpen
		{
			get { return isOpen; }
			set { isOpen = value; }
		}

		public bool IsLoading
		{
			get { return isLoading; }
			set { isLoading = value; }
		}

		#endregion

		#region Private properties
		private static EnvDTE80.Window2 SolutionExplorer
		{
			get
			{

				// The Windows collection is searched by this window-kind identifier, and the
				// result is cast to Window2.
				string windowKind = @"{3AE79031-E1BC-11D0-8F78-00A0C9110057}";
				return (EnvDTE80.Window2)AddinManager.Instance.Solution.DTE.Windows.Item(windowKind);
			}
		}
		#endregion

		#region Public methods
		public static void HideSolutionExplorer()
		{
			SolutionExplorer.Visible = false;
		}

		public void BeginInteractWithSolutionExplorer()
		{
		}

		public void EndInteractWithSolutionExplorer()
		{
		}

		public void BeginOperation(TreeNode node)
		{
			AddinManager.Instance.NewNullSelection();
			isLoading = true;
			loadingNodePath = string.Empty;

            if (node != null)
            {
                // Requires node's tree to resolve to a connection controller.
                ConnectionController.GetConnectionController(node).UnSubscribeToLoadedDataChange();
                loadingNodePath = node.FullPath;
            }
		}

		public void EndOperation()
		{
			isLoading = false;
            ConnectionController connectionController = null;
		    if (!(string.IsNullOrEmpty(loadingNodePath)))
			{
				//Восстановление выделения
                TreeNode currentNode = TreeStateSaver.GetTreeNodeByPath(loadingNodePath);
                if (currentNode != null)
				{
				    AddinManager.Instance.Tree.SelectedNode = currentNode;
					AddinManager.Instance.NewSelection(currentNode, false);
                    
				}
				
				// With separator "\" and a saved path "Conn\Sites\A", nodeNames[0] is "Conn"; Find
				// with false searches only root nodes, matching their Name (not Text) against it.
				string[] nodeNames = loadingNodePath.Split(new[] { AddinManager.Instance.Tree.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
				if (nodeNames.Length > 0)
				{
					TreeNode[] mainNodes = AddinManager.Instance.Tree.Nodes.Find(nodeNames[0], false);
					if (mainNodes.Length > 0)
					{
					    connectionController = mainNodes[0].Tag as ConnectionController;
					}
				}
			}
			else if (AddinManager.Instance.Tree.Nodes.Count == 1)
			{
			    // With no saved path, only a tree holding exactly one root gets a resubscription.
			    connectionController = AddinManager.Instance.Tree.Nodes[0].Tag as ConnectionController;
			}

		    if (connectionController != null)
		    {
                connectionController.SubscribeToLoadedDataChange();
		    }
		    // Cleared so a later EndOperation without BeginOperation does not reuse the old path.
		    loadingNodePath = string.Empty;
		}
		#endregion
	}
}
