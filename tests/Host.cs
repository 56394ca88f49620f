using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.Forms;
using ValroLix.PublishingExplorer2.PublishingAddin2;
using VisualStudio;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>
    /// The Visual Studio stand-in with the add-in loaded, once per test run: the add-in's manager
    /// is a singleton, as in Visual Studio. User settings and connection files live in a temporary
    /// folder. Members are used on the <see cref="Ui"/> thread.
    /// </summary>
    static class Host
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "publishing-explorer-tests-" + Guid.NewGuid().ToString("N"));
        public static VisualStudioHost Vs;

        public static string BackendUrl
        {
            get { return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("BACKEND_PORT") ?? "8210") + "/QPWebService.asmx"; }
        }

        static Host()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "settings"));
            Settings.Default.CommonAddinPath = Path.Combine(Root, "connections");
            Vs = new VisualStudioHost();
            Vs.Load(new Connect());
            Vs.MainForm.Show();
        }

        public static VisualStudio.Pane ToolWindow
        {
            get { return Vs.Panes.First(p => p.Caption == "Publishing Explorer"); }
        }

        public static MultiSelectTreeView Tree
        {
            get { return Answers.All(ToolWindow.Control).OfType<MultiSelectTreeView>().First(); }
        }

        /// <summary>Tools > Publishing Explorer.</summary>
        public static void Open()
        {
            Vs.ToolsMenu.DropDownItems[0].PerformClick();
        }

        /// <summary>Leaves the add-in through its Exit button when it is open.</summary>
        public static void Exit()
        {
            if (Vs.Panes.Any(p => p.Caption == "Publishing Explorer") && AddinManager.Instance.IsOpen)
                Button("Exit addin");
        }

        /// <summary>Clicks the tool window's toolbar button with this tooltip or text.</summary>
        public static void Button(string name)
        {
            ToolStrip toolStrip = Answers.All(ToolWindow.Control).OfType<ToolStrip>().First();
            ToolStripItem item = toolStrip.Items.Cast<ToolStripItem>().First(i => i.ToolTipText == name || i.Text == name);
            item.PerformClick();
        }

        /// <summary>"Add new connection" with the backend stand-in's login, answering the dialogs.</summary>
        public static void NewConnection(string name, string login, Answers answers, bool saveOffline = true, string password = null, Action<Answers> then = null)
        {
            ConnectionDialog(answers, form =>
            {
                FillConnection(form, name, login, password ?? login);
                Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbSaveDataOffline").Checked = saveOffline;
                Answers.Click(form, "OK");
            });
            if (then != null)
                then(answers);
            Button("Add new connection");
            Ui.Pump(300);
        }

        /// <summary>Expects the NewConnection dialog (after the question to close an open solution).</summary>
        public static void ConnectionDialog(Answers answers, Action<Form> fill)
        {
            if (((EnvDTE.Solution)Vs.Solution).Count > 0)
                answers.Then("Open solution exists", "OK");
            answers.Then("Add new connection", fill);
        }

        public static void FillConnection(Form form, string name, string login, string password)
        {
            Text(form, "txtConnectionName", name);
            Text(form, "txtURL", BackendUrl);
            Text(form, "txtLogin", login);
            Text(form, "txtPassword", password);
            Text(form, "txtCustomerCode", "qp");
        }

        /// <summary>A new connection with the editor's login; the dialogs must ask nothing else.</summary>
        public static TreeNode NewConnection(string name, bool saveOffline = true)
        {
            Answers answers = new Answers();
            answers.While(() => NewConnection(name, "editor", answers, saveOffline));
            return Tree.Nodes[name];
        }

        /// <summary>Loads a saved connection that was only listed (several connections are saved).</summary>
        public static void Load(string name)
        {
            TreeNode placeholder = Tree.Nodes[name].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Double click to load connection...");
            if (placeholder != null)
                DoubleClick(placeholder);
        }

        /// <summary>Deletes the connection through the toolbar.</summary>
        public static void DeleteConnection(string name)
        {
            Select(Tree.Nodes[name]);
            new Answers().Then("Attention", "OK").While(() =>
            {
                Button("Delete connection");
                Ui.Pump(300);
            });
        }

        public static void Text(Control form, string name, string text)
        {
            Answers.All(form).First(c => c.Name == name).Text = text;
        }

        /// <summary>The node at this path of node names below the tree's roots.</summary>
        public static TreeNode Node(params string[] path)
        {
            TreeNodeCollection nodes = Tree.Nodes;
            TreeNode node = null;
            foreach (string name in path)
            {
                node = nodes.Cast<TreeNode>().First(n => n.Text == name || n.Name == name);
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>The controller of the node at this path.</summary>
        public static ValroLix.PublishingExplorer2.AddinController.Controllers.ControllerBase Controller(params string[] path)
        {
            return (ValroLix.PublishingExplorer2.AddinController.Controllers.ControllerBase)Node(path).Tag;
        }

        /// <summary>A web service client of the backend stand-in logged in as this user (login = password).</summary>
        public static ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressClient Backend(string login)
        {
            ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressClient client = new ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressClient();
            client.Progress = AddinManager.Instance.Progress;
            client.Url = BackendUrl;
            client.SecurityHeaderValue = new ValroLix.PublishingExplorer2.AddinController.QPWebService.SecurityHeader { Username = login, Password = login, CustomerCode = "qp" };
            return client;
        }

        public static void Select(TreeNode node)
        {
            Tree.SelectedNode = node;
            Ui.Pump(50);
        }

        /// <summary>A double click on the node, as the tree raises it.</summary>
        public static void DoubleClick(TreeNode node)
        {
            Select(node);
            typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Tree, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
        }

        /// <summary>
        /// Right-clicks the node and picks the context menu item with this text; false when the menu
        /// does not offer it.
        /// </summary>
        public static bool Menu(TreeNode node, string item)
        {
            return OpenMenu(node, item, true) != null;
        }

        /// <summary>The context menu item that a right click on the node offers, or null.</summary>
        public static ToolStripMenuItem MenuItem(TreeNode node, string item)
        {
            return OpenMenu(node, item, false);
        }

        /// <summary>Right-clicks a group node ("Templates", "Page Objects", ...) and picks "Create new element".</summary>
        public static void CreateNew(TreeNode group)
        {
            Assert.Null(MenuItem(group, "Open"));
            ContextMenuStrip creator = (ContextMenuStrip)typeof(ValroLix.PublishingExplorer2.AddinController.Helpers.ElementCreator)
                .GetField("groupMenu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(ValroLix.PublishingExplorer2.AddinController.Helpers.ElementCreator.Instance);
            Assert.True(creator.Visible);
            creator.Items[0].PerformClick();
            creator.Close();
            Ui.Pump(100);
        }

        static ToolStripMenuItem OpenMenu(TreeNode node, string item, bool click)
        {
            Select(node);
            System.Drawing.Rectangle bounds = MultiSelectTreeView.GetNodeBounds(node);
            System.Drawing.Point point = new System.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            Cursor.Position = Tree.PointToScreen(point);
            ContextMenuStrip menu = Tree.ContextMenuStrip;
            menu.Show(Tree, point);
            Ui.Pump(50);
            // The menu does not open for a group node.
            ToolStripMenuItem found = menu.Visible ? Items(menu.Items).FirstOrDefault(i => i.Text == item && i.Available) : null;
            if (found != null && click)
                found.PerformClick();
            menu.Close();
            Ui.Pump(100);
            return found;
        }

        static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Items(item.DropDownItems))
                    yield return child;
            }
        }
    }
}
