/*
 * Folds a newly loaded DataSet into the cached one in three steps. First, reference tables from a
 * fixed list are dropped from the cache when the new data also has them, so the final merge brings
 * in the new copy whole. Next, each object-parameter table listed by DataTraverser is cleaned and
 * pre-merged. Last, DataSet.Merge copies whatever is left in newData over the cache. newData is
 * changed along the way, because tables and rows handled early are removed from it.
 */
#region using and pragma
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using ValroLix.PublishingExplorer2.AddinController.Loaders;

#endregion

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
	internal static class DataMerger
	{
        public static void ClearObjectParametersFantomRows(DataTable dt)
        {
            // A null or empty table is left as is. Select returns a separate array, so removing
            // rows does not disturb the loop.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Select("OBJECT_ID = -1"))
                    dt.Rows.Remove(dr);
            }
        }

		[Conditional("DEBUG")]
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        static void ProcessMergingDataError(DataSet currentData, Exception ex)
        {
				StringBuilder errorInfo = new StringBuilder("MERGING DATA ERROR!" + Environment.NewLine);
				foreach (DataTable dt in currentData.Tables)
				{
					if (dt.HasErrors)
					{
						errorInfo.AppendLine(string.Format("Table name: {0}", dt.TableName));
						foreach (DataRow dr in dt.GetErrors())
						{
							if (dt.PrimaryKey != null && dt.PrimaryKey.Length == 1)
								errorInfo.AppendLine(string.Format("\tData row id: {0}", dr[dt.PrimaryKey[0].ColumnName]));
						}
					}
				}
				AddinManager.RegisterException(new Exception(errorInfo.ToString(), ex));
        }

        /// <summary>
        /// Merging a table without a primary key would append every incoming row. For such tables,
        /// incoming rows the cache already holds are deleted from newData instead. Keyed tables are
        /// merged here and then taken out of newData, so the final DataSet.Merge does not handle
        /// them again.
        /// </summary>
        static void ProcessMergeObjectParametersTable(DataTable objectParametersTable, DataSet newData)
        {
            ClearObjectParametersFantomRows(objectParametersTable);
            if (newData.Tables.Contains(objectParametersTable.TableName))
            {
                if (objectParametersTable.PrimaryKey.Length == 0)
                {
                    string whereFilter;
                    foreach (DataRow dr in newData.Tables[objectParametersTable.TableName].Select())
                    {
                        whereFilter = string.Empty;
                        // An incoming objects_status row with OBJECT_ID 7 and STATUS_TYPE_ID 2 is
                        // dropped when the cache already has that pair. For keyless tables other
                        // than these two, the filter stays empty and every incoming row is kept.
                        if (objectParametersTable.TableName == "OBJECT_VALUES")
                            whereFilter = string.Format("[OBJECT_ID] = {0}", dr["OBJECT_ID"]);
                        else if (objectParametersTable.TableName == "objects_status")
                            whereFilter = string.Format("[OBJECT_ID] = {0} AND [STATUS_TYPE_ID] = {1}", dr["OBJECT_ID"], dr["STATUS_TYPE_ID"]);

                        if (!string.IsNullOrEmpty(whereFilter) && objectParametersTable.Select(whereFilter).Length > 0)
                            dr.Table.Rows.Remove(dr);
                    }
                }
                else
                {
                    objectParametersTable.Merge(newData.Tables[objectParametersTable.TableName], false);
                    newData.Tables.Remove(objectParametersTable.TableName);
                }
            }
        }
        
        public static void Merge(DataSet currentData, DataSet newData)
        {
            string[] replacedTableNames = new string[]{"CHARSET", "LOCALE", "NET_LANGUAGES", "OBJECT_TYPE", "USERS", "OBJECT_FORMAT", "Page_Object_Fields", "Template_Object_Fields", "CONTENT", "CONTENT_ATTRIBUTE"};
            foreach (string tName in replacedTableNames)
            {
                if (currentData.Tables.Contains(tName) && newData.Tables.Contains(tName))
                {
                    DataTable tableForRemove = currentData.Tables[tName];
                    // CanRemove is false when the table takes part in a relation or constraint.
                    // Such a table stays in the cache and its rows are merged instead of replaced.
                    if (currentData.Tables.CanRemove(tableForRemove))
                        currentData.Tables.Remove(tableForRemove);
                }
            }
            foreach (string tName in DataTraverser.ObjectParametersTableNames)
            {
                if (currentData.Tables.Contains(tName))
                    ProcessMergeObjectParametersTable(currentData.Tables[tName], newData);
            }
            try
            {
                // With preserveChanges false, incoming values overwrite the cached values of rows
                // matched by primary key.
                currentData.Merge(newData, false);
            }
            catch (Exception)
            {
                throw;
            }
        }
	}
}
