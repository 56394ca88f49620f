/*
 * Tests of Properties-window edits on template, page, object and format nodes under a connection
 * named Edit2. Every test opens the host, adds that connection and checks out Print Template
 * recursively, because elements only accept edits once they are checked out. Edits go through the
 * property's own editor (Type, Pick) or directly through the property descriptor (Set). The tests
 * then check the tree, the files on disk, the controller's row or the backend. The finally block
 * undoes the backend check-out before the connection is deleted, so the lock does not outlive a
 * failed test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Property edits of checked out elements in the Properties window (J29).</summary>
    public class PropertyEditTests
    {
        /// <summary>
        /// This is the tree path down to the Templates folder of Main Site in the Edit2 connection,
        /// and At appends nodes below it.
        /// </summary>
        static readonly string[] Templates = { "Edit2", "Sites", "Main Site", "Templates" };

        static string[] At(params string[] path)
        {
            return Templates.Concat(path).ToArray();
        }

        /// <summary>
        /// Builds a path in the local folder of the connection, where the site's files are stored
        /// under Site1. For example, Site1("printing", "print.aspx") gives
        /// CommonAddinPath/Edit2/Sites/Site1/printing/print.aspx.
        /// </summary>
        static string Site1(params string[] path)
        {
            return Path.Combine(new[] { Settings.Default.CommonAddinPath, "Edit2", "Sites", "Site1" }.Concat(path).ToArray());
        }

        /// <summary>
        /// Answers the Check out dialog with the recursive box ticked, so the element's children
        /// are locked along with it.
        /// </summary>
        static void CheckOutRecursive(string[] path)
        {
            Host.Select(Host.Node(path));
            new Answers().Then("Check out", form =>
            {
                Answers.All(form).OfType<CheckBox>().First(c => c.Name == "recursive").Checked = true;
                Answers.Click(form, "OK");
            }).While(() => Host.Button("Check out"));
        }

        /// <summary>Types the text into a property's drop-down editor and presses Enter.</summary>
        static void Type(string[] node, string property, string text)
        {
            Host.Select(Host.Node(node));
            PropertyGridEdit.Edit(Host.Vs.PropertyGrid.SelectedObject, property, c =>
            {
                Host.Text(c, "txtValue", text);
                PropertyGridEdit.Press(c, Keys.Enter);
            });
        }

        /// <summary>Picks the row with this key in a property's reference list.</summary>
        static void Pick(string[] node, string property, string key)
        {
            Host.Select(Host.Node(node));
            PropertyGridEdit.Edit(Host.Vs.PropertyGrid.SelectedObject, property, c =>
            {
                // Every row is set, so only the row whose text equals the key stays selected; if
                // no row matches, nothing is selected when Enter is pressed.
                foreach (ListViewItem item in PropertyGridEdit.Find<ListView>(c, "listView").Items)
                    item.Selected = item.Text == key;
                PropertyGridEdit.Press(c, Keys.Enter);
            });
        }

        /// <summary>Sets a property from its list of values (True/False).</summary>
        static void Set(string[] node, string property, object value)
        {
            Host.Select(Host.Node(node));
            object wrapper = Host.Vs.PropertyGrid.SelectedObject;
            // No editor is opened here: the value goes straight through the wrapper's property
            // descriptor, as a choice from the grid's value list does.
            System.ComponentModel.TypeDescriptor.GetProperties(wrapper)[property].SetValue(wrapper, value);
        }

        static void UndoCheckOutOnBackend()
        {
            // The user "editor" releases template 2 and its children on the backend by calling the
            // service directly, without going through the UI.
            Host.Backend("editor").UndoCheckOut(new[] { new OperationEntryPoint { HierarchyElementName = "Templates", Id = 2, Recursive = true } }, false);
        }

        [Fact]
        public void TemplateAndPageEditsRenameAndRegenerate()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Edit2");
                try
                {
                    CheckOutRecursive(At("Print Template"));
                    // Renaming the template also renames its tree node, which the next assertion
                    // finds under the new name.
                    Type(At("Print Template"), "TEMPLATE_NAME", "Print Layout");
                    Assert.NotNull(Host.Node(Templates).Nodes["Print Layout"]);

                    Type(At("Print Layout"), "NET_TEMPLATE_NAME", "PrintLayout");
                    // Changing the .NET name renames the control's folder and file inside the
                    // template folder, and the old files are gone.
                    Assert.True(File.Exists(Site1("print", "template_controls__PrintLayout", "PrintLayout.ascx")));
                    Assert.False(File.Exists(Site1("print", "template_controls__PrintTemplate", "PrintTemplate.ascx")));

                    // Moving the template to the folder "printing" moves both the control folder
                    // and the page file print.aspx.
                    Type(At("Print Layout"), "TEMPLATE_FOLDER", "printing");
                    Assert.True(File.Exists(Site1("printing", "template_controls__PrintLayout", "PrintLayout.ascx")));
                    Assert.True(File.Exists(Site1("printing", "print.aspx")));

                    Pick(At("Print Layout"), "charset", "windows-1251");
                    Assert.Equal("windows-1251", Host.Controller(At("Print Layout")).BrowsablePresentation.Row["charset"]);

                    string[] page = At("Print Layout", "Template Pages", "Print");
                    // Renaming the page renames its .aspx file in the template's current folder.
                    Type(page, "PAGE_FILENAME", "printout.aspx");
                    Assert.True(File.Exists(Site1("printing", "printout.aspx")));
                    // Turning off view state is written into the page file as an attribute.
                    Set(page, "ENABLE_VIEWSTATE", false);
                    Assert.Contains("EnableViewState=\"false\"", File.ReadAllText(Site1("printing", "printout.aspx")));
                }
                finally
                {
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Edit2");
                }
            });
        }

        [Fact]
        public void ObjectAndFormatEditsChangeTypeAndDefaults()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Edit2");
                try
                {
                    CheckOutRecursive(At("Print Template"));
                    string[] footer = At("Print Template", "Template Objects", "Footer");
                    string[] plain = footer.Concat(new[] { "Template Object Formats", "Plain" }).ToArray();

                    // The object has no default format yet.
                    Type(plain, "FORMAT_NAME", "Plain Footer");
                    // The tool window stays enabled after the rename, even though the object has
                    // no default format.
                    Assert.True(Host.ToolWindow.Control.Enabled);
                    string[] format = footer.Concat(new[] { "Template Object Formats", "Plain Footer" }).ToArray();
                    // The picked key 10 is stored in the controller's row as the decimal 10m,
                    // which matches the type the seed data uses.
                    Pick(footer, "OBJECT_FORMAT_ID", "10");
                    Assert.Equal(10m, Host.Controller(footer).BrowsablePresentation.Row["OBJECT_FORMAT_ID"]);
                    Pick(format, "NET_LANGUAGE_ID", "2");
                    Assert.Equal(2m, Host.Controller(format).BrowsablePresentation.Row["NET_LANGUAGE_ID"]);

                    // A container: the content is picked, the backend gets the new type, and the
                    // container's parameters can be edited at once.
                    new Answers().Then("", form => Answers.Click(form, "OK")).While(() => Pick(footer, "OBJECT_TYPE_ID", "2"));
                    // The new type has already reached the backend, since the assertion reads it
                    // from a fresh hierarchy and not from the local cache.
                    Assert.Equal(2m, Host.Backend("editor").GetAllHierarchy().Tables["Template_Objects"].Rows.Find(10m)["OBJECT_TYPE_ID"]);

                    // Cancelling a move to a form keeps the type and the container's parameters.
                    new Answers().Then("", form => Answers.Click(form, "Cancel")).While(() => Pick(footer, "OBJECT_TYPE_ID", "9"));
                    Assert.Equal(2m, Host.Controller(footer).BrowsablePresentation.Row["OBJECT_TYPE_ID"]);
                    // The CONTAINER row of object 10 survives the cancelled change of type.
                    Assert.NotNull(Host.Controller(footer).BrowsablePresentation.DataSet.Tables["CONTAINER"].Rows.Find(10m));
                    Host.Select(Host.Node(footer));
                    // The container parameters are still editable, and the filter typed in the
                    // dialog lands in the row's FILTER_VALUE column.
                    PropertyGridEdit.Edit(Host.Vs.PropertyGrid.SelectedObject, "Object_Parameters", dialog =>
                    {
                        Host.Text(dialog, "txtFilter", "c.visible = 1");
                        Answers.Click(dialog, "OK");
                    });
                    Assert.Equal("c.visible = 1", Host.Controller(footer).BrowsablePresentation.DataSet.Tables["CONTAINER"].Rows.Find(10m)["FILTER_VALUE"]);
                }
                finally
                {
                    UndoCheckOutOnBackend();
                    Host.DeleteConnection("Edit2");
                }
            });
        }
    }
}
