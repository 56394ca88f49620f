using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.Forms;
using ValroLix.PublishingExplorer2.PublishingAddin2;
using VisualStudio;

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
    }
}
