/*
 * Controls the root tree node of one connection. It holds the web-service client, the user id and
 * the DataSet with the whole hierarchy, and it handles the Visual Studio solution that belongs to
 * the connection. Data comes either from the offline files written by SaveDataOffline (Load) or
 * from the service (GetLatestVersion), and ConnectionLoader turns it into tree nodes. Check-out,
 * undo and check-in act on the whole "Sites" hierarchy and then reload everything. Edits to the
 * loaded tables mark selected nodes as changed and are validated. The preloaded and isClose flags
 * decide whether Close saves, closes the solution or deletes its folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using EnvDTE;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
	class ConnectionController : IController
	{
		/// <summary>
		/// Supplies the solution, offline-data and params paths and builds the tree nodes from
		/// loaded data.
		/// </summary>
		private ConnectionLoader loader;
		/// <summary>
		/// The hierarchy DataSet; it stays null until Load or GetLatestVersion sets it, and
		/// GetLatestVersion replaces it with a new instance.
		/// </summary>
		private DataSet loadedData;
		/// <summary>
		/// When true, Close writes the data to disk and keeps the files; when false, Close deletes
		/// the solution folder and the tree node.
		/// </summary>
		private bool saveDataOffline;
		/// <summary>
		/// Set by PreLoad and cleared by Load. While it is true, no standard operations are
		/// allowed, OpenSolution does nothing, and Close neither saves nor closes the solution.
		/// </summary>
		private bool preloaded;
		/// <summary>
		/// Keeps Close from running twice; Load and OpenSolution clear it.
		/// </summary>
		private bool isClose;
		private ProgressClient webService;
		private decimal userId;
		private ConnectionPresentation presentation;

		public ProgressClient WebService
		{
			get { return webService; }
		}

		public decimal UserId
		{
			get { return userId; }
		}

		public ConnectionPresentation ConnectionPresentation
		{
			get { return presentation; }
		}

		private static OperationEntryPoint[] OperationPoint
		{
			get
			{
				// A new array is built on each call, with one entry for "Sites" with id 0 and
				// Recursive set. It serves as the scope for check-out, undo check-out and
				// check-in.
				return new[]{new OperationEntryPoint
				{
					HierarchyElementName = "Sites",
					Id = 0,
					Recursive = true
				}};
			}
		}

		#region Constructor and infrastructure

		/// <summary>
		/// ctor-method used when adding new connection or opening existing from hdd
		/// </summary>
		/// <param name="saveDataOffline"></param>
		/// <param name="connectionName"></param>
		public ConnectionController(bool saveDataOffline, string connectionName)
		{
			this.saveDataOffline = saveDataOffline;
			this.loader = new ConnectionLoader(connectionName);
			webService = new ProgressClient();
			// Progress reports from the service go to the add-in's shared progress object.
			webService.Progress = AddinManager.Instance.Progress;
			presentation = new ConnectionPresentation(webService);
		}

		/// <summary>
		/// ctor-method used when reload after actions from web-service
		/// </summary>
		/// <param name="saveDataOffline"></param>
		/// <param name="connectionName"></param>
		/// <param name="webServiceParams"></param>
		public ConnectionController(bool saveDataOffline, string connectionName, StartAddinParams webServiceParams) : this(saveDataOffline, connectionName)
		{
			string[] expandedTreeNodes;
			webServiceParams.
				Restore(webService, out userId, out expandedTreeNodes);
			// If the saved params held no user id but a security header was restored, the id is
			// fetched from the service.
			if (userId == 0 && webService.SecurityHeaderValue != null)
				userId = webService.GetUserId();
		}

		public static ConnectionController GetConnectionController(System.Windows.Forms.TreeNode node)
		{
			System.Windows.Forms.TreeNode parent = node;
			// Walks up to the root node, whose Tag must be a ConnectionController or the cast
			// throws.
			while (parent.Parent != null)
			{
				parent = parent.Parent;
			}
			return (ConnectionController)parent.Tag;
		}
		#endregion

		#region CheckFields

		/// <summary>
		/// Checks fields before CheckIn operation
		/// </summary>
		public void CheckFields(DataSet ds)
		{
			// Checks every row of every table, and the first row that fails ends the loop with an
			// exception.
			foreach (DataTable dt in ds.Tables)
			{
				foreach (DataRow dr in dt.Rows)
				{
					try
					{
						CheckFields(dr);
					}
					catch (ArgumentException ex)
					{
						// This only runs when a check has failed. If no tree node matches the row,
						// the check's own message goes on without the element's name.
						System.Windows.Forms.TreeNode fullNode = FindNodeByRow(dr, AddinManager.Instance.Tree.Nodes);
						if (fullNode == null)
							throw;
						ElementWrapperBase presentation = ((IController) fullNode.Tag).BrowsablePresentation;
						throw new ArgumentException(ex.Message + Environment.NewLine + string.Format("Element type: {0}, name: {1}", presentation.DataTableName, presentation.Name));
					}
				}	
			}
		}

		/// <summary>
		/// Checks the fields.
		/// </summary>
		/// <param name="dr">The dr.</param>
		private void CheckFields(DataRow dr)
		{
			// Rows of OBJECT_VALUES and objects_status are not checked. For other rows, any
			// non-empty message from FieldChecker becomes an ArgumentException.
			if (dr.Table.TableName != "OBJECT_VALUES" && dr.Table.TableName != "objects_status")
			{
				string res = ValroLix.PublishingExplorer2.AddinController.Dialogs.FieldChecker.Check(webService, dr, false);
				if (!string.IsNullOrEmpty(res))
					throw new ArgumentException(res);
			}
		}


		#endregion

		#region RowChanging and infrastructure methods
		/// <summary>
		/// Searches depth first: a child matches when its presentation has the row's table name and
		/// an Id equal to the row's first primary-key column; otherwise its children are searched,
		/// and the first match is returned. The table needs a primary key once a node with the same
		/// table name is met.
		/// </summary>
		private System.Windows.Forms.TreeNode FindNodeByRow(DataRow dr, System.Windows.Forms.TreeNodeCollection nodeCollection)
		{
			System.Windows.Forms.TreeNode node = null;
			if (nodeCollection.Count > 0)
			{
				IController controller;
				foreach (System.Windows.Forms.TreeNode child in nodeCollection)
				{
					controller = child.Tag as IController;
					if (controller != null && controller.BrowsablePresentation != null && controller.BrowsablePresentation.DataTableName == dr.Table.TableName 
						&& controller.BrowsablePresentation.Id == Convert.ToDecimal(dr[dr.Table.PrimaryKey[0].ColumnName]))
						node = child;
					else
						node = FindNodeByRow(dr, child.Nodes);
					if (node != null)
						break;
				}
			}
			return node;
		}

		private void RowChanging(object sender, DataRowChangeEventArgs e)
		{
			// Only edits of existing rows count. Each selected node with a ControllerBase is
			// marked changed, whichever row is edited, and then the row is validated; an
			// ArgumentException from the check propagates to the code that edited it.
			if (e.Action == DataRowAction.Change)
			{
				System.Windows.Forms.TreeNode node;
				ControllerBase controller;
				for (int i = 0; i < AddinManager.Instance.Tree.SelectedNodes.Length; i++)
				{
					node = AddinManager.Instance.Tree.SelectedNodes[i];
					controller = node.Tag as ControllerBase;
					if (controller != null)
						controller.DataChanged = true;
				}
				CheckFields(e.Row);
			}
		}

		/// <summary>
		/// Subscribes to changing loaded data.
		/// </summary>
		public void SubscribeToLoadedDataChange()
		{
			// Handlers are attached per table of the current loadedData. Unsubscribing has to
			// happen while the same DataSet is still loaded, because the tables of a replaced
			// DataSet keep their handlers.
			if (loadedData != null)
				foreach (DataTable dt in loadedData.Tables)
				{
					dt.RowChanging += RowChanging;
				}
		}

		public void UnSubscribeToLoadedDataChange()
		{
			if (loadedData != null)
				foreach (DataTable dt in loadedData.Tables)
				{
					dt.RowChanging -= RowChanging;
				}
		}
		#endregion

		#region Preview
		/// <summary>
		/// Opens preview window
		/// </summary>
		/// <param name="hierarchyElementName">Element type</param>
		/// <param name="id">Element id</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public void Preview(string hierarchyElementName, decimal id)
		{
			string content = webService.GetPreview(hierarchyElementName, id);
			// The empty .tmp file made by GetTempFileName only gives the name and goes at once; the
			// .htm file stays for the browser that shows it.
			string tempFileName = Path.GetTempFileName();
			string fileName = Path.ChangeExtension(tempFileName, "htm");
			File.Delete(tempFileName);
			File.WriteAllText(fileName, content);
			// Shows the written file in Visual Studio's web browser, addressed as a file URI.
			AddinManager.Instance.Solution.DTE.ExecuteCommand("View.WebBrowser", new Uri(fileName).AbsoluteUri);
		}
		#endregion

		#region Solution opening|closing

		public void CloseSolution()
		{
			// Acts only when the open solution is this connection's. It saves first, and any
			// exception from closing is swallowed.
			if (AddinManager.Instance.Solution.FullName == loader.SlnFilePath)
			{
				AddinManager.Instance.SaveSolution();
				try
				{
					AddinManager.Instance.Solution.Close(true);
				}
				catch { }
			}
		}

		public void OpenSolution()
		{
			if (!preloaded)
			{
				isClose = false;
				// Closes and reopens only when some other solution is open; it is skipped entirely
				// while preloaded.
				if (AddinManager.Instance.Solution.FullName != loader.SlnFilePath)
				{
					AddinManager.Instance.Solution.Close(true);
					AddinManager.Instance.Solution.Open(loader.SlnFilePath);
				}
			}
		}
		#endregion

		#region Actions

		/// <summary>
		/// Deletes this instance.
		/// </summary>
		public void Delete()
		{
			// The solution is closed before its folder is deleted. The connection node is then
			// removed from the tree and progress is marked complete.
			CloseSolution();
			DirectoryHelper.DeleteFolder(loader.SolutionPath, false);
			if (loader.ConnectionNode != null)
				AddinManager.Instance.Tree.Nodes.Remove(loader.ConnectionNode);
			AddinManager.Instance.Progress.Complete();
		}
		#endregion

		/// <summary>
		/// Saves the data offline.
		/// </summary>
		private void SaveDataOffline()
		{
			// DiffGram keeps each row's state and original values, so uncommitted edits survive
			// and GetChanges still finds them after Load. The schema is written to its own file
			// and is read first in Load.
			loadedData.WriteXml(loader.OffLineDataPath, XmlWriteMode.DiffGram);
			loadedData.WriteXmlSchema(loader.OffLineDataSchemaPath);

			using (StreamWriter streamWriter = new StreamWriter(loader.AddinParamsPath))
			{
				// Stores the service state, the user id and the expanded node paths for Load or
				// the reload constructor to restore.
				StartAddinParams addinParams = new StartAddinParams();
				addinParams.
					Save(webService, userId, TreeStateSaver.SaveExpandedNodes(loader.ConnectionNode));
				var serializer = new XmlSerializer(typeof(StartAddinParams));
				serializer.Serialize(streamWriter, addinParams);
			}
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
            if (!isClose)
            {
                // With offline saving and no preload, the data is saved and the solution closed.
                // With a preload, the controller is only marked closed and the existing offline
                // files stay as they are. Without offline saving, Delete runs and isClose stays
                // false.
                if (saveDataOffline)
                {
                    if (!preloaded)
                    {
                        SaveDataOffline();
						CloseSolution();
                    }
                    isClose = true;
                }
                else
                    Delete();
            }
		}
	
		/// <summary>
		/// Loads this solution and its elements.
		/// </summary>
		public void Load()
		{
            isClose = false;
            string[] expandedTreeNodes;
			// Params are restored first so the web service has its state and the user id is known
			// before nodes are built.
			using (StreamReader streamReader = new StreamReader(loader.AddinParamsPath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(StartAddinParams));
				StartAddinParams addinParams = (StartAddinParams)serializer.
					Deserialize(streamReader);
				addinParams.
					Restore(webService, out userId, out expandedTreeNodes);
			}
			loadedData = new DataSet();
			// The schema has to be read before the DiffGram data, which needs the tables to exist.
			loadedData.ReadXmlSchema(loader.OffLineDataSchemaPath);
			loadedData.ReadXml(loader.OffLineDataPath, XmlReadMode.DiffGram);
            if (preloaded)
            {
                // The selection is cleared and the selected node removed before the loaded data is
                // built under that node's parent.
                var parentNode = AddinManager.Instance.Tree.SelectedNode.Parent;
                var selectedNode = AddinManager.Instance.Tree.SelectedNode;
                AddinManager.Instance.NewNullSelection();
                selectedNode.Remove();
                loader.Load(parentNode, loadedData, null, null);
            }
            else 
			    loader.Load(loadedData, this, null, null);
			preloaded = false;
            // Expanded nodes are restored only after the new nodes exist.
            if (expandedTreeNodes != null)
                TreeStateSaver.RestoreExpandedNodes(expandedTreeNodes);
		}

		public void PreLoad()
		{
			// The loader builds the node without data; the full load happens later in Load.
			loader.PreLoad(this);
			preloaded = true;
		}

		#region IController implementation
		public int ImageIndex
		{
			get { return (int)TreeViewImageIndex.Connection; }
		}

		public string FullElementName {
			get { return string.Empty; }
		}

		/// <summary>
		/// True if current controller has implementation of Drag-N-Drop operations
		/// </summary>
		public bool CanDragDrop
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the browsable presentation of the element.
		/// </summary>
		/// <value>The presentation.</value>
		public ElementWrapperBase BrowsablePresentation
		{
			get { return null; }
		}
		public StandartOperations AllowStandartOperation()
		{
            if (preloaded)
                return StandartOperations.None;
            else
            return StandartOperations.Open | StandartOperations.GetLatestVersion |
				StandartOperations.Checkin | StandartOperations.Checkout |
				StandartOperations.CheckoutRecursive | StandartOperations.UndoCheckout | StandartOperations.Assemble;
		}

		public StandartOperations AllowGroupStandartOperation()
		{
			return StandartOperations.None;
		}

		public void GetLatestVersion(bool recursive)
		{
			// A non-recursive call does nothing.
			if (recursive)
			{
                    AddinManager.Instance.State.BeginInteractWithSolutionExplorer();
                    try
                    {
					    Dictionary<decimal, SiteBinDll[]> references = new Dictionary<decimal, SiteBinDll[]>();
					    Dictionary<decimal, SiteBinDll[]> appfolders = new Dictionary<decimal, SiteBinDll[]>();
					    // Replaces loadedData with the service's copy. When the service returns
					    // null, Reload runs with empty reference and app-folder maps.
					    loadedData = webService.GetAllHierarchy();
                        if (loadedData != null)
                        {
                            DataTable sites = loadedData.Tables["Sites"];
                            decimal siteid;
                            foreach (DataRow dr in sites.Rows)
                            {
                                // Keys both maps by each site's primary-key value, so the loader
                                // can find the bin DLLs and app folders for each site.
                                siteid = Convert.ToDecimal(dr[sites.PrimaryKey[0].ColumnName]);
                                references[siteid] = webService.GetBinDlls(siteid);
                                appfolders[siteid] = webService.GetAppFolders(siteid);
                            }
                        }
					Reload(references, appfolders);
                    }
                    finally
                    {
                        AddinManager.Instance.State.EndInteractWithSolutionExplorer();
                    }
				
				// Writes to disk after the reload, so the offline files match the server.
				if (saveDataOffline)
					SaveDataOffline();
			}
		}

		public void CheckOut(bool recursive)
		{
			if (recursive)
			{
				try
				{
					// After a successful check-out the whole tree is reloaded. SoapExceptions go
					// to the logger, and any other exception propagates.
					webService.CheckOut(OperationPoint, false);
					GetLatestVersion(recursive);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					ExceptionLogger.ProcessDBConcurrencyException(ex, this, true);
				}
			}
		}

		public void UndoCheckOut(bool recursive)
		{
			if (recursive)
			{
				try
				{
					webService.UndoCheckOut(OperationPoint, false);
					GetLatestVersion(recursive);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					ExceptionLogger.ProcessDBConcurrencyException(ex, this, true);
				}
			}
		}

		public void CheckIn(bool recursive, bool keepCheckOut)
		{
			if (recursive)
			{
				// GetChanges returns null when nothing changed; an empty DataSet is then sent, so the
				// locks are still released.
				DataSet changedData = loadedData.GetChanges() ?? new DataSet();
				// Validation happens before anything is sent, so a failing row stops the check-in
				// with an ArgumentException and no service call.
				CheckFields(changedData);
				try
				{
					webService.CheckIn(changedData, OperationPoint, keepCheckOut);
					GetLatestVersion(recursive);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					ExceptionLogger.ProcessDBConcurrencyException(ex, this, true);
				}
			}
		}

		public void Assemble()
		{
			// Needs loaded data that contains a Template_Pages table.
			PageAssembler.Assemble(webService, loadedData.Tables["Template_Pages"]);
		}
		#endregion

		#region CreateElement
		/// <summary>
		/// Reloads this solution.
		/// </summary>
        private void Reload(Dictionary<decimal, SiteBinDll[]> references, Dictionary<decimal, SiteBinDll[]> appfolders)
		{
			TreeStateSaver treeStateSaver = new TreeStateSaver();
			// Tree state is captured before Delete removes the connection node and is restored
			// once the loader rebuilds it, even if loading fails. Delete also removes the solution
			// folder.
			treeStateSaver.Save();
			try
			{
				Delete();
				loader.Load(loadedData, this, references, appfolders);
			}
			finally
			{
				treeStateSaver.Restore();
			}
		}

		/// <summary>
		/// Creates the additional data set of additional changes.
		/// </summary>
		/// <param name="ds">The ds.</param>
		/// <param name="dr">The dr.</param>
		private void CreateObjectAdditionalBehavior(DataSet ds, DataRow dr)
		{
			// Adds new CONTAINER and CONTENT_FORM rows (Added state) when there are any;
			// GetChanges returns null when there are none.
			DataTable container = loadedData.Tables["CONTAINER"].GetChanges(DataRowState.Added);
			if (container != null && container.Rows.Count > 0)
				ds.Tables.Add(container);
			DataTable contentForm = loadedData.Tables["CONTENT_FORM"].GetChanges(DataRowState.Added);
			if (contentForm != null && contentForm.Rows.Count > 0)
				ds.Tables.Add(contentForm);

			// The row has to come from Page_Objects or Template_Objects; for any other table the
			// name stays empty and no format table is found. Clone copies the schema only, so an
			// empty formats table is sent.
			string formatTableName = string.Empty;
			if (dr.Table.TableName == "Page_Objects")
				formatTableName = "Page_Object_Formats";
			else if (dr.Table.TableName == "Template_Objects")
				formatTableName = "Template_Object_Formats";
			ds.Tables.Add(loadedData.Tables[formatTableName].Clone());
		}

		/// <summary>
		/// Creates an element.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="dialog">The dialog.</param>
		public void CreateElement(System.Windows.Forms.TreeNode node, CommonAddNew dialog, DataRow copyFrom)
		{
			// Spaces in the node text become underscores; for example "Page Objects" becomes
			// "Page_Objects".
			string elementName = node.Text.Replace(' ', '_');

			dialog.SetData(((IController)node.Parent.Tag).BrowsablePresentation.Row, elementName);
			if (copyFrom != null)
				dialog.Row = copyFrom;
			if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
			{
				DataRow dr = dialog.Row;
				string elementFullName = ControllerBase.GetElementName(dr);
				// A duplicate name shows an error and reopens the dialog with the same arguments,
				// and this repeats until the name is unique or the dialog is cancelled.
				if (node.Nodes.ContainsKey(elementFullName))
				{
					System.Windows.Forms.MessageBox.Show(string.Format("The tree already contains element with the name '{0}'", elementFullName),
						"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					CreateElement(node, dialog, copyFrom);
					return;
				}

				DataSet ds = CreateDataSet(dr);
				bool copyDefaultFormat = false;
				AddNewObject anoDialog = dialog as AddNewObject;
				if (anoDialog != null)
				{
					// Both format tables must exist in the row's DataSet before an object can be
					// created here.
					if (dr.Table.DataSet.Tables["Page_Object_Formats"] == null || dr.Table.DataSet.Tables["Template_Object_Formats"] == null)
					{
						System.Windows.Forms.MessageBox.Show("Can't add first site's object by using add-in. Please use Backend for this operation.",
							"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						return;	
					}
					CreateObjectAdditionalBehavior(ds, dr);
					copyDefaultFormat = anoDialog.CopyDefaultFormat;
				}
				try
				{
					// The service returns the new element's id, which is written into the row's
					// first column before the controller and loader are built for it.
					dr[0] = webService.CreateElement(ds, copyDefaultFormat);
					ElementController newElController = new ElementController(dr,
																			  new ElementLoader(node));
					newElController.GetLatestVersionAfterCreation(webService, loadedData);
					node.Expand();
				}
				finally
				{
					// The dialog's row is always discarded, whether creation succeeded or failed.
					// The created element reaches loadedData only through
					// GetLatestVersionAfterCreation.
					if (dr.RowState == DataRowState.Detached)
						dr.Delete();
					else
						dr.Table.Rows.Remove(dr);
				}
			}
		}

		/// <summary>
		/// Creates the data set with a newly create row.
		/// </summary>
		/// <param name="dr">The dr.</param>
		/// <returns></returns>
		public static DataSet CreateDataSet(DataRow dr)
		{
			DataSet ds = new DataSet();
			// Clone copies the schema without rows, so the new DataSet holds exactly one row with
			// the same values in the Added state.
			DataTable newTable = dr.Table.Clone();
			newTable.Rows.Add(dr.ItemArray);
			ds.Tables.Add(newTable);
			return ds;
		}
		#endregion

		#region Assembling
		/// <summary>
		/// Gets the changed source files.
		/// </summary>
		/// <param name="controllersNode">The controllers node.</param>
		/// <returns></returns>
		public List<Document> GetChangedSourceFiles(System.Windows.Forms.TreeNode controllersNode)
		{
			List<Document> documents = new List<Document>();
			IController iController;
			List<Document> changedDocuments;
			// A connection that is only listed, or has no sites, has no "Sites" node.
			System.Windows.Forms.TreeNode sitesNode = controllersNode.Nodes["Sites"];
			if (sitesNode != null)
			foreach (System.Windows.Forms.TreeNode siteNode in sitesNode.Nodes)
			{
				// Each site node's controller collects its own changed files, and null or empty
				// lists are skipped.
				iController = siteNode.Tag as IController;
				if (iController != null)
				{
					changedDocuments = iController.GetChangedSourceFiles(siteNode);
					if (changedDocuments != null && changedDocuments.Count != 0)
						documents.AddRange(changedDocuments);
				}
			}
			return documents;
		}
		#endregion
	}
}
