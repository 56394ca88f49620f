// The plain stand-in of Visual Studio (the host program), not a rebuild of it: the DTE object the add-in
// gets, its service provider, and the main window with its menus, tool windows, Properties grid and editors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    static class StandIn
    {
        public static NotImplementedException NI => new NotImplementedException();

        /// <summary>The path on disk: the add-in writes Windows paths (backslashes).</summary>
        public static string Disk(string path) => path.Replace('\\', '/');

        public static string Full(string path) => Path.GetFullPath(Disk(path)).TrimEnd('/');

        /// <summary>Like Visual Studio, an exception of an add-in's handler does not stop the host.</summary>
        public static void Guard(Action call)
        {
            try { call(); }
            catch (Exception ex) { Console.Error.WriteLine("Add-in call failed: " + ex); }
        }
    }

    /// <summary>
    /// The host: the DTE object passed to the add-in (also the OLE service provider and the priority
    /// command target registrar) and the main window. A test creates it on an STA thread, loads the
    /// add-in with <see cref="Load"/>, and reaches the windows through <see cref="Panes"/>.
    /// </summary>
    public class VisualStudioHost : DTE2, Microsoft.VisualStudio.OLE.Interop.IServiceProvider, IVsRegisterPriorityCommandTarget
    {
        const string WebBrowserKind = "{E8B06F52-6D01-11D2-AA7D-00C04F990343}";
        public static readonly Guid StandardCommandSet = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
        public readonly Form MainForm = new Form { Text = "Microsoft Visual Studio (stand-in)", Size = new Size(1200, 800) };
        public readonly MenuStrip Menu = new MenuStrip();
        public readonly ToolStripMenuItem ToolsMenu = new ToolStripMenuItem("&Tools");
        public readonly TabControl ToolArea = new TabControl { Dock = DockStyle.Left, Width = 380 };
        public readonly TabControl PropertiesArea = new TabControl { Dock = DockStyle.Right, Width = 320 };
        public readonly TabControl EditorArea = new TabControl { Dock = DockStyle.Fill };
        public readonly PropertyGrid PropertyGrid = new PropertiesGrid();
        public readonly ListBox SolutionList = new ListBox();
        /// <summary>Every window: tool windows (shown or hidden), editors and browser views.</summary>
        public readonly List<Pane> Panes = new List<Pane>();
        public readonly List<Editor> Editors = new List<Editor>();
        /// <summary>Host command name ("Edit.Cut", ...) to its menu item; the item's Tag is its VSStd97 id.</summary>
        public readonly Dictionary<string, ToolStripMenuItem> CommandItems = new Dictionary<string, ToolStripMenuItem>();
        public readonly Pane SolutionExplorer, ClassView, PropertiesWindow;
        public readonly SolutionFile OpenSolution;
        internal readonly HostEvents HostEvents = new HostEvents();
        internal readonly NamedCommands AddInCommands = new NamedCommands();
        readonly Dictionary<string, Action> hostCommands = new Dictionary<string, Action>();
        readonly Dictionary<uint, IOleCommandTarget> priorityTargets = new Dictionary<uint, IOleCommandTarget>();
        uint lastCookie;
        Pane active;
        /// <summary>Set while windows are shown or hidden, so that the tab change does not count as the user's.</summary>
        internal bool Arranging;
        IDTExtensibility2 addIn;

        public VisualStudioHost()
        {
            OpenSolution = new SolutionFile(this);
            SolutionExplorer = new Pane(this, "Solution Explorer", "{3AE79031-E1BC-11D0-8F78-00A0C9110057}", SolutionList, ToolArea);
            ClassView = new Pane(this, "Class View", "{C9C0AE26-AA77-11D2-B3F0-0000F87570EE}", new TreeView(), ToolArea) { Visible = true };
            PropertiesWindow = new Pane(this, "Properties", "{EEFA5220-E298-11D0-8F78-00A0C9110057}", PropertyGrid, PropertiesArea) { Visible = true };
            SolutionExplorer.Visible = true; // in front of Class View
            active = SolutionExplorer;
            var file = AddMenu("&File");
            AddCommand(file, "File.OpenSolution", "&Open Solution...", 218, () => { using (var dialog = new OpenFileDialog { Filter = "Solution (*.sln)|*.sln" }) if (dialog.ShowDialog() == DialogResult.OK) OpenSolution.Open(dialog.FileName); });
            AddCommand(file, "File.CloseSolution", "Close Solu&tion", 219, () => OpenSolution.Close(false));
            AddCommand(file, "File.SaveSelectedItems", "&Save", 331, () => ActiveEditor?.Save(""), Keys.Control | Keys.S);
            AddCommand(file, "File.Close", "&Close", 658, () => { if (ActiveEditor != null) CloseByUser(ActiveEditor); }, Keys.Control | Keys.F4);
            AddCommand(file, "File.Exit", "E&xit", 229, () => MainForm.Close());
            var edit = AddMenu("&Edit");
            AddCommand(edit, "Edit.Cut", "Cu&t", 16, () => ActiveEditor?.Box.Cut(), Keys.None, "Ctrl+X");
            AddCommand(edit, "Edit.Copy", "&Copy", 15, () => ActiveEditor?.Box.Copy(), Keys.None, "Ctrl+C");
            AddCommand(edit, "Edit.Paste", "&Paste", 26, () => ActiveEditor?.Box.Paste(), Keys.None, "Ctrl+V");
            AddCommand(edit, "Edit.Delete", "&Delete", 17, () => ActiveEditor?.DeleteAtCaret(), Keys.None, "Del");
            var view = AddMenu("&View");
            AddCommand(view, "View.SolutionExplorer", "Solution E&xplorer", 234, () => SolutionExplorer.Activate());
            AddCommand(view, "View.ClassView", "Class Vie&w", 599, () => ClassView.Activate());
            AddCommand(view, "View.PropertiesWindow", "Properties &Window", 235, () => PropertiesWindow.Activate());
            AddCommand(AddMenu("&Debug"), "Debug.Start", "&Start", 295, () => { }, Keys.F5);
            Menu.Items.Add(ToolsMenu);
            ToolsMenu.DropDownOpening += (s, e) => UpdateCommands(ToolsMenu);
            foreach (var area in new[] { ToolArea, EditorArea, PropertiesArea })
                area.Selected += (s, e) => { if (!Arranging && e.TabPage?.Tag is Pane pane) Activate(pane); };
            MainForm.Controls.AddRange(new Control[] { EditorArea, new Splitter { Dock = DockStyle.Right }, PropertiesArea, new Splitter { Dock = DockStyle.Left }, ToolArea, Menu });
            MainForm.MainMenuStrip = Menu;
            MainForm.FormClosed += (s, e) => Unload();
        }

        /// <summary>Loads the add-in as Visual Studio does: OnConnection for UISetup, then for AfterStartup.</summary>
        public void Load(IDTExtensibility2 addIn)
        {
            this.addIn = addIn;
            var instance = new LoadedAddIn(addIn);
            Array custom = new object[0];
            // Both connect modes are sent on every load here. Visual Studio sends ext_cm_UISetup
            // only the first time an add-in is loaded, and ext_cm_AfterStartup only when the
            // add-in is loaded after the IDE has started.
            addIn.OnConnection(this, ext_ConnectMode.ext_cm_UISetup, instance, ref custom);
            addIn.OnConnection(this, ext_ConnectMode.ext_cm_AfterStartup, instance, ref custom);
        }

        void Unload()
        {
            if (addIn == null) return;
            Array custom = new object[0];
            Guard(() => addIn.OnBeginShutdown(ref custom));
            Guard(() => addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom));
            addIn = null;
        }

        ToolStripMenuItem AddMenu(string text)
        {
            var menu = new ToolStripMenuItem(text);
            menu.DropDownOpening += (s, e) => UpdateCommands(menu);
            Menu.Items.Add(menu);
            return menu;
        }

        void AddCommand(ToolStripMenuItem menu, string name, string text, uint id, Action run, Keys keys = Keys.None, string keysText = null)
        {
            var item = new ToolStripMenuItem(text, null, (s, e) => Guard(() => ExecuteCommand(name, ""))) { Name = name, Tag = id, ShortcutKeys = keys, ShortcutKeyDisplayString = keysText };
            CommandItems[name] = item;
            menu.DropDownItems.Add(item);
            hostCommands[name] = () =>
            {
                if (!HostEvents.RaiseBeforeExecute(id)) run();
                HostEvents.RaiseAfterExecute(id);
            };
        }

        /// <summary>Before a menu shows, its host commands ask the priority command targets and the add-in commands ask their add-in.</summary>
        void UpdateCommands(ToolStripMenuItem menu)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item.Tag is uint id) item.Visible = IsCommandVisible(id);
                if (item.Tag is NamedCommand command) item.Enabled = command.IsEnabled;
            }
        }

        public bool IsCommandVisible(string name) => IsCommandVisible((uint)CommandItems[name].Tag);

        /// <summary>Asks the registered priority command targets, as the shell does before it shows a command.</summary>
        public bool IsCommandVisible(uint id)
        {
            foreach (var target in priorityTargets.Values.ToList())
            {
                var group = StandardCommandSet;
                var status = new[] { new OLECMD { cmdID = id } };
                target.QueryStatus(ref group, 1, status, IntPtr.Zero);
                if (status[0].cmdf != 0) return (status[0].cmdf & (uint)OLECMDF.OLECMDF_INVISIBLE) == 0;
            }
            return true;
        }

        public Editor ActiveEditor => SelectedPane(EditorArea)?.Editor;

        static Pane SelectedPane(TabControl area) => area.TabCount > 0 ? area.SelectedTab?.Tag as Pane : null;

        internal void Activate(Pane pane)
        {
            var lost = active;
            active = pane;
            if (pane.Page.Parent is TabControl area) area.SelectedTab = pane.Page;
            if (lost != pane) HostEvents.RaiseWindowActivated(pane, lost);
        }

        /// <summary>Removes a closed window; the active window falls back to the editor or tool window in front.</summary>
        internal void Remove(Pane pane)
        {
            pane.Visible = false;
            Panes.Remove(pane);
            if (active == pane) active = SelectedPane(EditorArea) ?? SelectedPane(ToolArea) ?? SolutionExplorer;
        }

        /// <summary>The user closes an editor: WindowClosing first, then the window goes (unsaved text is dropped).</summary>
        public void CloseByUser(Editor editor)
        {
            HostEvents.RaiseWindowClosing(editor.Pane);
            if (Editors.Contains(editor)) editor.Close(vsSaveChanges.vsSaveChangesNo);
        }

        internal Editor FindEditor(string path) => Editors.FirstOrDefault(e => Full(e.FullName) == Full(path));

        internal Editor Open(string path, FileItem item)
        {
            var editor = FindEditor(path) ?? new Editor(this, path, item);
            editor.Pane.Visible = true;
            return editor;
        }

        internal void ShowSolution() => SolutionList.DataSource = new[] { OpenSolution.FullName }.Where(n => n != "").Concat(OpenSolution.Sites.Select(s => "    " + s.Name + "  " + s.FullName)).ToList();

        // ---- DTE2 ----
        public object CommandBars => new MenuBars(this);
        public EnvDTE.Windows Windows => new PaneCollection(this);
        public Events Events => HostEvents;
        public Window ActiveWindow => active;
        public Solution Solution => OpenSolution;
        public Commands Commands => AddInCommands;
        /// <summary>
        /// This stub always returns 1033, whatever the machine, where Visual Studio returns the
        /// locale ID of its own user interface.
        /// </summary>
        public int LocaleID => 1033;
        public Documents Documents => new EditorCollection(this);
        public Document ActiveDocument => ActiveEditor;
        public bool SuppressUI { get; set; }
        /// <summary>The project of the active document, else the first project (Solution Explorer's selection in Visual Studio).</summary>
        public object ActiveSolutionProjects => OpenSolution.Sites.Where(s => ActiveEditor != null && s.Contains(ActiveEditor.FullName)).Concat(OpenSolution.Sites).Take(1).ToArray<object>();

        public void ExecuteCommand(string CommandName, string CommandArgs = "")
        {
            if (CommandName == "View.WebBrowser") ShowPage(CommandArgs);
            else if (hostCommands.TryGetValue(CommandName, out var run)) run();
            else (AddInCommands.Find(CommandName) ?? throw new ArgumentException("Command \"" + CommandName + "\" is not available.")).Run();
        }

        /// <summary>The web browser of the host: a text view of the page.</summary>
        void ShowPage(string url)
        {
            var uri = new Uri(url);
            // The page is fetched and shown as raw text under its URL, unlike the Visual Studio
            // web browser window, which renders it.
            var text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new System.Net.WebClient().DownloadString(uri);
            var browser = Panes.FirstOrDefault(p => p.ObjectKind == WebBrowserKind)
                          ?? new Pane(this, "Web Browser", WebBrowserKind, new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both }, EditorArea);
            browser.Control.Text = url + Environment.NewLine + Environment.NewLine + text;
            browser.Activate();
        }

        // ---- OLE service provider and the priority command target registrar ----
        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            // Only the priority command target registrar is served, and riid is ignored. Any other
            // service gives a null pointer and a failing HRESULT, whereas Visual Studio offers
            // many services through this provider.
            ppvObject = guidService == typeof(IVsRegisterPriorityCommandTarget).GUID ? Marshal.GetIUnknownForObject(this) : IntPtr.Zero;
            return ppvObject == IntPtr.Zero ? unchecked((int)0x80004002) : 0;
        }

        public int RegisterPriorityCommandTarget(uint dwReserved, IOleCommandTarget pCmdTrgt, out uint pdwCookie)
        {
            priorityTargets[pdwCookie = ++lastCookie] = pCmdTrgt;
            return 0;
        }

        public int UnregisterPriorityCommandTarget(uint dwCookie) => priorityTargets.Remove(dwCookie) ? 0 : unchecked((int)0x80070057);

        // ---- not used by the add-in ----
        // Members the add-in does not call:
        public string Name => throw NI;
        /// <summary>
        /// These DTE members throw NotImplementedException in this stub, where Visual Studio
        /// returns real values such as the host's file name, version, main window and debugger.
        /// </summary>
        public string FileName => throw NI;
        public string Version => throw NI;
        public AddIns AddIns => throw NI;
        public Window MainWindow => throw NI;
        public vsDisplay DisplayMode { get => throw NI; set => throw NI; }
        public Properties get_Properties(string Category, string Page) => throw NI;
        public SelectedItems SelectedItems => throw NI;
        public string CommandLineArguments => throw NI;
        public bool get_IsOpenFile(string ViewKind, string FileName) => throw NI;
        public DTE DTE => throw NI;
        public WindowConfigurations WindowConfigurations => throw NI;
        public Globals Globals => throw NI;
        public EnvDTE.StatusBar StatusBar => throw NI;
        public string FullName => throw NI;
        public bool UserControl { get => throw NI; set => throw NI; }
        public ObjectExtenders ObjectExtenders => throw NI;
        public Find Find => throw NI;
        public vsIDEMode Mode => throw NI;
        public ItemOperations ItemOperations => throw NI;
        public UndoContext UndoContext => throw NI;
        public Macros Macros => throw NI;
        public DTE MacrosIDE => throw NI;
        public string RegistryRoot => throw NI;
        public DTE Application => throw NI;
        public ContextAttributes ContextAttributes => throw NI;
        public SourceControl SourceControl => throw NI;
        public Debugger Debugger => throw NI;
        public string Edition => throw NI;
        public ToolWindows ToolWindows => throw NI;
        public void Quit() => throw NI;
        public object GetObject(string Name) => throw NI;
        public Window OpenFile(string ViewKind, string FileName) => throw NI;
        public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw NI;
        public string SatelliteDllPath(string Path, string Name) => throw NI;
        public uint GetThemeColor(vsThemeColors Element) => throw NI;
    }
}
