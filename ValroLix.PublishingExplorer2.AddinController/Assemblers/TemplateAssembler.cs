/*
 * Assembles the templates selected in the add-in tree, and the pages under each one, through a
 * progress web service. Each result is reported in a message box while the work runs on a
 * background thread. The public static Assemble creates an instance, collects template and page
 * ids from the selection, and offers to check in locked items whose data changed. It then either
 * stops or starts the worker. The worker calls the service for each id, stamps matching page rows
 * in the supplied tables and advances the progress bar, and CompleteAssemble then restores the
 * tree selection, resubscribes to data-change notifications and re-enables the controls.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using System.IO;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;

namespace ValroLix.PublishingExplorer2.AddinController.Assemblers
{
	internal class TemplateAssembler
	{
		/// <summary>
		/// These delegates are used with Control.Invoke, so the worker thread can run code on the
		/// UI thread that owns the tree and the message box.
		/// </summary>
		private delegate void InvokeDelegate();
		private delegate void AppendMessageDelegate(string message);

		/// <summary>
		/// Filled by the instance Assemble from the current selection and read by the worker
		/// thread, with one entry per selected node.
		/// </summary>
		private decimal[] templateIds;
		private decimal[][] templatePagesIds;
		private ProgressClient qpWebService;
		private DataTable templatesDataTable;
		private DataTable pagesDataTable;
		/// <summary>
		/// Kept so that the terminate handler can abort the worker while it is still running.
		/// </summary>
		private Thread assemblingThread;
		private AssembleMessageBox assembleMessageBox;
		private string selectedNodePathBeforeAssemble;

		/// <summary>
		/// Private, so the static Assemble is the only way to create an instance.
		/// </summary>
		private TemplateAssembler(ProgressClient qpWebService, DataTable templatesDataTable, DataTable pagesDataTable)
		{
			this.qpWebService = qpWebService;
			this.templatesDataTable = templatesDataTable;
			this.pagesDataTable = pagesDataTable;
		}

		/// <summary>
		/// The answer decides the path in Assemble: Yes checks items in first, No assembles them as
		/// they are, and Cancel ends the run.
		/// </summary>
		private static DialogResult DoCheckinBeforeAssemble()
		{
			return MessageBox.Show("Locked elements exist. Do you want to check them in?", "Attention", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		/// <summary>
		/// This is called from both the worker thread and the UI thread, so the tree work is
		/// marshalled with Invoke. Subscribing again balances the UnSubscribeToLoadedDataChange at
		/// the start of Assemble, using whichever node is selected after the path is restored.
		/// </summary>
		private void CompleteAssemble()
		{
			AddinManager.Instance.Progress.Complete();
			AddinManager.Instance.Tree.Invoke(new InvokeDelegate(
				() =>
					{
						if (!string.IsNullOrEmpty(selectedNodePathBeforeAssemble))
						{
							AddinManager.Instance.Tree.SelectedNode = TreeStateSaver.GetTreeNodeByPath(selectedNodePathBeforeAssemble);
						}
						ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).SubscribeToLoadedDataChange();
						AddinManager.Instance.ControlEnabled = true;
					}
				));
		}

		/// <summary>
		/// Runs on the worker thread. Each template is assembled first, then each of its pages.
		/// Every outcome becomes a message, and an exception for one id is reported while the loop
		/// moves on to the next id.
		/// </summary>
		private void ProcessAssemble()
		{
			int i = 0;
			string message;

			foreach (decimal templateId in templateIds)
			{
				try
				{
					// The leading newline separates each template's block from the page lines
					// printed before it.
					message = "\n" + qpWebService.AssembleTemplate(templateId);

					// Rows.Find searches by the table's primary key, so the template id must be
					// that key.
					DataRow row = templatesDataTable.Rows.Find(templateId);
					if (row != null)
					{
						DataRowState state = row.RowState;
						// The row is not edited here, so AcceptChanges changes nothing visible.
						// Rows with pending edits are left as they are.
						if (state == DataRowState.Unchanged)
						{
							row.AcceptChanges();
						}
					}
					else
					{
						message += Environment.NewLine + string.Format("Template (PAGE_TEMPLATE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", templateId);
					}

				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					// SOAP faults are reduced to the message extracted by ExceptionLogger. Other
					// exceptions are reported with the template id.
					message = ExceptionLogger.GetExceptionParams(ex).Message;
				}
				catch (Exception ex)
				{
					message = string.Format("Error occured during template assembly (PAGE_TEMPLATE_ID - {0}): {1} ", templateId, ex.Message);
				}

				message += "\n";
				// Invoke waits for the UI thread to append the text, so messages appear in the
				// order the work was done.
				assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), message);

				// Relies on templatePagesIds being filled in the same order as templateIds, so
				// index i pairs each template with its own pages.
				foreach (decimal pageId in templatePagesIds[i])
				{
					try
					{
						message = qpWebService.AssemblePage(pageId);

						DataRow row = pagesDataTable.Rows.Find(pageId);
						if (row != null)
						{
							// The state is read before the column writes. A row that was Unchanged
							// is then accepted, so the new Assembled and REASSEMBLE values do not
							// mark it as locally modified. A row that already had edits keeps them
							// pending.
							DataRowState state = row.RowState;

							row["Assembled"] = DateTime.Now;
							row["REASSEMBLE"] = 0;

							if (state == DataRowState.Unchanged)
							{
								row.AcceptChanges();
							}
						}
						else
						{
							message += Environment.NewLine + string.Format("Page (PAGE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.", pageId);
						}

					}
					catch (System.Web.Services.Protocols.SoapException ex)
					{
						message = ExceptionLogger.GetExceptionParams(ex).Message;
					}
					catch (Exception ex)
					{
						message = string.Format("Error occured during page assembly (page_id - {0}): {1} ", pageId, ex.Message);
					}

					assembleMessageBox.Invoke(new AppendMessageDelegate(assembleMessageBox.AppendMessage), message);
				}

				i++;
				// The progress bar was initialized with the template count, so it advances once
				// per template. With 3 templates and no cancel, Initialize(3) is followed by three
				// Next calls.
				AddinManager.Instance.Progress.Next();
				// Cancellation is checked only after a template and all of its pages are done, so
				// the current template always completes before the loop stops.
				if (assembleMessageBox.CancelOperation) break;
			}

			// The message box is ended on its own thread before the selection and controls are
			// restored.
			assembleMessageBox.Invoke(new InvokeDelegate(assembleMessageBox.EndProcess));

			CompleteAssemble();
		}

		/// <summary>
		/// Raised by the message box. Because the worker is aborted and does not reach its own
		/// CompleteAssemble, completion is done here instead.
		/// </summary>
		void assembleMessageBox_OnTerminate(object sender, EventArgs e)
		{
			if (assemblingThread != null && assemblingThread.ThreadState != ThreadState.Stopped)
			{
				assemblingThread.Abort();
				CompleteAssemble();
			}
		}

		/// <summary>
		/// Runs after the check-in prompt. With ids, it sets up the progress bar and message box
		/// and starts the worker; with none, it tells the user and completes at once.
		/// </summary>
		private void AssembleTemplates()
		{
			if (templateIds != null && templateIds.Length > 0)
			{
				// The path is kept, not the node, because the tree may be rebuilt while the run is
				// in progress. The node is found again by its path afterwards.
				selectedNodePathBeforeAssemble = AddinManager.Instance.Tree.SelectedNode.FullPath;

				AddinManager.Instance.NewNullSelection();
				AddinManager.Instance.Progress.Initialize(templateIds.Length);

				// The box is created and wired before the thread starts, because the worker
				// invokes on it from the first template onward.
				assembleMessageBox = new AssembleMessageBox();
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
		/// Recursively checks whether this node or any node below it holds locked data that differs
		/// from the backend. A format node compares the unframed source in its local file with the
		/// backend column of the same element name. Any other node uses its controller's
		/// DataChanged flag.
		/// </summary>
		private static bool GetIsDataChanged(TreeNode node)
		{
			bool dataChanged = false;

			FormatController formatController = node.Tag as FormatController;
			if (formatController != null)
			{
				ElementController elementController = formatController.ParentController;
				string path = formatController.ProjectItemPath;

				if (elementController.Locked == LockedState.Locked && File.Exists(path))
				{
					string fileSourceCode = formatController.GetFormatUnframedSourceCode();

					string backendSourceCode = elementController.BrowsablePresentation.Row[formatController.FullElementName].ToString();
					dataChanged = fileSourceCode != backendSourceCode;
				}
			}
			else
			{
				ControllerBase controller = node.Tag as ControllerBase;

				dataChanged = controller != null && controller.Locked == LockedState.Locked && controller.DataChanged;
			}
			if (!dataChanged)
			{
				foreach (TreeNode subNode in node.Nodes)
				{
					// The loop exits on the first changed child, so a later false result cannot
					// overwrite a true one.
					dataChanged = GetIsDataChanged(subNode);
					if (dataChanged) break;
				}
			}

			return dataChanged;
		}

		/// <summary>
		/// Notifications for loaded data are switched off for the whole run and switched back on by
		/// CompleteAssemble.
		/// </summary>
		private void Assemble()
		{
			ConnectionController.GetConnectionController(AddinManager.Instance.Tree.SelectedNode).UnSubscribeToLoadedDataChange();

			TreeNode[] selectedNodes;
			if (AddinManager.Instance.Tree.SingleSelection)
			{
				selectedNodes = new TreeNode[] { AddinManager.Instance.Tree.SelectedNode };
			}
			else
			{
				selectedNodes = AddinManager.Instance.Tree.SelectedNodes;
			}

			bool showMsg = false;

			templateIds = new decimal[selectedNodes.Length];
			templatePagesIds = new decimal[selectedNodes.Length][];
			int i = 0;

			foreach (TreeNode node in selectedNodes)
			{
				ElementController tController = node.Tag as ElementController;
				// Each id comes from the node's browsable presentation, and the same index i is
				// used for the template's pages.
				templateIds[i] = tController.BrowsablePresentation.Id;

				if (GetIsDataChanged(node))
				{
					showMsg = true;
				}

				// Expects every selected node to be a template whose child is keyed "Template
				// Pages". Otherwise the indexer returns null and the next access throws.
				TreeNodeCollection pageNodes = node.Nodes["Template Pages"].Nodes;
				templatePagesIds[i] = new decimal[pageNodes.Count];
				int j = 0;

				foreach (TreeNode pageNode in pageNodes)
				{
					ElementController pController = pageNode.Tag as ElementController;
					templatePagesIds[i][j] = pController.BrowsablePresentation.Id;
					j++;

					if (GetIsDataChanged(pageNode))
					{
						showMsg = true;
					}
				}
				i++;
			}

			// No leaves the items locked and assembly continues; Cancel assembles nothing.
			DialogResult result = DialogResult.No;
			if (showMsg)
			{
				result = DoCheckinBeforeAssemble();

				if (result == DialogResult.Yes)
				{
					// Controls stay disabled during check-in and are re-enabled by
					// CompleteAssemble.
					AddinManager.Instance.ControlEnabled = false;

					foreach (TreeNode templateNode in selectedNodes)
					{
						((IController)templateNode.Tag).CheckIn(true, true);

						foreach (TreeNode pageNode in templateNode.Nodes["Template Pages"].Nodes)
						{
							((IController)pageNode.Tag).CheckIn(true, true);
						}
					}
					showMsg = false;
				}
			}

			// Cancel goes straight to completion so that the subscription and the controls are
			// restored. Yes and No both continue to assembly.
			if (result == DialogResult.Cancel)
				CompleteAssemble();
			else
				AssembleTemplates();
		}

		/// <summary>
		/// Entry point: each call works on a fresh instance, so ids and thread state are not shared
		/// between runs.
		/// </summary>
		public static void Assemble(ProgressClient qpWebService, DataTable templatesDataTable, DataTable pagesDataTable)
		{
			TemplateAssembler te = new TemplateAssembler(qpWebService, templatesDataTable, pagesDataTable);
			te.Assemble();
		}
	}
}
