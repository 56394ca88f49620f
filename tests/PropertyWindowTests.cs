/*
 * Unit tests run the wrappers' property editors on rows loaded fresh from the seed data, without
 * the host. Each test goes through PropertyGridEdit.Edit, which writes a value back only when the
 * property is writable and the value has changed, and then reads the DataRow or the dialog state.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Property edits of part 003's wrappers through their editors (J29-J31).</summary>
    public class PropertyWindowTests
    {
        /// <summary>
        /// Rows.Find needs a primary key on the table, and the seed file has to provide one.
        /// </summary>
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
        public void StringEditorEscapeKeepsName()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            // Pressing Escape abandons the typed text, so the row keeps the seed name.
            PropertyGridEdit.Edit(new Templates(row), "TEMPLATE_NAME", c => TypeAndPress(c, "Main Layout", Keys.Escape));
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);
        }

        [Fact]
        public void StringEditorTextOverMaxLengthIsRefused()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            ArgumentException refusal = Assert.Throws<ArgumentException>(() =>
                PropertyGridEdit.Edit(new Templates(row), "TEMPLATE_NAME", c => TypeAndPress(c, new string('x', 256), Keys.Enter)));
            Assert.StartsWith("Max length of the field: 255", refusal.Message);
            Assert.Equal("Main Template", row["TEMPLATE_NAME"]);
        }

        [Fact]
        public void ReferenceEditorEnterWithNoPickKeepsValue()
        {
            DataRow row = Row(TestData.Load(), "Templates", 1);
            // Pressing Enter with no row picked returns the old value, so the locale stays at
            // 1033.
            PropertyGridEdit.Edit(new Templates(row), "locale", c => PropertyGridEdit.Press(c, Keys.Enter));
            Assert.Equal(1033m, row["locale"]);
        }

        [Fact]
        public void OnScreenDialogOfReadOnlySiteIsDisabled()
        {
            bool okEnabled = true;
            PropertyGridEdit.Edit(new SitesReadOnly(Row(TestData.Load(), "Sites", 1)), "OnScreen_Assembling_Parameters", dialog =>
            {
                okEnabled = PropertyGridEdit.Find<Button>(dialog, "btnOK").Enabled;
                // Cancel is clicked so that the modal dialog closes and Edit returns.
                PropertyGridEdit.Find<Button>(dialog, "btnCancel").PerformClick();
            });
            Assert.False(okEnabled);
        }
    }
}
