// The plain stand-in of Visual Studio (the host program), not a rebuild of it: DTE.Events with the command,
// window and key-press events the host raises.
using EnvDTE;
using EnvDTE80;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>DTE.Events; one object serves as the command, window and key-press events (without filters).</summary>
    public class HostEvents : Events2, CommandEvents, WindowEvents, TextDocumentKeyPressEvents
    {
        public const string StandardCommandSet = "{5EFC7975-14BC-11CF-9B2B-00AA00573819}";

        public CommandEvents get_CommandEvents(string Guid = "{00000000-0000-0000-0000-000000000000}", int ID = 0) => this;
        public WindowEvents get_WindowEvents(Window WindowFilter = null) => this;
        public TextDocumentKeyPressEvents get_TextDocumentKeyPressEvents(TextDocument TextDocument = null) => this;

        public event _dispCommandEvents_BeforeExecuteEventHandler BeforeExecute;
        public event _dispCommandEvents_AfterExecuteEventHandler AfterExecute;
        public event _dispWindowEvents_WindowClosingEventHandler WindowClosing;
        public event _dispWindowEvents_WindowActivatedEventHandler WindowActivated;
        public event _dispTextDocumentKeyPressEvents_BeforeKeyPressEventHandler BeforeKeyPress;

        /// <summary>Returns true when a handler cancels the command.</summary>
        internal bool RaiseBeforeExecute(uint id)
        {
            bool cancel = false;
            Guard(() => BeforeExecute?.Invoke(StandardCommandSet, (int)id, null, null, ref cancel));
            return cancel;
        }

        internal void RaiseAfterExecute(uint id) => Guard(() => AfterExecute?.Invoke(StandardCommandSet, (int)id, null, null));
        internal void RaiseWindowClosing(Window window) => Guard(() => WindowClosing?.Invoke(window));
        internal void RaiseWindowActivated(Window got, Window lost) => Guard(() => WindowActivated?.Invoke(got, lost));

        /// <summary>Returns true when a handler cancels the key.</summary>
        internal bool RaiseBeforeKeyPress(string key, TextSelection selection)
        {
            bool cancel = false;
            // InStatementCompletion is always passed as false here.
            Guard(() => BeforeKeyPress?.Invoke(key, selection, false, ref cancel));
            return cancel;
        }

        // Members the add-in does not call:
        public object get_CommandBarEvents(object CommandBarControl) => throw NI;
        public SelectionEvents SelectionEvents => throw NI;
        public SolutionEvents SolutionEvents => throw NI;
        public BuildEvents BuildEvents => throw NI;
        public OutputWindowEvents get_OutputWindowEvents(string Pane) => throw NI;
        public FindEvents FindEvents => throw NI;
        public TaskListEvents get_TaskListEvents(string Filter) => throw NI;
        public DTEEvents DTEEvents => throw NI;
        public DocumentEvents get_DocumentEvents(Document Document) => throw NI;
        public ProjectItemsEvents SolutionItemsEvents => throw NI;
        public ProjectItemsEvents MiscFilesEvents => throw NI;
        public DebuggerEvents DebuggerEvents => throw NI;
        public TextEditorEvents get_TextEditorEvents(TextDocument TextDocumentFilter) => throw NI;
        public ProjectItemsEvents ProjectItemsEvents => throw NI;
        public ProjectsEvents ProjectsEvents => throw NI;
        public CodeModelEvents get_CodeModelEvents(CodeElement Reserved) => throw NI;
        public WindowVisibilityEvents get_WindowVisibilityEvents(Window WindowFilter) => throw NI;
        public DebuggerProcessEvents DebuggerProcessEvents => throw NI;
        public DebuggerExpressionEvaluationEvents DebuggerExpressionEvaluationEvents => throw NI;
        public PublishEvents PublishEvents => throw NI;
        public object GetObject(string Name) => throw NI;
        CommandBarEvents Events.get_CommandBarEvents(object CommandBarControl) => throw NI;
        /// <summary>
        /// These three events drop every handler and are never raised, whereas Visual Studio raises
        /// them.
        /// </summary>
        public event _dispWindowEvents_WindowMovedEventHandler WindowMoved { add { } remove { } }
        public event _dispWindowEvents_WindowCreatedEventHandler WindowCreated { add { } remove { } }
        public event _dispTextDocumentKeyPressEvents_AfterKeyPressEventHandler AfterKeyPress { add { } remove { } }
    }
}
