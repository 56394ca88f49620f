using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PublishingExplorer.Tests
{
    /// <summary>
    /// Runs a property's UITypeEditor as the Properties window does: the editor gets the grid's
    /// context and editor service, and the value it returns is set on the property. The drop-down
    /// or modal dialog it opens is answered by the given action.
    /// </summary>
    sealed class PropertyGridEdit : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        readonly object component;
        readonly PropertyDescriptor property;
        readonly Action<Control> answer;

        PropertyGridEdit(object component, string propertyName, Action<Control> answer)
        {
            this.component = component;
            this.property = TypeDescriptor.GetProperties(component)[propertyName];
            this.answer = answer;
        }

        /// <remarks>
        /// Runs on the <see cref="Ui"/> thread: Mono posts every asynchronous completion to the
        /// thread whose control came first, so no window may be made on a test's own thread.
        /// </remarks>
        public static void Edit(object component, string propertyName, Action<Control> answer)
        {
            if (!Ui.OnThread)
            {
                Ui.Run(() => Edit(component, propertyName, answer));
                return;
            }
            PropertyGridEdit edit = new PropertyGridEdit(component, propertyName, answer);
            UITypeEditor editor = (UITypeEditor)edit.property.GetEditor(typeof(UITypeEditor));
            object oldValue = edit.property.GetValue(component);
            object newValue = editor.EditValue(edit, edit, oldValue);
            if (!edit.property.IsReadOnly && !Equals(oldValue, newValue))
                edit.property.SetValue(component, newValue);
        }

        /// <summary>
        /// Selects the row named <paramref name="label"/> in the host's Properties window and clicks
        /// its "..." button, as the user does; the dialog that opens gets the answer.
        /// </summary>
        public static void EditRow(string label, Action<Form> answer)
        {
            PropertyGrid grid = Host.Vs.PropertyGrid;
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            GridItem row = root.GridItems.Cast<GridItem>().SelectMany(item => new[] { item }.Concat(item.GridItems.Cast<GridItem>()))
                .FirstOrDefault(item => item.GridItemType == GridItemType.Property && item.Label == label);
            if (row == null)
                throw new InvalidOperationException("No row " + label + " in the Properties window");
            row.Select();
            Button dots = Answers.All(grid).OfType<Button>().First(b => b.Visible && b.TabIndex == 1);
            new Answers().Then("", answer).While(dots.PerformClick);
        }

        /// <summary>Presses a key in a control as the user would.</summary>
        public static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { key });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public void DropDownControl(Control control)
        {
            using (Form dropDown = new Form())
            {
                dropDown.Controls.Add(control);
                dropDown.Show();
                Application.DoEvents();
                answer(control);
                dropDown.Controls.Remove(control);
            }
        }

        public DialogResult ShowDialog(Form dialog)
        {
            DialogResult result = DialogResult.None;
            new Answers().Then(dialog.Text, form => answer(form)).While(() => result = dialog.ShowDialog());
            return result;
        }

        public void CloseDropDown() { }
        public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
        public IContainer Container { get { return null; } }
        public object Instance { get { return component; } }
        public PropertyDescriptor PropertyDescriptor { get { return property; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }

    static class TestData
    {
        /// <summary>The backend stand-in's seed data, as the add-in's cache holds it.</summary>
        public static DataSet Load()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seed.xml"));
            ds.AcceptChanges();
            return ds;
        }
    }
}
