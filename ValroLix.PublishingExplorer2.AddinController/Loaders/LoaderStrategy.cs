/*
 * Base for loaders that turn a DataRow into nodes of the add-in's tree under a fixed group node.
 * Subclasses implement LoadElement for one row, and Load hands the row, this strategy and the
 * acceptChanges flag to DataTraverser. The static helpers build those nodes, normalizing names by
 * removing characters invalid in file names or SQL Express folders, and tagging each node with its
 * controller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using System.Diagnostics.CodeAnalysis;


namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
	internal abstract class LoaderStrategy : ILoadStrategy
	{
		#region Fields

        /// <summary>
        /// When set, Load accepts pending changes on the root row before traversing and passes the
        /// flag on to DataTraverser.Traverse.
        /// </summary>
        private bool acceptChanges;
		private TreeNode groupNode;
        
        #endregion

        #region Strategy props implementation

        protected TreeNode GroupNode
		{
			get { return groupNode; }
		}

		#endregion

		#region Strategy methods implementation

		public LoaderStrategy(TreeNode groupNode)
		{
			this.groupNode = groupNode;
		}

		public abstract TreeNode LoadElement(DataRow dr);

		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "acceptChanges")]
        public void SetAcceptChanges(bool acceptChanges)
        {
            this.acceptChanges = acceptChanges;
        }

        #endregion

		#region Public static

		/// <summary>
		/// Функция-помощник, преобразует имя в строку приемлимого формата как имя узла
		/// </summary>
		/// <param name="nodeName">Исходное имя</param>
		/// <returns>Нормализованное имя узла</returns>
		public static string NormalizeTreeNodeName(string nodeName)
		{
			// Each character invalid in a file name, and each of & # % =, becomes a space, then
			// the ends are trimmed: "News&Events/" gives "News Events".
			StringBuilder result = new StringBuilder(nodeName);
			//Недопустимые символы для файловой системы
			Char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
			for (int i = 0; i < invalidFileNameChars.Length; i++)
			{
				result.Replace(invalidFileNameChars[i], ' ');
			}

			//Недопустимые для папки базы SQL Express
			char[] sqlExpressInvalidChars = new Char[4]
			    {
			        '&',
			        '#',
			        '%',
			        '='
			    };
			for (int i = 0; i < sqlExpressInvalidChars.Length; i++)
			{
            	result.Replace(sqlExpressInvalidChars[i], ' ');
			}
			return result.ToString().Trim();
		}

		/// <summary>
		/// Returns null and adds nothing when parentTreeNode is null. Text and Name both hold the
		/// normalized name, so the node can be found by Name; with replaceUnderline,
		/// "Template_Pages" becomes "Template Pages".
		/// </summary>
		public static TreeNode AddGroupTreeNode(TreeNode parentTreeNode, string nodeName, bool replaceUnderline)
		{
			TreeNode result = null;
			if (parentTreeNode != null)
			{
				string normalizedNodeName = LoaderStrategy.NormalizeTreeNodeName(nodeName);
				if (replaceUnderline)
				{
					normalizedNodeName = normalizedNodeName.Replace('_', ' ');
				}

				result = new TreeNode(normalizedNodeName);
				result.Name = normalizedNodeName;
				parentTreeNode.Nodes.Add(result);
			}

			return result;
		}

        /// <summary>
        /// For rows of a table whose name ends in "_Object_Formats", the grandparent node's Tag
        /// must be an ElementController. The format whose id equals that element's OBJECT_FORMAT_ID
        /// is drawn in bold, and a DBNull default marks none.
        /// </summary>
        public static TreeNode CreateTreeViewPresentation(ControllerBase controller, TreeNode groupTreeNode, bool replaceUnderline)
        {
            TreeNode treeNode = LoaderStrategy.AddGroupTreeNode(
                groupTreeNode, controller.BrowsablePresentation.Name, replaceUnderline);
			treeNode.Tag = controller;
			               
            if (controller.BrowsablePresentation.Row.Table.TableName.EndsWith("_Object_Formats"))
            {
                object defaultFormatId = ((ElementController)treeNode.Parent.Parent.Tag).BrowsablePresentation.Row["OBJECT_FORMAT_ID"];
                if (defaultFormatId != DBNull.Value && controller.BrowsablePresentation.Id == (decimal)defaultFormatId)
                {
                    treeNode.NodeFont = new System.Drawing.Font(AddinManager.Instance.Tree.Font, System.Drawing.FontStyle.Bold);
                }
            }
            return treeNode;
        }

		#endregion

		#region Public methods
        
        /// <summary>
        /// A null row is ignored. When no progress is running, Load owns it: it sizes the progress
        /// with DataTraverser.Count, sorts the whole tree after traversal and completes the
        /// progress even if traversal throws. Inside a running progress it only traverses, leaving
        /// sorting and completion to the caller.
        /// </summary>
        public void Load(DataRow dr)
		{
            if (dr != null)
            {
                if (acceptChanges)
                {
                    dr.AcceptChanges();
                }

                if (!AddinManager.Instance.Progress.IsInit)
                {
                    try
                    {
                        int recordsCnt = DataTraverser.Count(dr);
                        AddinManager.Instance.Progress.Initialize(recordsCnt);
                        DataTraverser.Traverse(this, dr, acceptChanges);
                        AddinManager.Instance.Tree.Sort();
                    }
                    finally
                    {
                        AddinManager.Instance.Progress.Complete();
                    }
                }
                else
                {
                    DataTraverser.Traverse(this, dr, acceptChanges);                    
                }
            }
		}
		#endregion
	}
}
