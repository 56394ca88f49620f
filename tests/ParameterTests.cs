/*
 * Edits parameter dialogs reached from the Properties window on a Param1 connection and checks the
 * rows they write into the controller's DataSet. Object parameters need the template checked out
 * first, while a site's local debug parameters are edited before any checkout. Each finally undoes
 * the checkout directly on the backend as editor and then deletes the connection.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Object parameters (J30), on-screen and local debug parameters of a site (J31).</summary>
    public class ParameterTests
    {
        static readonly string[] Main = { "Param1", "Sites", "Main Site", "Templates", "Main Template" };

        static string[] At(params string[] path)
        {
            return Main.Concat(path).ToArray();
        }

        /// <summary>
        /// The recursive box is set only while it is enabled; otherwise it is left as the dialog
        /// shows it.
        /// </summary>
        static void CheckOut(string[] path, bool recursive)
        {
            Host.Select(Host.Node(path));
            new Answers().Then("Check out", form =>
            {
                CheckBox box = Answers.All(form).OfType<CheckBox>().First(c => c.Name == "recursive");
                if (box.Enabled)
                    box.Checked = recursive;
                Answers.Click(form, "OK");
            }).While(() => Host.Button("Check out"));
        }

        static void UndoCheckOutOnBackend(string table, decimal id)
        {
            // Called from finally, so the backend checkout is released even when the test stopped
            // before the add-in could undo it.
            Host.Backend("editor").UndoCheckOut(new[] { new OperationEntryPoint { HierarchyElementName = table, Id = id, Recursive = true } }, false);
        }

        /// <summary>Opens the "Object Parameters" property of the node in the Properties window.</summary>
        static void EditParameters(string[] node, System.Action<Form> answer)
        {
            Host.Select(Host.Node(node));
            PropertyGridEdit.EditRow("Object Parameters", answer);
        }

        [Fact]
        public void ObjectParametersDialogsWriteTheirRows()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Param1");
                try
                {
                    CheckOut(Main, true);
                    string[] newsList = At("Template Objects", "News List");
                    DataSet data = Host.Controller(newsList).BrowsablePresentation.DataSet;
                    // Find looks up the primary key as the decimal 2, the same OBJECT_ID that the
                    // later Select filters use.
                    DataRow container = data.Tables["CONTAINER"].Rows.Find(2m);

                    // Opening and cancelling changes nothing.
                    EditParameters(newsList, dialog => Answers.Click(dialog, "Cancel"));
                    Assert.Equal(1m, container["START_LEVEL"]);
                    Assert.Equal(DataRowState.Unchanged, container.RowState);

                    EditParameters(newsList, dialog =>
                    {
                        Host.Text(dialog, "txtDynamicContentVariable", "news_content_2");
                        Answers.Click(dialog, "OK");
                    });
                    Assert.Equal("news_content_2", container["DYNAMIC_CONTENT_VARIABLE"]);

                    // The count of articles to show must be a positive integer.
                    EditParameters(newsList, dialog =>
                    {
                        Answers.All(dialog).OfType<CheckBox>().First(c => c.Name == "cbShowAll").Checked = false;
                        Host.Text(dialog, "txtCount", "ten");
                        // The first entry matches the dialog that is already open and does
                        // nothing; the second acknowledges the validation message that OK raises.
                        // Cancel then closes the dialog without writing.
                        new Answers().Then(dialog.Text, open => { }).Then("Count must be a positive integer", "OK").While(() => Answers.Click(dialog, "OK"));
                        Answers.Click(dialog, "Cancel");
                    });

                    EditParameters(newsList, dialog =>
                    {
                        Answers.All(dialog).OfType<CheckBox>().First(c => c.Name == "cbUseDefaultValues").Checked = true;
                        DataView values = (DataView)Answers.All(dialog).OfType<DataGridView>().First(c => c.Name == "dgvDefaultValues").DataSource;
                        // Edits through the DataView bound to the grid, changing the PageSize
                        // value to "20".
                        values.Cast<DataRowView>().First(v => (string)v["VARIABLE_NAME"] == "PageSize")["VARIABLE_VALUE"] = "20";
                        Answers.Click(dialog, "OK");
                    });
                    // Exactly one OBJECT_VALUES row must hold the new value for object 2.
                    Assert.Single(data.Tables["OBJECT_VALUES"].Select("OBJECT_ID = 2 AND VARIABLE_NAME = 'PageSize' AND VARIABLE_VALUE = '20'"));
                    Assert.Equal(1m, Host.Controller(newsList).BrowsablePresentation.Row["USE_DEFAULT_VALUES"]);

                    EditParameters(newsList, dialog =>
                    {
                        ListView statuses = Answers.All(dialog).OfType<ListView>().First(c => c.Name == "listStatus");
                        statuses.Items.Cast<ListViewItem>().First(i => !i.Checked).Checked = true;
                        Answers.Click(dialog, "OK");
                    });
                    // Checking the first unchecked status must leave two selected rows, so one
                    // status is expected to be selected beforehand.
                    Assert.Equal(2, data.Tables["objects_status"].Select("OBJECT_ID = 2 AND SELECTED = true").Length);

                    string[] form = At("Template Pages", "Contacts", "Page Objects", "Feedback Form");
                    DataRow contentForm = data.Tables["CONTENT_FORM"].Rows.Find(3m);
                    // Inverting the stored flag makes the test change it whatever its starting
                    // value; Convert.ToBoolean accepts a bool or a number.
                    bool generate = !System.Convert.ToBoolean(contentForm["generate_update_script"]);
                    EditParameters(form, dialog =>
                    {
                        Answers.All(dialog).OfType<CheckBox>().First(c => c.Name == "cbGenerateScript").Checked = generate;
                        Answers.Click(dialog, "OK");
                    });
                    Assert.Equal(generate, System.Convert.ToBoolean(contentForm["generate_update_script"]));
                }
                finally
                {
                    UndoCheckOutOnBackend("Templates", 1);
                    Host.DeleteConnection("Param1");
                }
            });
        }

        [Fact]
        public void SiteParametersAreWrittenToTheSiteAndKeptLocally()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Param1");
                string[] site = { "Param1", "Sites", "Main Site" };
                try
                {
                    // Local debug parameters are edited while the site is not checked out.
                    Host.Select(Host.Node(site));
                    object readOnlySite = Host.Vs.PropertyGrid.SelectedObject;
                    // Set through TypeDescriptor on the site's read-only grid object; the test
                    // expects this to work even though the site is not checked out.
                    System.ComponentModel.TypeDescriptor.GetProperties(readOnlySite)["USE_LOCAL_UPLOAD_VARIABLES"].SetValue(readOnlySite, true);
                    PropertyGridEdit.Edit(readOnlySite, "LOCAL_UPLOAD_URL", c =>
                    {
                        Host.Text(c, "txtValue", "http://localhost/upload");
                        // Enter commits the typed value from the property's edit control.
                        PropertyGridEdit.Press(c, Keys.Enter);
                    });
                    DataTable local = Host.Controller(site).BrowsablePresentation.DataSet.Tables["SITES_CUSTOM_PROPS"];
                    Assert.Single(local.Select("USE_LOCAL_UPLOAD_VARIABLES = 1 AND LOCAL_UPLOAD_URL = 'http://localhost/upload'"));

                    // A non-recursive checkout of the site is needed before the OnScreen
                    // parameters can be written.
                    CheckOut(site, false);
                    Host.Select(Host.Node(site));
                    PropertyGridEdit.EditRow("OnScreen Assembling Parameters", dialog =>
                    {
                        PropertyGridEdit.Find<RadioButton>(dialog, "rbObjectBorderAlways").Checked = true;
                        Answers.Click(dialog, "OK");
                    });
                    // Choosing rbObjectBorderAlways stores the decimal 2 in
                    // stage_edit_object_border.
                    Assert.Equal(2m, Host.Controller(site).BrowsablePresentation.Row["stage_edit_object_border"]);
                }
                finally
                {
                    UndoCheckOutOnBackend("Sites", 1);
                    Host.DeleteConnection("Param1");
                }
            });
        }
    }
}
