/*
 * Builds rows in DataTables supplied by the caller from the tables of a cached DataSet. It filters
 * cache tables with DataTable.Select expressions and then copies or recombines the matched values.
 * Most methods walk a chain of lookups, such as site to templates to objects to statuses, and copy
 * each stage into an empty Clone of the cache table so the next stage can select from the narrowed
 * set. FillTableCompletely is the shared copy step. The constructor and controls methods instead
 * build one wide row by hand, so the result table's columns must be in exactly the order the
 * values are added. A missing required cache table raises an exception, while a missing object
 * formats table shows a message box and leaves the result table unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;

namespace ValroLix.PublishingExplorer2.AddinController {
    /// <summary>
    /// All members are static and the class holds no fields, so calls are independent of each
    /// other; every result goes into the DataTable the caller passes in.
    /// </summary>
    public static class TablesAdaptor {

        /// <summary>
        /// Appends to resultTable a copy of every cacheTable row that matches selectString, taking
        /// values in the source column order. resultTable therefore needs at least as many columns
        /// as cacheTable, in matching order and of compatible types. Rows are only ever added, so
        /// repeated calls into the same result accumulate.
        /// </summary>
        static void FillTableCompletely(DataTable cacheTable, DataTable resultTable, string selectString) {
            // A null table here means the name was not found in the cache DataSet; callers that
            // pass cacheDataSet.Tables[name] straight in rely on this check for their error.
            if (cacheTable == null) {
                throw new Exception("Table is absent in local data cache. Operation aborted.");
            }
            // An empty selectString makes Select return all rows, which is how the statuses and
            // workflow fillers copy a whole table.
            DataRow[] rows = cacheTable.Select(selectString);
            List<object> rowValues = new List<object>();
            foreach (DataRow row in rows) {
                // row.Table is cacheTable, so values are read in the cache table's column order;
                // with 5 cache columns, each added row gets an array of 5 values.
                foreach (DataColumn column in row.Table.Columns) {
                    rowValues.Add(row[column]);
                }
                // DataRowCollection.Add throws an ArgumentException if the array is longer than
                // resultTable's column count; a shorter array leaves the remaining columns at
                // their defaults.
                resultTable.Rows.Add(rowValues.ToArray());
                // The list is reused across rows, so it must be emptied before the next row's
                // values are gathered.
                rowValues.Clear();
            }

        }

        #region FillConstructorTableForPage
        /// <summary>
        /// Adds one wide row describing a page. The row holds the page's Template_Pages row, then
        /// its template row minus several columns, then its site row with some values replaced by
        /// the live-site arguments or by local debug settings, and finally four charset and
        /// viewstate columns. Each lookup takes the first match, and Select(...)[0] throws
        /// IndexOutOfRangeException when the page, template or site is not in the cache.
        /// </summary>
        public static void FillConstructorTableForPage(DataSet cacheDataSet, DataTable resultTable, short pageId, string siteDNS, string siteVirtualRoot, string siteDirectory, string siteAssemblyFilesLocation) {
            // Each of the three cache tables is checked before it is used, so a missing one aborts
            // the method before any value is collected.
            DataTable tableCachePageTemplates = cacheDataSet.Tables[SqlHelper.table_Template_Pages];
            if(tableCachePageTemplates == null) {
                throw new Exception("Table "+SqlHelper.table_Template_Pages+" is absent in local data cache. Operation aborted.");
            }
            // The filter is built as "column = value"; for pageId 12 it compares the page id
            // column with 12, and only the first matching row is used.
            DataRow rowCachePageTemplates = tableCachePageTemplates.Select(string.Format("{0} = {1}", SqlHelper.column_PageId, pageId))[0];
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            // The template is found through the template id stored in the page row, so a page
            // whose template is missing from the templates table stops here.
            DataRow rowCacheTemplates = tableCacheTemplates.Select(string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, rowCachePageTemplates[SqlHelper.column_PageTemplateId]))[0];
            DataTable tableCacheSites = cacheDataSet.Tables[SqlHelper.table_Sites];
            if (tableCacheSites == null) {
                throw new Exception("Table " + SqlHelper.table_Sites + " is absent in local data cache. Operation aborted.");
            }
            // The site comes from the site id stored in the template row, which completes the
            // page, template, site chain.
            DataRow rowCacheSites = tableCacheSites.Select(string.Format("{0} = {1}", SqlHelper.column_SiteId, rowCacheTemplates[SqlHelper.column_SiteId]))[0];
        //Composite selection of TEMPLATE_PAGE and TEMPLATE cache rows
            List<object> itemArray = new List<object>();
            // The single index i is shared by the three column loops, and each loop resets it to
            // 0.
            int i;
            // Every page column is copied in table order, so these values come first in the output
            // row.
            for (i = 0; i < tableCachePageTemplates.Columns.Count; i++) {
                itemArray.Add(rowCachePageTemplates[i]);
            }
            for (i = 0; i < tableCacheTemplates.Columns.Count; i++) {
                // The lowered column name is compared with SqlHelper constants, so a case only
                // matches when its constant is lower case. A skipped column adds nothing, which
                // moves every later value one position to the left in the output row.
                switch (tableCacheTemplates.Columns[i].ColumnName.ToLower()) {
                    // The template id is skipped because the same id is already among the page
                    // row's values. The other cases drop the description, created, modified, lock,
                    // viewstate and assembly columns named by those constants.
                    case SqlHelper.column_PageTemplateId:
                        continue;
                    case SqlHelper.column_Description:
                        continue;
                    case SqlHelper.column_Created:
                        continue;
                    case SqlHelper.column_Modified:
                        continue;
                    case SqlHelper.column_LastModifiedBy:
                        continue;
                    case SqlHelper.column_LockedBy:
                        continue;
                    case SqlHelper.column_Locked:
                        continue;
                    case SqlHelper.column_EnableViewstate:
                        continue;
                    case SqlHelper.column_AssemblyInLive:
                        continue;
                    case SqlHelper.column_AssemblyInStage:
                        continue;
                }
                // A column that matches no case falls out of the switch and is copied unchanged by
                // index.
                itemArray.Add(rowCacheTemplates[i]);
            }
        //Composite selection of SITE and TEMPLATE cache rows
            bool useLocalUploadVariables;
            bool localUseAbsoluteUploadURL;
            string localUploadURL;
            string localUploadURLPrefix;

            // The site id from the template row keys the four SiteLocalDebugParameters lookups
            // below. Their results decide whether the upload columns come from the cache row or
            // from local settings.
            uint siteid = System.Convert.ToUInt32(rowCacheTemplates[SqlHelper.column_SiteId]);
            useLocalUploadVariables = SiteLocalDebugParameters.getUseLocalUploadVariables(cacheDataSet, siteid);
            localUploadURL = SiteLocalDebugParameters.getLocalUploadURL(cacheDataSet, siteid);
            localUploadURLPrefix = SiteLocalDebugParameters.getLocalUploadURLPrefix(cacheDataSet, siteid);
            localUseAbsoluteUploadURL = SiteLocalDebugParameters.getLocalUseAbsoluteUploadURL(cacheDataSet, siteid);

            // Unlike the template loop, several site cases substitute a value instead of skipping.
            // Each substituting case must add exactly one value to keep the output aligned with
            // the result table's columns.
            for (i = 0; i < tableCacheSites.Columns.Count; i++) {
                switch (tableCacheSites.Columns[i].ColumnName.ToLower()) {
                    case SqlHelper.column_SiteId:
                        continue;
                    case SqlHelper.column_Description:
                        continue;
                    case SqlHelper.column_Created:
                        continue;
                    case SqlHelper.column_Modified:
                        continue;
                    case SqlHelper.column_LastModifiedBy:
                        continue;
                    case SqlHelper.column_LockedBy:
                        continue;
                    case SqlHelper.column_Locked:
                        continue;
                    case SqlHelper.column_EnableViewstate:
                        continue;
                    // The live flag is always written as the string "1", whatever the cached site
                    // row holds.
                    case SqlHelper.column_IsLive:
                        itemArray.Add("1");
                        continue;
                    // The DNS value comes from the siteDNS argument, not from the cache row.
                    case SqlHelper.column_SiteDns:
                        itemArray.Add(siteDNS);
                        continue;
                    // With local upload variables on, the local absolute-URL flag is written as 1
                    // or 0; otherwise 1 is written whatever the cache holds. These values are
                    // ints, unlike the string "1" used for the live flag.
                    case SqlHelper.column_UseAbsoluteUploadUrl:
                        if (useLocalUploadVariables == true)
                            itemArray.Add(localUseAbsoluteUploadURL ? 1 : 0);
                        else
                            itemArray.Add(1);
                        continue;
                    // The virtual root, directory and assembly path columns take the caller's
                    // arguments in place of the cached values.
                    case SqlHelper.column_LiveVirtualRoot:
                        itemArray.Add(siteVirtualRoot);
                        continue;
                    case SqlHelper.column_LiveDirectory:
                        itemArray.Add(siteDirectory);
                        continue;
                    case SqlHelper.column_AssemblyPath:
                        itemArray.Add(siteAssemblyFilesLocation);
                        continue;
                    case SqlHelper.column_UploadUrlPrefix:
                        string website;
                        website = string.Empty;

                        if (useLocalUploadVariables == true)
                            website = localUploadURLPrefix;
                        else {
                            // Both conditions read the original cache row, so the 1 written for
                            // the absolute flag above has no effect on this choice.
                            if ((rowCacheSites[SqlHelper.column_UseAbsoluteUploadUrl].ToString().Equals("1")) && (rowCacheSites[SqlHelper.column_UploadUrlPrefix].ToString().Length > 0)) {
                                website = rowCacheSites[SqlHelper.column_UploadUrlPrefix].ToString();
                            }
                            else {
                                website = rowCacheSites[SqlHelper.column_SiteDns].ToString();
                            }
                        }
                        if (website.IndexOf("http:") >= 0) {
                            itemArray.Add(website);
                        }
                        else {
                            itemArray.Add(string.Format("http://{0}", website));
                        }
                        continue;
                    // The site name column also receives siteVirtualRoot, so it carries the same
                    // value as the live virtual root column.
                    case SqlHelper.column_SiteName:
                        itemArray.Add(siteVirtualRoot);
                        continue;
                    // With local variables off, the cached value is read by the literal column
                    // name "UPLOAD_URL" rather than through a SqlHelper constant.
                    case SqlHelper.column_SiteUploadUrl:
                        if (useLocalUploadVariables == true)
                            itemArray.Add(localUploadURL);
                        else
                            itemArray.Add(rowCacheSites["UPLOAD_URL"].ToString());
                        continue;
                }
                // Site columns without a case are copied unchanged by index.
                itemArray.Add(rowCacheSites[i]);
            }
        //Adding simple columns that were not mentioned in previous cycle
            itemArray.Add(rowCachePageTemplates["charset"]);
            itemArray.Add(rowCacheTemplates["charset"]);
            itemArray.Add(rowCachePageTemplates["enable_viewstate"]);
            itemArray.Add(rowCacheTemplates["enable_viewstate"]);

            // The values array must line up one to one with resultTable's columns; an array longer
            // than the column count makes Rows.Add throw.
            resultTable.Rows.Add(itemArray.ToArray());
        }
        #endregion
        
        #region FillConstructorTableForTemplate
        /// <summary>
        /// Adds one wide row for a template on its own. The row holds the full template row, then
        /// the site row with the same substitutions as the page version, then the template's
        /// charset and viewstate values. A missing template or site raises IndexOutOfRangeException
        /// from the [0] lookup.
        /// </summary>
        public static void FillConstructorTableForTemplate(DataSet cacheDataSet, DataTable resultTable, short templateId, string siteDNS, string siteVirtualRoot, string siteDirectory, string siteAssemblyFilesLocation) {
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            // templateId is matched against the template id column, and only the first match is
            // used.
            DataRow rowCacheTemplates = tableCacheTemplates.Select(string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, templateId))[0];
            DataTable tableCacheSites = cacheDataSet.Tables[SqlHelper.table_Sites];
            if (tableCacheSites == null) {
                throw new Exception("Table " + SqlHelper.table_Sites + " is absent in local data cache. Operation aborted.");
            }
            DataRow rowCacheSites = tableCacheSites.Select(string.Format("{0} = {1}", SqlHelper.column_SiteId, rowCacheTemplates[SqlHelper.column_SiteId]))[0];
        //Composite selection of TEMPLATE cache row with itself
            List<object> itemArray = new List<object>();
            int i;
            // Unlike the page version, no template columns are skipped here, so the output starts
            // with every template column in table order.
            for (i = 0; i < tableCacheTemplates.Columns.Count; i++) {
                itemArray.Add(rowCacheTemplates[i]);
            }
        //Composite selection of SITE and TEMPLATE cache rows
            bool useLocalUploadVariables, localUseAbsoluteUploadURL;
            string localUploadURL, localUploadURLPrefix;
            // This is the same local debug lookup as for pages, keyed by the template's site id.
            uint siteid = System.Convert.ToUInt32(rowCacheTemplates[SqlHelper.column_SiteId]);
            useLocalUploadVariables = SiteLocalDebugParameters.getUseLocalUploadVariables(cacheDataSet, siteid);
            localUploadURL = SiteLocalDebugParameters.getLocalUploadURL(cacheDataSet, siteid);
            localUploadURLPrefix = SiteLocalDebugParameters.getLocalUploadURLPrefix(cacheDataSet, siteid);
            localUseAbsoluteUploadURL = SiteLocalDebugParameters.getLocalUseAbsoluteUploadURL(cacheDataSet, siteid);
            // The cases match the page version's one for one. A change made in only one of them
            // puts the two row layouts out of step.
            for (i = 0; i < tableCacheSites.Columns.Count; i++) {
                switch (tableCacheSites.Columns[i].ColumnName.ToLower()) {
                    case SqlHelper.column_SiteId:
                        continue;
                    case SqlHelper.column_Description:
                        continue;
                    case SqlHelper.column_Created:
                        continue;
                    case SqlHelper.column_Modified:
                        continue;
                    case SqlHelper.column_LastModifiedBy:
                        continue;
                    case SqlHelper.column_LockedBy:
                        continue;
                    case SqlHelper.column_Locked:
                        continue;
                    case SqlHelper.column_EnableViewstate:
                        continue;
                    case SqlHelper.column_IsLive:
                        itemArray.Add("1");
                        continue;
                    case SqlHelper.column_SiteDns:
                        itemArray.Add(siteDNS);
                        continue;
                    case SqlHelper.column_UseAbsoluteUploadUrl:
                        if (useLocalUploadVariables == true)
                            itemArray.Add(localUseAbsoluteUploadURL ? 1 : 0);
                        else
                            itemArray.Add(1);
                        continue;
                    case SqlHelper.column_LiveVirtualRoot:
                        itemArray.Add(siteVirtualRoot);
                        continue;
                    case SqlHelper.column_LiveDirectory:
                        itemArray.Add(siteDirectory);
                        continue;
                    case SqlHelper.column_AssemblyPath:
                        itemArray.Add(siteAssemblyFilesLocation);
                        continue;
                    case SqlHelper.column_UploadUrlPrefix:
                        string website;

                        website = string.Empty;

                        if (useLocalUploadVariables == true)
                            website = localUploadURLPrefix;
                        else {
                            if ((rowCacheSites[SqlHelper.column_UseAbsoluteUploadUrl].ToString().Equals("1")) && (rowCacheSites[SqlHelper.column_UploadUrlPrefix].ToString().Length > 0)) {
                                website = rowCacheSites[SqlHelper.column_UploadUrlPrefix].ToString();
                            }
                            else {
                                website = rowCacheSites[SqlHelper.column_SiteDns].ToString();
                            }
                        }
                        if (website.IndexOf("http:") >= 0) {
                            itemArray.Add(website);
                        }
                        else {
                            itemArray.Add(string.Format("http://{0}", website));
                        }
                        continue;
                    case SqlHelper.column_SiteName:
                        itemArray.Add(siteVirtualRoot);
                        continue;
                    // As for pages, this is the local upload URL or the cached UPLOAD_URL value.
                    case SqlHelper.column_SiteUploadUrl:
                        if (useLocalUploadVariables == true)
                            itemArray.Add(localUploadURL);
                        else
                            itemArray.Add(rowCacheSites["UPLOAD_URL"].ToString());
                        continue;
                }
                itemArray.Add(rowCacheSites[i]);
            }
        //Adding simple columns that were not mentioned in previous cycle
            itemArray.Add(rowCacheTemplates["charset"]);
            itemArray.Add(rowCacheTemplates["enable_viewstate"]);

            resultTable.Rows.Add(itemArray.ToArray());
        }
        #endregion


        #region FillStatusesTable
        /// <summary>
        /// Copies every row of the status types table, since the empty filter selects all rows; a
        /// missing table makes FillTableCompletely throw its generic message.
        /// </summary>
        public static void FillStatusesTable(DataSet cacheDataSet, DataTable resultTable) {
            FillTableCompletely(cacheDataSet.Tables[SqlHelper.table_statusTypes], resultTable, string.Empty);
        }
        #endregion
        
        #region FillTemplatesTable
        /// <summary>
        /// Copies the templates that belong to siteId, keeping the template table's full column
        /// layout.
        /// </summary>
        public static void FillTemplatesTable(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            FillTableCompletely(cacheDataSet.Tables[SqlHelper.table_templates], resultTable, string.Format("{0} = {1}", SqlHelper.column_SiteId, siteId));
            
        }
        #endregion
        
        #region FillContainerStatusesTableForTemplate
        /// <summary>
        /// Container statuses are reached through the template objects table.
        /// </summary>
        public static void FillContainerStatusesTableForTemplate(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            FillContainerStatusesTable(cacheDataSet, resultTable, siteId, SqlHelper.table_templateObjects);
        }
        #endregion

        #region FillContainerStatusesTableForPage
        /// <summary>
        /// Container statuses are reached through the page objects table.
        /// </summary>
        public static void FillContainerStatusesTableForPage(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            FillContainerStatusesTable(cacheDataSet, resultTable, siteId, SqlHelper.table_pageObjects);
        }
        #endregion

        #region FillContainerStatusesTable
        /// <summary>
        /// Walks from site to templates to objects to container statuses. Templates with the site
        /// id are copied into a clone, then each such template's objects into a second clone, and
        /// then each such object's statuses are appended to resultTable. For a site with 2
        /// templates holding 3 and 4 objects, FillTableCompletely runs once for the templates,
        /// twice for the objects and 7 times for the statuses.
        /// </summary>
        static void FillContainerStatusesTable(DataSet cacheDataSet, DataTable resultTable, short siteId, string objectsTableName) {
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            // Clone copies only the schema, so the accepted tables start empty and hold just the
            // rows selected for this site.
            DataTable tableAcceptTemplates = tableCacheTemplates.Clone();
            FillTableCompletely(tableCacheTemplates, tableAcceptTemplates, string.Format("{0} = {1}", SqlHelper.column_SiteId, siteId));

            DataTable tableCacheObjects = cacheDataSet.Tables[objectsTableName];
            if (tableCacheObjects == null) {
                throw new Exception("Table " + objectsTableName + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptObjects = tableCacheObjects.Clone();
            foreach (DataRow row in tableAcceptTemplates.Rows) {
                FillTableCompletely(tableCacheObjects, tableAcceptObjects, string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, row[SqlHelper.column_PageTemplateId]));
            }

            // The statuses table is not checked here; if it is absent, FillTableCompletely throws
            // its generic message rather than one naming the table. An object id that appears in
            // several accepted rows has its statuses appended once for each appearance.
            foreach (DataRow row in tableAcceptObjects.Rows) {
                FillTableCompletely(cacheDataSet.Tables[SqlHelper.table_containerStatuses], resultTable, string.Format("{0} = {1}", SqlHelper.column_ObjectId, row[SqlHelper.column_ObjectId]));
            }
        }
        #endregion

        
        #region FillObjectValuesTableForTemplate
        public static void FillObjectValuesTableForTemplate(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            FillObjectValuesTable(cacheDataSet, resultTable, siteId, SqlHelper.table_templateObjects);
        }
        #endregion

        #region FillObjectValuesTableForPage
        public static void FillObjectValuesTableForPage(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            FillObjectValuesTable(cacheDataSet, resultTable, siteId, SqlHelper.table_pageObjects);
        }
        #endregion

        #region FillObjectValuesTable
        /// <summary>
        /// Follows the same walk as FillContainerStatusesTable but ends at the object values table,
        /// so resultTable needs the object values table's column layout.
        /// </summary>
        static void FillObjectValuesTable(DataSet cacheDataSet, DataTable resultTable, short siteId, string objectsTableName) {
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptTemplates = tableCacheTemplates.Clone();
            FillTableCompletely(tableCacheTemplates, tableAcceptTemplates, string.Format("{0} = {1}", SqlHelper.column_SiteId, siteId));

            DataTable tableCacheObjects = cacheDataSet.Tables[objectsTableName];
            if (tableCacheObjects == null) {
                throw new Exception("Table " + objectsTableName + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptObjects = tableCacheObjects.Clone();
            foreach (DataRow row in tableAcceptTemplates.Rows) {
                FillTableCompletely(tableCacheObjects, tableAcceptObjects, string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, row[SqlHelper.column_PageTemplateId]));
            }

            foreach (DataRow row in tableAcceptObjects.Rows) {
                FillTableCompletely(cacheDataSet.Tables[SqlHelper.table_objectValues], resultTable, string.Format("{0} = {1}", SqlHelper.column_ObjectId, row[SqlHelper.column_ObjectId]));
            }
        }
        #endregion
        
        #region FillThankYouPagesTable
        /// <summary>
        /// Lists the thank-you pages used by a site's content forms. The walk goes from the site's
        /// templates to the pages of those templates, then to the content forms whose thank-you
        /// page id is one of those pages, and adds one six-column row for each such form.
        /// </summary>
        public static void FillThankYouPagesTable(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            // Create accepting tables from cache
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptTemplates = tableCacheTemplates.Clone();
			// The narrowed template set only decides which pages are collected; the later lookups
			// go back to the full cache tables.
			FillTableCompletely(tableCacheTemplates, tableAcceptTemplates, string.Format("{0} = {1}",SqlHelper.column_SiteId, siteId));

            DataTable tableCachePageTemplates = cacheDataSet.Tables[SqlHelper.table_Template_Pages];
            if (tableCachePageTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_Template_Pages + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptPageTemplates = tableCachePageTemplates.Clone();
            foreach (DataRow row in tableAcceptTemplates.Rows) {
                // Pages are gathered per accepted template, so only pages of this site's templates
                // become candidates.
                FillTableCompletely(tableCachePageTemplates, tableAcceptPageTemplates, string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, row[SqlHelper.column_PageTemplateId]));
            }

            DataTable tableCacheContentForm = cacheDataSet.Tables[SqlHelper.table_contentForms];
            if (tableCacheContentForm == null) {
                throw new Exception("Table " + SqlHelper.table_contentForms + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContentForm = tableCacheContentForm.Clone();
            foreach (DataRow tablePageTemplateRow in tableAcceptPageTemplates.Rows) {
                // Each page id is matched against the forms' thank-you page id column. A page
                // referenced by several forms therefore yields several form rows, and each one
                // becomes its own output row.
                FillTableCompletely(tableCacheContentForm, tableAcceptContentForm, string.Format("{0} = {1}", SqlHelper.column_ThankYouPageId, tablePageTemplateRow[SqlHelper.column_PageId]));
            }

        // Composite selection of TEMPLATE_PAGE and TEMPLATE cached rows
            List<object> itemArray = new List<object>();
            foreach (DataRow tableAcceptContentFormRow in tableAcceptContentForm.Rows) {
                // The thank-you page and its template are read from the full cache tables using
                // literal column names; each Select(...)[0] throws if no row matches.
                DataRow rowThankYouPage = tableCachePageTemplates.Select(string.Format("page_id = {0}", tableAcceptContentFormRow[SqlHelper.column_ThankYouPageId]))[0];
                DataRow rowPageTemplate = tableCacheTemplates.Select(string.Format("page_template_id = {0}", rowThankYouPage[SqlHelper.column_PageTemplateId]))[0];

                // The output order is page name, page id, template folder, page folder, file name,
                // then the form's object id.
                itemArray.Add(rowThankYouPage[SqlHelper.column_PageName]);
                itemArray.Add(rowThankYouPage[SqlHelper.column_PageId]);
                itemArray.Add(rowPageTemplate[SqlHelper.column_TemplateFolder]);
                itemArray.Add(rowThankYouPage[SqlHelper.column_PageFolder]);
                itemArray.Add(rowThankYouPage[SqlHelper.column_FileName]);
                itemArray.Add(tableAcceptContentFormRow[SqlHelper.column_ObjectId]);
                resultTable.Rows.Add(itemArray.ToArray());
                // The list is cleared so the next form's row starts empty.
                itemArray.Clear();
            }
        }
        #endregion
        
        #region FillFileAttributesTable
        /// <summary>
        /// Builds rows of content attributes for a site. It takes the site's contents, then their
        /// attributes, then only attributes of types 7, 8 or 12. Finally it pairs rows within that
        /// set where one attribute's persistent_attr_id names another attribute's id.
        /// </summary>
        public static void FillFileAttributesTable(DataSet cacheDataSet, DataTable resultTable, short siteId) {
            // Create accepting tables from cache
            DataTable tableCacheContent = cacheDataSet.Tables[SqlHelper.table_contents];
            if (tableCacheContent == null) {
                throw new Exception("Table "+SqlHelper.table_contents+" is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContent = tableCacheContent.Clone();
            FillTableCompletely(tableCacheContent, tableAcceptContent, string.Format("{0} = {1}", SqlHelper.column_SiteId, siteId));

            DataTable tableCacheContentAttribute = cacheDataSet.Tables[SqlHelper.table_contentAttributes];
            if (tableCacheContentAttribute == null) {
                throw new Exception("Table " + SqlHelper.table_contentAttributes + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContentAttribute = tableCacheContentAttribute.Clone();

            // Attributes are collected content by content, so their order follows the order of the
            // site's contents.
            foreach (DataRow row in tableAcceptContent.Rows) {
                FillTableCompletely(tableCacheContentAttribute, tableAcceptContentAttribute, string.Format("{0} = {1}", SqlHelper.column_ContentId, row[SqlHelper.column_ContentId]));
            }
            DataTable tableSelectiveContentAttribute = cacheDataSet.Tables[SqlHelper.table_contentAttributes].Clone();
            // The type filter runs on the already narrowed set, so only this site's attributes of
            // types 7, 8 and 12 remain; the filter names the ATTRIBUTE_TYPE_ID column literally.
            FillTableCompletely(tableAcceptContentAttribute, tableSelectiveContentAttribute, "ATTRIBUTE_TYPE_ID in (7, 8, 12)");
            
            // Composite selection
            List<object> itemArray = new List<object>();
            // For each attribute in the set, the rows that point back to it through
            // persistent_attr_id are looked up in the same set. An attribute with no such rows
            // adds nothing, and one referenced by 3 rows adds 3 output rows.
            foreach (DataRow row in tableSelectiveContentAttribute.Rows) {
                DataRow[] rows = tableSelectiveContentAttribute.Select(string.Format("persistent_attr_id = {0}", row[SqlHelper.column_AttributeId]));
                foreach (DataRow rowPersistent in rows) {
                    // Each output row holds all columns of the referencing row in table order,
                    // then the referenced row's use-site-library value and content id, so
                    // resultTable needs the attribute columns plus two.
                    itemArray.AddRange(rowPersistent.ItemArray);
                    //item properties
                    itemArray.Add(row[SqlHelper.column_UseSiteLibrary]);
                    itemArray.Add(row[SqlHelper.column_ContentId]);
                    resultTable.Rows.Add(itemArray.ToArray());
                    itemArray.Clear();
                }
            }
        }
        #endregion

        #region FillWorkflowTable
        /// <summary>
        /// Copies every row of the table named CONTENT_WITH_WORKFLOW_MAX_STATUS; the name is a
        /// literal, not a SqlHelper constant.
        /// </summary>
        public static void FillWorkflowTable(DataSet cacheDataSet, DataTable resultTable) {
            FillTableCompletely(cacheDataSet.Tables["CONTENT_WITH_WORKFLOW_MAX_STATUS"], resultTable, string.Empty);
        }
        #endregion

        #region FillObjectsTable
        #region FillObjectsTableForPage
        /// <summary>
        /// Fills the objects table for page.
        /// </summary>
        /// <param name="cacheDataSet">The cache data set.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageId">The page id.</param>
        public static void FillObjectsTableForPage(DataSet cacheDataSet, DataTable resultTable, short siteId, short pageId) {
            // The "Page" prefix makes FillObjectsTable read the Page_Objects and
            // Page_Object_Formats tables.
            FillObjectsTable(cacheDataSet, resultTable, siteId, pageId, "Page");
        }
        #endregion

        #region FillObjectsTableForTemplate
        /// <summary>
        /// Fills the objects table for template.
        /// </summary>
        /// <param name="cacheDataSet">The cache data set.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageId">The page id.</param>
        public static void FillObjectsTableForTemplate(DataSet cacheDataSet, DataTable resultTable, short siteId, short pageId) {
            // The "Template" prefix makes FillObjectsTable read the Template_Objects and
            // Template_Object_Formats tables.
            FillObjectsTable(cacheDataSet, resultTable, siteId, pageId, "Template");
        }
        #endregion

        #region FillObjectsTable
        /// <summary>
        /// Fills the objects table.
        /// </summary>
        /// <param name="cacheDataSet">The cache data set.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageId">The page id.</param>
        /// <param name="objectsTablePrefix">"Page" or "Template", the prefix of the objects table names.</param>
        static void FillObjectsTable(DataSet cacheDataSet, DataTable resultTable, short siteId, short pageId, string objectsTablePrefix) {
            // Table names are built from the prefix, so only a prefix whose "{prefix}_Objects" and
            // "{prefix}_Object_Formats" tables exist in the cache can work.
            DataTable tableCacheObjects = cacheDataSet.Tables[string.Format("{0}_Objects", objectsTablePrefix)];
            if (tableCacheObjects == null) {
                throw new Exception("Table " + string.Format("{0}_Objects", objectsTablePrefix) + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptObjects = tableCacheObjects.Clone();
            DataTable tableCacheObjectFormats = cacheDataSet.Tables[string.Format("{0}_Object_Formats", objectsTablePrefix)];
            // A missing formats table is not fatal: a message box reports it and the method
            // returns before adding any row. Because this check comes before the templates and
            // pages checks, those tables are not checked in that case.
            if (tableCacheObjectFormats == null) {
                System.Windows.Forms.MessageBox.Show("Table "+string.Format("{0}_Object_Formats",objectsTablePrefix)+" is absent in local data cache. Process will be continued.", "Inforamtion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            DataTable tableAcceptObjectFormats = tableCacheObjectFormats.Clone();
            DataTable tableCacheTemplates = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplates == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptPageTemplates = tableCacheTemplates.Clone();
            DataTable tableCachePage = cacheDataSet.Tables[SqlHelper.table_Template_Pages];
            if (tableCachePage == null) {
                throw new Exception("Table " + SqlHelper.table_Template_Pages + " is absent in local data cache. Operation aborted.");
            }
			// Objects without a page id are taken along with those of pageId. With pageId 5, an
			// object whose page id is null and one whose page id is 5 both pass, while one with 6
			// does not.
			FillTableCompletely(tableCacheObjects, tableAcceptObjects, string.Format("{0} is null or {0} = {1}",SqlHelper.column_PageId, pageId));
            // No matching objects, or no templates for the site, leaves resultTable unchanged.
            if (tableAcceptObjects.Rows.Count == 0) {
                return;
            }
            // Only objects of this site's templates are taken: the lookup in the loop below
            // searches the site-filtered templates.
            FillTableCompletely(tableCacheTemplates, tableAcceptPageTemplates, string.Format("{0} = {1}", SqlHelper.column_SiteId, siteId));
            if (tableAcceptPageTemplates.Rows.Count == 0) {
                return;
            }
            List<object> itemArray = new List<object>();
            foreach (DataRow row in tableAcceptObjects.Rows) {
                // Formats are looked up in the full formats table by the literal object_id column,
                // and objects with no format are skipped.
                DataRow[] objectsFormatsRows = tableCacheObjectFormats.Select(string.Format("object_id = {0}", row[SqlHelper.column_ObjectId]));
                if (objectsFormatsRows.Length != 0) {
                    // The object's template must be among the site's templates; otherwise the
                    // object is skipped even when it has formats.
                    DataRow[] templatesRows = tableAcceptPageTemplates.Select(string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, row[SqlHelper.column_PageTemplateId]));
                    if (templatesRows.Length != 0) {
                        // One output row is added for each format of the object, so an object with
                        // 3 formats adds 3 rows that share the same template and object values.
                        foreach (DataRow itmRow in objectsFormatsRows) {
                            itemArray.Add(templatesRows[0][SqlHelper.column_TemplateName]);
                            itemArray.Add(templatesRows[0]["net_template_name"]);
                            itemArray.Add(templatesRows[0][SqlHelper.column_PageTemplateId]);
                            itemArray.Add(row[SqlHelper.column_PageId]);
                            itemArray.Add(row[SqlHelper.column_ObjectName]);
                            itemArray.Add(row[SqlHelper.column_ObjectId]);
                            itemArray.Add(row["net_object_name"]);
                            itemArray.Add(itmRow[SqlHelper.column_FormatName]);
                            itemArray.Add(itmRow["net_format_name"]);
                            // The tenth value comes from the object row's format id, while the
                            // format row's own id is added after the page folder as the twelfth
                            // value.
                            itemArray.Add(row[SqlHelper.column_ObjectFormatId]);
                            // The page folder is looked up only for objects that have a page id.
                            // Objects without one, or whose page is not in the cache, get null in
                            // that position so the row still holds twelve values.
                            if (DBNull.Value != row[SqlHelper.column_PageId]) {
                                DataRow[] pageRows = tableCachePage.Select(string.Format("{0} = {1}", SqlHelper.column_PageId, row[SqlHelper.column_PageId]));
                                if (pageRows.Length != 0) {
                                    itemArray.Add(pageRows[0][SqlHelper.column_PageFolder]);
                                }
                                else {
                                    itemArray.Add(null);
                                }
                            }
                            else {
                                itemArray.Add(null);
                            }
                            itemArray.Add(itmRow[SqlHelper.column_ObjectFormatId]);
                            
                            resultTable.Rows.Add(itemArray.ToArray());
                            itemArray.Clear();
                        }
                    }
                }
            }
        }
		#endregion
        #endregion

        #region FillControlsDataTableForPage
        /// <summary>
        /// Fills the controls data table.
        /// </summary>
        /// <param name="cacheDataSet">Cache data set.</param>
        public static void FillControlsDataTableForPage(DataSet cacheDataSet, DataTable resultTable, short objectFormatId) {
            // Adds one fifty-value row describing a page control chosen by object format id. The
            // format, its object and the object's template are required. The container, content
            // form and content are optional, and nulls take their places when they are absent.
            DataTable tableCacheObjects = cacheDataSet.Tables[SqlHelper.table_pageObjects];
            if (tableCacheObjects == null) {
                throw new Exception("Table " + SqlHelper.table_pageObjects + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptObjects = tableCacheObjects.Clone();
            DataTable tableCacheObjectFormats = cacheDataSet.Tables[SqlHelper.table_pageObjectFormats];
            // A missing formats table shows a message box and returns before the other tables are
            // checked, leaving resultTable unchanged.
            if(tableCacheObjectFormats == null) {
                System.Windows.Forms.MessageBox.Show("Table "+SqlHelper.table_pageObjectFormats+" is absent in local data cache. Process will be continued.", "Inforamtion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            DataTable tableAcceptObjectFormats = tableCacheObjectFormats.Clone();
            DataTable tableCacheTemplate = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplate == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptTemplate = tableCacheTemplate.Clone();
            DataTable tableCacheContainer = cacheDataSet.Tables[SqlHelper.table_containers];
            if (tableCacheContainer == null) {
                throw new Exception("Table " + SqlHelper.table_containers + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContainer = tableCacheContainer.Clone();
            DataTable tableCacheContentForm = cacheDataSet.Tables[SqlHelper.table_contentForms];
            if (tableCacheContentForm == null) {
                throw new Exception("Table " + SqlHelper.table_contentForms + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContentForm = tableCacheContentForm.Clone();
            DataTable tableCacheContent = cacheDataSet.Tables[SqlHelper.table_contents];
            if (tableCacheContent == null) {
                throw new Exception("Table " + SqlHelper.table_contents + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContent = tableCacheContent.Clone();

            // Each required stage takes the first selected row and returns early if there is none.
            // An unknown format id, a format whose object is missing, or an object whose template
            // is missing therefore ends with no row added.
            FillTableCompletely(tableCacheObjectFormats, tableAcceptObjectFormats, string.Format("{0} = {1}", SqlHelper.column_ObjectFormatId, objectFormatId));
            if (tableAcceptObjectFormats.Rows.Count == 0) {
                return;
            }
            // Only the first matching format row is used.
            DataRow rowObjectFormat = tableAcceptObjectFormats.Rows[0];
            FillTableCompletely(tableCacheObjects, tableAcceptObjects, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObjectFormat[SqlHelper.column_ObjectId]));
            if (tableAcceptObjects.Rows.Count == 0) {
                return;
            }
            DataRow rowObject = tableAcceptObjects.Rows[0];
            FillTableCompletely(tableCacheTemplate, tableAcceptTemplate, string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, rowObject[SqlHelper.column_PageTemplateId]));
            if (tableAcceptTemplate.Rows.Count == 0) {
                return;
            }
            DataRow rowPageTemplate = tableAcceptTemplate.Rows[0];
            // A container and a content form are both looked up by the object id, and either one
            // may be absent.
            FillTableCompletely(tableCacheContainer, tableAcceptContainer, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObject[SqlHelper.column_ObjectId]));
            DataRow rowContainer = null;
            if (tableAcceptContainer.Rows.Count != 0) {
                rowContainer = tableAcceptContainer.Rows[0];
            }
            FillTableCompletely(tableCacheContentForm, tableAcceptContentForm, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObject[SqlHelper.column_ObjectId]));
            DataRow rowContentForm = null;
            if (tableAcceptContentForm.Rows.Count != 0) {
                rowContentForm = tableAcceptContentForm.Rows[0];
            }
            // The content row comes from the container's content id when a container exists, else
            // from the content form's; with neither, rowContent stays null.
            if (tableAcceptContainer.Rows.Count != 0) {
                FillTableCompletely(tableCacheContent, tableAcceptContent, string.Format("{0} = {1}", SqlHelper.column_ContentId, tableAcceptContainer.Rows[0][SqlHelper.column_ContentId]));
            }
            else if (tableAcceptContentForm.Rows.Count != 0) {
                FillTableCompletely(tableCacheContent, tableAcceptContent, string.Format("{0} = {1}", SqlHelper.column_ContentId, tableAcceptContentForm.Rows[0][SqlHelper.column_ContentId]));
            }
            DataRow rowContent = null;
            if (tableAcceptContent.Rows.Count != 0) {
                rowContent = tableAcceptContent.Rows[0];
            }


            // The value layout is 8 format values, 12 object values including the null
            // placeholder, 6 template values, 4 content values, 1 form language value, 18
            // container values and the form's content id. That makes 50 values in all, which must
            // match resultTable's columns.
            List<object> row = new List<object>();
            row.Add(rowObjectFormat[SqlHelper.column_ObjectFormatId]);
            row.Add(rowObjectFormat[SqlHelper.column_FormatName]);
            row.Add(rowObjectFormat["net_format_name"]);
            row.Add(rowObjectFormat[SqlHelper.column_FormatBody]);
            row.Add(rowObjectFormat["code_behind"]);
            row.Add(rowObjectFormat["net_language_id"]);
            row.Add(rowObjectFormat[SqlHelper.column_AssemblyInLive]);
            row.Add(rowObjectFormat[SqlHelper.column_AssemblyInStage]);
            row.Add(rowObject[SqlHelper.column_ObjectId]);
            row.Add(rowObject[SqlHelper.column_ObjectFormatId]);
            row.Add(rowObject[SqlHelper.column_ObjectTypeId]);
            row.Add(rowObject[SqlHelper.column_UseDefaultValues]);
            row.Add(rowObject[SqlHelper.column_ObjectName]);
            row.Add(rowObject["net_object_name"]);
            row.Add(rowObject[SqlHelper.column_EnableViewstate]);
            row.Add(rowObject[SqlHelper.column_DisableDatabind]);
            // A null at this fixed position keeps the following object values in their columns.
            row.Add(null);
            row.Add(rowObject[SqlHelper.column_PageTemplateId]);
            row.Add(rowObject[SqlHelper.column_PageId]);
            row.Add(rowObject[SqlHelper.column_controlCustomClass]);
            row.Add(rowPageTemplate[SqlHelper.column_PageTemplateId]);
            row.Add(rowPageTemplate[SqlHelper.column_TemplateName]);
            row.Add(rowPageTemplate[SqlHelper.column_templateCustomClass]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForGenerics]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForContainers]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForForms]);
            if (rowContent != null) {
                row.Add(rowContent[SqlHelper.column_ContentId]);
                row.Add(rowContent[SqlHelper.column_ContentName]);
                row.Add(rowContent[SqlHelper.column_SiteId]);
                row.Add(rowContent[SqlHelper.column_VirtualType]);
            }
            else {
                // Four nulls stand in for the four content values so that later positions do not
                // shift.
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
            }
            if (rowContentForm != null) {
                row.Add(rowContentForm[SqlHelper.column_NetLanguageId]);
            }
            else {
                row.Add(null);
            }
            if (rowContainer != null) {
                row.Add(rowContainer[SqlHelper.column_allowOrderDynamic]);
                row.Add(rowContainer[SqlHelper.column_OrderDynamic]);
                row.Add(rowContainer[SqlHelper.column_OrderStatic]);
                row.Add(rowContainer[SqlHelper.column_FilterValue]);
                row.Add(rowContainer[SqlHelper.column_SelectTotal]);
                row.Add(rowContainer[SqlHelper.column_SelectStart]);
                row.Add(rowContainer[SqlHelper.column_ScheduleDependence]);
                row.Add(rowContainer[SqlHelper.column_RotateContent]);
                row.Add(rowContainer[SqlHelper.column_ApplySecurity]);
                row.Add(rowContainer[SqlHelper.column_showArchived]);
                row.Add(rowContainer[SqlHelper.column_Duration]);
                row.Add(rowContainer[SqlHelper.column_EnableCacheInvalidation]);
                row.Add(rowContainer[SqlHelper.column_DynamicContentVariable]);
                row.Add(rowContainer[SqlHelper.column_StartLevel]);
                row.Add(rowContainer[SqlHelper.column_EndLevel]);
                row.Add(rowContainer[SqlHelper.column_UseLevelFiltration]);
                row.Add(rowContainer[SqlHelper.column_ReturnLastModified]);
                row.Add(rowContainer[SqlHelper.column_ContentId]);
            }
            else {
                // Eighteen nulls match the eighteen container values of the branch above.
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
            }
            // The form's content id goes last, after the container block.
            if (rowContentForm != null) {
                row.Add(rowContentForm[SqlHelper.column_ContentId]);
            }
            else {
                row.Add(null);
            }
            resultTable.Rows.Add(row.ToArray());
            // Rows[0] is the row just added only if resultTable was empty before the call;
            // otherwise the first existing row gets root = 0. The table needs a column named root.
            resultTable.Rows[0]["root"] = 0;
        }
        #endregion

        #region FillControlsDataTableForTemplate
        /// <summary>
        /// Uses the same steps and 50-value layout as FillControlsDataTableForPage, but reads the
        /// template objects and template object formats tables.
        /// </summary>
        public static void FillControlsDataTableForTemplate(DataSet cacheDataSet, DataTable resultTable, short objectFormatId) {
            DataTable tableCacheObjects = cacheDataSet.Tables[SqlHelper.table_templateObjects];
            if (tableCacheObjects == null) {
                throw new Exception("Table " + SqlHelper.table_templateObjects + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptObjects = tableCacheObjects.Clone();
            DataTable tableCacheObjectFormats = cacheDataSet.Tables[SqlHelper.table_templateObjectFormats];
            if (tableCacheObjectFormats == null) {
                System.Windows.Forms.MessageBox.Show("Table " + SqlHelper.table_templateObjectFormats + " is absent in local data cache. Process will be continued.", "Inforamtion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            DataTable tableAcceptObjectFormats = tableCacheObjectFormats.Clone();
            DataTable tableCacheTemplate = cacheDataSet.Tables[SqlHelper.table_templates];
            if (tableCacheTemplate == null) {
                throw new Exception("Table " + SqlHelper.table_templates + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptTemplate = tableCacheTemplate.Clone();
            DataTable tableCacheContainer = cacheDataSet.Tables[SqlHelper.table_containers];
            if (tableCacheContainer == null) {
                throw new Exception("Table " + SqlHelper.table_containers + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContainer = tableCacheContainer.Clone();
            DataTable tableCacheContentForm = cacheDataSet.Tables[SqlHelper.table_contentForms];
            if (tableCacheContentForm == null) {
                throw new Exception("Table " + SqlHelper.table_contentForms + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContentForm = tableCacheContentForm.Clone();
            DataTable tableCacheContent = cacheDataSet.Tables[SqlHelper.table_contents];
            if (tableCacheContent == null) {
                throw new Exception("Table " + SqlHelper.table_contents + " is absent in local data cache. Operation aborted.");
            }
            DataTable tableAcceptContent = tableCacheContent.Clone();

            // As for pages, a missing format, object or template ends the method with no row
            // added.
            FillTableCompletely(tableCacheObjectFormats, tableAcceptObjectFormats, string.Format("{0} = {1}", SqlHelper.column_ObjectFormatId, objectFormatId));
            if (tableAcceptObjectFormats.Rows.Count == 0) {
                return;
            }
            DataRow rowObjectFormat = tableAcceptObjectFormats.Rows[0];
            FillTableCompletely(tableCacheObjects, tableAcceptObjects, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObjectFormat[SqlHelper.column_ObjectId]));
            if (tableAcceptObjects.Rows.Count == 0) {
                return;
            }
            DataRow rowObject = tableAcceptObjects.Rows[0];
            FillTableCompletely(tableCacheTemplate, tableAcceptTemplate, string.Format("{0} = {1}", SqlHelper.column_PageTemplateId, rowObject[SqlHelper.column_PageTemplateId]));
            if (tableAcceptTemplate.Rows.Count == 0) {
                return;
            }
            DataRow rowPageTemplate = tableAcceptTemplate.Rows[0];
            FillTableCompletely(tableCacheContainer, tableAcceptContainer, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObject[SqlHelper.column_ObjectId]));
            DataRow rowContainer = null;
            if (tableAcceptContainer.Rows.Count != 0) {
                rowContainer = tableAcceptContainer.Rows[0];
            }
            FillTableCompletely(tableCacheContentForm, tableAcceptContentForm, string.Format("{0} = {1}", SqlHelper.column_ObjectId, rowObject[SqlHelper.column_ObjectId]));
            DataRow rowContentForm = null;
            if (tableAcceptContentForm.Rows.Count != 0) {
                rowContentForm = tableAcceptContentForm.Rows[0];
            }
            // The container's content id is preferred over the form's, as in the page version.
            if (tableAcceptContainer.Rows.Count != 0) {
                FillTableCompletely(tableCacheContent, tableAcceptContent, string.Format("{0} = {1}", SqlHelper.column_ContentId, tableAcceptContainer.Rows[0][SqlHelper.column_ContentId]));
            }
            else if (tableAcceptContentForm.Rows.Count != 0) {
                FillTableCompletely(tableCacheContent, tableAcceptContent, string.Format("{0} = {1}", SqlHelper.column_ContentId, tableAcceptContentForm.Rows[0][SqlHelper.column_ContentId]));
            }
            DataRow rowContent = null;
            if (tableAcceptContent.Rows.Count != 0) {
                rowContent = tableAcceptContent.Rows[0];
            }

            List<object> row = new List<object>();
            row.Add(rowObjectFormat[SqlHelper.column_ObjectFormatId]);
            row.Add(rowObjectFormat[SqlHelper.column_FormatName]);
            row.Add(rowObjectFormat["net_format_name"]);
            row.Add(rowObjectFormat[SqlHelper.column_FormatBody]);
            row.Add(rowObjectFormat["code_behind"]);
            row.Add(rowObjectFormat["net_language_id"]);
            row.Add(rowObjectFormat[SqlHelper.column_AssemblyInLive]);
            row.Add(rowObjectFormat[SqlHelper.column_AssemblyInStage]);
            row.Add(rowObject[SqlHelper.column_ObjectId]);
            row.Add(rowObject[SqlHelper.column_ObjectFormatId]);
            row.Add(rowObject[SqlHelper.column_ObjectTypeId]);
            row.Add(rowObject[SqlHelper.column_UseDefaultValues]);
            row.Add(rowObject[SqlHelper.column_ObjectName]);
            row.Add(rowObject["net_object_name"]);
            row.Add(rowObject[SqlHelper.column_EnableViewstate]);
            row.Add(rowObject[SqlHelper.column_DisableDatabind]);
            row.Add(null);
            row.Add(rowObject[SqlHelper.column_PageTemplateId]);
            row.Add(rowObject[SqlHelper.column_PageId]);
            row.Add(rowObject[SqlHelper.column_controlCustomClass]);
            row.Add(rowPageTemplate[SqlHelper.column_PageTemplateId]);
            row.Add(rowPageTemplate[SqlHelper.column_TemplateName]);
            row.Add(rowPageTemplate[SqlHelper.column_templateCustomClass]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForGenerics]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForContainers]);
            row.Add(rowPageTemplate[SqlHelper.column_customClassForForms]);
            if (rowContent != null) {
                row.Add(rowContent[SqlHelper.column_ContentId]);
                row.Add(rowContent[SqlHelper.column_ContentName]);
                row.Add(rowContent[SqlHelper.column_SiteId]);
                row.Add(rowContent[SqlHelper.column_VirtualType]);
            }
            else {
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
            }
            if (rowContentForm != null) {
                row.Add(rowContentForm[SqlHelper.column_NetLanguageId]);
            }
            else {
                row.Add(null);
            }
            if (rowContainer != null) {
                row.Add(rowContainer[SqlHelper.column_allowOrderDynamic]);
                row.Add(rowContainer[SqlHelper.column_OrderDynamic]);
                row.Add(rowContainer[SqlHelper.column_OrderStatic]);
                row.Add(rowContainer[SqlHelper.column_FilterValue]);
                row.Add(rowContainer[SqlHelper.column_SelectTotal]);
                row.Add(rowContainer[SqlHelper.column_SelectStart]);
                row.Add(rowContainer[SqlHelper.column_ScheduleDependence]);
                row.Add(rowContainer[SqlHelper.column_RotateContent]);
                row.Add(rowContainer[SqlHelper.column_ApplySecurity]);
                row.Add(rowContainer[SqlHelper.column_showArchived]);
                row.Add(rowContainer[SqlHelper.column_Duration]);
                row.Add(rowContainer[SqlHelper.column_EnableCacheInvalidation]);
                row.Add(rowContainer[SqlHelper.column_DynamicContentVariable]);
                row.Add(rowContainer[SqlHelper.column_StartLevel]);
                row.Add(rowContainer[SqlHelper.column_EndLevel]);
                row.Add(rowContainer[SqlHelper.column_UseLevelFiltration]);
                row.Add(rowContainer[SqlHelper.column_ReturnLastModified]);
                row.Add(rowContainer[SqlHelper.column_ContentId]);
            }
            else {
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
                row.Add(null);
            }
            if (rowContentForm != null) {
                row.Add(rowContentForm[SqlHelper.column_ContentId]);
            }
            else {
                row.Add(null);
            }
            resultTable.Rows.Add(row.ToArray());
            // Sets root = 0 on the first row, which is the new row only when resultTable started
            // empty.
            resultTable.Rows[0]["root"] = 0;
        }
        #endregion
    }
}
