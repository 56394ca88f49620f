/*
 * Assembles pages on the server for the element selected in the add-in's tree and stamps the
 * matching rows of a local pages table. The static Assemble reads the selection into the hierarchy
 * name and id. The instance Assemble turns off data-change notifications, offers a check-in when
 * locked data has changed, and then gets the page ids: from the server for a single selection, or
 * from the selected template pages. AssemblePages starts a worker thread running ProcessAssemble,
 * which reports each page in the message box. CompleteAssemble always ends the operation,
 * restoring the selection, notifications and enabled controls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.Controllers;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    internal class PageAssembler
    {
        private delegate void AppendMessageDelegate(string message);
        private delegate void InvokeDelegate();

        /// <summary>
        /// Table name of the selected element, or "Sites" for a connection; sent with elementId to
        /// GetAssemblePages and used by Assemble to choose how far to climb and whether a multiple
        /// selection may proceed.
        /// </summary>
        private string hierarchyElementName;
        private decimal elementId;
        private ProgressWebService.ProgressClient webService;
        private DataTable pages;
        private decimal[] pageIds;
        private Thread assemblingThread;
        private AssembleMessageBox assembleMessageBox;
        /// <summary>
        /// Path of the node selected before the selection was cleared; empty when nothing was
        /// started, in which case CompleteAssemble keeps the current selection.
        /// </summary>
        private string selectedNodePathBeforeAssemble;

        private PageAssembler(ProgressWebService.ProgressClient webService, DataTable pages)
        {
            this.webService = webService;
            this.pages = pages;

            // The selected node's Tag must be an IController; a connection node is sent as "Sites"
            // with id 0.
            IController controller = (IController)AddinManager.Instance.Tree.SelectedNode.Tag;

            if (controller is ConnectionController)
            {
                hierarchyElementName = "Sites";
                elementId = 0;
            }
            else
            {
                hierarchyElementName = controller.BrowsablePresentation.DataTableName;
                // With multiple selection, elementId stays 0; that case is handled in Assemble, where
                // only a Template_Pages selection proceeds.
                if (AddinManager.Instance.Tree.SingleSelection)
                {
                    elementId = controller.BrowsablePresentation.Id;
                }
            }
        }

        /// <summary>
        /// Yes checks the changes in before assembling, No assembles without checking in, Cancel
        /// stops the whole operation.
        /// </summary>
        private static DialogResult DoCheckinBeforeAssemble()
        {
            return MessageBox.Show("Locked elements exist. Do you want to check them in?", "Attention", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// May run on the worker thread, so the tree work is marshalled through Invoke onto the UI
        /// thread; notifications are turned back on for the connection of whatever node is selected
        /// at that point.
        /// </summary>
        private void CompleteAssemble()
        {
            AddinManager.Instance.Progress.Complete();

            AddinManager.Instance.Tree.Invoke(new InvokeDelegate(
                delegate()
                {
                    if (!string.IsNullOrEmpty(selectedNodePathBeforeAssemble))
                    {
                        AddinManager.Instance.Tree.SelectedNode = TreeStateSaver
                            .GetTreeNodeByPath(selectedNodePathBeforeAssemble);
                    }
                    ConnectionController.GetConnectionController(
                        AddinManager.Instance.Tree.SelectedNode).SubscribeToLoadedDataChange();
                    AddinManager.Instance.ControlEnabled = true;

                }));
        }

        /// <summary>
        /// Runs on the worker thread; each page gets one message in the dialog and one progress
        /// step, whether it succeeded or failed.
        /// </summary>
        private void ProcessAssemble()
        {            
            foreach (decimal id in pageIds)
            {
                string result;
                try
                {
                    result = webService.AssemblePage(id);                    
                    // Find looks the page up by the table's primary key; a missing row only adds a
                    // note to the server's message.
                    DataRow row = pages.Rows.Find(id);                    
                    if (row != null)
                    {
                        DataRowState state = row.RowState;                        
                        row["Assembled"] = DateTime.Now;
                        row["REASSEMBLE"] = 0;
                        // A row with no pending edits is accepted again so the stamp does not
                        // leave it Modified; an Added or Modified row keeps its pending state, now
                        // holding the new values.
                        if (state == DataRowState.Unchanged)
                        {
                            row.AcceptChanges();
                        }
                    }
                    else
                    {
                        result += (Environment.NewLine + string.Format("Page (PAGE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", id));
                    }
                }
                catch (System.Web.Services.Protocols.SoapException sopex)
                {
                    // Server faults are unpacked through ExceptionLogger; any other failure is
                    // reported with the page id, and the loop goes on with the next page.
                    result = ExceptionLogger.GetExceptionParams(sopex).Message;
                }
                catch (Exception e)
                {
                    result = string.Format("Error occured during page assembly (page_id - {0}): {1} ", id, e.Message);                    
                }

                assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), result);

                AddinManager.Instance.Progress.Next();

                // Cancel is checked only after the current page has finished, so a page in
                // progress is not interrupted here.
                if (assembleMessageBox.CancelOperation)
                {
                    break;
                }                
            }

            assembleMessageBox.Invoke(new InvokeDelegate(assembleMessageBox.EndProcess));            

            CompleteAssemble();
        }

        private void assembleMessageBox_OnTerminate(object sender, EventArgs e)
        {
            // Aborts only while the worker is still running; when it has stopped normally,
            // ProcessAssemble's own call to CompleteAssemble has already run.
            if (assemblingThread != null && assemblingThread.ThreadState != ThreadState.Stopped)
            {
                assemblingThread.Abort();
                CompleteAssemble();
            }
        }

        private void AssemblePages(decimal[] ids)
        {
            if (ids != null && ids.Length > 0)
            {
                // The path is saved before NewNullSelection clears the selection, so
                // CompleteAssemble can find the node again afterwards.
                selectedNodePathBeforeAssemble = AddinManager.Instance.Tree.SelectedNode.FullPath;
                AddinManager.Instance.NewNullSelection();

                pageIds = ids;
                AddinManager.Instance.Progress.Initialize(pageIds.Length);

                assembleMessageBox = new AssembleMessageBox();
                assembleMessageBox.OnTerminate += new EventHandler(assembleMessageBox_OnTerminate);
                assembleMessageBox.BeginProcess();

                // This method returns at once; CompleteAssemble runs when the worker ends or the
                // dialog's terminate event fires.
                assemblingThread = new Thread(ProcessAssemble);
                assemblingThread.Start();
            }
        }

        private void AssemblePages()
        {
            // With no ids returned, the operation is closed at once so notifications and controls
            // are restored.
            decimal[] ids = webService.GetAssemblePages(hierarchyElementName, elementId);            
            if (ids.Length > 0)
            {
                AssemblePages(ids);
            }
            else
            {
                MessageBox.Show("No pages to assemble");
                CompleteAssemble();
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first changed node. A format node counts as changed
        /// when its parent element is locked, its project file exists and the file's unframed
        /// source differs from the backend column named by FullElementName. Other controllers count
        /// when they are locked and have DataChanged set. A node with any other Tag is not changed
        /// itself, but its children are still searched.
        /// </summary>
        private static bool GetIsDataChanged(TreeNode node)
        {
            bool result = false;

            FormatController formatController = node.Tag as FormatController;
            if (formatController != null)
            {
                ElementController parent = formatController.ParentController;

                string projectItemPath = formatController.ProjectItemPath;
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

        /// <summary>
        /// dialogResult starts as No, so when no data has changed the prompt is skipped and the
        /// pages are assembled without a check-in.
        /// </summary>
        private void Assemble()
        {
            // Data-change notifications are turned off for the whole operation and turned back on
            // in CompleteAssemble, after a Cancel or a selection that assembles nothing too.
            ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).UnSubscribeToLoadedDataChange();
            DialogResult dialogResult = DialogResult.No;
            if (AddinManager.Instance.Tree.SingleSelection)
            {                
                TreeNode node = AddinManager.Instance.Tree.SelectedNode;                

                // An object or format selection climbs to the page or template that contains it,
                // meaning the node whose parent is named "Template Pages" or "Templates". The
                // change check and any check-in then cover the whole page or template. If there is
                // no such ancestor, the climb ends at the tree root.
                switch (hierarchyElementName)
                {
                    case "Page_Objects":
                    case "Page_Object_Formats":
                        while (node.Parent != null && node.Parent.Name != "Template Pages")
                        {
                            node = node.Parent;
                        }
                        break;
                    case "Template_Objects":
                    case "Template_Object_Formats":
                        while (node.Parent != null && node.Parent.Name != "Templates")
                        {
                            node = node.Parent;
                        }
                        break;
                    default:
                        break;
                }

                if (GetIsDataChanged(node))
                {
                    dialogResult = DoCheckinBeforeAssemble();
                }
                if (dialogResult != DialogResult.Cancel)
                {
                    AddinManager.Instance.ControlEnabled = false;
                    if (dialogResult == DialogResult.Yes)
                    {
                        IController controller = (IController)node.Tag;
                        controller.CheckIn(true, true);
                    }
                    AssemblePages();
                }
            }
            else if (hierarchyElementName.StartsWith("Template_Pages"))
            {                
                TreeNode[] nodes = AddinManager.Instance.Tree.SelectedNodes;                
                decimal[] ids = new decimal[nodes.Length];  
                bool anyDataChanged = false;
                for (int i = 0; i < nodes.Length; i++)
                {
                    ids[i] = ((ElementController)nodes[i].Tag).BrowsablePresentation.Id;
                    if (GetIsDataChanged(nodes[i]))
                    {
                        anyDataChanged = true;                                           
                    }                    
                }
                if (anyDataChanged)
                {
                    dialogResult = DoCheckinBeforeAssemble();
                }
                if (dialogResult != DialogResult.Cancel)
                {
                    AddinManager.Instance.ControlEnabled = false;

                    if (dialogResult == DialogResult.Yes)
                    {
                        foreach (TreeNode node in nodes)
                        {
                            IController controller = (IController)node.Tag;
                            controller.CheckIn(true, true);
                        }
                    }

                    AssemblePages(ids);
                }
            }            
            else
            {
                CompleteAssemble();
            }
            // Cancel skips assembly in both branches, so the operation is closed here.
            if (dialogResult == DialogResult.Cancel)
            {
                CompleteAssemble();
            }
        }

        /// <summary>
        /// The constructor reads the current tree selection, so this must be called while the
        /// target node is selected.
        /// </summary>
        public static void Assemble(ProgressWebService.ProgressClient webService, DataTable pages)
        {
            new PageAssembler(webService, pages).Assemble();
        }
    }
}
