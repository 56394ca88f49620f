/*
 * Links a tree node to one data row and builds a property-grid wrapper for that row by reflection,
 * then reacts to the wrapper's change events. The version commands (get latest, check out, undo
 * check-out and check in) work on the current selection. They send each element's table name and
 * id to the web service, merge the returned DataSet into the shared local one and reload the
 * affected controllers. hierarchyElement and dr are the shared state, and Link must run before
 * members that resolve the connection from the node. The cached wrapper is dropped on every
 * repaint, so a change in lock state picks a new wrapper type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;
using System.Reflection;
using ValroLix.PublishingExplorer2.AddinController;
using System.Data;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services.Protocols;
using EnvDTE;
using ValroLix.PublishingExplorer2.AddinController.Loaders;

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
    /// <summary>
    /// Controllers live in TreeNode.Tag, and the static helpers cast each Tag back to
    /// ControllerBase, so every processed node must carry one.
    /// </summary>
    internal abstract class ControllerBase : IController
    {
        /// <summary>
        /// Set by Link; OnChangeName replaces it with the node selected after the tree state is
        /// restored.
        /// </summary>
        protected TreeNode hierarchyElement;

        /// <summary>
        /// After get-latest this is re-found by primary key in the merged DataSet.
        /// </summary>
        protected DataRow dr;

        /// <summary>
        /// Clearing the cache first makes ImageIndex build a fresh wrapper from the current row and
        /// lock state, which switches between the editable and ReadOnly wrapper types.
        /// </summary>
        private void RepaintHierarchyNode()
        {
            elementWrapper = null;
            hierarchyElement.ImageIndex = hierarchyElement.SelectedImageIndex = ImageIndex;
        }

        public void Link(TreeNode node)
        {
            // The node is assigned before repainting because the lock lookup behind ImageIndex
            // resolves the connection from it.
            this.hierarchyElement = node;
            RepaintHierarchyNode();

        }

        protected abstract void Reload(bool needFullReload, bool acceptChanges);
        
        protected abstract void ChangeSolutionItemName();
        
        protected abstract void Delete();

        public abstract void Assemble();

        /// <summary>
        /// The key is captured before any branch removal, so the row can be found again in the
        /// merged DataSet.
        /// </summary>
        private class ReloadParams
        {
            public bool NeedFullReload;
            public decimal PrimaryKeyValue;
            public ControllerBase Controller;

            public ReloadParams(bool needFullReload, decimal primaryKeyValue, ControllerBase controller)
            {
                NeedFullReload = needFullReload;
                PrimaryKeyValue = primaryKeyValue;
                Controller = controller;
            }
        }

        /// <summary>
        /// Only partial reloads call UpdateStatus, and DataChanged is cleared for both kinds.
        /// acceptChanges is passed as true because the rows now hold server data.
        /// </summary>
        private static void ReloadAfterGetLatestVersion(List<ReloadParams> controllersForReload, DataSet currentData)
        {
            foreach (ReloadParams currParam in controllersForReload)
            {
                ControllerBase controller = currParam.Controller;
                bool needFullReload = currParam.NeedFullReload;
                controller.dr = currentData.Tables[controller.dr.Table.TableName].Rows.Find(currParam.PrimaryKeyValue);
                controller.Reload(needFullReload, true);
                if (!needFullReload) controller.UpdateStatus();
                controller.DataChanged = false;
            }
        }

        /// <summary>
        /// For example, a node whose row is still in the server result, with recursive false and
        /// NET_LANGUAGE_ID moving from 1 to 2 after RejectChanges, is deleted, has its branch
        /// removed and is then fully reloaded.
        /// </summary>
        private static void GetLatestVersion(TreeNode[] processingNodes, DataSet ds, bool recursive)
        {
            // For null or empty input nothing happens, including the merge.
            if (processingNodes != null && processingNodes.Length > 0 && ds != null)
            {
                // All nodes are assumed to share one DataSet, which is taken from the first node.
                DataSet currentData = ((ControllerBase)processingNodes[0].Tag).BrowsablePresentation.DataSet;
                List<ReloadParams> controllersForReload = new List<ReloadParams>();
                foreach (TreeNode node in processingNodes)
                {
                    ControllerBase controller = (ControllerBase)node.Tag;
                    DataRow currentRow = controller.dr;
                    string tableName = currentRow.Table.TableName;
                    decimal key = controller.Id;

                    // If the row or its whole table is missing from the server result, the element
                    // is deleted and not reloaded.
                    bool needDelete = ((ds.Tables[tableName] == null) || !ds.Tables[tableName].Rows.Contains(key));
                    // A recursive request always rebuilds the element.
                    bool needFullReload = recursive;
                    if (!needDelete && !needFullReload)
                    {
                        try
                        {
                            // RejectChanges restores the original values, discarding local edits.
                            // A changed language id then forces a full rebuild, and any exception
                            // here leaves needFullReload false.
                            decimal oldNetLanguageId = Convert.ToDecimal(currentRow["NET_LANGUAGE_ID"]);
                            currentRow.RejectChanges();
                            decimal newNetLanguageId = Convert.ToDecimal(currentRow["NET_LANGUAGE_ID"]);
                            needFullReload = newNetLanguageId != oldNetLanguageId;
                        }
                        catch
                        {
                        }
                    }

                    // Deleted and rebuilt elements both lose their local branch, so the merge
                    // brings in their rows again from the server data.
                    if (needDelete || needFullReload)
                    {
                        controller.Delete();
                        DataTraverser.RemoveBranch(currentRow); //Удаляем часть дерева текущего DataSet, соответствующую удаляемой ветке дерева элементов
                    }
                    if (!needDelete) controllersForReload.Add(new ReloadParams(needFullReload, key, controller));
                }
                // The merge runs after every branch is removed and before any reload, so each
                // reload finds the merged rows.
                DataMerger.Merge(currentData, ds);
                ReloadAfterGetLatestVersion(controllersForReload, currentData);
            }
        }

        protected ProgressWebService.ProgressClient WebService
        {
            get
            {
                // Resolved on each call from the connection that owns the node.
                return ConnectionController.GetConnectionController(hierarchyElement).WebService;
            }
        }

        protected decimal Id
        {
            get
            {
                // Reading this can create the wrapper.
                return BrowsablePresentation.Id;
            }
        }

        protected string HierarchyElementName
        {
            get
            {
                // The table name doubles as the element name sent in operation points.
                return dr.Table.TableName;
            }
        }

        /// <summary>
        /// Set after a rename and cleared after a reload. It gates OnChangePageProperty and
        /// OnChangeObjectParameters.
        /// </summary>
        public bool DataChanged
        {
            get;
            set;
        }

        public LockedState Locked
        {
            get
            {
                // If the LOCKED_BY value matches the current user the result is Locked, and any
                // other value gives LockedByAnotherUser. If the connection lookup or the
                // conversion throws, for example on DBNull, the result is NonLocked.
                LockedState locked = LockedState.NonLocked;
                try
                {
                    decimal usrId = ConnectionController.GetConnectionController(hierarchyElement).UserId;
                    locked = (System.Convert.ToDecimal(dr["LOCKED_BY"]) == usrId) ? LockedState.Locked : LockedState.LockedByAnotherUser;
                }
                catch
                {
                }
                return locked;
            }
        }

        #region Методы обработки событий - были при наследовании

        private TreeNode[] GetProcessingNodes()
        {
            // With a multiple selection the whole selection is used only when the first selected
            // node's Tag type matches this one; otherwise only this node is processed.
            TreeNode[] processingNodes = new TreeNode[] { hierarchyElement };
            if (AddinManager.Instance.Tree.MultipleSelection)
            {
                TreeNode[] selectedNodes = AddinManager.Instance.Tree.SelectedNodes;
                if (selectedNodes[0].Tag.GetType() == hierarchyElement.Tag.GetType())
                    processingNodes = selectedNodes;
            }
            return processingNodes;
        }

        private static OperationEntryPoint[] GetOperationPoints(TreeNode[] processingNodes, bool recursive)
        {
            // Builds one entry per node, in node order, each carrying the same recursive flag.
            OperationEntryPoint[] operationPoints = new OperationEntryPoint[processingNodes.Length];
            for (int i = 0; i < processingNodes.Length; i++)
            {
                ControllerBase controller = (ControllerBase)processingNodes[i].Tag;
                OperationEntryPoint operationPoint = new OperationEntryPoint();
                operationPoint.HierarchyElementName = controller.HierarchyElementName;
                operationPoint.Id = controller.Id;
                operationPoint.Recursive = recursive;
                operationPoints[i] = operationPoint;
            }
            return operationPoints;
        }

        private OperationEntryPoint[] GetOperationPoints(bool recursive)
        {
            return GetOperationPoints(GetProcessingNodes(), recursive);
        }

        /// <summary>
        /// Only container and form object types send their current row to the server; other types
        /// send null data.
        /// </summary>
        private void OnChangeObjectType(decimal objectId, decimal objectTypeId)
        {
            string tableName = string.Empty;
            if (objectTypeId == ElementWrapperBase.PublishingContainerObjectTypeId) tableName = "CONTAINER";
            else if (objectTypeId == ElementWrapperBase.PublishingFormObjectTypeId) tableName = "CONTENT_FORM";

            DataSet objectData = null;
            if (!string.IsNullOrEmpty(tableName))
            {
                // If the row is not found, null data is sent.
                DataRow objectRow = dr.Table.DataSet.Tables[tableName].Rows.Find(objectId);
                objectData = (objectRow != null) ? ConnectionController.CreateDataSet(objectRow) : null;
            }
            // Input is disabled and the selection cleared during the call; the finally block
            // reselects the node and re-enables input even if the call throws.
            AddinManager.Instance.ControlEnabled = false;
            AddinManager.Instance.NewNullSelection();
            try
            {
                DataSet ds = WebService.ChangeObjectType(objectId, objectTypeId, objectData);
                // After the merge, the repaint rebuilds the wrapper so the properties of the new
                // type are shown.
                if (ds != null) dr.Table.DataSet.Merge(ds);
                RepaintHierarchyNode();
            }
            finally
            {
                AddinManager.Instance.NewSelection(hierarchyElement);
                AddinManager.Instance.ControlEnabled = true;
            }
        }

        /// <summary>
        /// These handlers cast to ElementController, so they work only when this controller is one.
        /// </summary>
        private void OnChangeNETName()
        {
            ((ElementController)this).RecreateWithCacheSaving();
        }

        private void OnChangePageFileName()
        {
            ((ElementController)this).RecreateWithCacheSaving();
        }

        private void OnChangeFolderName()
        {
            ((ElementController)this).RecreateWithCacheSaving();
        }

        private void OnChangeFolderNameToEmpty()
        {
            ((ElementController)this).RecreateWithCacheSaving();
        }

        private void OnChangeFolderNameFromEmpty()
        {
            ((ElementController)this).RecreateWithCacheSaving();
        }
        
        private void OnChangePageProperty()
        {
			// Source files are recreated only if data has changed; the argument passed is false.
			if (DataChanged ) 
				((ElementController)this).RecreateSourceFiles(false);
        }

		private void OnChangeObjectParameters()
		{
			if (DataChanged)
				((ElementController)this).RecreateWithCacheSaving();
		}

        private void OnChangeName()
        {
            string elementName = LoaderStrategy.NormalizeTreeNodeName(BrowsablePresentation.Name);
            // Runs when the normalized name differs from the node text or the stored name has
            // leading or trailing whitespace.
            if (elementName != hierarchyElement.Text || BrowsablePresentation.Name != BrowsablePresentation.Name.Trim())
            {
                BrowsablePresentation.Name = BrowsablePresentation.Name.Trim();
                hierarchyElement.Text = hierarchyElement.Name = elementName;

                AddinManager.Instance.ControlEnabled = false;
                Helpers.TreeStateSaver treeStateSaver = new Helpers.TreeStateSaver();
                // The renamed node is selected before saving, and whatever node is selected after
                // Restore becomes hierarchyElement.
                AddinManager.Instance.Tree.SelectedNode = hierarchyElement;
                treeStateSaver.Save();
                try
                {
                }
                finally
                {
                    treeStateSaver.Restore();
                    hierarchyElement = AddinManager.Instance.Tree.SelectedNode;
                    ((ControllerBase)hierarchyElement.Tag).DataChanged = true;
                    // For a format row, the node two levels up is checked. If its OBJECT_FORMAT_ID
                    // points to this format, the user is warned; the DBNull test runs first so the
                    // conversion cannot throw.
                    if (BrowsablePresentation.SqlTableName == "OBJECT_FORMAT")
                    {
                        ElementController parent = hierarchyElement.Parent.Parent.Tag as ElementController;
                        if (parent != null && parent.dr["OBJECT_FORMAT_ID"] != DBNull.Value && System.Convert.ToDecimal(parent.dr["OBJECT_FORMAT_ID"]) == this.Id)
                        {
                            MessageBox.Show("Get latest version of parent object after format check-in", "Attention");
                        }
                    }
                    AddinManager.Instance.ControlEnabled = true;
                }
            }
        }

        #endregion Методы обработки событий - были при наследовании
        /// <summary>
        /// Walks up to the connection node or the root, collecting ids only from nodes with
        /// IController tags, then reverses them so the root comes first. For example, site 5 &gt;
        /// container 12 &gt; this 40 gives [5, 12, 40].
        /// </summary>
        private decimal[] GetIdsOnTreePath()
        {
            decimal[] ids = new decimal[] { };
            TreeNode currentNode = hierarchyElement;
            List<decimal> idList = new List<decimal>();
            while (currentNode != null && !(currentNode.Tag is ConnectionController))
            {
                IController controller = currentNode.Tag as IController;
                if (controller != null) idList.Add(controller.BrowsablePresentation.Id);
                currentNode = currentNode.Parent;
            }
            if (idList.Count > 0)
            {
                idList.Reverse();
                ids = idList.ToArray();
            }
            return ids;
        }

        public string GetElementInfoPageLocation()
        {
            decimal[] ids = GetIdsOnTreePath();
            // No ids means the service is not called.
            if (ids.Length <= 0) return string.Empty;
            return WebService.GetElementInfoPageLocation(this.BrowsablePresentation.DataTableName, ids);
        }

        public string GetOpenFormatHistoryPageLocation()
        {
            decimal[] ids = GetIdsOnTreePath();
            if (ids.Length <= 0) return string.Empty;
            return WebService.GetOpenFormatHistoryPageLocation(this.BrowsablePresentation.DataTableName, ids);
        }

        public string GetArticleListPageLocation()
        {
            string url = string.Empty;
            // CONTAINER is searched before CONTENT_FORM. When neither holds the object, an empty
            // string is returned; otherwise the ids sent are the site id and the object's
            // content_id.
            object objectId = dr["object_id"];
            DataRow el = dr.Table.DataSet.Tables["CONTAINER"].Rows.Find(objectId);
            if (el == null)
                el = dr.Table.DataSet.Tables["CONTENT_FORM"].Rows.Find(objectId);
            if (el != null)
            {
                decimal[] ids = { SiteController.GetSiteController(this.hierarchyElement).Id, Convert.ToDecimal(el["content_id"]) };
                url = WebService.GetElementInfoPageLocation("Articles", ids);
            }
            return url;
        }

        /// <summary>
        /// Builds a temporary wrapper of the ReadOnly type only to read its Name.
        /// </summary>
        public static string GetElementName(DataRow dr)
        {
            return CreateBrowsablePresentation(dr, LockedState.NonLocked).Name;
        }

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private static ElementWrapperBase CreateBrowsablePresentation(DataRow dr, LockedState locked)
        {
            // The type name is the table name, with ReadOnly appended unless the row is Locked, in
            // the PropertyWindowHandler assembly. For example, an unlocked CONTAINER row resolves
            // ElementWrappers.CONTAINERReadOnly. A missing type raises an ApplicationException,
            // and the type needs a constructor that takes a single DataRow.
            Type type = Type.GetType(String.Format("ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers.{0}{1}", dr.Table.TableName, locked == LockedState.Locked ? "" : "ReadOnly") + ", PropertyWindowHandler");
            if (type == null) throw new ApplicationException(String.Format("Web services and addin are not synchronized.\nCheck metatype '{0}'.", dr.Table.TableName));
            ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(DataRow) });
            return (ElementWrapperBase)constructor.Invoke(new object[] { dr });
        }

        /// <summary>
        /// Null means the next access rebuilds the wrapper.
        /// </summary>
        private ElementWrapperBase elementWrapper;

        public ElementWrapperBase BrowsablePresentation
        {
            get
            {
                // Each new wrapper gets its own event subscriptions, and the discarded wrapper
                // keeps its old ones.
                if (elementWrapper == null)
                {
                    elementWrapper = CreateBrowsablePresentation(dr, Locked);
                    elementWrapper.OnChangeName += delegate { OnChangeName(); };
                    elementWrapper.OnChangeNETName += delegate { OnChangeNETName(); };
                    elementWrapper.OnChangePageFileName += delegate { OnChangePageFileName(); };
                    elementWrapper.OnChangeFolderName += delegate { OnChangeFolderName(); };
                    elementWrapper.OnChangeFolderNameToEmpty += delegate { OnChangeFolderNameToEmpty(); };
                    elementWrapper.OnChangeFolderNameFromEmpty += delegate { OnChangeFolderNameFromEmpty(); };
					elementWrapper.OnChangePageProperty += delegate { OnChangePageProperty(); };
                    elementWrapper.OnChangeObjectParameters += delegate { OnChangeObjectParameters(); };
                    elementWrapper.OnChangeObjectType += delegate(object sender, ChangeObjectTypeEventArgs e) { OnChangeObjectType(e.ObjectId, e.ObjectTypeId); };
                }
                return elementWrapper;
            }
        }

        public virtual int ImageIndex
        {
            get
            {
                int result = 0;
                if (BrowsablePresentation != null)
                {
                    // The enum member name is the SQL table name plus a lock suffix, for example
                    // CONTAINER_LockedBy for a row locked by another user. Enum.Parse throws if no
                    // such member exists.
                    string imageIndexName = BrowsablePresentation.SqlTableName;
                    LockedState locked = Locked;
                    if (locked == LockedState.Locked) imageIndexName += "_Locked";
                    else if (locked == LockedState.LockedByAnotherUser) imageIndexName += "_LockedBy";
                    object treeViewImageIndex = Enum.Parse(typeof(TreeViewImageIndex), imageIndexName);
                    if (treeViewImageIndex != null) result = (int)treeViewImageIndex;
                }
                return result;
            }
        }

        public virtual StandartOperations AllowStandartOperation()
        {
            // Single-element operations combined with the group operations.
            return StandartOperations.Open | StandartOperations.OpenElementInBackend | StandartOperations.OpenLiveFrontEnd | StandartOperations.OpenStageFrontEnd | StandartOperations.Assemble | AllowGroupStandartOperation();
        }

        public virtual StandartOperations AllowGroupStandartOperation()
        {
            // GetLatestVersion and Checkout are always offered. Checkin and UndoCheckout also need
            // a linked node and either a multiple selection or a single selection that is not
            // locked by another user.
            StandartOperations itemOp = StandartOperations.None;
            if (hierarchyElement != null)
            {
                if ((AddinManager.Instance.Tree.SingleSelection && this.Locked != LockedState.LockedByAnotherUser) || AddinManager.Instance.Tree.MultipleSelection)
                    itemOp |= StandartOperations.Checkin | StandartOperations.UndoCheckout;
            }
            return StandartOperations.GetLatestVersion | StandartOperations.Checkout | itemOp;
        }

        public virtual string FullElementName
        {
            get
            {
                return string.Empty;
            }
        }

        private void UpdateStatus()
        {
            ChangeSolutionItemName();
            RepaintHierarchyNode();
            // The node text is synced from the rebuilt wrapper after the repaint.
            this.hierarchyElement.Name = this.hierarchyElement.Text = this.BrowsablePresentation.Name.Trim();
        }

        public virtual void GetLatestVersion(bool recursive)
        {
            Helpers.TreeStateSaver treeStateSaver = new Helpers.TreeStateSaver();
            try
            {
                AddinManager.Instance.State.BeginInteractWithSolutionExplorer();
                AddinManager.Instance.FireOnStartVersionCommandEvent();
                treeStateSaver.Save();
                // The same node array feeds both the request and the application of its result, so
                // the entries stay aligned with their nodes.
                TreeNode[] processingNodes = GetProcessingNodes();
                DataSet ds = WebService.GetLatestVersion(GetOperationPoints(processingNodes, recursive));
                GetLatestVersion(processingNodes, ds, recursive);
            }
            finally
            {
                // The cleanup runs even if the request fails, ending the interaction, restoring
                // the tree and firing the end event.
                AddinManager.Instance.State.EndInteractWithSolutionExplorer();
                treeStateSaver.Restore();
                AddinManager.Instance.FireOnEndVersionCommandEvent();
            }
        }

        public void CheckOut(bool recursive)
        {
            try
            {
                // The following get-latest refreshes LOCKED_BY, so icons and wrapper types switch.
                // If a SoapException occurs, the refresh is skipped and the logger handles it.
                WebService.CheckOut(this.GetOperationPoints(recursive), false);
                this.GetLatestVersion(recursive);
            }
            catch (SoapException ex)
            {
                Helpers.ExceptionLogger.ProcessDBConcurrencyException(ex, this, recursive);
            }
        }

        public void UndoCheckOut(bool recursive)
        {
            try
            {
                WebService.UndoCheckOut(this.GetOperationPoints(recursive), false);
                this.GetLatestVersion(recursive);
            }
            catch (SoapException ex)
            {
                Helpers.ExceptionLogger.ProcessDBConcurrencyException(ex, this, recursive);
            }
        }

        protected void CheckInWithoutGetLatestVersion(bool recursive, bool keepCheckOut)
        {
            // Recursive mode collects every change in the element's data branch. Otherwise only a
            // Modified row is sent, so an Added or unchanged row contributes nothing, yet its
            // operation point is still sent.
            TreeNode[] processingNodes = GetProcessingNodes();
            if (processingNodes.Length > 0)
            {
                DataSet ds = new DataSet(); ;

                foreach (TreeNode node in processingNodes)
                {
                    ControllerBase controller = (ControllerBase)node.Tag;
                    DataRow currentRow = controller.dr;
                    DataTable currentTable = currentRow.Table;
                    if (recursive)
                    {
                        DataSet currentDs = DataTraverser.GetDataBranch(currentRow).GetChanges();
                        if (currentDs != null) ds.Merge(currentDs);
                    }
                    else if (currentRow.RowState == DataRowState.Modified)
                    {
                        // Clone copies only the schema, so the copy carries this one row and
                        // leaves the rest of the table out.
                        DataTable newTable = currentTable.Clone();
                        DataRow newRow = newTable.NewRow();
                        newRow.ItemArray = currentRow.ItemArray;
                        newTable.Rows.Add(newRow);
                        // The copy is accepted and then marked Modified before it is merged, so the
                        // service sees an update rather than an insert.
                        newRow.AcceptChanges();
                        newRow.SetModified();
                        ds.Merge(newTable);
                    }
                }
                // Field checks run on the combined set using the first node's connection.
                ConnectionController.GetConnectionController(processingNodes[0]).CheckFields(ds);
                try
                {
                    WebService.CheckIn(ds, this.GetOperationPoints(recursive), keepCheckOut);
                }
                catch (SoapException ex)
                {
                    Helpers.ExceptionLogger.ProcessDBConcurrencyException(ex, this, recursive);
                }
            }
        }

        public void CheckIn(bool recursive, bool keepCheckOut)
        {
            // The refresh runs even when a SoapException from check-in was handled.
            CheckInWithoutGetLatestVersion(recursive, keepCheckOut);
            this.GetLatestVersion(recursive);
        }

        public abstract bool CanDragDrop
        {
            get;
        }

        public abstract void CreateSourceFiles();

        public abstract List<Document> GetChangedSourceFiles(TreeNode controllersNode);
    }
}
