namespace ValroLix.PublishingExplorer2.PublishingAddin2
{
    using System;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Extensibility;
    using Microsoft.VisualStudio.CommandBars;
    using HostControlType = ValroLix.PublishingExplorer2.PublishingAddin2.HostControl.HostControlActivator;

    ///<summary>The object for implementing an Add-in.</summary>
    public partial class Connect : IDTExtensibility2, IDTCommandTarget
    {
        // Add-in namespace
        private const string PUBLISHING_ADDIN_NAMESPACE = "ValroLix.PublishingExplorer2.PublishingAddin2";

        // Menu command name
        private const string PUBLISHING_ADDIN_COMMAND_NAME = PUBLISHING_ADDIN_NAMESPACE + ".Connect.PublishingAddin2";

        // Tools menu name
        private const string TOOLS_MENU_NAME = "Tools";

        // Message box's caption
        private const string MESSAGE_BOX_CAPTION = "QP7 Backend Explorer 2.2";

        /// <summary>
        /// Both are passed to the activator factory in Exec, so they must be set before the command
        /// can run.
        /// </summary>
        private DTE2 _applicationObject;
        private AddIn _addInInstance;

        /// <summary>
        /// The factory always returns the one shared activator, so running the command again reuses
        /// the same tool window and control.
        /// </summary>
        private HostControlType _publishingExplorer;

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='RemoveMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref Array custom)
        {
            // This is a static call, so the add-in manager is closed even when the command never
            // ran and no activator exists.
            HostControlType.OnDisconnection();
            // Dispose objects
            if (_publishingExplorer != null)
            {
                // The reference is cleared so that a second disconnection does not dispose the
                // activator again.
                _publishingExplorer.Dispose();
                _publishingExplorer = null;
            }
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref Array custom) { }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom) { }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom) { }

        /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated.</summary>
        /// <param term='CmdName'>The command to update.</param>
        /// <param term='NeededText'>Text that is needed for the command.</param>
        /// <param term='StatusOption'>The state of the command in the user interface.</param>
        /// <param term='CommandText'>Text requested by the NeededText parameter.</param>
        /// <seealso class='Exec' />
        public void QueryStatus(string CmdName, EnvDTE.vsCommandStatusTextWanted NeededText, ref EnvDTE.vsCommandStatus StatusOption, ref object CommandText)
        {
            // Status is reported only when no text is requested; other queries leave StatusOption
            // unchanged.
            if (NeededText == EnvDTE.vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
            {
                if (CmdName == PUBLISHING_ADDIN_COMMAND_NAME)
                {
                    // Enabled (2) plus Supported (1) gives 3, so both states are set at once.
                    StatusOption = vsCommandStatus.vsCommandStatusEnabled + (int)vsCommandStatus.vsCommandStatusSupported;
                }
            }
        }

        /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
        /// <param term='CmdName'>The command to execute.</param>
        /// <param term='ExecuteOption'>Describes how the command should be run.</param>
        /// <param term='VariantIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='VariantOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='Handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string CmdName, EnvDTE.vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            // If command catched
            Handled = ExecuteOption == vsCommandExecOption.vsCommandExecOptionDoDefault &&
                      CmdName == PUBLISHING_ADDIN_COMMAND_NAME;
            // Only the default execution of this add-in's own command is handled; any other
            // command is left to the host.
            if (Handled)
            {
                // Create publishing explorer's tool window and show it
                _publishingExplorer = HostControlType.PublishingExplorer(_applicationObject, _addInInstance);
                // Each run shows the window, but event subscriptions are added only on the first
                // opening.
                _publishingExplorer.ShowPublishingExplorer();
            }
        }
    }
}
