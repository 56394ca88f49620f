/*
 * Tests that the add-in starts in the host and hides host commands when its setting asks for that.
 * The first test creates folders under CommonAddinPath and expects each one to appear as a
 * connection that has not been loaded yet. The second test switches on the block-commands setting
 * through the Settings dialog and reopens the add-in so the setting takes effect. It then checks
 * which host commands stay visible and switches the setting back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Properties;
using Xunit;

namespace PublishingExplorer.Tests
{
    /// <summary>The add-in starts in the host (J1) and blocks the host's commands when asked (J2).</summary>
    public class StartTests
    {
        [Fact]
        public void ToolsCommandOpensToolWindowWithSavedConnections()
        {
            Ui.Run(() =>
            {
                // The add-in is exited first, so that the next Open reads the connection folders
                // that are created here.
                Host.Exit();
                foreach (string name in new[] { "First", "Second" })
                    Directory.CreateDirectory(Path.Combine(Settings.Default.CommonAddinPath, name));
                try
                {
                    Host.Open();
                    Assert.True(Host.ToolWindow.Visible);
                    Assert.False(Host.Vs.SolutionExplorer.Visible);
                    foreach (string name in new[] { "First", "Second" })
                        Assert.Equal("Double click to load connection...", Host.Tree.Nodes[name].Nodes[0].Text);

                    Host.Exit();
                    Assert.False(Host.ToolWindow.Visible);
                    // Exiting gives the host's own Solution Explorer back.
                    Assert.True(Host.Vs.SolutionExplorer.Visible);
                }
                finally
                {
                    // The folders are deleted recursively, because the add-in may have written
                    // into them.
                    Host.Exit();
                    foreach (string name in new[] { "First", "Second" })
                        Directory.Delete(Path.Combine(Settings.Default.CommonAddinPath, name), true);
                }
            });
        }

        static void SetBlockCommands(bool block)
        {
            // The Settings dialog is answered first, then the prompt to reload the host.
            new Answers()
                .Then("Settings", form =>
                {
                    Answers.All(form).OfType<CheckBox>().First(c => c.Name == "cbBlockCommands").Checked = block;
                    Answers.Click(form, "OK");
                })
                .Then("Reload Visual Studio", "OK")
                .While(() =>
                {
                    Host.Button("Settings");
                    // Messages keep being pumped after the button is pressed, so that the reload
                    // prompt still opens while the answers are waiting.
                    Ui.Pump(500);
                });
        }

        [Fact]
        public void BlockCommandsHidesHostCommands()
        {
            Ui.Run(() =>
            {
                Host.Open();
                SetBlockCommands(true);
                try
                {
                    // The add-in is opened again so that the block setting takes effect.
                    Host.Open();
                    Assert.False(Host.Vs.IsCommandVisible("File.CloseSolution"));
                    Assert.False(Host.Vs.ClassView.Visible);
                    // Exit stays visible while other host commands are hidden.
                    Assert.True(Host.Vs.IsCommandVisible("File.Exit"));
                }
                finally
                {
                    // The setting is switched off even after a failure, so that the other tests
                    // see every host command.
                    SetBlockCommands(false);
                }
                Host.Open();
                Assert.True(Host.Vs.IsCommandVisible("File.CloseSolution"));
                Host.Exit();
            });
        }
    }
}
