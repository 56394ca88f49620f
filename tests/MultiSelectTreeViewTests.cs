using System.Diagnostics;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.Forms;
using Xunit;

namespace PublishingExplorer.Tests
{
    public class MultiSelectTreeViewTests
    {
        static void Keys(string action, string key)
        {
            Process.Start("xdotool", action + " " + key).WaitForExit();
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        [Fact]
        public void CtrlAndShiftSelectSiblingsOnly()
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
                var center = tree.PointToScreen(new System.Drawing.Point(tree.Width / 2, tree.Height / 2));
                Keys("mousemove", center.X + " " + center.Y);

                tree.SelectedNode = a;
                Keys("keydown", "ctrl");
                tree.SelectedNode = c;
                tree.SelectedNode = other;
                Keys("keyup", "ctrl");
                Assert.Equal(new[] { a, c }, tree.SelectedNodes);
                Assert.True(tree.MultipleSelection);

                Keys("keydown", "shift");
                tree.SelectedNode = a;
                Keys("keyup", "shift");
                Assert.Equal(new[] { a, b, c }, tree.SelectedNodes);

                tree.SelectedNode = b;
                Assert.Equal(new[] { b }, tree.SelectedNodes);
                Assert.True(tree.SingleSelection);
            }
        }
    }
}
