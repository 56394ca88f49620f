/*
 * Sends the objects selected in the add-in tree to the server for assembly, one call per object,
 * and shows each result in a message box. The static Assemble creates an instance. The instance
 * collects the object ids, checks whether any selected subtree holds locked, changed data, and may
 * offer a check-in. AssembleObjects then starts a worker thread running ProcessAssemble, which
 * reports back to the UI thread through Invoke. Every path ends in CompleteAssemble, which
 * restores the tree selection, resubscribes to data changes and re-enables the controls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Helpers;

namespace ValroLix.PublishingExplorer2.AddinController.Assemblers
{
    /// <summary>
    /// Asks the server to rebuild the selected objects on a worker thread. Check-in of pending
    /// edits is offered first.
    /// </summary>
    internal class ObjectAssembler
    {
        /// <summary>
        /// Used with Control.Invoke so that message-box and tree updates made from the worker
        /// thread run on the UI thread.
        /// </summary>
        private delegate void AppendMessageDelegate(string message);
        private delegate void InvokeDelegate();

        /// <summary>
        /// Filled by Assemble in selection order and then read by the worker thread, one server
        /// call per entry.
        /// </summary>
        private decimal[] objectIds;
        private ProgressWebService.ProgressClient qpWebService;
        /// <summary>
        /// Rows are looked up by id with Rows.Find, so this table needs a primary key on that id.
        /// </summary>
        private DataTable objectsDataTable;
        private Thread assemblingThread;        
        private AssembleMessageBox assembleMessageBox;
        /// <summary>
        /// Stays null when assembly never starts, and CompleteAssemble then leaves the selection as
        /// it is.
        /// </summary>
        private string selectedNodePathBeforeAssemble;

        /// <summary>
        /// Instances are created only through the public static Assemble.
        /// </summary>
        private ObjectAssembler(ProgressWebService.ProgressClient qpWebService, DataTable objectsDataTable)
        {
            this.qpWebService = qpWebService;
            this.objectsDataTable = objectsDataTable;
        }        

        private static DialogResult DoCheckinBeforeAssemble()
        {
            return MessageBox.Show("Locked elements exist. Do you want to check them in?", "Attention", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Marshals the UI restore onto the tree's thread, because it is also called from the
        /// worker thread.
        /// </summary>
        private void CompleteAssemble()
        {
            // Invoke is synchronous, so a calling worker thread waits here until the UI restore
            // has finished.
            AddinManager.Instance.Progress.Complete();

            AddinManager.Instance.Tree.Invoke(new InvokeDelegate(
                delegate()
                {
                    if (!string.IsNullOrEmpty(selectedNodePathBeforeAssemble))
                    {
                        AddinManager.Instance.Tree.SelectedNode = ValroLix.PublishingExplorer2.AddinController.Helpers.
                            TreeStateSaver.GetTreeNodeByPath(selectedNodePathBeforeAssemble);
                    }
                    // Undoes the UnSubscribeToLoadedDataChange made at the start of Assemble.
                    ConnectionController.GetConnectionController(
                        AddinManager.Instance.Tree.SelectedNode).SubscribeToLoadedDataChange();
                    AddinManager.Instance.ControlEnabled = true;

                }));
        }        
        
        /// <summary>
        /// Runs on the worker thread. A failure for one id becomes that id's result text, and the
        /// loop moves on to the next id.
        /// </summary>
        private void ProcessAssemble()
        {            
            foreach (decimal id in objectIds)
            {
                string result;
                try
                {
                    result = qpWebService.AssembleObject(id);

                    DataRow row = objectsDataTable.Rows.Find(id);                    
                    if (row != null)
                    {
                        // Only a row that was already Unchanged is committed; no fields are
                        // written to the row here.
                        DataRowState state = row.RowState;                        
                        if (state == DataRowState.Unchanged)
                        {
                            row.AcceptChanges();
                        }
                    }
                    else
                    {
                        // When the id is missing from the local table, a second line is added to
                        // the server's result, for example after a successful call for id 42.
                        result += (Environment.NewLine + string.Format("Object (OBJECT_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", id));
                    }
                }
                catch (System.Web.Services.Protocols.SoapException sopex)
                {
                    // SOAP faults are reduced to the message that ExceptionLogger extracts from
                    // them.
                    result = ExceptionLogger.GetExceptionParams(sopex).Message;
                }
                catch (Exception e)
                {
                    result = string.Format("Error occured during object assembly (OBJECT_ID - {0}): {1} ", id, e.Message);                    
                }

                // Invoke blocks the worker until the line has been appended, so results appear in
                // the order of objectIds.
                assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), result);

                // Called once per processed id, matching the total of objectIds.Length given to
                // Progress.Initialize.
                AddinManager.Instance.Progress.Next();

                // Cancel is checked only after the current object has finished.
                if (assembleMessageBox.CancelOperation)
                {
                    break;
                }
                    
            }

            // Runs after the loop, whether every id was processed or the loop stopped after a
            // cancel.
            assembleMessageBox.Invoke(new InvokeDelegate(assembleMessageBox.EndProcess));            

            CompleteAssemble();
        }

        /// <summary>
        /// The worker is aborted, so completion must run here instead of inside the worker.
        /// </summary>
        private void assembleMessageBox_OnTerminate(object sender, EventArgs e)
        {
            // A worker that has already stopped has run CompleteAssemble itself, so completion is
            // not repeated here.
            if (assemblingThread != null && assemblingThread.ThreadState != ThreadState.Stopped)
            {
                assemblingThread.Abort();
                CompleteAssemble();
            }
        }

        private void AssembleObjects()
        {            
            // With a null or empty id list, no thread is started; the user is told and the UI is
            // restored at once.
            if(objectIds != null && objectIds.Length > 0)
            {
                // The path is saved before NewNullSelection clears the selection, so that
                // CompleteAssemble can reselect the node afterwards.
                selectedNodePathBeforeAssemble = AddinManager.Instance.Tree.SelectedNode.FullPath;
                AddinManager.Instance.NewNullSelection();
                AddinManager.Instance.Progress.Initialize(objectIds.Length);

                assembleMessageBox = new AssembleMessageBox();
                // The handler is attached before the worker starts, so a terminate request can
                // reach a thread that is still running.
                assembleMessageBox.OnTerminate += new EventHandler(assembleMessageBox_OnTerminate);
                assembleMessageBox.BeginProcess();

                assemblingThread = new Thread(ProcessAssemble);
                assemblingThread.Start();
            }
            else
            {
                MessageBox.Show("No objects to assemble");
                CompleteAssemble();
            }
        }

        /// <summary>
        /// Walks the subtree depth-first and stops at the first node with locked, unsaved changes.
        /// For a format node, the file's source is compared with the backend column of the same
        /// name.
        /// </summary>
        private static bool GetIsDataChanged(TreeNode node)
        {
            bool result = false;

            FormatController formatController = node.Tag as FormatController;
            if (formatController != null)
            {
                ElementController parent = formatController.ParentController;

                string projectItemPath = formatController.ProjectItemPath;
                // If the parent element is not locked or the file is absent, this node counts as
                // unchanged, and only its children are checked.
                if (parent.Locked == LockedState.Locked && System.IO.File.Exists(projectItemPath))
                {
                    string fileSourceCode = formatController.GetFormatUnframedSourceCode();
                    string backendSourceCode = parent.BrowsablePresentation.Row[formatController.FullElementName].ToString();
                    result = fileSourceCode != backendSourceCode;
                }
            }
            else
            {
                ControllerBase controller = node.Tag as ControllerBase;
                if (controller != null)
                {
                    result = controller.Locked == LockedState.Locked && controller.DataChanged;
                }
            }

            if (!result)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    result = GetIsDataChanged(childNode);
                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        private void Assemble()
        {
            ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).UnSubscribeToLoadedDataChange();

            TreeNode[] nodes;
            // Both branches produce an array of nodes, so the rest of the method handles single
            // and multiple selection the same way.
            if (AddinManager.Instance.Tree.SingleSelection)
            {
                nodes = new TreeNode[1];
                nodes[0] = AddinManager.Instance.Tree.SelectedNode;
            }
            else
            {
                nodes = AddinManager.Instance.Tree.SelectedNodes;
            }

            bool hasChanges = false;

            objectIds = new decimal[nodes.Length];
            int i = 0;
            foreach (TreeNode node in nodes)
            {                
                // Every selected node's Tag must be an ElementController.
                objectIds[i++] = (node.Tag as ElementController).BrowsablePresentation.Id;
                if (GetIsDataChanged(node))
                {
                    hasChanges = true;
                }
            }

            // Starts as No, so without changes the objects are assembled straight away with no
            // prompt.
            DialogResult dialogResult = DialogResult.No;
            // No assembles without checking in; Cancel assembles nothing.
            if (hasChanges)
            {
                dialogResult = DoCheckinBeforeAssemble();
                if (dialogResult == DialogResult.Yes)
                {
                    // Controls stay disabled from the check-in onward; CompleteAssemble enables
                    // them again.
                    AddinManager.Instance.ControlEnabled = false;
                    foreach (TreeNode node in nodes)
                    {
                        ((IController)node.Tag).CheckIn(true, true);
                    }
                }                
            }
            // Yes and No both continue to assembly; only Cancel stops here, and it still needs
            // CompleteAssemble to undo the unsubscribe.
            if (dialogResult == DialogResult.Cancel)
            {
                CompleteAssemble();
            }
            else
            {
                AssembleObjects();
            }
        }

        /// <summary>
        /// Entry point: the ids are taken from the current tree selection, and results are checked
        /// against objectsDataTable.
        /// </summary>
        public static void Assemble(ProgressWebService.ProgressClient qpWebService, DataTable objectsDataTable)
        {
            new ObjectAssembler(qpWebService, objectsDataTable).Assemble();
        }
    }
}
