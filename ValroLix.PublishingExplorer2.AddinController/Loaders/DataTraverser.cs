/*
 * Walks a DataRow and the rows below it through the DataSet's child relations. Traverse builds
 * tree nodes through a load strategy. The other public methods copy the branch into a new DataSet,
 * count its rows, or delete it, each recursing depth first. Rows of Page_Objects and
 * Template_Objects also bring along the rows with the same OBJECT_ID in the parameter tables,
 * which no relation reaches.
 */
using System.Collections.Generic;

namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
	using System.Windows.Forms;
	using System.Data;
	using Controllers;

    static class DataTraverser
    {
		/// <summary>
		/// These tables are matched on OBJECT_ID and are copied and removed together with their
		/// object row; each one is looked up by name in the source DataSet.
		/// </summary>
		public static string[] ObjectParametersTableNames = { "CONTAINER", "CONTENT_FORM", "OBJECT_VALUES", "objects_status" };

        /// <summary>
        /// Only the first column pair of the relation is used, and the value is not quoted: a
        /// parent value of 5 with child column PARENT_ID gives "PARENT_ID=5".
        /// </summary>
        private static string GetExpressionToSelectChildren(DataRow dr, DataRelation childRelation)
        {
            string column = childRelation.ChildColumns[0].ColumnName;
            string value = dr[childRelation.ParentColumns[0].ColumnName].ToString();
            return string.Format("{0}={1}", column, value);
        }

        public static void Traverse(ILoadStrategy loadStrategy, DataRow dr, bool acceptChanges)
        {
            // A null node skips this row and all of its children.
            TreeNode tn = loadStrategy.LoadElement(dr); 

            if (tn != null)
            {
                var controller = tn.Tag as ElementController;
            	if(controller != null)
            	{
            		controller.CreatePathHelper();
            		controller.CreateAssembleControllerWrapper();
            	}

            	foreach (DataRelation childRelation in dr.Table.ChildRelations)
                {
                    string childTableName = childRelation.ChildTable.TableName;
                    DataTable childTable = dr.Table.DataSet.Tables[childTableName];
                    DataRow[] childRows = childTable.Select(GetExpressionToSelectChildren(dr, childRelation));

                    bool isFields = childTableName.Contains("_Fields");
                    bool anyChildRows = childRows.Length > 0;

                    // Tables whose name contains "_Fields" get a group node only when they have
                    // matching rows; any other table always gets one, even when it is empty.
                    if ((isFields && anyChildRows) || !isFields)
                    {
                        TreeNode groupTreeNode = LoaderStrategy.AddGroupTreeNode(tn, childTableName, true);

                        if (anyChildRows)
                        {
                            ElementLoader childLoader = new ElementLoader(groupTreeNode);
                            childLoader.SetAcceptChanges(acceptChanges);

                            foreach (DataRow childRow in childRows)
                            {
                                childLoader.Load(childRow);
                            }
                        }
                    }
                }

				if (controller != null)
				{
					// This runs after every child group has been loaded, so the controller sees
					// the complete subtree.
					controller.CreateSourceFiles();
				}            
            }
        }

        private static void AddRow(DataTable branchTable, DataRow originRow)
        {
            DataRow newRow = branchTable.NewRow();
            newRow.ItemArray = originRow.ItemArray;
            branchTable.Rows.Add(newRow);
            // AcceptChanges makes the copy Unchanged, and SetModified then restores Modified; an
            // origin row that is Added ends up Unchanged here.
            newRow.AcceptChanges();
            if (originRow.RowState == DataRowState.Modified)
                newRow.SetModified();
        }

		private static void GetDataBranch(DataSet ds, DataRow dr)
		{
			if (dr.Table.TableName == "Page_Objects" || dr.Table.TableName == "Template_Objects")
			{
				var expr = string.Format("OBJECT_ID = {0}", dr["OBJECT_ID"]);
				var originDs = dr.Table.DataSet;
				foreach (var tableName in ObjectParametersTableNames)
				{
					var originTable = originDs.Tables[tableName];
					if(!ds.Tables.Contains(tableName))
					{
						// Clone copies only the schema; rows for this object are added below.
						ds.Tables.Add(originTable.Clone());
					}
					foreach (var objRow in originTable.Select(expr))
					{
						var newRow = ds.Tables[tableName].Rows.Add(objRow.ItemArray);
						newRow.AcceptChanges();
						// Unlike AddRow, an Added origin row also becomes Modified in the copy.
						if (objRow.RowState == DataRowState.Modified || objRow.RowState == DataRowState.Added)
						{
							newRow.SetModified();
						}
					}
				}
			}

			foreach (DataRelation rel in dr.Table.ChildRelations)
            {
                DataTable childTable = ds.Tables[rel.ChildTable.TableName];

                // Each child table is cloned on first use, so later rows of the same table reuse
                // it.
                if (childTable == null)
                {
                    childTable = rel.ChildTable.Clone();
                    ds.Tables.Add(childTable);
                }

                foreach (DataRow childRow in dr.GetChildRows(rel))
                {
                    AddRow(childTable, childRow);
                    GetDataBranch(ds, childRow);
                }   
            }
        }

        public static DataSet GetDataBranch(DataRow dr)
        {
            DataSet ds = new DataSet();
            DataTable t = dr.Table.Clone();
            ds.Tables.Add(t);
			// The root table's schema is in place before the root row is copied and the recursion
			// starts.
			ds.AcceptChanges();

            AddRow(t, dr);
            GetDataBranch(ds, dr);
            return ds;
        }

        public static int Count(DataRow dr)
        {
            // The row counts itself, so a leaf gives 1 and a row with two leaf children gives 3.
            int count = 1;

            foreach (DataRelation rel in dr.Table.ChildRelations)
            {
                foreach (DataRow child in dr.GetChildRows(rel))
                {
                    count += Count(child);
                }   
            }
            return count;
        }

        public static void RemoveBranch(DataRow dr)
        {
			// Descendants are removed before their parent.
			foreach (DataRelation rel in dr.Table.ChildRelations)
			{
				foreach (DataRow childRow in dr.GetChildRows(rel))
				{
					RemoveBranch(childRow);
				}
			}
            if (dr.Table.TableName == "Page_Objects" || dr.Table.TableName == "Template_Objects")
            {
                var expr = string.Format("OBJECT_ID = {0}", dr["OBJECT_ID"]);
            	var ds = dr.Table.DataSet;
            	//удаление зависимых данных из _Objects
                foreach (var tableName in ObjectParametersTableNames)
            	{
            		foreach (DataRow objRow in ds.Tables[tableName].Select(expr))
                	{
                    	// Rows.Remove takes the row out of its table instead of marking it
                    	// Deleted, so the deletion is not kept as a pending change.
                    	objRow.Table.Rows.Remove(objRow);
                	}	
            	}
            }
            dr.Table.Rows.Remove(dr);
        }
    }
}
