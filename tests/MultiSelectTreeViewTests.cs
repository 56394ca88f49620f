/*
 * Checks the selection rules of MultiSelectTreeView on a bare form: Ctrl adds only siblings of the
 * current selection, Shift fills the sibling range, and a plain selection collapses back to one
 * node. The form is shown, activated and focused, and DoEvents flushes pending messages before any
 * key is held.
 */
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.Forms;
using Xunit;

namespace PublishingExplorer.Tests
{
    public class MultiSelectTreeViewTests
    {
        [Fact]
        public void CtrlAndShiftSelectSiblingsOnly()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    MultiSelectTreeView tree = new MultiSelectTreeView { Dock = DockStyle.Fill };
                    form.Controls.Add(tree);
                    TreeNode group = tree.Nodes.Add("Templates");
                    TreeNode a = group.Nodes.Add("A"), b = group.Nodes.Add("B"), c = group.Nodes.Add("C");
                    TreeNode other = tree.Nodes.Add("Pages").Nodes.Add("P");
                    tree.ExpandAll();
                    form.Show();
                    form.Activate();
                    tree.Focus();
                    Application.DoEvents();

                    tree.SelectedNode = a;
                    Ui.HoldKey(tree, "ctrl", () =>
                    {
                        tree.SelectedNode = c;
                        // other sits under Pages, not Templates, so it is kept out of the
                        // selection.
                        tree.SelectedNode = other;
                    });
                    Assert.Equal(new[] { a, c }, tree.SelectedNodes);
                    Assert.True(tree.MultipleSelection);

                    // Shift from c back to a fills in b, and SelectedNodes comes back in tree
                    // order.
                    Ui.HoldKey(tree, "shift", () => tree.SelectedNode = a);
                    Assert.Equal(new[] { a, b, c }, tree.SelectedNodes);

                    tree.SelectedNode = b;
                    Assert.Equal(new[] { b }, tree.SelectedNodes);
                    Assert.True(tree.SingleSelection);
                }
            });
        }
    }
}
