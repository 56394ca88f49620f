/*
 * Builds pages on the backend service for the element nodes selected in the tree and records each
 * build in a local pages table. The static Assemble creates one instance per call. That instance
 * collects page ids, offers to check in locked, changed items, then starts a worker thread that
 * assembles each page in turn. The worker reports each result to a message box and a progress bar
 * through Invoke. Data-change notifications are unsubscribed at the start and resubscribed in
 * CompleteAssemble. CompleteAssemble also restores the selection and re-enables the controls, and
 * it runs on every exit path: normal end, termination, no pages, and Cancel.
 */
using System;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using System.Data;
using System.Web.Services.Protocols;
using System.Threading;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using System.IO;

namespace ValroLix.PublishingExplorer2.AddinController.Assemblers
{
    internal class PageAssembler
    {
        /// <summary>
        /// Used with Control.Invoke so the worker thread can append text to the message box on the
        /// thread that owns it.
        /// </summary>
        private delegate void AppendMessageDelegate(string message);
        private delegate void InvokeDelegate();

        /// <summary>
        /// One entry per selected node, in selection order, filled by Assemble before any
        /// assembling starts.
        /// </summary>
        private decimal[] pageIds;
        private ProgressClient qpWebService;
        private DataTable pagesDataTable;
        private Thread assemblingThread;
        private AssembleMessageBox assembleMessageBox;
        /// <summary>
        /// Saved before the selection is cleared so CompleteAssemble can reselect the node. It
        /// stays null on the Cancel and no-pages paths, so nothing is reselected there.
        /// </summary>
        private string selectedNodePathBeforeAssemble;

        private PageAssembler(ProgressClient qpWebService, DataTable pagesDataTable)
        {
            this.qpWebService = qpWebService;
            this.pagesDataTable = pagesDataTable;
        }

        /// <summary>
        /// The Yes, No or Cancel answer decides whether Assemble checks in first, builds directly,
        /// or stops.
        /// </summary>
        private static DialogResult DoCheckinBeforeAssemble()
        {
            return MessageBox.Show("Locked elements exist. Do you want to check them in?", "Attention", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// May run on the worker thread, so every tree and control change is marshalled through
        /// Tree.Invoke; only Progress.Complete is called directly.
        /// </summary>
        private void CompleteAssemble()
        {
            AddinManager.Instance.Progress.Complete();
            AddinManager.Instance.Tree.Invoke(new InvokeDelegate(() =>
            {
                if (!String.IsNullOrEmpty(selectedNodePathBeforeAssemble))
                {
                    AddinManager.Instance.Tree.SelectedNode = TreeStateSaver.GetTreeNodeByPath(selectedNodePathBeforeAssemble);
                }
                // Pairs with the UnSubscribeToLoadedDataChange call at the start of Assemble, and
                // uses whichever node is selected once the old path has been restored.
                ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).SubscribeToLoadedDataChange();
                AddinManager.Instance.ControlEnabled = true;
            }));
        }

        /// <summary>
        /// Runs on assemblingThread. A failed page does not stop the loop: its error text becomes
        /// that page's message. Each iteration appends exactly one message and advances progress
        /// once, matching Initialize(pageIds.Length). Cancellation is checked only after the
        /// current page has finished.
        /// </summary>
        private void ProcessAssemble()
        {
            string result;

            foreach (decimal pageId in pageIds)
            {
                try
                {
                    result = this.qpWebService.AssemblePage(pageId);

                    // DataRowCollection.Find needs a primary key on the table; the page id is
                    // matched against that key.
                    DataRow row = pagesDataTable.Rows.Find(pageId);
                    if (row != null)
                    {
                        // The state is taken before editing. A row that was Unchanged gets
                        // AcceptChanges, so the new stamp does not leave it Modified, while a row
                        // that already had pending edits keeps them. For example, Unchanged
                        // becomes Modified on the write, then Unchanged again.
                        DataRowState state = row.RowState;
                        row["Assembled"] = DateTime.Now;
                        row["REASSEMBLE"] = 0;
                        if (state == DataRowState.Unchanged)
                            row.AcceptChanges();
                    }
                    else
                    {
                        // The service result is kept and the note is appended on a new line, so
                        // the page is still reported even though no local row was updated.
                        result = result + Environment.NewLine +
                            string.Format("Page (PAGE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", pageId);
                    }
                }
                catch (SoapException ex)
                {
                    // SOAP faults are reduced to the message extracted by ExceptionLogger, which
                    // replaces any earlier result text.
                    result = ExceptionLogger.GetExceptionParams(ex).Message;
                }
                catch (Exception ex)
                {
                    result = String.Format("Error occured during page assembly (page_id - {0}): {1} ", pageId, ex.Message);
                }

                // Invoke blocks until the message is appended, so messages appear in page order.
                assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), new object[] { result });
                AddinManager.Instance.Progress.Next();

                if (assembleMessageBox.CancelOperation)
                    break;
            }

            // EndProcess runs on the message box's thread before the shared completion step.
            assembleMessageBox.Invoke(new InvokeDelegate(assembleMessageBox.EndProcess));
            this.CompleteAssemble();
        }

        /// <summary>
        /// Acts only while the worker exists and is not Stopped. A finished worker has already run
        /// CompleteAssemble itself, so this check keeps completion from running twice.
        /// </summary>
        private void assembleMessageBox_OnTerminate(object sender, EventArgs e)
        {
            if (assemblingThread != null && assemblingThread.ThreadState != ThreadState.Stopped)
            {
                assemblingThread.Abort();
                this.CompleteAssemble();
            }
        }

        /// <summary>
        /// Requires a selected tree node, because its FullPath is read before the selection is
        /// cleared.
        /// </summary>
        private void AssemblePages()
        {
            if (pageIds != null && pageIds.Length > 0)
            {
                selectedNodePathBeforeAssemble = AddinManager.Instance.Tree.SelectedNode.FullPath;
                AddinManager.Instance.NewNullSelection();
                // The progress total equals the page count, since ProcessAssemble calls Next once
                // per page.
                AddinManager.Instance.Progress.Initialize(pageIds.Length);
                assembleMessageBox = new AssembleMessageBox();
                assembleMessageBox.OnTerminate += new EventHandler(assembleMessageBox_OnTerminate);
                assembleMessageBox.BeginProcess();

                // Start returns at once, so Assemble returns to the caller while the pages are
                // still being built.
                assemblingThread = new Thread(new ThreadStart(this.ProcessAssemble));
                assemblingThread.Start();
            }
            else
            {
                MessageBox.Show("No pages to assemble");
                this.CompleteAssemble();
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first changed node. A format node counts as changed
        /// when its parent element is locked, its file exists, and the file's unframed source
        /// differs from the element row's column named by FullElementName. Any other node counts as
        /// changed when its controller is locked and DataChanged is set. Nodes whose Tag is neither
        /// type count as unchanged.
        /// </summary>
        private static bool GetIsDataChanged(TreeNode node)
        {
            bool result = false;
            FormatController formatController = node.Tag as FormatController;
            if (formatController != null)
            {
                ElementController elementController = formatController.ParentController;
                string formatFilePath = formatController.ProjectItemPath;
                if (elementController.Locked == LockedState.Locked && File.Exists(formatFilePath))
                {
                    string formatFileContent = formatController.GetFormatUnframedSourceCode();
                    string formatSourceCode = elementController.BrowsablePresentation.Row[formatController.FullElementName].ToString();
                    result = formatFileContent != formatSourceCode;
                }
            }
            else
            {
                ControllerBase controller = node.Tag as ControllerBase;
                result = controller != null && controller.Locked == LockedState.Locked && controller.DataChanged;
            }

            // Children are searched only when the node itself is unchanged; the loop breaks on the
            // first changed child.
            if (!result)
            {
                foreach (TreeNode cNode in node.Nodes)
                {
                    result = GetIsDataChanged(cNode);
                    if (result)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Every selected node's Tag is expected to be an ElementController, because its
        /// BrowsablePresentation.Id becomes the page id.
        /// </summary>
        private void Assemble()
        {
            ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).UnSubscribeToLoadedDataChange();
            TreeNode[] nodes;
            // A single selection is wrapped in a one-element array so both cases share the loop
            // below.
            if (AddinManager.Instance.Tree.SingleSelection)
            {
                nodes = new TreeNode[1];
                nodes[0] = AddinManager.Instance.Tree.SelectedNode;
            }
            else
                nodes = AddinManager.Instance.Tree.SelectedNodes;

            bool dataChanged = false;
            this.pageIds = new decimal[nodes.Length];
            int i = 0;
            ElementController element;
            foreach (TreeNode node in nodes)
            {
                element = node.Tag as ElementController;
                this.pageIds[i++] = element.BrowsablePresentation.Id;
                if (GetIsDataChanged(node))
                    dataChanged = true;
            }

            // No is the default, so when nothing has changed the dialog is skipped and pages are
            // built directly.
            DialogResult result = DialogResult.No;

            if (dataChanged)
            {
                result = PageAssembler.DoCheckinBeforeAssemble();

                // Yes checks everything in before building, No builds without checking in, and
                // Cancel builds nothing.
                if (result == DialogResult.Yes)
                {
                    // Controls stay disabled through check-in and building and are re-enabled only
                    // by CompleteAssemble.
                    AddinManager.Instance.ControlEnabled = false;
                    foreach (TreeNode node in nodes)
                    {
                        ((IController)node.Tag).CheckIn(true, true);
                    }
                    dataChanged = false;
                }
            }
            // Only Cancel skips building; Yes (after check-in) and No both go on to AssemblePages.
            if (result == DialogResult.Cancel)
                this.CompleteAssemble();
            else
                AssemblePages();
        }

        /// <summary>
        /// Entry point. The new instance holds the state that the worker thread and the terminate
        /// handler share.
        /// </summary>
        public static void Assemble(ProgressClient qpWebService, DataTable pagesDataTable)
        {
            PageAssembler pageAssembler = new PageAssembler(qpWebService, pagesDataTable);
            pageAssembler.Assemble();
        }
    }
}
