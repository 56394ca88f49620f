/*
 * Drives the AddNew dialogs from the tree's context menu to create a template, a page, a template
 * object, page objects, an overriding object and a format under Create1. It then checks the
 * dialogs' refusals and two ways of deleting. A second test copies a template with Create like and
 * promotes a page object to template level. Dialog fields are set by control name through Fill and
 * Select. Results are read back from tree nodes, controllers, generated files and the backend
 * hierarchy. Elements made early are parents for later steps, so the first test's steps must stay
 * in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>Creating (J18), copying (J19), deleting (J20) and promoting (J21) elements.</summary>
    public class ElementTests
    {
        /// <summary>
        /// Takes name/value pairs, so it needs an even number of arguments. For example,
        /// ("txtPageName", "Landing", "txtFilename", "landing.aspx") sets two fields.
        /// </summary>
        static void Fill(Form form, params string[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                Host.Text(form, nameValues[i], nameValues[i + 1]);
        }

        /// <summary>
        /// With no arguments, Path() gives the Templates group of Create1. It only fits the first
        /// test, whose connection has that name.
        /// </summary>
        static string[] Path(params string[] path)
        {
            return new[] { "Create1", "Sites", "Main Site", "Templates" }.Concat(path).ToArray();
        }

        /// <summary>Right-click on the group, "Create new element", and the AddNew dialog filled by the action.</summary>
        static void Create(string[] group, string dialog, Action<Form> fill)
        {
            new Answers().Then(dialog, form =>
            {
                fill(form);
                Answers.Click(form, "OK");
            }).While(() => Host.CreateNew(Host.Node(group)));
        }

        /// <summary>
        /// Sets SelectedValue rather than the text, so the value must match the type of the combo's
        /// values. The tests pass decimals such as 2m.
        /// </summary>
        static void Select(Form form, string combo, object value)
        {
            Answers.All(form).OfType<ComboBox>().First(c => c.Name == combo).SelectedValue = value;
        }

        [Fact]
        public void NewElementsAreCreatedUnderTheirGroups()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Create1");
                try
                {
                    Create(new[] { "Create1", "Sites", "Main Site", "Templates" }, "Adding new template", form =>
                    {
                        Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbUseSeparateFolder").Checked = true;
                        Fill(form, "txtTemplateName", "Landing Template", "txtFolderName", "landing");
                    });
                    // A template just created comes back already locked, so later children can be
                    // added without a check-out.
                    Assert.Equal(LockedState.Locked, Host.Controller(Path("Landing Template")).Locked);

                    Create(Path("Landing Template", "Template Pages"), "Adding new page", form => Fill(form, "txtPageName", "Landing", "txtFilename", "landing.aspx"));
                    Assert.NotNull(Host.Node(Path("Landing Template", "Template Pages", "Landing")));

                    // Overriding needs a template object to override: with none, OK keeps the dialog open.
                    new Answers()
                        .Then("Adding new object", form =>
                        {
                            Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbOverrideParent").Checked = true;
                            Select(form, "comboObjectType", 1m);
                            Answers.Click(form, "OK");
                            // Cancel closes the dialog after the refused OK. The assertion below
                            // then confirms nothing was added.
                            Answers.Click(form, "Cancel");
                        })
                        .Then("Some fields are not filled out", "OK")
                        .While(() => Host.CreateNew(Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects"))));
                    Assert.Empty(Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects")).Nodes);

                    Create(Path("Landing Template", "Template Objects"), "Adding new object", form =>
                    {
                        Fill(form, "txtObjectName", "Latest News");
                        Select(form, "comboObjectType", 2m);
                    });
                    // The new object's id must also be a primary key in the template's CONTAINER
                    // table, looked up with Rows.Find.
                    decimal containerId = Host.Controller(Path("Landing Template", "Template Objects", "Latest News")).BrowsablePresentation.Id;
                    Assert.NotNull(Host.Controller(Path("Landing Template")).BrowsablePresentation.DataSet.Tables["CONTAINER"].Rows.Find(containerId));

                    Create(Path("Landing Template", "Template Pages", "Landing", "Page Objects"), "Adding new object", form =>
                    {
                        Fill(form, "txtObjectName", "Signup");
                        Select(form, "comboObjectType", 9m);
                    });
                    // Type 9 is chosen for this page object. The node appearing confirms creation
                    // under the page.
                    Assert.NotNull(Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects", "Signup")));

                    // A page object that overrides a template object takes its name and formats.
                    Create(Path("Landing Template", "Template Pages", "Landing", "Page Objects"), "Adding new object", form =>
                    {
                        Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbOverrideParent").Checked = true;
                        Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbCopyFormats").Checked = true;
                    });
                    // Only the two boxes are ticked and no name is typed. The node's name shows
                    // that the override took the template object's name.
                    Assert.NotNull(Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects", "Latest News")));

                    string[] formats = Path("Landing Template", "Template Objects", "Latest News", "Template Object Formats");
                    Create(formats, "Adding new format", form =>
                    {
                        Fill(form, "txtFormatName", "Teaser VB");
                        Select(form, "comboLanguage", 2m);
                    });
                    // Language value 2 produces a code-behind file that ends in .vb.
                    Assert.NotNull(Host.Node(formats.Concat(new[] { "Teaser VB", "Code Behind" }).ToArray()));
                    Assert.EndsWith(".vb", ((FormatController)Host.Node(formats.Concat(new[] { "Teaser VB", "Code Behind" }).ToArray()).Tag).ProjectItemPath);

                    // Mistakes the dialogs check for: an empty name, a name the template holds.
                    new Answers()
                        .Then("Adding new page", form =>
                        {
                            Answers.Click(form, "OK");
                            Fill(form, "txtPageName", "Landing", "txtFilename", "landing2.aspx");
                            Answers.Click(form, "OK");
                            Answers.Click(form, "Cancel");
                        })
                        .Then("Some fields are not filled out", "OK")
                        .Then("A page named 'Landing' already exists", "OK")
                        .While(() => Host.CreateNew(Host.Node(Path("Landing Template", "Template Pages"))));
                    // Only the Landing page remains, so both the empty name and the duplicate were
                    // refused.
                    Assert.Single(Host.Node(Path("Landing Template", "Template Pages")).Nodes);

                    // Deleting several elements with the Del key, then one from the context menu.
                    TreeNode signup = Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects", "Signup"));
                    // The overriding object is Signup's neighbour, and either side is accepted.
                    TreeNode overriding = signup.PrevNode ?? signup.NextNode;
                    Host.Select(signup);
                    // Holding ctrl while selecting adds to the selection, so Delete removes both
                    // objects at once.
                    Ui.HoldKey(Host.Tree, "ctrl", () => Host.Select(overriding));
                    new Answers().Then("remove the element(s)", "OK").While(() => Ui.Press(Host.Tree, "Delete"));
                    Assert.Empty(Host.Node(Path("Landing Template", "Template Pages", "Landing", "Page Objects")).Nodes);
                    // The template file's path is read while its node still exists, so the file's
                    // removal can be checked after the delete.
                    string templateFile = ((FormatController)Host.Node(Path("Landing Template", "Template Body", "Presentation")).Tag).ProjectItemPath;
                    Assert.True(File.Exists(templateFile));
                    new Answers().Then("remove the element(s)", "OK").While(() => Host.Menu(Host.Node(Path("Landing Template")), "Delete"));
                    Assert.Null(Host.Node(Path()).Nodes["Landing Template"]);
                    Assert.False(File.Exists(templateFile));
                    // Fully qualified because this class's Path helper hides System.IO.Path.
                    string site1 = System.IO.Path.Combine(Settings.Default.CommonAddinPath, "Create1", "Sites", "Site1");
                    // Nothing matching *anding* may remain anywhere under the site: not the
                    // folder, not the page file and not the template file.
                    Assert.Empty(Directory.GetFileSystemEntries(site1, "*anding*", SearchOption.AllDirectories));
                    // The delete also reaches the backend, whose fresh hierarchy has no row for
                    // the template.
                    Assert.Equal(0, Host.Backend("editor").GetAllHierarchy().Tables["Templates"].Select("TEMPLATE_NAME = 'Landing Template'").Length);
                }
                finally
                {
                    Host.DeleteConnection("Create1");
                }
            });
        }

        [Fact]
        public void CreateLikeCopiesAndPromoteMovesToTemplate()
        {
            Ui.Run(() =>
            {
                Host.Open();
                Host.NewConnection("Like1");
                string[] templates = { "Like1", "Sites", "Main Site", "Templates" };
                try
                {
                    // Create like is not offered on a template object.
                    Assert.Null(Host.MenuItem(Host.Node(templates.Concat(new[] { "Main Template", "Template Objects", "Header" }).ToArray()), "Create like"));
                    string copiedName = null;
                    new Answers().Then("Adding new template", form =>
                    {
                        copiedName = Answers.All(form).First(c => c.Name == "txtTemplateName").Text;
                        Answers.Click(form, "OK");
                    }).While(() => Assert.True(Host.Menu(Host.Node(templates.Concat(new[] { "Print Template" }).ToArray()), "Create like")));
                    // The copy dialog proposes Copy_of_ followed by the source template's name.
                    Assert.Equal("Copy_of_Print Template", copiedName);
                    TreeNode copy = Host.Node(templates.Concat(new[] { "Copy_of_Print Template" }).ToArray());
                    // The copy keeps the source's folder and its view-state setting.
                    Assert.Equal("print", Host.Controller(templates.Concat(new[] { "Copy_of_Print Template" }).ToArray()).BrowsablePresentation.Row["TEMPLATE_FOLDER"]);
                    Assert.Equal(false, Host.Controller(templates.Concat(new[] { "Copy_of_Print Template" }).ToArray()).BrowsablePresentation.Row["ENABLE_VIEWSTATE"]);
                    new Answers().Then("remove the element(s)", "OK").While(() => Host.Menu(copy, "Delete"));

                    string[] home = templates.Concat(new[] { "Main Template", "Template Pages", "Home", "Page Objects" }).ToArray();
                    Create(home, "Adding new object", form => Fill(form, "txtObjectName", "Promo Box"));
                    // The id is kept to prove that promoting moves the same element rather than
                    // creating a new one.
                    decimal id = Host.Controller(home.Concat(new[] { "Promo Box" }).ToArray()).BrowsablePresentation.Id;
                    new Answers().Then("promote the page object", "OK").While(() => Host.Menu(Host.Node(home.Concat(new[] { "Promo Box" }).ToArray()), "Promote to template level"));
                    string[] promoted = templates.Concat(new[] { "Main Template", "Template Objects", "Promo Box" }).ToArray();
                    Assert.Equal(id, Host.Controller(promoted).BrowsablePresentation.Id);
                    // After the move the page no longer lists the object.
                    Assert.Null(Host.Node(home).Nodes["Promo Box"]);
                    new Answers().Then("remove the element(s)", "OK").While(() => Host.Menu(Host.Node(promoted), "Delete"));
                }
                finally
                {
                    Host.DeleteConnection("Like1");
                }
            });
        }
    }
}
