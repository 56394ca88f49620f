using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
    /// <summary>
    /// Represents page/template loader
    /// </summary>
    internal class ElementLoader : LoaderStrategy
    {
        #region Constants

        /// <summary>
        /// The Find calls in this class match nodes against this text, so renaming it changes which
        /// group node is found.
        /// </summary>
        public const string FormatGroupTreeNodeName = "Template Body";
        public const int CSharpLanguageId = 1;
        public const int VBLanguageId = 2;

        #endregion
        
        #region Contructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ElementLoader"/> class.
        /// </summary>
        /// <param name="elementGroupNode">The element group node.</param>
        public ElementLoader(TreeNode elementGroupNode)
        : base(elementGroupNode)
        {
        }
        
        #endregion
        
        #region Static members

        /// <summary>
        /// Gets the name of the net language.
        /// </summary>
        /// <param name="netLanguageId">The net language id.</param>
        /// <returns></returns>
        public static string GetNetLanguageName(int netLanguageId)
        {
            // Any id other than 1 or 2 gives an empty string.
            string result = string.Empty;
            switch (netLanguageId)
            {
                case CSharpLanguageId:
                    result = "cs";
                    break;
                case VBLanguageId:
                    result = "vb";
                    break;
            }
            return result;
        }
		
		/// <summary>
		/// Gets the net language id.
		/// </summary>
		/// <param name="dr">The presentation.</param>
		/// <returns></returns>
		public static int GetNetLanguageId(DataRow dr)
		{
			// C# is the default whenever the NET_LANGUAGE_ID column is missing, DBNull, or not
			// convertible. The empty catch swallows every such failure.
			int netLanguageId = CSharpLanguageId;
	    	try
	    	{
	    		netLanguageId = Convert.ToInt32(dr["NET_LANGUAGE_ID"]);
	    	}
	    	catch
	    	{}
			return netLanguageId;
		}

        /// <summary>
        /// Updates the formats.
        /// </summary>
        /// <param name="node">The node.</param>
        public static void UpdateFormats(TreeNode node)
        {
            // True when SuppressUI was off, meaning this method turned it on and must turn it off
            // again, after an exception too.
            bool suppressUiTurnedOn = !AddinManager.Instance.Solution.DTE.SuppressUI;
            if (suppressUiTurnedOn)
            {
                AddinManager.Instance.Solution.DTE.SuppressUI = true;
            }

            try
            {
                ElementController ec = (ElementController) node.Tag;
                ElementWrapperBase presentation = ec.BrowsablePresentation;
                if (presentation.FormatColumnNames.Count > 0)
                {
                    TreeNode formatGroupTreeNode = node;
                    // Only level-4 nodes whose parent text does not contain "FORMAT" keep their
                    // formats under a separate group node.
                    if (!formatGroupTreeNode.Parent.Text.ToUpper(CultureInfo.InvariantCulture).Contains("FORMAT")
                        && formatGroupTreeNode.Level == 4)
                    {
                        // Returns null when there is not exactly one group node; the null check below
                        // covers that case.
                        formatGroupTreeNode = LoadGroupTreeNode(formatGroupTreeNode);
                    }

                    if (formatGroupTreeNode != null && formatGroupTreeNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode fnode in formatGroupTreeNode.Nodes)
                        {
                            FormatController fc = fnode.Tag as FormatController;
                            if (fc != null)
                            {
                                fc.Reload();

                                // The controller is rebuilt only when its file exists on disk, which
                                // refreshes the node's image index.
                                if (File.Exists(fc.ProjectItemPath))
                                {
                                    CreateFormatController(fnode);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (suppressUiTurnedOn)
                {
                    AddinManager.Instance.Solution.DTE.SuppressUI = false;
                }
            }
        }

        /// <summary>
        /// Creates the format controller.
        /// </summary>
        /// <param name="formatNode">The format node.</param>
        private static void CreateFormatController(TreeNode formatNode)
        {
            FormatController formatController = new FormatController(formatNode);
            formatNode.ImageIndex = formatNode.SelectedImageIndex = formatController.ImageIndex;
        }

        /// <summary>
        /// Gets the name of the path format file.
        /// </summary>
        /// <param name="formatColumnName">Name of the format column.</param>
        /// <param name="formatGroupTreeNode">The format group tree node.</param>
        /// <param name="netLanguageId">The net language id.</param>
        /// <returns></returns>
        private static string GetFormatFilePath(string formatColumnName, TreeNode formatGroupTreeNode, int netLanguageId)
        {
            string result = string.Empty;
            if (netLanguageId > 0)
            {
                // Node names store the format column name with underscores replaced by spaces. The
                // [0] index throws if no node is found.
                TreeNode node = formatGroupTreeNode.Nodes.Find(formatColumnName.Replace("_", " "), true)[0];
                FormatController fc = node.Tag as FormatController;
                if (fc != null)
                {
                    result = fc.ProjectItemPath;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Sets the formats to loaded data.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <param name="recursive">If set to <c>true</c> [recursive].</param>
        public static void SetFormatsToLoadedData(TreeNode treeNode, bool recursive)
        {
            ElementController ec = treeNode.Tag as ElementController;
            if (ec != null && ec.Locked == LockedState.Locked)
            {
                // When a group node exists, Nodes[0] is used, which assumes the group node is the
                // first child.
                TreeNode formatGroupTreeNode = treeNode.Nodes.Find(FormatGroupTreeNodeName, false).Length == 1 ? treeNode.Nodes[0] : treeNode;
                ElementWrapperBase presentation = ec.BrowsablePresentation;
                foreach (string formatColumnName in presentation.FormatColumnNames)
                {
                    string formatFilePath = GetFormatFilePath(formatColumnName, formatGroupTreeNode, GetNetLanguageId(presentation.Row));
                    if (File.Exists(formatFilePath))
                    {
                        // Only differing values are written, so DataRow change tracking is not
                        // triggered for unchanged formats.
                        string existVal = presentation.Row[formatColumnName].ToString();
                        string fileVal = File.ReadAllText(formatFilePath);
                        if (existVal != fileVal)
                            presentation.Row[formatColumnName] = fileVal;
                    }
                }
            }

            if (recursive)
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                    SetFormatsToLoadedData(childNode, recursive);
            }
        }
        
        /// <summary>
        /// Creates or loads the formats.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        private static void CreateOrLoadFormats(TreeNode treeNode)
        {
            //Create or load group node in presentation
            TreeNode formatGroupTreeNode = treeNode;
            // This must stay the same as the test in UpdateFormats so that both methods pick the
            // same group node.
            if (!formatGroupTreeNode.Parent.Text.ToUpper(CultureInfo.InvariantCulture).Contains("FORMAT")
                && formatGroupTreeNode.Level == 4)
            {
                formatGroupTreeNode = CreateOrLoadGroupTreeNode(formatGroupTreeNode);
            }
            // The existing format nodes are removed and rebuilt from the presentation's format columns.
            formatGroupTreeNode.Nodes.Clear();
            ElementWrapperBase presentation = ((ElementController)treeNode.Tag).BrowsablePresentation;
            foreach (string formatColumnName in presentation.FormatColumnNames)
            {
                // A language id of 0 means the element has no .NET code. A group node without a
                // tag is removed here, and removing it again on later iterations has no effect.
                if (GetNetLanguageId(presentation.Row) == 0)
                {
                    //ASP.NET with XSLT or CSS (no .net language) - only that files
                    if (formatGroupTreeNode.Tag == null)
                        formatGroupTreeNode.Remove();
                }
                else
                {
                    CreateFormatController(AddGroupTreeNode(formatGroupTreeNode, formatColumnName, true)); 
                }
            }
        }
        
        /// <summary>
        /// Set text in active documet form VS.NET
        /// </summary>
        /// <param name="textDoc">Document</param>
        /// <param name="text">Data</param>
        public static void SetDataInDocument(EnvDTE.TextDocument textDoc, string text)
        {
            // The caret position is saved before the whole text is replaced, so it can be put back
            // after the insert.
            EnvDTE.TextPoint tp = textDoc.Selection.ActivePoint;
            textDoc.Selection.SelectAll();
            textDoc.Selection.Insert(text, (int) EnvDTE.vsInsertFlags.vsInsertFlagsContainNewText);
            //Need try..catch for incorrect text operation (when document was save on hard disk)
            try
            {
                // Restoring the caret fails if the point no longer fits the new text; that failure
                // is ignored.
                textDoc.Selection.MoveToPoint(tp, false);
            }
            catch
            {}
            //Save document
            textDoc.Parent.Save(textDoc.Parent.FullName);
        }
        
        /// <summary>
        /// Loads the group tree node.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns></returns>
        private static TreeNode LoadGroupTreeNode(TreeNode treeNode)
        {
            TreeNode[] tn = treeNode.Nodes.Find(FormatGroupTreeNodeName, false);
            // Zero or duplicate matches are both treated as not found.
            if (tn.Length != 1)
                return null;

            return tn[0];
        }
        
        /// <summary>
        /// Creates the or loads the group tree node.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns></returns>
        private static TreeNode CreateOrLoadGroupTreeNode(TreeNode treeNode)
        {
            // The group node is created only when none exists, so repeated loads do not duplicate
            // it.
            return LoadGroupTreeNode(treeNode) ?? AddGroupTreeNode(treeNode, FormatGroupTreeNodeName, false);
        }
        
        #endregion

        #region Inheritance members

        /// <summary>
        /// Loads the element.
        /// </summary>
        /// <param name="dr">The presentation.</param>
        /// <returns></returns>
        public override TreeNode LoadElement(DataRow dr)
        {
            // Advances the progress bar once per presentation, fields included.
            AddinManager.Instance.Progress.Next();

            TreeNode tn;
            // Rows from tables whose name contains "_Fields" become plain field leaves with no
            // controller attached.
            if (dr.Table.TableName.Contains("_Fields"))
            {
                string fieldName = dr["attribute_name"].ToString();
                tn = new TreeNode(fieldName) {Name = fieldName, ImageIndex = (int) TreeViewImageIndex.Field, SelectedImageIndex = (int) TreeViewImageIndex.Field};
                GroupNode.Nodes.Add(tn);
            }
            else
            {
                ElementController controller = new ElementController(dr, this);
                tn = CreateTreeViewPresentation(controller, GroupNode, false);
                // The node is linked after it is created so that the controller and the tree node
                // reference each other before any formats are built.
                controller.Link(tn);

                //Load or create formats and groups
                if (controller.BrowsablePresentation.FormatColumnNames.Count > 0)
                {
                    CreateOrLoadFormats(tn);
                }
            }
            return tn;
        }
        
        #endregion
    }
}
