/*
 * Names the tables and columns of the cached DataSet as string constants, so every reader of that
 * data uses one spelling. Table names keep their own mixed or upper case, while every column name
 * is lower case with underscores. The class holds only const fields, so C# compiles each value
 * into the code that uses it; a changed value reaches another assembly only after that assembly is
 * rebuilt.
 */
namespace ValroLix.PublishingExplorer2.AddinController {
    /// <summary>
    /// Table and column names of the cached DataSet that TablesAdaptor reads. Column names are in
    /// lower case, because TablesAdaptor compares them with lower-cased names in case labels.
    /// </summary>
    public static class SqlHelper {
        /// <summary>
        /// These first seven table names are in mixed case, as in Template_Pages, so lower-casing
        /// them, as is done when comparing columns, would not give the strings written here.
        /// </summary>
        public const string table_Sites = "Sites";
        public const string table_templates = "Templates";
        public const string table_Template_Pages = "Template_Pages";
        public const string table_templateObjects = "Template_Objects";
        public const string table_pageObjects = "Page_Objects";
        public const string table_templateObjectFormats = "Template_Object_Formats";
        public const string table_pageObjectFormats = "Page_Object_Formats";
        /// <summary>
        /// From here on the table names are in upper case, as in CONTAINER and CONTENT_ATTRIBUTE.
        /// </summary>
        public const string table_containers = "CONTAINER";
        public const string table_contentForms = "CONTENT_FORM";
        public const string table_contents = "CONTENT";
        public const string table_contentAttributes = "CONTENT_ATTRIBUTE";
        public const string table_objectValues = "OBJECT_VALUES";
        public const string table_statusTypes = "STATUS_TYPE";
        public const string table_containerStatuses = "CONTAINER_STATUSES";

        /// <summary>
        /// A constant's name does not always match its value, so look a column up by its string:
        /// column_SiteUploadUrl holds upload_url, and column_FileName holds page_filename.
        /// </summary>
        public const string column_SiteId = "site_id";
        public const string column_SiteName = "site_name";
        public const string column_SiteDns = "dns";
        public const string column_IsLive = "is_live";
        public const string column_UseAbsoluteUploadUrl = "use_absolute_upload_url";
        public const string column_UploadUrlPrefix = "upload_url_prefix";
        public const string column_SiteUploadUrl = "upload_url";
        public const string column_LiveVirtualRoot = "live_virtual_root";
        public const string column_LiveDirectory = "live_directory";
        public const string column_AssemblyPath = "assembly_path";
        public const string column_Description = "description";
        public const string column_Created = "created";
        public const string column_Modified = "modified";
        public const string column_LastModifiedBy = "last_modified_by";
        public const string column_LockedBy = "locked_by";
        public const string column_Locked = "locked";
        public const string column_EnableViewstate = "enable_viewstate";
        /// <summary>
        /// The values of column_AssemblyInLive and column_AssemblyInStage begin with assemble, not
        /// assembly; code and data must use the strings as written here.
        /// </summary>
        public const string column_AssemblyInLive = "assemble_in_live";
        public const string column_AssemblyInStage = "assemble_in_stage";
        public const string column_PageTemplateId = "page_template_id";
        public const string column_TemplateName = "template_name";
        public const string column_TemplateFolder = "template_folder";
        public const string column_templateCustomClass = "template_custom_class";
        public const string column_customClassForGenerics = "custom_class_for_generics";
        public const string column_customClassForContainers = "custom_class_for_containers";
        public const string column_customClassForForms = "custom_class_for_forms";
        /// <summary>
        /// Page columns carry a page_ prefix, while description, created and modified above carry
        /// none, so those three names alone do not tell which table they come from.
        /// </summary>
        public const string column_PageId = "page_id";
        public const string column_PageName = "page_name";
        public const string column_FileName = "page_filename";
        public const string column_PageFolder = "page_folder";
        public const string column_ObjectId = "object_id";
        public const string column_ObjectName = "object_name";
        public const string column_ObjectTypeId = "object_type_id";
        public const string column_ObjectFormatId = "object_format_id";
        public const string column_UseDefaultValues = "use_default_values";
        public const string column_DisableDatabind = "disable_databind";
        public const string column_controlCustomClass = "control_custom_class";
        public const string column_FormatName = "format_name";
        public const string column_FormatBody = "format_body";
        public const string column_NetLanguageId = "net_language_id";
        public const string column_ContentId = "content_id";
        public const string column_ContentName = "content_name";
        public const string column_VirtualType = "virtual_type";
        public const string column_AttributeId = "attribute_id";
        public const string column_UseSiteLibrary = "use_site_library";
        /// <summary>
        /// column_allowOrderDynamic and column_showArchived use lower camel case names where the
        /// others use Pascal case; their values follow the same lower-case rule all the same.
        /// </summary>
        public const string column_allowOrderDynamic = "allow_order_dynamic";
        public const string column_OrderDynamic = "order_dynamic";
        public const string column_OrderStatic = "order_static";
        public const string column_FilterValue = "filter_value";
        public const string column_SelectTotal = "select_total";
        public const string column_SelectStart = "select_start";
        public const string column_ScheduleDependence = "schedule_dependence";
        public const string column_RotateContent = "rotate_content";
        public const string column_ApplySecurity = "apply_security";
        public const string column_showArchived = "show_archived";
        public const string column_Duration = "duration";
        public const string column_EnableCacheInvalidation = "enable_cache_invalidation";
        public const string column_DynamicContentVariable = "dynamic_content_variable";
        public const string column_StartLevel = "start_level";
        public const string column_EndLevel = "end_level";
        public const string column_UseLevelFiltration = "use_level_filtration";
        public const string column_ReturnLastModified = "return_last_modified";
        /// <summary>
        /// A column added here needs a lower-case value like the others, or a comparison against
        /// lower-cased names will not find it.
        /// </summary>
        public const string column_ThankYouPageId = "thank_you_page_id";
    }
}
