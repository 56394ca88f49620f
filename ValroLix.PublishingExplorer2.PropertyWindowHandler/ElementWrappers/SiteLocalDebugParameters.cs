/*
 * Keeps per-site local upload settings in a SITES_CUSTOM_PROPS table stored inside the caller's
 * DataSet, so the values last as long as that DataSet. Every getter and setter goes through
 * siteProperties, which in turn goes through propertiesTable. The table is created on first use
 * and a site's row on its first lookup, so even a read adds a row. Getters turn DBNull into an
 * empty string or false, so callers never see DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    public static class SiteLocalDebugParameters
    {
        private static DataTable propertiesTable(DataSet localDataCache, UInt64 siteId)
        {
            DataTable table = localDataCache.Tables["SITES_CUSTOM_PROPS"];
            if (table == null)
            {
                table = new DataTable("SITES_CUSTOM_PROPS");
                // Column types are copied from the SITES table, so that table and its UPLOAD_URL,
                // upload_url_prefix and use_absolute_upload_url columns must exist before first
                // use; USE_LOCAL_UPLOAD_VARIABLES also takes its type from
                // use_absolute_upload_url.
                table.Columns.Add("SITE_ID", localDataCache.Tables["SITES"].Columns["SITE_ID"].DataType);
                table.Columns.Add("LOCAL_UPLOAD_URL", localDataCache.Tables["SITES"].Columns["UPLOAD_URL"].DataType);
                table.Columns.Add("LOCAL_UPLOAD_URL_PREFIX", localDataCache.Tables["SITES"].Columns["upload_url_prefix"].DataType);
                table.Columns.Add("LOCAL_USE_ABSOLUTE_UPLOAD_URL", localDataCache.Tables["SITES"].Columns["use_absolute_upload_url"].DataType);
                table.Columns.Add("USE_LOCAL_UPLOAD_VARIABLES", localDataCache.Tables["SITES"].Columns["use_absolute_upload_url"].DataType);
                localDataCache.Tables.Add(table);
            }

            return table;
        }
        private static DataRow siteProperties(DataSet localDataCache, UInt64 siteId)
        {
            DataTable table = propertiesTable(localDataCache, siteId);

            DataRow row = null;
            // The id is written into the filter text, as in "SITE_ID = 42", and if several rows
            // match, only the first is used.
            DataRow[] rows = table.Select("SITE_ID = " + siteId.ToString());
            if (rows.Length == 0)
            {
                List<object> newRowValues = new List<object>();
                newRowValues.Add(siteId);
                newRowValues.Add(String.Empty);
                // Only SITE_ID and LOCAL_UPLOAD_URL get values here; the other columns of the new
                // row stay DBNull until a setter fills them, and the getters below read DBNull as
                // false or an empty string.
                row = table.Rows.Add(newRowValues.ToArray());
            }
            else
            {
                row = rows[0];
            }

            return row;
        }
        public static String getLocalUploadURL(DataSet localDataCache, UInt64 siteId)
        {
            DataRow row = siteProperties(localDataCache, siteId);
            // A row created by siteProperties already holds an empty string here, so this check
            // covers only rows that entered the table with no URL value.
            if (row["LOCAL_UPLOAD_URL"] == System.DBNull.Value)
			{
				return String.Empty;
			}
			return Convert.ToString(row["LOCAL_UPLOAD_URL"]);
		}

		public static void setLocalUploadURL(DataSet localDataCache, UInt64 siteId, String value)
		{
			DataRow row = siteProperties(localDataCache, siteId);
			row["LOCAL_UPLOAD_URL"] = Convert.ToString(value);
		}

		public static String getLocalUploadURLPrefix(DataSet localDataCache, UInt64 siteId)
		{
			DataRow row = siteProperties(localDataCache, siteId);
            if (row["LOCAL_UPLOAD_URL_PREFIX"] == System.DBNull.Value)
			{
				return String.Empty;
			}
			return Convert.ToString(row["LOCAL_UPLOAD_URL_PREFIX"]);
		}

		public static void setLocalUploadURLPrefix(DataSet localDataCache, UInt64 siteId, String value)
		{
			DataRow row = siteProperties(localDataCache, siteId);
			row["LOCAL_UPLOAD_URL_PREFIX"] = Convert.ToString(value);
		}

		public static Boolean getLocalUseAbsoluteUploadURL(DataSet localDataCache, UInt64 siteId)
		{
			DataRow row = siteProperties(localDataCache, siteId);
			if (row["LOCAL_USE_ABSOLUTE_UPLOAD_URL"] == System.DBNull.Value)
			{
				return false;
			}
			return Convert.ToBoolean(row["LOCAL_USE_ABSOLUTE_UPLOAD_URL"]);
		}

		public static void setLocalUseAbsoluteUploadURL(DataSet localDataCache, UInt64 siteId, Boolean value)
		{
			DataRow row = siteProperties(localDataCache, siteId);
			row["LOCAL_USE_ABSOLUTE_UPLOAD_URL"] = Convert.ToBoolean(value);
		}
        
        public static Boolean getUseLocalUploadVariables(DataSet localDataCache, UInt64 siteId)
        {
            DataRow row = siteProperties(localDataCache, siteId);
            if (row["USE_LOCAL_UPLOAD_VARIABLES"] == System.DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(row["USE_LOCAL_UPLOAD_VARIABLES"]);
        }

        public static void setUseLocalUploadVariables(DataSet localDataCache, UInt64 siteId, Boolean value)
        {
            DataRow row = siteProperties(localDataCache, siteId);
            row["USE_LOCAL_UPLOAD_VARIABLES"] = Convert.ToBoolean(value);
        }
    }
}
