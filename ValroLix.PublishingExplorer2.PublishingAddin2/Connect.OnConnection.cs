namespace ValroLix.PublishingExplorer2.PublishingAddin2
{
    using System;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Extensibility;
    using Microsoft.VisualStudio.CommandBars;
    using ValroLix.PublishingExplorer2.PublishingAddin2.Properties;

    public partial class Connect
    {
        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _applicationObject = (DTE2)application;
            _addInInstance = (AddIn)addInInst;
            // The command is put on the Tools menu only while the host sets up the add-in's UI.
            if (connectMode == ext_ConnectMode.ext_cm_UISetup)
            {
                try
                {
                    object[] contextGUIDS = new object[] { };
                    Commands2 commands = (Commands2)_applicationObject.Commands;
                    string toolsMenuName = CommandBarHelper.GetLocalizedCommandBarControlName(TOOLS_MENU_NAME, _applicationObject.LocaleID);
                    CommandBar menuBarCommandBar = ((CommandBars)_applicationObject.CommandBars)["MenuBar"];
                    CommandBarPopup toolsPopup = (CommandBarPopup)menuBarCommandBar.Controls[toolsMenuName];
                    try
                    {
                        // The full name of the command is the add-in's ProgID plus this name,
                        // PUBLISHING_ADDIN_COMMAND_NAME, which QueryStatus and Exec answer to.
                        Command command = commands.AddNamedCommand2(_addInInstance, "PublishingAddin2", Settings.Default.ToolWindowName, "Shows the " + Settings.Default.ToolWindowName, true, 59, ref contextGUIDS,
                            (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled, (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
                        command.AddControl(toolsPopup.CommandBar, 1);
                    }
                    catch (ArgumentException)
                    {
                        // The command already exists: the host set up the add-in's UI before.
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, MESSAGE_BOX_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
