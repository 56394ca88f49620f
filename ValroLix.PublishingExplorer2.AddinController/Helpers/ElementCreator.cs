using System;
using System.Data;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    /// <summary>
    /// Creates elements under a group node ("Templates", "Template Pages", "... Objects",
    /// "... Object Formats") through the matching AddNew dialog, new or as a copy of an element.
    /// </summary>
    internal sealed class ElementCreator
    {
        private static ElementCreator instance = new ElementCreator();
        private ContextMenuStrip groupMenu = new ContextMenuStrip();

        private ElementCreator()
        {
            groupMenu.Items.Add(Resources.CreateNew, null, new EventHandler(this.createNew_Click));
        }

        public static ElementCreator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Offers "Create new element" on a group node that holds elements.
        /// </summary>
        public void ProcessGroupTreeNode()
        {
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
            if (node != null && node.Tag == null && DialogType(node.Text) != null)
            {
                groupMenu.Show(Cursor.Position);
            }
        }

        public void CreateLike()
        {
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
            ElementController controller = node != null ? node.Tag as ElementController : null;
            if (controller != null)
            {
                Create(node.Parent, controller.BrowsablePresentation.Row);
            }
        }

        private void createNew_Click(object sender, EventArgs e)
        {
            Create(AddinManager.Instance.Tree.SelectedNode, null);
        }

        private static void Create(TreeNode groupNode, DataRow copyFrom)
        {
            ConnectionController connection = ConnectionController.GetConnectionController(groupNode);
            using (CommonAddNew dialog = (CommonAddNew)Activator.CreateInstance(DialogType(groupNode.Text)))
            {
                // The backend checks the new row before the dialog closes.
                dialog.OnCheckFields += delegate(object sender, CheckEventArgs e)
                {
                    e.ErrorMessage = FieldChecker.Check(connection.WebService, e.Row, false);
                };
                connection.CreateElement(groupNode, dialog, copyFrom);
            }
        }

        /// <summary>
        /// The AddNew dialog of the elements under a group node, or null for other groups.
        /// </summary>
        private static Type DialogType(string groupName)
        {
            switch (groupName)
            {
                case "Templates":
                    return typeof(AddNewTemplate);
                case "Template Pages":
                    return typeof(AddNewPage);
                case "Template Objects":
                case "Page Objects":
                    return typeof(AddNewObject);
                case "Template Object Formats":
                case "Page Object Formats":
                    return typeof(AddNewFormat);
            }
            return null;
        }
    }
}
