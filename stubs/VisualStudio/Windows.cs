// The plain stand-in of Visual Studio (the host program), not a rebuild of it: its windows. A window is a
// tab page in one of the main window's areas (tool windows left, Properties right, editors in the middle).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using EnvDTE;
using EnvDTE80;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>A window (Window2): Solution Explorer, Class View, Properties, a tool window, an editor or the browser view.</summary>
    public class Pane : Window2
    {
        readonly VisualStudioHost host;
        readonly TabControl area;
        public readonly TabPage Page;
        /// <summary>The hosted control: the add-in's control for its tool window, the text box for an editor.</summary>
        public readonly Control Control;
        public readonly Editor Editor;

        public Pane(VisualStudioHost host, string caption, string objectKind, Control control, TabControl area, Editor editor = null)
        {
            this.host = host;
            this.area = area;
            ObjectKind = objectKind;
            Control = control;
            Editor = editor;
            Page = new TabPage(caption) { Tag = this };
            control.Dock = DockStyle.Fill;
            Page.Controls.Add(control);
            Page.Enter += (s, e) => host.Activate(this);
            host.Panes.Add(this);
        }

        public string Caption { get => Page.Text; set => Page.Text = value; }
        public string ObjectKind { get; }
        public string Kind => Editor != null ? "Document" : "Tool";
        public object Object => Control;
        public Document Document => Editor;

        /// <summary>A shown window's tab page comes to the front of its area, a hidden one leaves it; an empty area is hidden.</summary>
        public bool Visible
        {
            get => area.TabPages.Contains(Page);
            set
            {
                host.Arranging = true;
                if (value)
                {
                    if (!Visible) area.TabPages.Add(Page);
                    area.SelectedTab = Page;
                    area.Visible = true;
                }
                else
                {
                    // Mono's tab control fails when its last page goes while it is shown, and paints
                    // a page that is gone when the selected page was the last of several.
                    if (area.TabCount == 1 && Visible) area.Visible = false;
                    else if (area.SelectedTab == Page) area.SelectedIndex = area.SelectedIndex == 0 ? 1 : area.SelectedIndex - 1;
                    area.TabPages.Remove(Page);
                }
                host.Arranging = false;
            }
        }

        public void Activate()
        {
            Visible = true;
            host.Activate(this);
            Control.Focus();
        }

        /// <summary>The Properties window shows the objects.</summary>
        public void SetSelectionContainer(ref object[] Objects) => host.PropertyGrid.SelectedObjects = Objects;

        // Members the add-in does not call:
        public Windows Collection => throw NI;
        public int Left { get => throw NI; set => throw NI; }
        public int Top { get => throw NI; set => throw NI; }
        public int Width { get => throw NI; set => throw NI; }
        public int Height { get => throw NI; set => throw NI; }
        public vsWindowState WindowState { get => throw NI; set => throw NI; }
        public vsWindowType Type => throw NI;
        public LinkedWindows LinkedWindows => throw NI;
        public Window LinkedWindowFrame => throw NI;
        public IntPtr HWnd => throw NI;
        public object get_DocumentData(string bstrWhichData) => throw NI;
        public ProjectItem ProjectItem => throw NI;
        public Project Project => throw NI;
        public DTE DTE => throw NI;
        public object Selection => throw NI;
        public bool Linkable { get => throw NI; set => throw NI; }
        public bool IsFloating { get => throw NI; set => throw NI; }
        public bool AutoHides { get => throw NI; set => throw NI; }
        public ContextAttributes ContextAttributes => throw NI;
        public object CommandBars => throw NI;
        public void SetFocus() => throw NI;
        public void SetKind(vsWindowType eKind) => throw NI;
        public void Detach() => throw NI;
        public void Attach(IntPtr lWindowHandle) => throw NI;
        public void Close(vsSaveChanges SaveChanges) => throw NI;
        public void SetTabPicture(object Picture) => throw NI;
    }

    /// <summary>
    /// The Properties window's grid. Mono's categorized layout takes a row whose name equals its
    /// category for that category and loses it (the alphabetical view, laid out again from the
    /// categorized one, then lacks it too); Visual Studio shows such a row under its category.
    /// Here that category's name gets a trailing space, so the row stays.
    /// </summary>
    public class PropertiesGrid : PropertyGrid
    {
        protected override Type DefaultTabType => typeof(Tab);

        public class Tab : PropertiesTab
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes) =>
                new PropertyDescriptorCollection(base.GetProperties(context, component, attributes).Cast<PropertyDescriptor>()
                    .Select(p => p.Category == p.DisplayName ? TypeDescriptor.CreateProperty(p.ComponentType, p, new CategoryAttribute(p.Category + " ")) : p).ToArray());
        }
    }

    /// <summary>DTE.Windows.</summary>
    public class PaneCollection : Windows2
    {
        readonly VisualStudioHost host;

        public PaneCollection(VisualStudioHost host) => this.host = host;

        /// <summary>A window by its kind GUID (as the add-in asks for Solution Explorer), caption or 1-based index.</summary>
        public Window Item(object index) => index is int i ? host.Panes[i - 1]
            : host.Panes.FirstOrDefault(p => string.Equals(p.ObjectKind, (string)index, StringComparison.OrdinalIgnoreCase) || p.Caption == (string)index)
              ?? throw new ArgumentException("No window " + index);

        /// <summary>A hidden tool window hosting a new instance of the class, taken from the add-in's loaded assembly.</summary>
        public Window CreateToolWindow2(AddIn Addin, string Assembly, string Class, string Caption, string GuidPosition, ref object ControlObject)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.Location != "" && Full(a.Location) == Full(Assembly))
                           ?? System.Reflection.Assembly.LoadFrom(Assembly);
            var control = (Control)Activator.CreateInstance(assembly.GetType(Class, true));
            ControlObject = control;
            return new Pane(host, Caption, GuidPosition, control, host.ToolArea);
        }

        // Members the add-in does not call:
        public int Count => throw NI;
        public DTE DTE => throw NI;
        public DTE Parent => throw NI;
        public System.Collections.IEnumerator GetEnumerator() => throw NI;
        public Window CreateToolWindow(AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) => throw NI;
        public Window CreateLinkedWindowFrame(Window Window1, Window Window2, vsLinkedWindowType Link) => throw NI;
    }
}
