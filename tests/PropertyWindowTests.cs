using System.Data;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Property edits of part 003's wrappers through their editors (J29-J31).</summary>
    public class PropertyWindowTests
    {
        static DataRow Row(DataSet ds, string table, int id)
        {
            return ds.Tables[table].Rows.Find(id);
        }

        static void TypeAndPress(Control dropDown, string text, Keys key)
        {
            PropertyGridEdit.Find<TextBox>(dropDown, "txtValue").Text = text;
            PropertyGridEdit.Press(dropDown, key);
        }

        [Fact]
        public void StringEditorWritesNameOnEnterOnly()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            Templates template = new Templates(row);
            int renamed = 0;
            template.OnChangeName += delegate { renamed++; };

            PropertyGridEdit.Edit(template, "TEMPLATE_NAME", c => TypeAndPress(c, "Main Layout", Keys.Escape));
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);

            PropertyGridEdit.Edit(template, "TEMPLATE_NAME", c => TypeAndPress(c, "Main Layout", Keys.Enter));
            Assert.Equal("Main Layout", row["TEMPLATE_NAME"]);
            Assert.Equal(1, renamed);
        }

        [Fact]
        public void StringEditorTextOverMaxLengthIsRefused()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            Assert.ThrowsAny<System.Exception>(() =>
                PropertyGridEdit.Edit(new Templates(row), "TEMPLATE_NAME", c => TypeAndPress(c, new string('x', 256), Keys.Enter)));
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);
        }

        [Fact]
        public void ReferenceEditorWritesPickedKey()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            Templates template = new Templates(row);

            // Enter with no row picked keeps the old value.
            PropertyGridEdit.Edit(template, "locale", c => PropertyGridEdit.Press(c, Keys.Enter));
            Assert.Equal(1033m, row["locale"]);

            PropertyGridEdit.Edit(template, "locale", c =>
            {
                ListView list = PropertyGridEdit.Find<ListView>(c, "listView");
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "1049";
                PropertyGridEdit.Press(c, Keys.Enter);
            });
            Assert.Equal(1049m, row["locale"]);
        }

        [Fact]
        public void OnScreenDialogWritesSiteColumns()
        {
            DataRow site = Row(TestData.Load(), "Sites", 1);
            PropertyGridEdit.Edit(new Sites(site), "OnScreen_Assembling_Parameters", dialog =>
            {
                PropertyGridEdit.Find<RadioButton>(dialog, "rbObjectBorderAlways").Checked = true;
                PropertyGridEdit.Find<RadioButton>(dialog, "rbFileBorderNever").Checked = true;
                PropertyGridEdit.Find<CheckBox>(dialog, "cbASPObject").Checked = true;
                PropertyGridEdit.Find<CheckBox>(dialog, "cbPublishingContainer").Checked = true;
                PropertyGridEdit.Find<Button>(dialog, "btnOK").PerformClick();
            });
            Assert.Equal(2m, site["stage_edit_object_border"]);
            Assert.Equal(0m, site["stage_edit_field_border"]);
            Assert.Equal(3m, site["stage_edit_object_type_mask"]);

            // The read-only wrapper opens the dialog disabled.
            bool okEnabled = true;
            PropertyGridEdit.Edit(new SitesReadOnly(site), "OnScreen_Assembling_Parameters", dialog =>
            {
                okEnabled = PropertyGridEdit.Find<Button>(dialog, "btnOK").Enabled;
                PropertyGridEdit.Find<Button>(dialog, "btnCancel").PerformClick();
            });
            Assert.False(okEnabled);
        }

        [Fact]
        public void ObjectParametersEditorOpensContainerAndFormDialogs()
        {
            DataSet ds = TestData.Load();
            DataRow container = Row(ds, "Template_Objects", 2);
            container["LOCKED_BY"] = ds.Tables["CONTAINER"].Rows.Find(2)["LOCKED_BY"] = 1m;
            Template_Objects containerObject = new Template_Objects(container);
            int changed = 0;
            containerObject.OnChangeObjectParameters += delegate { changed++; };
            PropertyGridEdit.Edit(containerObject, "Object_Parameters", dialog =>
            {
                PropertyGridEdit.Find<TextBox>(dialog, "txtFilter").Text = "c.visible = 1";
                PropertyGridEdit.Find<Button>(dialog, "btnOK").PerformClick();
            });
            Assert.Equal("c.visible = 1", ds.Tables["CONTAINER"].Rows.Find(2)["FILTER_VALUE"]);
            Assert.Equal(1, changed);

            DataRow form = Row(ds, "Page_Objects", 3);
            form["LOCKED_BY"] = ds.Tables["CONTENT_FORM"].Rows.Find(3)["LOCKED_BY"] = 1m;
            bool generate = !System.Convert.ToBoolean(ds.Tables["CONTENT_FORM"].Rows.Find(3)["generate_update_script"]);
            PropertyGridEdit.Edit(new Page_Objects(form), "Object_Parameters", dialog =>
            {
                PropertyGridEdit.Find<CheckBox>(dialog, "cbGenerateScript").Checked = generate;
                PropertyGridEdit.Find<Button>(dialog, "btnOK").PerformClick();
            });
            Assert.Equal(generate, System.Convert.ToBoolean(ds.Tables["CONTENT_FORM"].Rows.Find(3)["generate_update_script"]));
        }
    }
}
