/*
 * Keeps the add-in's user-facing texts as string constants in one static class: messages and
 * questions, captions such as Error and Information, and progress labels. Several contain
 * composite-format placeholders like {0} and {1} to be filled with names, paths or ids, and
 * several use \n to break the text across lines. The time-out question, for one, is shown by
 * ProgressClient in an OK/Cancel box captioned with Error.
 */
namespace ValroLix.PublishingExplorer2.AddinController
{
    /// <summary>
    /// Represents localized resources
    /// </summary>
    internal static class Resources
    {
        #region Constants
        
        public const string Attention                    = "Attention";
        public const string BeginAssemble                = "Begin assemble...";
        public const string Cancel                       = "Cancel";
        public const string CancelingOperation           = "Cancelling operation...";
        public const string CantDefineUrl                = "Unable to determine url to navigate to articles";
        /// <summary>
        /// {0} takes the folder name; the \n breaks split the text into three lines, ending in a
        /// question.
        /// </summary>
        public const string CantDeleteFolder             = "Unable to delete folder '{0}'.\nSome files may be locked.\nTry again?";
        /// <summary>
        /// The two leading spaces are part of the text and indent this label.
        /// </summary>
        public const string CheckingFields               = "  Checking fields";
        public const string CheckWebServiceConfiguration = "Check connection parameters or web services configuration.";
        public const string ClickToLoadConnection        = "Double click to load connection...";
        public const string ConnectionAlreadyExists      = "Connection already exists";
        public const string CreateNew                    = "Create new element";
        public const string DeleteConnectionQuestion     = "Are you sure you want to remove the connection?";
        public const string DeleteElementQuestion        = "Are you sure you want to remove the element(s)?";
        /// <summary>
        /// {0} takes the element name and {1} its path, and the \n breaks place each on its own
        /// line.
        /// </summary>
        public const string ElementHierarchyNameTooLong  = "Path to element (name '{0}',\npath '{1}')\nis too long and element will not be loaded.\nReduce path length (location textbox) in the settings dialog.";
        public const string Error                        = "Error";
        public const string ExistOpenSolution            = "Open solution exists. Close?";
        public const string ExistsLockedElements         = "Locked elements exist. Do you want to check them in?";
        public const string ExistsNotSavedDocuments      = "Unsaved documents exist.\nDo you want to save them and continue the operation?";
        public const string FillAllFields                = "Fill out all fields";
        public const string ForbiddenSymbolsInConnectionName = "Forbidden symbols in connection name";
        public const string GetLatestVersion             = "Get latest version";
        public const string GetLatestVersionParentElement = "Get latest version (recursive) of parent element";
        public const string GetLatestVersionParentObjectAfterCheckin = "Get latest version of parent object after format check-in";
        public const string ImpossibleChangeDirectory    = "Cannot change directory";
        public const string IncorrectPath                = "Incorrect path";
        public const string Information                  = "Information";
        /// <summary>
        /// Ends in a question about deleting offline data, so it suits a dialog that offers a yes
        /// or no choice.
        /// </summary>
        public const string LoadError                    = "Error has occured while loading.\nIt was caused by an incorrect exit from the addin or\nby removing a portion of the offline data.\nDelete offline data?";
		public const string LocationChanged              = "The connection's files location was changed to: '{0}'";
		public const string NoPagesToAssemble            = "No pages to assemble";
		public const string NoObjectsToAssemble          = "No objects to assemble";
        public const string NoTemplatesToAssemble        = "No templates to assemble";
        public const string NotAllFieldsFullness         = "Some fields are not filled out";
        /// <summary>
        /// In each of the three assembly errors, {0} takes the element id and {1} the error text;
        /// for example, 12 and "timeout" give "Error occured during page assembly (page_id - 12):
        /// timeout " with its trailing space.
        /// </summary>
        public const string PageAssembleError            = "Error occured during page assembly (page_id - {0}): {1} ";
        public const string ObjectAssembleError          = "Error occured during object assembly (OBJECT_ID - {0}): {1} ";
        public const string TemplateAssembleError        = "Error occured during template assembly (PAGE_TEMPLATE_ID - {0}): {1} ";
        public const string PromoteQuestion              = "Are you sure you want to promote the page object to template level?";
        public const string ReloadElements               = "Reload element(s)?";
        public const string ReloadVS                     = "Reload Visual Studio";
        /// <summary>
        /// Shown by ProgressClient when a request's error message mentions a time-out; OK repeats
        /// the request and Cancel rethrows the error.
        /// </summary>
        public const string RequestTimeOut               = "Request time out. Try once again?";
        public const string SetDNS                       = "Set DNS in site properties";
        public const string SetLocationOfConnectionsFiles = "Set the connection's files location";
        public const string SetVirtualRootName           = "Set virtual root in site properties";
        public const string Terminate                    = "Terminate";
        /// <summary>
        /// {0} takes the name that already exists in the tree.
        /// </summary>
        public const string TreeAlreadyContainElementName = "The tree already contains element with the name '{0}'";
        public const string UnableToMove                 = "Unable to move to destination directory: '{0}'";
        public const string WSAndAddinNotSynchronize     = "Web services and addin are not synchronized.\nCheck metatype '{0}'.";
        /// <summary>
        /// In the three Synchronize texts, {0} takes the id that the backend has but the add-in
        /// lacks.
        /// </summary>
        public const string SynchronizePage              = "Page (PAGE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.";
        public const string SynchronizeObject            = "Object (OBJECT_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.";
        public const string SynchronizeTemplate          = "Template (PAGE_TEMPLATE_ID: {0}) present in backend, not in addin. Get latest version (recursive) current site.";
        /// <summary>
        /// {0} takes the element type and {1} its name.
        /// </summary>
        public const string ErrorElement                 = "Element type: {0}, name: {1}";

        #endregion
    }
}
