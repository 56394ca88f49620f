// The plain stand-in of Visual Studio (the host program), not a rebuild of it: the loaded add-in, its named
// commands, and the command bars (the menu bar and its Tools menu) they are placed on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>The AddIn object passed to OnConnection.</summary>
    public class LoadedAddIn : AddIn
    {
        internal LoadedAddIn(IDTExtensibility2 connect)
        {
            Object = connect;
            ProgID = connect.GetType().FullName;
        }

        public string ProgID { get; }
        public object Object { get; set; }

        // Members the add-in does not call:
        public string Description { get => throw NI; set => throw NI; }
        /// <summary>
        /// Each member from here to the end of the class throws NI in this stub, whereas Visual
        /// Studio's AddIn returns its description, GUID, name, connection state and DTE, and can
        /// remove itself.
        /// </summary>
        public AddIns Collection => throw NI;
        public string Guid => throw NI;
        public bool Connected { get => throw NI; set => throw NI; }
        public DTE DTE => throw NI;
        public string Name => throw NI;
        public string SatelliteDllPath => throw NI;
        public void Remove() => throw NI;
    }

    /// <summary>DTE.Commands: the add-ins' named commands.</summary>
    public class NamedCommands : Commands2
    {
        readonly List<NamedCommand> commands = new List<NamedCommand>();

        internal NamedCommand Find(string name) => commands.FirstOrDefault(c => c.Name == name);

        public Command AddNamedCommand2(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, object Bitmap, ref object[] ContextUIGUIDs, int vsCommandStatusValue, int CommandStyleFlags, vsCommandControlType ControlType)
        {
            // Only the name and the button text are kept. The tooltip, bitmap, context GUIDs,
            // initial status, style flags and control type are ignored, whereas Visual Studio uses
            // them for the command's tooltip, icon, contexts and initial state.
            var command = new NamedCommand(AddInInstance, AddInInstance.ProgID + "." + Name, ButtonText);
            if (Find(command.Name) != null) throw new ArgumentException("The command " + command.Name + " already exists.");
            commands.Add(command);
            return command;
        }

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        /// <summary>
        /// This member and every one below it throw NI, as does DTE above, so commands cannot be
        /// counted, listed or raised through this collection as they can in Visual Studio.
        /// </summary>
        public DTE Parent => throw NI;
        public int Count => throw NI;
        public void Add(string Guid, int ID, ref object Control) => throw NI;
        public void Raise(string Guid, int ID, ref object CustomIn, ref object CustomOut) => throw NI;
        public void CommandInfo(object CommandBarControl, out string Guid, out int ID) => throw NI;
        public Command Item(object index, int ID) => throw NI;
        public System.Collections.IEnumerator GetEnumerator() => throw NI;
        public Command AddNamedCommand(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, int Bitmap, ref object[] ContextUIGUIDs, int vsCommandDisabledFlagsValue) => throw NI;
        public object AddCommandBar(string Name, vsCommandBarType Type, object CommandBarParent, int Position) => throw NI;
        public void RemoveCommandBar(object CommandBar) => throw NI;
        public void UpdateCommandUI(bool PerformImmediately) => throw NI;
    }

    /// <summary>An add-in's command: the host asks the add-in (QueryStatus) and runs it (Exec).</summary>
    public class NamedCommand : Command
    {
        readonly AddIn addIn;
        readonly string text;

        internal NamedCommand(AddIn addIn, string name, string text)
        {
            this.addIn = addIn;
            this.text = text;
            Name = name;
        }

        public string Name { get; }

        internal bool IsEnabled
        {
            get
            {
                var status = vsCommandStatus.vsCommandStatusUnsupported;
                object commandText = null;
                ((IDTCommandTarget)addIn.Object).QueryStatus(Name, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref commandText);
                return (status & vsCommandStatus.vsCommandStatusEnabled) != 0;
            }
        }

        internal void Run()
        {
            object input = null, output = null;
            bool handled = false;
            if (IsEnabled) ((IDTCommandTarget)addIn.Object).Exec(Name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref input, ref output, ref handled);
        }

        /// <summary>Puts a menu item for the command on a command bar (a menu) at the 1-based position.</summary>
        public object AddControl(object Owner, int Position = 1)
        {
            var items = ((MenuBar)Owner).Items;
            items.Insert(Math.Max(0, Math.Min(Position - 1, items.Count)), new ToolStripMenuItem(text, null, (s, e) => Guard(Run)) { Name = Name, Tag = this });
            // The menu item is added, but null is returned, whereas Visual Studio returns the new
            // CommandBarControl.
            return null;
        }

        // Members the add-in does not call:
        public Commands Collection => throw NI;
        /// <summary>
        /// Like Collection above, each member from here on throws NI, whereas Visual Studio's
        /// Command reports its GUID, ID, availability and bindings and can be deleted.
        /// </summary>
        public DTE DTE => throw NI;
        public string Guid => throw NI;
        public int ID => throw NI;
        public bool IsAvailable => throw NI;
        public object Bindings { get => throw NI; set => throw NI; }
        public string LocalizedName => throw NI;
        public void Delete() => throw NI;
    }

    /// <summary>DTE.CommandBars: only the menu bar.</summary>
    public class MenuBars : CommandBars
    {
        readonly VisualStudioHost host;

        internal MenuBars(VisualStudioHost host) => this.host = host;

        /// <summary>
        /// Only the name "MenuBar" is found, and any other index throws ArgumentException, whereas
        /// Visual Studio also finds its toolbars and context menus by name. Each read wraps the
        /// host's menu items in a new MenuBar.
        /// </summary>
        public CommandBar this[object Index] => "MenuBar".Equals(Index) ? new MenuBar(host.Menu.Items) : throw new ArgumentException("No command bar " + Index);

        // Members the add-in does not call:
        public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate { add { } remove { } }
        /// <summary>
        /// The OnUpdate event above ignores added handlers, whereas Visual Studio keeps them. Each
        /// member from here on throws NI.
        /// </summary>
        public object Application => throw NI;
        public int Creator => throw NI;
        public System.Collections.IEnumerator GetEnumerator() => throw NI;
        public CommandBarControl ActionControl => throw NI;
        public CommandBar ActiveMenuBar => throw NI;
        public int Count => throw NI;
        public bool DisplayTooltips { get => throw NI; set => throw NI; }
        public bool DisplayKeysInTooltips { get => throw NI; set => throw NI; }
        public bool LargeButtons { get => throw NI; set => throw NI; }
        public MsoMenuAnimation MenuAnimationStyle { get => throw NI; set => throw NI; }
        public object Parent => throw NI;
        public bool AdaptiveMenus { get => throw NI; set => throw NI; }
        public bool DisplayFonts { get => throw NI; set => throw NI; }
        public bool DisableCustomize { get => throw NI; set => throw NI; }
        public bool DisableAskAQuestionDropdown { get => throw NI; set => throw NI; }
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary) => throw NI;
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible) => throw NI;
        public void ReleaseFocus() => throw NI;
        public int get_IdsString(int ids, out string pbstrName) => throw NI;
        public int get_TmcGetName(int tmc, out string pbstrName) => throw NI;
        public CommandBarControls FindControls(object Type, object Id, object Tag, object Visible) => throw NI;
        public CommandBar AddEx(object TbidOrName, object Position, object MenuBar, object Temporary, object TbtrProtection) => throw NI;
    }

    /// <summary>A command bar (the menu bar or a menu's drop-down), which is also its Controls.</summary>
    public class MenuBar : CommandBar, CommandBarControls
    {
        internal readonly ToolStripItemCollection Items;

        internal MenuBar(ToolStripItemCollection items) => Items = items;

        public CommandBarControls Controls => this;

        /// <summary>A menu by its caption (without the mnemonic '&amp;') or 1-based index.</summary>
        public CommandBarControl this[object Index] => new MenuPopup((ToolStripMenuItem)(Index is int i ? Items[i - 1]
            : Items.Cast<ToolStripItem>().FirstOrDefault(item => item.Text.Replace("&", "") == (string)Index) ?? throw new ArgumentException("No control " + Index)));

        // Members the add-in does not call:
        public object accParent => throw NI;
        /// <summary>
        /// Like accParent above, each member from here on throws NI, including Name, Visible, Count
        /// and Add. As a result, controls cannot be added or counted here as they can in Visual
        /// Studio.
        /// </summary>
        public int accChildCount => throw NI;
        public object get_accChild(object varChild) => throw NI;
        public string get_accName(object varChild) => throw NI;
        public void set_accName(object varChild, string value) => throw NI;
        public string get_accValue(object varChild) => throw NI;
        public void set_accValue(object varChild, string value) => throw NI;
        public string get_accDescription(object varChild) => throw NI;
        public object get_accRole(object varChild) => throw NI;
        public object get_accState(object varChild) => throw NI;
        public string get_accHelp(object varChild) => throw NI;
        public int get_accHelpTopic(out string pszHelpFile, object varChild) => throw NI;
        public string get_accKeyboardShortcut(object varChild) => throw NI;
        public object accFocus => throw NI;
        public object accSelection => throw NI;
        public string get_accDefaultAction(object varChild) => throw NI;
        public object Application => throw NI;
        public int Creator => throw NI;
        public bool BuiltIn => throw NI;
        public string Context { get => throw NI; set => throw NI; }
        public bool Enabled { get => throw NI; set => throw NI; }
        public int Height { get => throw NI; set => throw NI; }
        public int Index => throw NI;
        public int InstanceId => throw NI;
        public int Left { get => throw NI; set => throw NI; }
        public string Name { get => throw NI; set => throw NI; }
        public string NameLocal { get => throw NI; set => throw NI; }
        public object Parent => throw NI;
        public MsoBarPosition Position { get => throw NI; set => throw NI; }
        public int RowIndex { get => throw NI; set => throw NI; }
        public MsoBarProtection Protection { get => throw NI; set => throw NI; }
        public int Top { get => throw NI; set => throw NI; }
        public MsoBarType Type => throw NI;
        public bool Visible { get => throw NI; set => throw NI; }
        public int Width { get => throw NI; set => throw NI; }
        public bool AdaptiveMenu { get => throw NI; set => throw NI; }
        public int Id => throw NI;
        public void accSelect(int flagsSelect, object varChild) => throw NI;
        public void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, object varChild) => throw NI;
        public object accNavigate(int navDir, object varStart) => throw NI;
        public object accHitTest(int xLeft, int yTop) => throw NI;
        public void accDoDefaultAction(object varChild) => throw NI;
        public void Delete() => throw NI;
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive) => throw NI;
        public void Reset() => throw NI;
        public void ShowPopup(object x, object y) => throw NI;
        public int Count => throw NI;
        CommandBar CommandBarControls.Parent => throw NI;
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary) => throw NI;
        public System.Collections.IEnumerator GetEnumerator() => throw NI;
    }

    /// <summary>A menu of the menu bar (CommandBarPopup).</summary>
    public class MenuPopup : CommandBarPopup
    {
        readonly ToolStripMenuItem menu;

        internal MenuPopup(ToolStripMenuItem menu) => this.menu = menu;

        public CommandBar CommandBar => new MenuBar(menu.DropDownItems);

        // Members the add-in does not call:
        public object accParent => throw NI;
        /// <summary>
        /// Like accParent above, each member from here on throws NI, including Caption and
        /// Controls. Only CommandBar works in this stub.
        /// </summary>
        public int accChildCount => throw NI;
        public object get_accChild(object varChild) => throw NI;
        public string get_accName(object varChild) => throw NI;
        public void set_accName(object varChild, string value) => throw NI;
        public string get_accValue(object varChild) => throw NI;
        public void set_accValue(object varChild, string value) => throw NI;
        public string get_accDescription(object varChild) => throw NI;
        public object get_accRole(object varChild) => throw NI;
        public object get_accState(object varChild) => throw NI;
        public string get_accHelp(object varChild) => throw NI;
        public int get_accHelpTopic(out string pszHelpFile, object varChild) => throw NI;
        public string get_accKeyboardShortcut(object varChild) => throw NI;
        public object accFocus => throw NI;
        public object accSelection => throw NI;
        public string get_accDefaultAction(object varChild) => throw NI;
        public object Application => throw NI;
        public int Creator => throw NI;
        public bool BeginGroup { get => throw NI; set => throw NI; }
        public bool BuiltIn => throw NI;
        public string Caption { get => throw NI; set => throw NI; }
        public object Control => throw NI;
        public string DescriptionText { get => throw NI; set => throw NI; }
        public bool Enabled { get => throw NI; set => throw NI; }
        public int Height { get => throw NI; set => throw NI; }
        public int HelpContextId { get => throw NI; set => throw NI; }
        public string HelpFile { get => throw NI; set => throw NI; }
        public int Id => throw NI;
        public int Index => throw NI;
        public int InstanceId => throw NI;
        public int Left => throw NI;
        public MsoControlOLEUsage OLEUsage { get => throw NI; set => throw NI; }
        public string OnAction { get => throw NI; set => throw NI; }
        public CommandBar Parent => throw NI;
        public string Parameter { get => throw NI; set => throw NI; }
        public int Priority { get => throw NI; set => throw NI; }
        public string Tag { get => throw NI; set => throw NI; }
        public string TooltipText { get => throw NI; set => throw NI; }
        public int Top => throw NI;
        public MsoControlType Type => throw NI;
        public bool Visible { get => throw NI; set => throw NI; }
        public int Width { get => throw NI; set => throw NI; }
        public bool IsPriorityDropped => throw NI;
        public CommandBarControls Controls => throw NI;
        public MsoOLEMenuGroup OLEMenuGroup { get => throw NI; set => throw NI; }
        public void accSelect(int flagsSelect, object varChild) => throw NI;
        public void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, object varChild) => throw NI;
        public object accNavigate(int navDir, object varStart) => throw NI;
        public object accHitTest(int xLeft, int yTop) => throw NI;
        public void accDoDefaultAction(object varChild) => throw NI;
        public CommandBarControl Copy(object Bar, object Before) => throw NI;
        public void Delete(object Temporary) => throw NI;
        public void Execute() => throw NI;
        public CommandBarControl Move(object Bar, object Before) => throw NI;
        public void Reset() => throw NI;
        public void SetFocus() => throw NI;
        public void Reserved1() => throw NI;
        public void Reserved2() => throw NI;
        public void Reserved3() => throw NI;
        public void Reserved4() => throw NI;
        public void Reserved5() => throw NI;
        public void Reserved6() => throw NI;
        public void Reserved7() => throw NI;
    }
}
