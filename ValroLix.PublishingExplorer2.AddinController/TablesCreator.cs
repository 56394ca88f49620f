/*
 * Builds the column layouts of in-memory cache tables and hands out empty copies of them. Each
 * public property builds its layout on the first read through a private builder method, keeps it
 * in the matching field, and on that and every later read returns Clone() of it, which copies the
 * columns but no rows. Callers can therefore fill or change their copy without touching the kept
 * layout or each other's copies. No rows, primary keys or constraints are added anywhere here, so
 * every returned table starts empty and accepts duplicate rows. The page and template variants of
 * the objects and controls tables share one builder each but are built and kept apart.
 */
using System.Data;

namespace ValroLix.PublishingExplorer2.AddinController
{
    /// <summary>
    /// Создает и предоставляет таблицы кэша.
    /// </summary>
    public class TablesCreator
    {
        /// <summary>
        /// Held from construction; no member reads or writes it.
        /// </summary>
        DataSet cacheDataSet;

        /// <summary>
        /// Each of these fields stays null until its property is first read; only that property
        /// assigns it, and only when it is null, so a layout once stored is never replaced for the
        /// life of the instance.
        /// </summary>
        DataTable constructorTableForPage;
        DataTable constructorTableForTemplate;
        DataTable statusesTable;
        DataTable templatesTable;
        DataTable containerStatusesTable;
        DataTable objectValuesTable;
        DataTable thankYouPagesTable;
        DataTable fileAttributesTable;
        DataTable workflowTable;
        DataTable objectsTableForPage;
        DataTable objectsTableForTemplate;
        DataTable controlsDataTableForPage;
        DataTable controlsDataTableForTemplate;

        /// <summary>
        /// Returns a new empty table with the page constructor layout on every read; two reads give
        /// two distinct tables, so rows added to one are seen neither in the other nor in the kept
        /// layout.
        /// </summary>
        public DataTable ConstructorTableForPage
        {
            get
            {
                // On the first read the field is null, so the layout is built and stored; every
                // later read skips the builder and goes straight to the copy.
                if (this.constructorTableForPage == null)
                {
                    this.constructorTableForPage = GetConstructorTableForPage();
                }

                // Clone copies column names, types and order but no rows. Returning the field
                // itself would let one caller's added rows or columns show up in every later copy.
                return this.constructorTableForPage.Clone();
            }
        }

        /// <summary>
        /// Same lazy build and copy as above, for the template constructor layout, which has
        /// PAGE_TEMPLATE_ID but none of the page-only columns such as PAGE_ID or PAGE_NAME.
        /// </summary>
        public DataTable ConstructorTableForTemplate
        {
            get
            {
                if (this.constructorTableForTemplate == null)
                {
                    this.constructorTableForTemplate = GetConstructorTableForTemplate();
                }

                return this.constructorTableForTemplate.Clone();
            }
        }

        /// <summary>
        /// Same pattern for the status types layout; the copy is a new table each time, so callers
        /// may add rows freely.
        /// </summary>
        public DataTable StatusesTable
        {
            get
            {
                if (this.statusesTable == null)
                {
                    this.statusesTable = GetStatusesTable();
                }

                return this.statusesTable.Clone();
            }
        }

        public DataTable TemplatesTable
        {
            get
            {
                if (this.templatesTable == null)
                {
                    this.templatesTable = GetTemplatesTable();
                }

                return this.templatesTable.Clone();
            }
        }

        /// <summary>
        /// Same pattern for the two-column container status layout built by
        /// GetContainerStatusesTable.
        /// </summary>
        public DataTable ContainerStatusesTable
        {
            get
            {
                if (this.containerStatusesTable == null)
                {
                    this.containerStatusesTable = GetContainerStatusesTable();
                }

                return this.containerStatusesTable.Clone();
            }
        }

        public DataTable ObjectValuesTable
        {
            get
            {
                if (this.objectValuesTable == null)
                {
                    this.objectValuesTable = GetObjectValuesTable();
                }

                return this.objectValuesTable.Clone();
            }
        }

        public DataTable ThankYouPagesTable
        {
            get
            {
                if (this.thankYouPagesTable == null)
                {
                    this.thankYouPagesTable = GetThankYouPagesTable();
                }

                return this.thankYouPagesTable.Clone();
            }
        }

        public DataTable FileAttributesTable
        {
            get
            {
                if (this.fileAttributesTable == null)
                {
                    this.fileAttributesTable = GetFileAttributesTable();
                }

                return this.fileAttributesTable.Clone();
            }
        }

        public DataTable WorkflowTable
        {
            get
            {
                if (this.workflowTable == null)
                {
                    this.workflowTable = GetWorkflowTable();
                }

                return this.workflowTable.Clone();
            }
        }

        /// <summary>
        /// Kept in its own field although its columns equal those of ObjectsTableForTemplate; each
        /// property builds its own instance on its first read, so the two never share a table.
        /// </summary>
        public DataTable ObjectsTableForPage
        {
            get
            {
                if (this.objectsTableForPage == null)
                {
                    this.objectsTableForPage = GetObjectsTableForPage();
                }

                return this.objectsTableForPage.Clone();
            }
        }

        /// <summary>
        /// Same as ObjectsTableForPage but stored in objectsTableForTemplate, so reading one
        /// property never builds or changes the other's layout.
        /// </summary>
        public DataTable ObjectsTableForTemplate
        {
            get
            {
                if (this.objectsTableForTemplate == null)
                {
                    this.objectsTableForTemplate = GetObjectsTableForTemplate();
                }

                return this.objectsTableForTemplate.Clone();
            }
        }

        /// <summary>
        /// Page variant of the controls layout; columns are identical to
        /// ControlsDataTableForTemplate, and the cached instance is separate.
        /// </summary>
        public DataTable ControlsDataTableForPage
        {
            get
            {
                if (this.controlsDataTableForPage == null)
                {
                    this.controlsDataTableForPage = GetControlsDataTableForPage();
                }

                return this.controlsDataTableForPage.Clone();
            }
        }

        public DataTable ControlsDataTableForTemplate
        {
            get
            {
                if (this.controlsDataTableForTemplate == null)
                {
                    this.controlsDataTableForTemplate = GetControlsDataTableForTemplate();
                }

                return this.controlsDataTableForTemplate.Clone();
            }
        }

        /// <summary>
        /// Builds nothing; every table is made on demand by its property, so constructing an
        /// instance adds no columns or tables.
        /// </summary>
        public TablesCreator(DataSet cacheDataSet)
        {
            this.cacheDataSet = cacheDataSet;
        }

        /// <summary>
        /// Builds the widest layout: page columns, then template columns, then site columns, then
        /// page_ and template_ prefixed charset and viewstate settings. Columns keep the order in
        /// which they are added, so any code that reads them by index depends on this sequence.
        /// </summary>
        DataTable GetConstructorTableForPage()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PAGE_ID", typeof(decimal));
            table.Columns.Add("PAGE_TEMPLATE_ID", typeof(decimal));
            table.Columns.Add("PAGE_NAME", typeof(string));
            table.Columns.Add("PAGE_FILENAME", typeof(string));
            // page_folder is lower case among upper-case neighbours; a DataTable name lookup tries
            // an exact match first and falls back to ignoring case, so either spelling finds it
            // while no second column differs from it only by case.
            table.Columns.Add("page_folder", typeof(string));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("PROXY_CACHE", typeof(decimal));
            table.Columns.Add("CACHE_HOURS", typeof(decimal));
            table.Columns.Add("CHARSET", typeof(string));
            table.Columns.Add("LOCALE", typeof(decimal));
            table.Columns.Add("GENERATE_TRACE", typeof(bool));
            table.Columns.Add("CREATED", typeof(System.DateTime));
            table.Columns.Add("MODIFIED", typeof(System.DateTime));
            table.Columns.Add("LAST_MODIFIED_BY", typeof(decimal));
            table.Columns.Add("ASSEMBLED", typeof(System.DateTime));
            table.Columns.Add("LAST_ASSEMBLED_BY", typeof(decimal));
            table.Columns.Add("REASSEMBLE", typeof(bool));
            table.Columns.Add("LOCKED_BY", typeof(decimal));
            table.Columns.Add("LOCKED", typeof(System.DateTime));
            table.Columns.Add("ENABLE_VIEWSTATE", typeof(bool));
            table.Columns.Add("DISABLE_BROWSE_SERVER", typeof(bool));
            table.Columns.Add("SET_LAST_MODIFIED_HEADER", typeof(bool));
            table.Columns.Add("ASSEMBLE_IN_LIVE", typeof(bool));
            table.Columns.Add("ASSEMBLE_IN_STAGE", typeof(bool));
            table.Columns.Add("page_custom_class", typeof(string));
            table.Columns.Add("SITE_ID", typeof(decimal));
            table.Columns.Add("Presentation", typeof(string));
            table.Columns.Add("Code_Behind", typeof(string));
            table.Columns.Add("TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_LANGUAGE_ID", typeof(decimal));
            table.Columns.Add("TEMPLATE_FOLDER", typeof(string));
            // The template-level counterpart of CHARSET above, which is stored
            // separately in this table.
            table.Columns.Add("charset", typeof(string));
            // locale repeats LOCALE in lower case, as charset repeats CHARSET; with two names that
            // differ only by case, a lookup by name must use the exact case to reach the intended
            // column.
            table.Columns.Add("locale", typeof(decimal));
            table.Columns.Add("TEMPLATE_BODY", typeof(string));
            table.Columns.Add("FOR_MOBILE_DEVICES", typeof(bool));
            table.Columns.Add("PREVIEW_TEMPLATE_BODY", typeof(string));
            table.Columns.Add("PREVIEW_CODE_BEHIND", typeof(string));
            table.Columns.Add("template_custom_class", typeof(string));
            table.Columns.Add("custom_class_for_pages", typeof(string));
            table.Columns.Add("custom_class_for_generics", typeof(string));
            table.Columns.Add("custom_class_for_containers", typeof(string));
            table.Columns.Add("custom_class_for_forms", typeof(string));
            table.Columns.Add("DISABLE_DATABIND", typeof(bool));
            table.Columns.Add("using", typeof(string));
            table.Columns.Add("SITE_NAME", typeof(string));
            table.Columns.Add("script_language", typeof(string));
            table.Columns.Add("ALLOW_USER_SESSIONS", typeof(decimal));
            table.Columns.Add("FORCE_ASSEMBLE", typeof(bool));
            // IS_LIVE is a string column, unlike the bool flags near it, so values stored in it
            // are text and any test on it compares strings.
            table.Columns.Add("IS_LIVE", typeof(string));
            table.Columns.Add("DNS", typeof(string));
            table.Columns.Add("stage_dns", typeof(string));
            table.Columns.Add("UPLOAD_DIR", typeof(string));
            table.Columns.Add("use_absolute_upload_url", typeof(decimal));
            table.Columns.Add("upload_url_prefix", typeof(string));
            table.Columns.Add("UPLOAD_URL", typeof(string));
            table.Columns.Add("LIVE_VIRTUAL_ROOT", typeof(string));
            table.Columns.Add("LIVE_DIRECTORY", typeof(string));
            table.Columns.Add("STAGE_VIRTUAL_ROOT", typeof(string));
            table.Columns.Add("STAGE_DIRECTORY", typeof(string));
            table.Columns.Add("ASSEMBLY_PATH", typeof(string));
            table.Columns.Add("stage_assembly_path", typeof(string));
            table.Columns.Add("stage_edit_object_border", typeof(decimal));
            table.Columns.Add("stage_edit_field_border", typeof(decimal));
            table.Columns.Add("stage_edit_object_type_mask", typeof(decimal));
            // These four names differ from CHARSET and ENABLE_VIEWSTATE by more than case, so each
            // can be found by any spelling and keeps page and template values apart.
            table.Columns.Add("page_charset", typeof(string));
            table.Columns.Add("template_charset", typeof(string));
            table.Columns.Add("page_enable_viewstate", typeof(bool));
            table.Columns.Add("template_enable_viewstate", typeof(bool));

            return table;
        }

        /// <summary>
        /// Its first thirty columns match GetTemplatesTable in name, type and order; it then
        /// appends the site block and template_charset and template_enable_viewstate. The two
        /// builders are separate, so changing a shared column in one does not reach the other.
        /// </summary>
        DataTable GetConstructorTableForTemplate()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PAGE_TEMPLATE_ID", typeof(decimal));
            table.Columns.Add("SITE_ID", typeof(decimal));
            table.Columns.Add("Presentation", typeof(string));
            table.Columns.Add("Code_Behind", typeof(string));
            table.Columns.Add("TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_LANGUAGE_ID", typeof(decimal));
            table.Columns.Add("TEMPLATE_FOLDER", typeof(string));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("charset", typeof(string));
            table.Columns.Add("locale", typeof(decimal));
            table.Columns.Add("CREATED", typeof(System.DateTime));
            table.Columns.Add("MODIFIED", typeof(System.DateTime));
            table.Columns.Add("LAST_MODIFIED_BY", typeof(decimal));
            table.Columns.Add("LOCKED_BY", typeof(decimal));
            table.Columns.Add("LOCKED", typeof(System.DateTime));
            table.Columns.Add("TEMPLATE_BODY", typeof(string));
            table.Columns.Add("ENABLE_VIEWSTATE", typeof(bool));
            table.Columns.Add("FOR_MOBILE_DEVICES", typeof(bool));
            table.Columns.Add("PREVIEW_TEMPLATE_BODY", typeof(string));
            table.Columns.Add("PREVIEW_CODE_BEHIND", typeof(string));
            table.Columns.Add("template_custom_class", typeof(string));
            table.Columns.Add("custom_class_for_pages", typeof(string));
            table.Columns.Add("custom_class_for_generics", typeof(string));
            table.Columns.Add("custom_class_for_containers", typeof(string));
            table.Columns.Add("custom_class_for_forms", typeof(string));
            table.Columns.Add("ASSEMBLE_IN_LIVE", typeof(bool));
            table.Columns.Add("ASSEMBLE_IN_STAGE", typeof(bool));
            table.Columns.Add("DISABLE_DATABIND", typeof(bool));
            table.Columns.Add("using", typeof(string));
            // From SITE_NAME through stage_edit_object_type_mask the columns match the site block
            // of GetConstructorTableForPage in name, type and order.
            table.Columns.Add("SITE_NAME", typeof(string));
            table.Columns.Add("script_language", typeof(string));
            table.Columns.Add("ALLOW_USER_SESSIONS", typeof(decimal));
            table.Columns.Add("FORCE_ASSEMBLE", typeof(bool));
            table.Columns.Add("IS_LIVE", typeof(string));
            table.Columns.Add("DNS", typeof(string));
            table.Columns.Add("stage_dns", typeof(string));
            table.Columns.Add("UPLOAD_DIR", typeof(string));
            table.Columns.Add("use_absolute_upload_url", typeof(decimal));
            table.Columns.Add("upload_url_prefix", typeof(string));
            table.Columns.Add("UPLOAD_URL", typeof(string));
            table.Columns.Add("LIVE_VIRTUAL_ROOT", typeof(string));
            table.Columns.Add("LIVE_DIRECTORY", typeof(string));
            table.Columns.Add("STAGE_VIRTUAL_ROOT", typeof(string));
            table.Columns.Add("STAGE_DIRECTORY", typeof(string));
            table.Columns.Add("ASSEMBLY_PATH", typeof(string));
            table.Columns.Add("stage_assembly_path", typeof(string));
            table.Columns.Add("stage_edit_object_border", typeof(decimal));
            table.Columns.Add("stage_edit_field_border", typeof(decimal));
            table.Columns.Add("stage_edit_object_type_mask", typeof(decimal));
            table.Columns.Add("template_charset", typeof(string));
            table.Columns.Add("template_enable_viewstate", typeof(bool));

            return table;
        }

        /// <summary>
        /// Status types keyed by SITE_ID and STATUS_TYPE_ID; WEIGHT is decimal, so sorting a
        /// DataView on it orders numerically, not as text.
        /// </summary>
        DataTable GetStatusesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("SITE_ID", typeof(decimal));
            table.Columns.Add("STATUS_TYPE_ID", typeof(decimal));
            table.Columns.Add("STATUS_TYPE_NAME", typeof(string));
            table.Columns.Add("WEIGHT", typeof(decimal));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("CREATED", typeof(System.DateTime));
            table.Columns.Add("MODIFIED", typeof(System.DateTime));
            table.Columns.Add("LAST_MODIFIED_BY", typeof(decimal));

            return table;
        }

        DataTable GetTemplatesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PAGE_TEMPLATE_ID", typeof(decimal));
            table.Columns.Add("SITE_ID", typeof(decimal));
            table.Columns.Add("Presentation", typeof(string));
            table.Columns.Add("Code_Behind", typeof(string));
            table.Columns.Add("TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_TEMPLATE_NAME", typeof(string));
            table.Columns.Add("NET_LANGUAGE_ID", typeof(decimal));
            table.Columns.Add("TEMPLATE_FOLDER", typeof(string));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("charset", typeof(string));
            table.Columns.Add("locale", typeof(decimal));
            table.Columns.Add("CREATED", typeof(System.DateTime));
            table.Columns.Add("MODIFIED", typeof(System.DateTime));
            table.Columns.Add("LAST_MODIFIED_BY", typeof(decimal));
            table.Columns.Add("LOCKED_BY", typeof(decimal));
            table.Columns.Add("LOCKED", typeof(System.DateTime));
            table.Columns.Add("TEMPLATE_BODY", typeof(string));
            table.Columns.Add("ENABLE_VIEWSTATE", typeof(bool));
            table.Columns.Add("FOR_MOBILE_DEVICES", typeof(bool));
            table.Columns.Add("PREVIEW_TEMPLATE_BODY", typeof(string));
            table.Columns.Add("PREVIEW_CODE_BEHIND", typeof(string));
            table.Columns.Add("template_custom_class", typeof(string));
            table.Columns.Add("custom_class_for_pages", typeof(string));
            table.Columns.Add("custom_class_for_generics", typeof(string));
            table.Columns.Add("custom_class_for_containers", typeof(string));
            table.Columns.Add("custom_class_for_forms", typeof(string));
            table.Columns.Add("ASSEMBLE_IN_LIVE", typeof(bool));
            table.Columns.Add("ASSEMBLE_IN_STAGE", typeof(bool));
            table.Columns.Add("DISABLE_DATABIND", typeof(bool));
            table.Columns.Add("using", typeof(string));

            return table;
        }

        /// <summary>
        /// Two decimal columns with no primary key or unique constraint, so the same OBJECT_ID and
        /// STATUS_TYPE_ID pair can be added more than once.
        /// </summary>
        DataTable GetContainerStatusesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("OBJECT_ID", typeof(decimal));
            table.Columns.Add("STATUS_TYPE_ID", typeof(decimal));

            return table;
        }

        /// <summary>
        /// Name and value are both strings, so numbers or dates stored as values stay text; nothing
        /// stops the same VARIABLE_NAME appearing twice for one OBJECT_ID.
        /// </summary>
        DataTable GetObjectValuesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("OBJECT_ID", typeof(decimal));
            table.Columns.Add("VARIABLE_NAME", typeof(string));
            table.Columns.Add("VARIABLE_VALUE", typeof(string));

            return table;
        }

        /// <summary>
        /// Names here are lower case where the constructor tables use upper case for the same
        /// fields, such as page_id against PAGE_ID; a lookup by name still finds either when no
        /// second column differs only by case.
        /// </summary>
        DataTable GetThankYouPagesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("page_name", typeof(string));
            table.Columns.Add("page_id", typeof(decimal));
            table.Columns.Add("template_folder", typeof(string));
            table.Columns.Add("page_folder", typeof(string));
            table.Columns.Add("page_filename", typeof(string));
            table.Columns.Add("object_id", typeof(decimal));

            return table;
        }

        /// <summary>
        /// The two use_site_library flags are bool while the ids beside them are decimal. Columns
        /// left unset in a new row hold DBNull, so readers should test for it before casting.
        /// </summary>
        DataTable GetFileAttributesTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ATTRIBUTE_ID", typeof(decimal));
            table.Columns.Add("CONTENT_ID", typeof(decimal));
            table.Columns.Add("ATTRIBUTE_NAME", typeof(string));
            table.Columns.Add("ATTRIBUTE_TYPE_ID", typeof(decimal));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("persistent_attr_id", typeof(decimal));
            table.Columns.Add("use_site_library", typeof(bool));
            table.Columns.Add("source_use_site_library", typeof(bool));
            table.Columns.Add("source_content_id", typeof(decimal));

            return table;
        }

        /// <summary>
        /// Same two-column shape as the container status layout but keyed by CONTENT_ID instead of
        /// OBJECT_ID, again with no constraint against duplicate pairs.
        /// </summary>
        DataTable GetWorkflowTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("CONTENT_ID", typeof(decimal));
            table.Columns.Add("STATUS_TYPE_ID", typeof(decimal));

            return table;
        }

        /// <summary>
        /// Delegates to the shared builder, which makes a new table on each call, so the page and
        /// template objects fields get equal columns but never one shared instance.
        /// </summary>
        DataTable GetObjectsTableForPage()
        {
            return GetObjectsTable();
        }

        DataTable GetObjectsTableForTemplate()
        {
            return GetObjectsTable();
        }

        /// <summary>
        /// Holds both page_template_id and page_id, so one layout serves page and template objects;
        /// current_format_id is added last, after page_folder, which fixes it as the final column
        /// index.
        /// </summary>
        DataTable GetObjectsTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("template_name", typeof(string));
            table.Columns.Add("net_template_name", typeof(string));
            table.Columns.Add("page_template_id", typeof(decimal));
            table.Columns.Add("page_id", typeof(decimal));
            table.Columns.Add("object_name", typeof(string));
            table.Columns.Add("object_id", typeof(decimal));
            table.Columns.Add("net_object_name", typeof(string));
            table.Columns.Add("format_name", typeof(string));
            table.Columns.Add("net_format_name", typeof(string));
            table.Columns.Add("default_format_id", typeof(decimal));
            table.Columns.Add("page_folder", typeof(string));
            table.Columns.Add("current_format_id", typeof(decimal));
            
            return table;
        }

        /// <summary>
        /// Delegates to the shared controls builder; a new table comes back on each call, so this
        /// field is independent of the template one.
        /// </summary>
        DataTable GetControlsDataTableForPage()
        {
            return GetControlsDataTable();
        }

        DataTable GetControlsDataTableForTemplate()
        {
            return GetControlsDataTable();
        }

        /// <summary>
        /// Widest per-control layout: format, object, template, content and container settings side
        /// by side in one row. Every column allows DBNull by default, so a row needs only the
        /// values a caller sets.
        /// </summary>
        DataTable GetControlsDataTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("current_format_id", typeof(decimal));
            table.Columns.Add("format_name", typeof(string));
            table.Columns.Add("net_format_name", typeof(string));
            table.Columns.Add("format_body", typeof(string));
            table.Columns.Add("code_behind", typeof(string));
            table.Columns.Add("net_language_id", typeof(decimal));
            table.Columns.Add("assemble_in_live", typeof(bool));
            table.Columns.Add("assemble_in_stage", typeof(bool));
            table.Columns.Add("object_id", typeof(decimal));
            table.Columns.Add("default_format_id", typeof(decimal));
            table.Columns.Add("object_type_id", typeof(decimal));
            table.Columns.Add("use_default_values", typeof(bool));
            table.Columns.Add("object_name", typeof(string));
            table.Columns.Add("net_object_name", typeof(string));
            table.Columns.Add("enable_viewstate", typeof(bool));
            table.Columns.Add("disable_databind", typeof(bool));
            // root is the only int column in this class; every other number here is decimal, so
            // values copied into it or compared with it must match int or be converted.
            table.Columns.Add("root", typeof(int));
            table.Columns.Add("page_template_id", typeof(decimal));
            table.Columns.Add("page_id", typeof(decimal));
            table.Columns.Add("control_custom_class", typeof(string));
            // pt_page_template_id is a separate column from page_template_id above, so a row can
            // carry two template ids at once.
            table.Columns.Add("pt_page_template_id", typeof(decimal));
            table.Columns.Add("template_name", typeof(string));
            table.Columns.Add("template_custom_class", typeof(string));
            table.Columns.Add("custom_class_for_generics", typeof(string));
            table.Columns.Add("custom_class_for_containers", typeof(string));
            table.Columns.Add("custom_class_for_forms", typeof(string));
            table.Columns.Add("content_id", typeof(decimal));
            table.Columns.Add("content_name", typeof(string));
            table.Columns.Add("container_site_id", typeof(decimal));
            table.Columns.Add("virtual_type", typeof(decimal));
            table.Columns.Add("form_language_id", typeof(decimal));
            table.Columns.Add("allow_order_dynamic", typeof(decimal));
            table.Columns.Add("order_dynamic", typeof(string));
            table.Columns.Add("order_static", typeof(string));
            table.Columns.Add("filter_value", typeof(string));
            // select_total and select_start are strings, not numbers, so they hold text as given
            // and any numeric use needs parsing first.
            table.Columns.Add("select_total", typeof(string));
            table.Columns.Add("select_start", typeof(string));
            table.Columns.Add("schedule_dependence", typeof(decimal));
            table.Columns.Add("rotate_content", typeof(decimal));
            table.Columns.Add("apply_security", typeof(decimal));
            table.Columns.Add("show_archived", typeof(decimal));
            table.Columns.Add("duration", typeof(decimal));
            table.Columns.Add("enable_cache_invalidation", typeof(bool));
            table.Columns.Add("dynamic_content_variable", typeof(string));
            table.Columns.Add("start_level", typeof(decimal));
            table.Columns.Add("end_level", typeof(decimal));
            table.Columns.Add("use_level_filtration", typeof(bool));
            table.Columns.Add("return_last_modified", typeof(bool));
            table.Columns.Add("container_content_id", typeof(decimal));
            // container_content_id and form_content_id sit beside content_id as separate decimal
            // columns, so one row can hold all three ids.
            table.Columns.Add("form_content_id", typeof(decimal));
            
            return table;
        }
    }
}
