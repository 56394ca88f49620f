namespace ValroLix.PublishingExplorer2.PublishingAddin2.HostControl
{
    using EnvDTE80;

    internal partial class HostControlActivator
    {
        /// <summary>
        /// Attaches the handlers to the host's events: all commands (no filter), key presses in
        /// every text document, and every window.
        /// </summary>
        private void SubscribeToEvents()
        {
            Events2 events = (Events2)_dte.Events;
            _commandEvents = events.get_CommandEvents("{00000000-0000-0000-0000-000000000000}", 0);
            _commandEvents.BeforeExecute += commandEvents_BeforeExecute;
            _commandEvents.AfterExecute += commandEvents_AfterExecute;
            _keyPressEvents = events.get_TextDocumentKeyPressEvents(null);
            _keyPressEvents.BeforeKeyPress += keyPressEvents_BeforeKeyPress;
            _winEvents = events.get_WindowEvents(null);
            _winEvents.WindowActivated += winEvents_WindowActivated;
            _winEvents.WindowClosing += winEvents_WindowClosing;
        }

        /// <summary>
        /// Detaches the handlers. Does nothing before the first subscription.
        /// </summary>
        private void UnsubscribeToEvents()
        {
            if (_commandEvents == null)
            {
                return;
            }
            _commandEvents.BeforeExecute -= commandEvents_BeforeExecute;
            _commandEvents.AfterExecute -= commandEvents_AfterExecute;
            _keyPressEvents.BeforeKeyPress -= keyPressEvents_BeforeKeyPress;
            _winEvents.WindowActivated -= winEvents_WindowActivated;
            _winEvents.WindowClosing -= winEvents_WindowClosing;
        }
    }
}
