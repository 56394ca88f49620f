/*
 * Assembles every template of a site tree node, and each template's pages, through a web service,
 * one template at a time on a background thread. The static Assemble builds an instance, which
 * walks the "Templates" subtree to collect template and page ids and may offer to check in locked
 * items whose data changed. It then starts the worker. The worker calls the service for each id,
 * stamps the matching rows in the two data tables and streams each result into a message box
 * through Invoke. CompleteAssemble restores the tree selection, resubscribes to data changes and
 * re-enables controls after a finished, aborted or cancelled run.
 */
using System;
using System.Web.Services;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Web.Services.Protocols;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.Helpers;

namespace ValroLix.PublishingExplorer2.AddinController.Assemblers
{
    internal class SiteAssembler
    {
        /// <summary>
        /// Parallel to templatePagesIds: templatePagesIds[i] holds the page ids of the template at
        /// templateIds[i], both filled in tree order by Assemble.
        /// </summary>
        private decimal[] templateIds;
        private decimal[][] templatePagesIds;
        private ProgressClient qpWebService;
        private DataTable templatesDataTable;
        private DataTable pagesDataTable;
        private Thread assemblingThread;
        private AssembleMessageBox assembleMessageBox;
        /// <summary>
        /// Saved before the selection is cleared so CompleteAssemble can reselect the same node by
        /// path afterwards.
        /// </summary>
        private string selectedNodePathBeforeAssemble;
        private TreeNode siteTreeNode;

        private SiteAssembler(ProgressClient qpWebService, DataTable templatesDataTable, DataTable pagesDataTable, TreeNode siteTreeNode)
        {
            this.qpWebService = qpWebService;
            this.templatesDataTable = templatesDataTable;
            this.pagesDataTable = pagesDataTable;
            this.siteTreeNode = siteTreeNode;
        }

        /// <summary>
        /// Assemble reads the answer: Yes checks in first, No assembles without check-in, Cancel
        /// assembles nothing.
        /// </summary>
        private static DialogResult DoCheckinBeforeAssemble()
        {
            return MessageBox.Show("Locked elements exist. Do you want to check them in?", "Attention", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// May run on the worker thread, so the tree and control changes are marshalled to the UI
        /// thread through the tree's Invoke. The resubscribe undoes the unsubscribe done at the
        /// start of Assemble. An empty saved path leaves the selection unchanged.
        /// </summary>
        void CompleteAssemble()
        {
            AddinManager.Instance.Progress.Complete();
            AddinManager.Instance.Tree.Invoke(new InvokeDelegate(() =>
            {
                if (!String.IsNullOrEmpty(selectedNodePathBeforeAssemble))
                    AddinManager.Instance.Tree.SelectedNode = TreeStateSaver.GetTreeNodeByPath(selectedNodePathBeforeAssemble);
                ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).SubscribeToLoadedDataChange();
                AddinManager.Instance.ControlEnabled = true;
            }));
        }

        /// <summary>
        /// Runs on assemblingThread. Each template's result is appended before its pages are
        /// processed, so the box shows a template line followed by its page lines. A failure on one
        /// id is written as a message and the loop carries on.
        /// </summary>
        private void ProcessAssemble()
        {
            int i = 0;
            string messageToDisplay;
            DataRow row;
            DataRowState rowState;
            DataRow pageRow;
            DataRowState pageRowState;
            foreach (decimal templateId in templateIds)
            {
                try
                {
                    messageToDisplay = "\n" + qpWebService.AssembleTemplate(templateId);
                    // When no row matches, the assembly still happened on the service side; only a
                    // notice to refresh the site is added.
                    row = templatesDataTable.Rows.Find(templateId);
                    if (row != null)
                    {
                        rowState = row.RowState;
                        if (rowState == DataRowState.Unchanged)
                            row.AcceptChanges();
                    }
                    else
                        messageToDisplay += Environment.NewLine + String.Format("Template (PAGE_TEMPLATE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", templateId);
                }
                catch (SoapException error)
                {
                    messageToDisplay = ExceptionLogger.GetExceptionParams(error).Message;
                }
                catch (Exception error)
                {
                    messageToDisplay = String.Format("Error occured during template assembly (PAGE_TEMPLATE_ID - {0}): {1} ", templateId, error.Message);
                }
                // The trailing newline sets the template block apart from the page messages that
                // follow.
                messageToDisplay += "\n";
                assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), messageToDisplay);
                // i advances once per template, keeping templatePagesIds[i] aligned with the
                // current templateId.
                foreach (decimal pageId in templatePagesIds[i])
                {
                    try
                    {
                        messageToDisplay = qpWebService.AssemblePage(pageId);
                        pageRow = pagesDataTable.Rows.Find(pageId);
                        if (pageRow != null)
                        {
                            // The state is read before the two columns are written. For a row that
                            // was Unchanged, AcceptChanges then commits the new values, so the
                            // stamp does not look like a pending edit. A row that was already
                            // modified keeps its pending changes.
                            pageRowState = pageRow.RowState;
                            pageRow["Assembled"] = DateTime.Now;
                            pageRow["REASSEMBLE"] = 0;
                            if (pageRowState == DataRowState.Unchanged)
                                pageRow.AcceptChanges();
                        }
                        else
                            messageToDisplay += Environment.NewLine + String.Format("Page (PAGE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", pageId);
                    }
                    catch (SoapException error)
                    {
                        messageToDisplay = ExceptionLogger.GetExceptionParams(error).Message;
                    }
                    catch (Exception error)
                    {
                        messageToDisplay = String.Format("Error occured during page assembly (page_id - {0}): {1} ", pageId, error.Message);
                    }

                    assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), messageToDisplay);
                }
                i++;
                // One Next per template matches the count given to Progress.Initialize, so pages
                // do not move the bar.
                AddinManager.Instance.Progress.Next();
                // Cancel is checked only after a template and all its pages finish, so the current
                // template is always completed first.
                if (assembleMessageBox.CancelOperation)
                    break;
            }
            // Reached both on normal end and on cancel, so the box is closed out and the UI
            // restored either way.
            assembleMessageBox.Invoke(new InvokeDelegate(assembleMessageBox.EndProcess));
            CompleteAssemble();
        }

        void assembleMessageBox_OnTerminate(object sender, EventArgs e)
        {
            // A thread already stopped has run CompleteAssemble itself, so it is only called here
            // when the worker is aborted mid-run.
            if ((assemblingThread != null) && (assemblingThread.ThreadState != ThreadState.Stopped))
            {
                assemblingThread.Abort();
                CompleteAssemble();
            }
        }

        private void AssembleTemplates()
        {
            // templateIds is empty when the site has no template nodes; the else branch still
            // restores the UI.
            if (templateIds != null && templateIds.Length > 0)
            {
                selectedNodePathBeforeAssemble = AddinManager.Instance.Tree.SelectedNode.FullPath;
                AddinManager.Instance.NewNullSelection();
                // Sized to the template count, matching one Next call per template in
                // ProcessAssemble.
                AddinManager.Instance.Progress.Initialize(templateIds.Length);
                assembleMessageBox = new AssembleMessageBox();
                // The handler is attached before the box starts and the thread is launched, so an
                // early terminate can find the thread.
                assembleMessageBox.OnTerminate += new EventHandler(assembleMessageBox_OnTerminate);
                assembleMessageBox.BeginProcess();
                assemblingThread = new Thread(new ThreadStart(ProcessAssemble));
                assemblingThread.Start();
            }
            else
            {
                MessageBox.Show("No templates to assemble");
                CompleteAssemble();
            }
        }

        /// <summary>
        /// Recursive and depth-first, stopping at the first changed node. A format node counts as
        /// changed only when its parent element is locked and its file exists, and the file's
        /// unframed source differs from the matching column of the presentation row. Other nodes
        /// need a locked controller with DataChanged set. Example: an unchanged template whose
        /// child format file holds different text returns true.
        /// </summary>
        private static bool GetIsDataChanged(TreeNode node)
        {
            bool isChanged = false;
            if (node.Tag is FormatController)
            {
                FormatController formatController = (FormatController)node.Tag;
                ElementController elementController = formatController.ParentController;
                string projectItemPath = formatController.ProjectItemPath;
                if ((elementController.Locked == LockedState.Locked) && File.Exists(projectItemPath))
                {
                    string formatFileView = formatController.GetFormatUnframedSourceCode();
                    string formatSQLView = elementController.BrowsablePresentation.Row[formatController.FullElementName].ToString();
                    isChanged = formatFileView != formatSQLView;
                }
            }
            else
            {
                ControllerBase controller = node.Tag as ControllerBase;
                isChanged = controller != null && controller.Locked == LockedState.Locked && controller.DataChanged;
            }
            if (!isChanged)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    isChanged = GetIsDataChanged(childNode);
                    if (isChanged)
                        break;
                }
            }
            return isChanged;
        }

        void Assemble()
        {
            ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).UnSubscribeToLoadedDataChange();
            // Expects a "Templates" child whose nodes each have a "Template Pages" child, with
            // ElementController tags on template and page nodes.
            TreeNodeCollection templateNodes = siteTreeNode.Nodes["Templates"].Nodes;
            bool doCheckin = false;
            // Both arrays are sized from the node count before the loop fills them by index.
            templateIds = new decimal[templateNodes.Count];
            templatePagesIds = new decimal[templateNodes.Count][];
            int i = 0;
            foreach (TreeNode templateNode in templateNodes)
            {
                ElementController templateController = templateNode.Tag as ElementController;
                templateIds[i] = templateController.BrowsablePresentation.Id;
                // One changed node anywhere among templates or pages is enough to prompt once for
                // the whole site.
                if (GetIsDataChanged(templateNode))
                    doCheckin = true;
                TreeNodeCollection pageNodes = templateNode.Nodes["Template Pages"].Nodes;
                templatePagesIds[i] = new decimal[pageNodes.Count];
                int j = 0;
                foreach (TreeNode pageNode in pageNodes)
                {
                    ElementController pageController = pageNode.Tag as ElementController;
                    templatePagesIds[i][j] = pageController.BrowsablePresentation.Id;
                    j++;
                    if (GetIsDataChanged(pageNode))
                        doCheckin = true;
                }
                i++;
            }

            // No check-in is attempted without changes. When the prompt is shown, only Yes checks
            // items in; No leaves them locked and assembly still proceeds, Cancel assembles nothing.
            DialogResult result = DialogResult.No;
            if (doCheckin)
            {
                result = DoCheckinBeforeAssemble();
                if (result == DialogResult.Yes)
                {
                    // Controls stay disabled through check-in and assembly; CompleteAssemble turns
                    // them back on.
                    AddinManager.Instance.ControlEnabled = false;
                    foreach (TreeNode templateNode in templateNodes)
                    {
                        ((IController)templateNode.Tag).CheckIn(true, true);
                        foreach (TreeNode pageNode in templateNode.Nodes["Template Pages"].Nodes)
                            ((IController)pageNode.Tag).CheckIn(true, true);
                    }
                    doCheckin = false;
                }
            }
            if (result == DialogResult.Cancel)
                CompleteAssemble();
            else
                AssembleTemplates();
        }

        /// <summary>
        /// Public entry point: each call builds a fresh instance, so the id arrays and thread
        /// belong to one run.
        /// </summary>
        public static void Assemble(ProgressClient qpWebService, DataTable templatesDataTable,
            DataTable pagesDataTable, TreeNode siteTreeNode)
        {
            SiteAssembler sa = new SiteAssembler(qpWebService, templatesDataTable, pagesDataTable, siteTreeNode);
            sa.Assemble();
        }

        /// <summary>
        /// Both delegates exist for passing calls through Control.Invoke onto the UI thread.
        /// </summary>
        private delegate void AppendMessageDelegate(string message);

        private delegate void InvokeDelegate();
    }
}
