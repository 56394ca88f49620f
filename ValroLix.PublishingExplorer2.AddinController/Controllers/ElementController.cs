/*
 * Keeps one node of the publishing tree (a template, a page, an object or a format) in step with
 * the generated source files and Visual Studio project items behind it, and runs the node's tree
 * commands. The node's kind comes from the depth and group names of its tree path. Objects and
 * formats borrow paths and the assembling wrapper from their nearest template or page. Code is
 * generated through that wrapper; FillPathRelatedFields turns the result into file paths; the
 * files are written, added to the project and cached as project items. Deleting, renaming,
 * promoting and reloading all remove these files and items and then regenerate them, walking the
 * tree from parent to children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Xml;
using EnvDTE;
using EnvDTE80;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using System.Data;

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
    /// <summary>
    /// Контроллер элемента дерева.
    /// </summary>
    internal class ElementController : ControllerBase
    {
        /// <summary>
        /// Загрузчик данных.
        /// </summary>
        private ElementLoader loader;
        
        /// <summary>
        /// Folder of the generated files, as set by FillPathRelatedFields from the directory of the
        /// generated code's absolute path; null until code has been generated once.
        /// </summary>
        private string absoluteSourceFilesPath;
        /// <summary>
        /// Relative counterpart of absoluteSourceFilesPath, taken from the directory of the
        /// generated code's relative path.
        /// </summary>
        private string relativeSourceFilesPath;

        /// <summary>
        /// File name of the generated presentation file; joined with absoluteSourceFilesPath into
        /// the full name below.
        /// </summary>
        private string presentationSourceFileName;
        private string presentationSourceFullFileName;

        /// <summary>
        /// File name of the generated code-behind file, set together with its full name in
        /// FillPathRelatedFields.
        /// </summary>
        private string codebehindSourceFileName;
        private string codebehindSourceFullFileName;

        /// <summary>
        /// File name of the system code-behind file; set only when the generated code has a
        /// SystemCodeBehind part, otherwise the previous value stays.
        /// </summary>
        private string partialSourceFileName;
        private string partialSourceFullFileName;

        /// <summary>
        /// Cache for ElementType; the property recomputes it from the tree path while it still
        /// equals UNDEFINED.
        /// </summary>
        private ElementControllerPathHelper.ElementTypes elementType;
        /// <summary>
        /// Wrapper built by CreateAssembleControllerWrapper. Only templates and pages get one;
        /// objects and formats read their template's or page's wrapper through the
        /// AssembleControllerWrapper property.
        /// </summary>
        private AssembleControllerWrapperBase assembleControllerWrapper;

        /// <summary>
        /// Lazily filled by ParentProject from the site controller of this node; kept for the
        /// object's lifetime.
        /// </summary>
        private Project parentProject;
        /// <summary>
        /// Cached project item of the presentation file, filled either by a lookup in
        /// ProjectItemPresentation or directly when SaveSourceCodeInFile adds the file; reset by
        /// ClearRelatedProjectItemsReferences.
        /// </summary>
        private ProjectItem singleProjectItemPresentation;
        /// <summary>
        /// Cached project item of the code-behind file, with the same fill and reset rules as the
        /// presentation item.
        /// </summary>
        private ProjectItem singleProjectItemCodeBehind;
        /// <summary>
        /// Cached project item of the system code-behind file, with the same fill and reset rules.
        /// </summary>
        private ProjectItem singleProjectItemPartial;
        /// <summary>
        /// Cached project item of the controls folder, found by a recursive folder search over the
        /// project.
        /// </summary>
        private ProjectItem singleProjectItemControlsFolder;

        /// <summary>
        /// Name of the template's or page's own folder, read from the nearest template or page row.
        /// An empty result means no own folder is used, which the delete paths test before removing
        /// an emptied parent folder.
        /// </summary>
        public string PersonalFolderName
        {
            get
            {
                string personalFolderName = null;

                try
                {
                    // The switch is on the template-or-page controller's type, so an object or
                    // format gets the folder of its template or page.
                    switch (TemplateOrPageController.ElementType)
                    {
                        case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                            // DBNull.ToString() yields an empty string, so a null TEMPLATE_FOLDER
                            // column also reads as no own folder.
                            personalFolderName = TemplateOrPageController.BrowsablePresentation.Row["TEMPLATE_FOLDER"].ToString();
                            break;

                        case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                            personalFolderName = TemplateOrPageController.BrowsablePresentation.Row["page_folder"].ToString();
                            break;

                        default:
                            personalFolderName = string.Empty;
                            break;
                    }
                }
                catch
                {
                    personalFolderName = string.Empty;
                }

                return personalFolderName;
            }
        }

        /// <summary>
        /// Delegates to the wrapper of the nearest template or page, so every object and format
        /// below it shares one controls folder name.
        /// </summary>
        public string ControlsFolderName
        {
            get { return TemplateOrPageController.AssembleControllerWrapper.ControlsFolderName; }
        }

        /// <summary>
        /// Path.GetDirectoryName drops the last segment: a wrapper value of C:\Site\Ctl\Main\ gives
        /// C:\Site\Ctl\Main, while C:\Site\Ctl\Main without the trailing separator gives
        /// C:\Site\Ctl.
        /// </summary>
        public string ControlsFolderPath
        {
            get { return Path.GetDirectoryName(TemplateOrPageController.AssembleControllerWrapper.ControlsFolderPath); }
        }

        public string AbsoluteSourceFilesPath
        {
            get { return absoluteSourceFilesPath; }
        }

        public string RelativeSourceFilesPath
        {
            get { return relativeSourceFilesPath; }
        }

        public string PresentationSourceFileName
        {
            get { return presentationSourceFileName; }
        }

        public string PresentationSourceFullFileName
        {
            get { return presentationSourceFullFileName; }
        }

        public string CodebehindSourceFileName
        {
            get { return codebehindSourceFileName; }
        }

        public string CodebehindSourceFullFileName
        {
            get { return codebehindSourceFullFileName; }
        }

        public string PartialSourceFileName
        {
            get { return partialSourceFileName; }
        }

        public string PartialSourceFullFileName
        {
            get { return partialSourceFullFileName; }
        }

        /// <summary>
        /// FillPathRelatedFields must run after each code generation and before the *FullFileName
        /// properties are used. Those properties are only set here.
        /// </summary>
        public void FillPathRelatedFields(QA_Assembling.Code generatedCode)
        {
            // Only the folder part is kept; the two file names below are joined to it, so both
            // files always land in the same folder as the generated code's path.
            absoluteSourceFilesPath = Path.GetDirectoryName(generatedCode.AbsolutePath);
            relativeSourceFilesPath = Path.GetDirectoryName(generatedCode.RelativePath);

            codebehindSourceFileName = generatedCode.CodeBehind.FileName;
            presentationSourceFileName = generatedCode.Presentation.FileName;

            // Example: an absolute path of C:\Site\Tpl\Main.aspx and a code-behind name
            // Main.aspx.cs give C:\Site\Tpl\Main.aspx.cs.
            codebehindSourceFullFileName = Path.Combine(absoluteSourceFilesPath, codebehindSourceFileName);
            presentationSourceFullFileName = Path.Combine(absoluteSourceFilesPath, presentationSourceFileName);

            // Without a SystemCodeBehind part the partial fields are left as they were, and
            // ProjectItemPartial will then search for the previous name.
            if (generatedCode.SystemCodeBehind != null)
            {
                partialSourceFileName = generatedCode.SystemCodeBehind.FileName;
                partialSourceFullFileName = Path.Combine(absoluteSourceFilesPath, partialSourceFileName);            	
            }
        }

        public void CreatePathHelper()
        {
        }

        /// <summary>
        /// Classifies the node by counting the segments of its tree path split on the tree's
        /// separator. Five segments give a template; a sixth segment naming the group then decides
        /// the rest: under Template Objects, seven is an object and nine its format; under Template
        /// Pages, seven is a page, nine a page object and eleven a page object's format.
        /// </summary>
        private ElementControllerPathHelper.ElementTypes ElementType
        {
            get
            {
                // Element type is worked out once from the depth of the tree path and cached.
                // UNDEFINED means not yet computed. A depth that matches no rule stays UNDEFINED,
                // so the split runs again on every read.
                if (elementType == ElementControllerPathHelper.ElementTypes.UNDEFINED)
                {
                    // Each group level adds two segments, one for the group node and one for the
                    // element, which is why the recognised lengths go 5, 7, 9, 11.
                    string[] pathCoords = hierarchyElement.FullPath.Split(AddinManager.Instance.Tree.PathSeparator.ToCharArray());

                    if (pathCoords.Length == 5)
                    {
                        elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE;
                    }
                    else
                    {
                        // With six segments pathCoords[5] exists but matches no length rule, so
                        // the type stays UNDEFINED. Paths with fewer than five segments throw
                        // IndexOutOfRangeException here.
                        if (pathCoords[5].Equals("Template Objects"))
                        {
                            if (pathCoords.Length == 7)
                            {
                                elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT;
                            }
                            else if (pathCoords.Length == 9)
                            {
                                elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT;
                            }
                        }
                        else if (pathCoords[5].Equals("Template Pages"))
                        {
                            if (pathCoords.Length == 7)
                            {
                                elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE;
                            }
                            else if (pathCoords.Length == 9)
                            {
                                elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT;
                            }
                            else if (pathCoords.Length == 11)
                            {
                                elementType = ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT;
                            }
                        }
                    }
                }

                return elementType;
            }
        }

        /// <summary>
        /// Objects and formats return the wrapper of their template or page; templates, pages and
        /// an UNDEFINED node return their own field, which stays null until
        /// CreateAssembleControllerWrapper has run for them.
        /// </summary>
        public AssembleControllerWrapperBase AssembleControllerWrapper
        {
            get
            {
                if ((ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT ||
                    ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT ||
                    ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT ||
                    ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT))
                    return TemplateOrPageController.AssembleControllerWrapper;
                else
                    return assembleControllerWrapper;
            }
        }

        /// <summary>
        /// Builds the assembling wrapper for a template or page from the Visual Studio project's
        /// FullPath and BrowseURL properties and the site controller's cached data. For other node
        /// types it reads the properties and checks them but assigns nothing.
        /// </summary>
        public void CreateAssembleControllerWrapper()
        {
            SiteController siteController = SiteController.GetSiteController(hierarchyElement);

            Project prj = SiteController.GetSiteController(hierarchyElement).GetProject();
            string prjFullPath = null;
            string prjBrowseUrl = null;

            // Properties are scanned by name; if a name appears more than once the last value
            // wins.
            foreach (Property property in prj.Properties)
            {
                switch (property.Name.ToString())
                {
                    case "FullPath":
                        prjFullPath = property.Value.ToString();
                        break;

                    case "BrowseURL":
                        prjBrowseUrl = property.Value.ToString();
                        break;

                    default:
                        break;
                }
            }

            // Both properties are required; an empty value stops here with an exception before any
            // Uri parsing.
            if (string.IsNullOrEmpty(prjFullPath))
                throw new Exception("Microsoft Visual Studio parameter's FullPath is null or empty.\nAdd-in can't use it for generate Controller's source code.");

            if (string.IsNullOrEmpty(prjBrowseUrl))
                throw new Exception("Microsoft Visual Studio parameter's BrowseURL is null or empty.\nAdd-in can't use it for generate Controller's source code.");

            string root = prjFullPath;
            // new Uri throws UriFormatException when BrowseURL is not an absolute URI.
            Uri urlUri = new Uri(prjBrowseUrl);
            string host = string.Format("{0}://{1}", urlUri.Scheme, urlUri.Authority);
            string virtualRoot = string.Format("{0}/", urlUri.AbsolutePath.TrimEnd('/'));
            // The bin folder is taken as a bin subfolder of the project's full path.
            string binFolder = Path.Combine(root, "bin");

            if (ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE)
            {
                // PageId is read from the row, so for a page this passes its PAGE_ID.
                assembleControllerWrapper = new AssemblePageControllerWrapper(siteController.CacheDataSet, siteController.TablesCreator, siteController.SiteId, PageId, host, virtualRoot, root, binFolder);
            }

            if (ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE)
            {
                // For a template the same argument carries PAGE_TEMPLATE_ID, as chosen by PageId.
                assembleControllerWrapper = new AssembleTemplateControllerWrapper(siteController.CacheDataSet, siteController.TablesCreator, siteController.SiteId, PageId, host, virtualRoot, root, binFolder);
            }
        }

        /// <summary>
        /// Picks the id column by node type: PAGE_TEMPLATE_ID for a template, PAGE_ID for a page or
        /// either kind of object, and 0 for formats and unknown nodes.
        /// </summary>
        public short PageId
        {
            get
            {
                short pageId = 0;

                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                        // Convert.ToInt16 throws on DBNull and throws OverflowException for values
                        // beyond the short range, for example 40000.
                        pageId = Convert.ToInt16(BrowsablePresentation.Row["PAGE_TEMPLATE_ID"]);
                        break;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                        pageId = Convert.ToInt16(BrowsablePresentation.Row["PAGE_ID"]);
                        break;

                    default:
                        break;
                }

                return pageId;
            }
        }

        /// <summary>
        /// A page returns itself and a page object or its format returns the page found through
        /// TemplateOrPageController; template-side nodes throw because they have no page above
        /// them.
        /// </summary>
        public ElementController ParentPage
        {
            get
            {
                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                        return this;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                        return TemplateOrPageController.ParentPage;
                    
                    default:
                        throw new Exception("Can't get parent PAGE ElementController object for TEMPLATE's child object.");
                }
            }
        }

        /// <summary>
        /// Every recognised node type reaches its template: a template returns itself, anything
        /// below it climbs through TemplateOrPageController, and a page climbs again from there. An
        /// UNDEFINED node returns null.
        /// </summary>
        public ElementController ParentTemplate
        {
            get
            {
                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                        return this;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                        return TemplateOrPageController.ParentTemplate;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Returns the nearest template or page controller: for those two types it is the element
        /// itself.
        /// </summary>
        public ElementController TemplateOrPageController
        {
            get
            {
                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                        return this;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                        // Parent.Parent skips the group node between an element and its owner, for
                        // example object, then Template Objects, then template. A format therefore
                        // reaches its object, whose own call then climbs to the template or page.
                        return (hierarchyElement.Parent.Parent.Tag as ElementController).TemplateOrPageController;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Resolved once through the site controller and cached in parentProject.
        /// </summary>
        public Project ParentProject
        {
            get
            {
                if (parentProject == null)
                    parentProject = SiteController.GetSiteController(hierarchyElement).GetProject();

                return parentProject;
            }
        }
        
        /// <summary>
        /// The loader is kept for full reloads; PromoteToTemplateLevel replaces it with one bound
        /// to the template's objects node.
        /// </summary>
        public ElementController(DataRow dr, ElementLoader loader)
        {
            this.dr = dr;
            this.loader = loader;
        }

        /// <summary>
        /// Looked up by full file name only while the cache is empty, so
        /// PresentationSourceFullFileName must already be filled by FillPathRelatedFields, or the
        /// lookup runs with a null path and returns null.
        /// </summary>
        private ProjectItem ProjectItemPresentation
        {
            get
            {
                if (singleProjectItemPresentation == null)
                {
                    singleProjectItemPresentation = FindProjectItemFile(ParentProject.ProjectItems, PresentationSourceFullFileName);
                }

                return singleProjectItemPresentation;
            }
        }

        /// <summary>
        /// Same lazy lookup for the code-behind file, using CodebehindSourceFullFileName.
        /// </summary>
        private ProjectItem ProjectItemCodeBehind
        {
            get
            {
                if (singleProjectItemCodeBehind == null)
                {
                    singleProjectItemCodeBehind = FindProjectItemFile(ParentProject.ProjectItems, CodebehindSourceFullFileName);
                }

                return singleProjectItemCodeBehind;
            }
        }

        /// <summary>
        /// Same lazy lookup for the system code-behind file; a page has none written, so for pages
        /// this normally finds nothing.
        /// </summary>
        private ProjectItem ProjectItemPartial
        {
            get
            {
                if (singleProjectItemPartial == null)
                {
                    singleProjectItemPartial = FindProjectItemFile(ParentProject.ProjectItems, PartialSourceFullFileName);
                }

                return singleProjectItemPartial;
            }
        }

        /// <summary>
        /// The controls folder is matched as a folder path with a recursive search rather than by
        /// file name.
        /// </summary>
        private ProjectItem ProjectItemControlsFolder
        {
            get
            {
                if (singleProjectItemControlsFolder == null)
                {
                    singleProjectItemControlsFolder = FindProjectItem(ParentProject.ProjectItems, ControlsFolderPath, true);
                }

                return singleProjectItemControlsFolder;
            }
        }

        /// <summary>
        /// Resets all four cached items so the next read searches the project again; every delete
        /// path calls it after removing items, so the cache never hands out a deleted item.
        /// </summary>
        public void ClearRelatedProjectItemsReferences()
        {
            singleProjectItemPresentation = null;
            singleProjectItemCodeBehind = null;
            singleProjectItemPartial = null;
            singleProjectItemControlsFolder = null;
        }

        /// <summary>
        /// Depth-first search for the first project item whose first file name has the given
        /// directory. Each item is tested before its children; a match found inside a child subtree
        /// ends the loop on the next pass.
        /// </summary>
        private static ProjectItem FindProjectItem(ProjectItems projectItems, string projectItemPath, bool recursive)
        {
            ProjectItem foundProjectItem = null;

            foreach (ProjectItem projectItem in projectItems)
            {
                // The directory of the item's first file name is compared as an exact,
                // case-sensitive string, so a trailing separator or a different letter case in
                // projectItemPath prevents a match.
                string projItemPath = Path.GetDirectoryName(projectItem.get_FileNames(1));

                // Set only by a recursive call in the previous pass; breaking here stops the
                // search at the first match in the subtree.
                if (foundProjectItem != null)
                    break;

                if (projectItemPath == projItemPath)
                {
                    foundProjectItem = projectItem;
                    break;
                }

                // When the recursive search finds nothing, foundProjectItem stays null and the
                // loop moves on to the next sibling.
                if (recursive && projectItem.ProjectItems != null)
                    foundProjectItem = FindProjectItem(projectItem.ProjectItems, projectItemPath, true);
            }

            return foundProjectItem;
        }

        /// <summary>
        /// Finds a file item by locating the project item of its folder and then matching the file
        /// name, first among that folder's children and then among the items passed in. Any
        /// exception is swallowed and gives null, as does a missing folder.
        /// </summary>
        private static ProjectItem FindProjectItemFile(ProjectItems projectItems, string projectItemPath)
        {
            try
            {
                // Path.Combine returns projectItemPath unchanged when it is rooted, so for the
                // absolute full names used in this class the folder is simply the file's own
                // folder.
                string directoryPath = Path.GetDirectoryName(Path.Combine(projectItems.ContainingProject.FullName, projectItemPath));
                ProjectItem projectItemDirectory = FindProjectItem(projectItems, directoryPath, true);

                if (projectItemDirectory != null)
                {
                    string filename = Path.GetFileName(projectItemPath);

                    // если есть подэлементы
                    if (projectItemDirectory.ProjectItems != null)
                    {
                        // то сначала ищем в них
                        foreach (ProjectItem projectItem in projectItemDirectory.ProjectItems)
                        {
                            // Names are compared with exact, case-sensitive equality, so Main.aspx
                            // does not match main.aspx.
                            if (projectItem.Name.Equals(filename))
                                return projectItem;
                        }
                    }

                    // если не нашли в подэлементах, то ищем в родительских элементах
                    foreach (ProjectItem projectItem in projectItems)
                    {
                        // The fallback searches only the items passed in, not their subfolders.
                        if (projectItem.Name.Equals(filename))
                            return projectItem;
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Removes everything belonging to this node from the project and, except for formats, the
        /// node itself. A template first clears the files of its pages; a page removes its
        /// presentation item; both then remove the controls folder item and possibly their own
        /// emptied parent folder; objects clear the files of their formats; formats clear their own
        /// files.
        /// </summary>
        protected override void Delete()
        {
            switch (ElementType)
            {
                case ElementControllerPathHelper.ElementTypes.TEMPLATE:

                    // Only page files are removed here; the template's objects and their formats
                    // are not visited in this branch.
                    foreach (TreeNode childNode in hierarchyElement.Nodes["Template Pages"].Nodes)
                    {
                        ElementController elementController = (ElementController)childNode.Tag;
                        if (elementController != null)
                            elementController.DeleteOnlySourceFiles();
                    }

                    // The path is read before any item is deleted and the cache is cleared, and is
                    // used afterwards to find the parent folder.
                    string controlsFolderPath = ControlsFolderPath;

                    if (ProjectItemControlsFolder != null)
                        DeleteProjectItem(ProjectItemControlsFolder);

                    ClearRelatedProjectItemsReferences();

                    // Если используется персональная папка шаблона
                    if (PersonalFolderName != string.Empty)
                    {
                        // DirectoryInfo.Parent steps up one folder: a controls path of A\B\C gives
                        // A\B, which is removed below only when it holds no files and no
                        // subfolders.
                        DirectoryInfo di = new DirectoryInfo(controlsFolderPath);
                        string parentFolderPath = di.Parent.FullName;

                        // Если последний вложенный в нее каталог
                        if ((Directory.GetDirectories(parentFolderPath, "*").Length == 0) &&
                            (Directory.GetFiles(parentFolderPath, "*").Length == 0))
                        {
                            ProjectItem projectItemParentFolderPath = FindProjectItem(ParentProject.ProjectItems, parentFolderPath, true);

                            if (projectItemParentFolderPath != null)
                                DeleteProjectItem(projectItemParentFolderPath);
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:

                    // A page's presentation item is deleted without a null check;
                    // DeleteProjectItem itself ignores null.
                    DeleteProjectItem(ProjectItemPresentation);

                    string pageControlsFolderPath = ControlsFolderPath;

                    if (ProjectItemControlsFolder != null)
                        DeleteProjectItem(ProjectItemControlsFolder);

                    ClearRelatedProjectItemsReferences();

                    // Если используется персональная папка страницы
                    if (PersonalFolderName != string.Empty)
                    {
                        DirectoryInfo di = new DirectoryInfo(pageControlsFolderPath);
                        string parentFolderPath = di.Parent.FullName;

                        // Если последний вложенный в нее каталог
                        if ((Directory.GetDirectories(parentFolderPath, "*").Length == 0) &&
                            (Directory.GetFiles(parentFolderPath, "*").Length == 0))
                        {
                            ProjectItem projectItemParentFolderPath = FindProjectItem(ParentProject.ProjectItems, parentFolderPath, true);

                            if (projectItemParentFolderPath != null)
                                DeleteProjectItem(projectItemParentFolderPath);
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:

                    // Object nodes own no generated files themselves; only their formats' files
                    // are removed.
                    foreach (TreeNode subNode in hierarchyElement.Nodes)
                    {
                        if (subNode.Name.Equals("Template Object Formats") ||
                            subNode.Name.Equals("Page Object Formats"))
                        {
                            foreach (TreeNode childNode in subNode.Nodes)
                            {
                                ElementController elementController = (ElementController)childNode.Tag;
                                // Unlike the template branch, a child node without a controller is
                                // not checked for null before the call.
                                elementController.DeleteSourceFiles();
                            }
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:

                    DeleteSourceFiles();

                    break;

                default:
                    break;
            }

            // Only for CUSTOM ACTIONS, not for FORMATS
            if (ElementType != ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT &&
                ElementType != ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT &&
                hierarchyElement != null)
            {
                // After Remove the field is set to null, so later reads of hierarchyElement by
                // this object see no node.
                hierarchyElement.Remove();
                hierarchyElement = null;
            }
        }

        /// <summary>
        /// Performs the same file and project item removal as Delete, but leaves the tree node in
        /// place; used for a template's pages and before regenerating on rename.
        /// </summary>
        public void DeleteOnlySourceFiles()
        {
            switch (ElementType)
            {
                case ElementControllerPathHelper.ElementTypes.TEMPLATE:

                    // The Template Pages group is found by walking the children and testing each
                    // name rather than by the Nodes indexer.
                    foreach (TreeNode subNode in hierarchyElement.Nodes)
                    {
                        if (subNode.Name.Equals("Template Pages"))
                        {
                            foreach (TreeNode childNode in subNode.Nodes)
                            {
                                ElementController elementController = (ElementController)childNode.Tag;
                                if (elementController != null)
                                    elementController.DeleteOnlySourceFiles();
                            }
                        }
                    }

                    string controlsFolderPath = ControlsFolderPath;

                    if (ProjectItemControlsFolder != null)
                        DeleteProjectItem(ProjectItemControlsFolder);

                    ClearRelatedProjectItemsReferences();

                    // Если используется персональная папка шаблона

                    if (PersonalFolderName != string.Empty)
                    {
                        DirectoryInfo di = new DirectoryInfo(controlsFolderPath);
                        string parentFolderPath = di.Parent.FullName;

                        // Если последний вложенный в нее каталог
                        if ((Directory.GetDirectories(parentFolderPath, "*").Length == 0) &&
                            (Directory.GetFiles(parentFolderPath, "*").Length == 0))
                        {
                            ProjectItem projectItemParentFolderPath = FindProjectItem(ParentProject.ProjectItems, parentFolderPath, true);

                            if (projectItemParentFolderPath != null)
                                DeleteProjectItem(projectItemParentFolderPath);
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:

                    DeleteProjectItem(ProjectItemPresentation);

                    string pageControlsFolderPath = ControlsFolderPath;

                    if (ProjectItemControlsFolder != null)
                        DeleteProjectItem(ProjectItemControlsFolder);

                    ClearRelatedProjectItemsReferences();

                    // Если используется персональная папка страницы
                    if (PersonalFolderName != string.Empty)
                    {
                        DirectoryInfo di = new DirectoryInfo(pageControlsFolderPath);
                        string parentFolderPath = di.Parent.FullName;

                        // Если последний вложенный в нее каталог
                        if ((Directory.GetDirectories(parentFolderPath, "*").Length == 0) &&
                            (Directory.GetFiles(parentFolderPath, "*").Length == 0))
                        {
                            ProjectItem projectItemParentFolderPath = FindProjectItem(ParentProject.ProjectItems, parentFolderPath, true);

                            if (projectItemParentFolderPath != null)
                                DeleteProjectItem(projectItemParentFolderPath);
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:

                    foreach (TreeNode subNode in hierarchyElement.Nodes)
                    {
                        if (subNode.Name.Equals("Template Object Formats") ||
                            subNode.Name.Equals("Page Object Formats"))
                        {
                            foreach (TreeNode childNode in subNode.Nodes)
                            {
                                ElementController elementController = (ElementController)childNode.Tag;
                                elementController.DeleteSourceFiles();
                            }
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:

                    DeleteSourceFiles();

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes one project item; null is ignored and a COMException from Visual Studio is
        /// swallowed, so one failed deletion does not stop the remaining cleanup steps.
        /// </summary>
        private void DeleteProjectItem(ProjectItem projectItem)
        {
            if (projectItem != null)
            {
                try
                {
                    projectItem.Delete();
                }
                catch (System.Runtime.InteropServices.COMException)
                { }
            }
        }

        /// <summary>
        /// A full reload hands the row back to the loader to rebuild the subtree. Otherwise the
        /// node's formats are refreshed, its three files are deleted and regenerated, and editors
        /// that were open on them are reopened.
        /// </summary>
        protected override void Reload(bool needFullReload, bool acceptChanges)
        {
            // The progress indicator is marked complete before either reload path starts.
            AddinManager.Instance.Progress.Complete();

            if (needFullReload)
            {
                loader.SetAcceptChanges(acceptChanges);
                loader.Load(dr);
            }
            else
            {
                ElementLoader.UpdateFormats(hierarchyElement);

                ProjectItem codeBehindProjectItem = this.ProjectItemCodeBehind;
                // Whether the file is open in a primary view is read before the item is deleted,
                // because the old item cannot be asked afterwards.
                bool codeBehindIsOpenedInEditor = codeBehindProjectItem.get_IsOpen(EnvDTE.Constants.vsViewKindPrimary);
                this.DeleteProjectItem(codeBehindProjectItem);

                ProjectItem presentationProjectItem = this.ProjectItemPresentation;
                bool presentationIsOpenedInEditor = presentationProjectItem.get_IsOpen(EnvDTE.Constants.vsViewKindPrimary);
                this.DeleteProjectItem(presentationProjectItem);

                // The partial item is deleted last; DeleteProjectItem accepts null, so nodes
                // without one pass through.
                this.DeleteProjectItem(this.ProjectItemPartial);

                // Clearing the cache here forces the reopen steps below to use the items added by
                // CreateSourceFiles instead of the deleted ones.
                ClearRelatedProjectItemsReferences();

                // This reads the cached field directly, so the wrapper is rebuilt only if
                // ElementType has already classified the node as a template or page.
                if (elementType == ElementControllerPathHelper.ElementTypes.TEMPLATE ||
                    elementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE)
                {
                    CreateAssembleControllerWrapper();
                }

                CreateSourceFiles();

                if (codeBehindIsOpenedInEditor)
                {
                    // CreateSourceFiles fills the cache directly when it saves the files, so this
                    // normally returns the new item without a search.
                    ProjectItem projectItem = ProjectItemCodeBehind;

                    if (projectItem != null)
                        projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
                }

                if (presentationIsOpenedInEditor)
                {
                    ProjectItem projectItem = ProjectItemPresentation;

                    if (projectItem != null)
                        projectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
                }
            }
        }

        /// <summary>
        /// Removes the presentation item and, except for pages, the system code-behind item, then
        /// resets the cache. The code-behind item is not deleted by this method.
        /// </summary>
        private void DeleteSourceFiles()
        {
            DeleteProjectItem(ProjectItemPresentation);

            if (ElementType != ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE)
                DeleteProjectItem(ProjectItemPartial);

            ClearRelatedProjectItemsReferences();
        }

        /// <summary>
        /// Regenerates this node's files after a rename, then regenerates every descendant that
        /// produces files in tree order: template objects and their formats first, then pages,
        /// their objects and those objects' formats.
        /// </summary>
        protected override void ChangeSolutionItemName()
        {
            // The node's own files are removed first, and for a template this also removes its
            // pages' files, before anything is generated again.
            DeleteOnlySourceFiles();
            CreateSourceFiles();
            
            switch (ElementType)
            {
                case ElementControllerPathHelper.ElementTypes.TEMPLATE:

                    // The Nodes indexer returns null for a missing group, so a template without a
                    // Template Objects node throws here.
                    foreach (TreeNode templateObjectTreeNode in hierarchyElement.Nodes["Template Objects"].Nodes)
                    {
                        ElementController templateObject = templateObjectTreeNode.Tag as ElementController;

                        if (templateObject != null)
                        {
                            // CreateSourceFiles returns without writing anything for object nodes;
                            // the call is kept so the formats below are reached in the same pass.
                            templateObject.CreateSourceFiles();

                            foreach (TreeNode templateObjectFormatTreeNode in
                                templateObjectTreeNode.Nodes["Template Object Formats"].Nodes)
                            {
                                ElementController templateObjectFormat = templateObjectFormatTreeNode.Tag as ElementController;

                                if (templateObjectFormat != null)
                                    templateObjectFormat.CreateSourceFiles();
                            }
                        }
                    }

                    foreach (TreeNode templatePageTreeNode in hierarchyElement.Nodes["Template Pages"].Nodes)
                    {
                        ElementController templatePage = templatePageTreeNode.Tag as ElementController;

                        if (templatePage != null)
                        {
                            templatePage.CreateSourceFiles();

                            foreach (TreeNode pageObjectTreeNode in templatePageTreeNode.Nodes["Page Objects"].Nodes)
                            {
                                ElementController pageObject = pageObjectTreeNode.Tag as ElementController;

                                if (pageObject != null)
                                {
                                    pageObject.CreateSourceFiles();

                                    foreach (TreeNode pageObjectFormatTreeNode in
                                        pageObjectTreeNode.Nodes["Page Object Formats"].Nodes)
                                    {
                                        ElementController pageObjectFormat = pageObjectFormatTreeNode.Tag as ElementController;

                                        if (pageObjectFormat != null)
                                            pageObjectFormat.CreateSourceFiles();
                                    }
                                }
                            }
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:

                    foreach (TreeNode pageObjectTreeNode in hierarchyElement.Nodes["Page Objects"].Nodes)
                    {
                        ElementController pageObject = pageObjectTreeNode.Tag as ElementController;

                        if (pageObject != null)
                        {
                            pageObject.CreateSourceFiles();

                            foreach (TreeNode pageObjectFormatTreeNode in
                                pageObjectTreeNode.Nodes["Page Object Formats"].Nodes)
                            {
                                ElementController pageObjectFormat = pageObjectFormatTreeNode.Tag as ElementController;

                                if (pageObjectFormat != null)
                                    pageObjectFormat.CreateSourceFiles();
                            }
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:

                    foreach (TreeNode templateObjectFormatTreeNode in hierarchyElement.Nodes["Template Object Formats"].Nodes)
                    {
                        ElementController templateObjectFormat = templateObjectFormatTreeNode.Tag as ElementController;

                        if (templateObjectFormat != null)
                            templateObjectFormat.CreateSourceFiles();
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:

                    foreach (TreeNode pageObjectFormatTreeNode in hierarchyElement.Nodes["Page Object Formats"].Nodes)
                    {
                        ElementController pageObjectFormat = pageObjectFormatTreeNode.Tag as ElementController;

                        if (pageObjectFormat != null)
                            pageObjectFormat.CreateSourceFiles();
                    }

                    break;

                // Formats have no children, so nothing more is regenerated for them.
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Operations offered when several nodes are selected: Delete unless another user holds the
        /// lock, Assemble for the four element tables, plus whatever the base class allows.
        /// </summary>
        public override StandartOperations AllowGroupStandartOperation()
        {
            StandartOperations operations = StandartOperations.None;

            // Delete is allowed for NonLocked and Locked states alike; only LockedByAnotherUser
            // blocks it.
            operations |= (this.Locked != LockedState.LockedByAnotherUser) ? StandartOperations.Delete : StandartOperations.None;

            string dataTableName = BrowsablePresentation.DataTableName;

            operations |= (
                    dataTableName == "Templates" ||
                    dataTableName == "Template_Pages" ||
                    dataTableName == "Template_Objects" ||
                    dataTableName == "Page_Objects"
                ) ? StandartOperations.Assemble : StandartOperations.None;

            operations |= base.AllowGroupStandartOperation();

            return operations;
        }

        /// <summary>
        /// Operations for a single node, built from the row's table name, its lock state, lookups
        /// in the CONTAINER and CONTENT_FORM tables, and the presentation's preview flag.
        /// </summary>
        public override StandartOperations AllowStandartOperation()
        {
            DataTable table = dr.Table;

            StandartOperations operations = StandartOperations.None;

            // && binds tighter than ?:, so promotion is offered only when the node is not locked
            // by another user and its table is Page_Objects.
            operations |= this.Locked != LockedState.LockedByAnotherUser &&
                table.TableName == "Page_Objects" ? StandartOperations.PromoteToTemplateLevel : StandartOperations.None;

            StandartOperations opArticles = StandartOperations.None;
            try
            {
                // Rows.Find uses each table's primary key with the row's object_id; a missing
                // table or key throws, which is caught below and simply leaves the articles
                // operation off.
                if (table.DataSet.Tables["CONTAINER"].Rows.Find(dr["object_id"]) != null
                    || table.DataSet.Tables["CONTENT_FORM"].Rows.Find(dr["object_id"]) != null)
                {
                    opArticles = StandartOperations.OpenArticlesListInBackend;
                }
            }
            catch
            {}
            
            // Format history is offered only for the two format tables.
            StandartOperations opFormatHistory = StandartOperations.None;
            if (table.TableName == "Page_Object_Formats" || table.TableName == "Template_Object_Formats")
            {
                opFormatHistory = StandartOperations.OpenFormatHistory;
            }
            // CreateLike is left out for any table whose name contains _Object, so it is offered
            // for Templates and Template_Pages but not for objects or formats; Assemble and
            // SetDefaultValue are always added.
            operations |= (
                    (BrowsablePresentation.AllowPreview ? StandartOperations.Preview : StandartOperations.None)
                    | (!BrowsablePresentation.DataTableName.Contains("_Object") ? StandartOperations.CreateLike : StandartOperations.None)
                    | StandartOperations.Assemble
                    | opArticles
                    | opFormatHistory
                    | StandartOperations.SetDefaultValue
                ) | base.AllowStandartOperation();

            return operations;
        }

        /// <summary>
        /// Downloads this element and its children after creation, merges them into currentDS,
        /// rebinds the controller to the merged row and does a full reload. The Solution Explorer
        /// interaction is opened before and closed in finally, so it is ended even when the
        /// download or merge throws.
        /// </summary>
        public void GetLatestVersionAfterCreation(ProgressWebService.ProgressClient webService, DataSet currentDS)
        {
            AddinManager.Instance.State.BeginInteractWithSolutionExplorer();

            try
            {
                QPWebService.OperationEntryPoint operationEntryPoint = new ValroLix.PublishingExplorer2.AddinController.QPWebService.OperationEntryPoint();
                operationEntryPoint.HierarchyElementName = HierarchyElementName;
                operationEntryPoint.Id = Id;
                // Recursive makes the server return the whole subtree of this element, not only
                // its own row.
                operationEntryPoint.Recursive = true;

                DataSet downloadedDS = webService.GetLatestVersion(new QPWebService.OperationEntryPoint[] { operationEntryPoint });
                string tableName = dr.Table.TableName;
                // The table name and key value are taken before the merge, since the row is looked
                // up again afterwards by these values; only the first primary key column is used.
                object primaryKey = dr[dr.Table.PrimaryKey[0].ColumnName];

                DataMerger.Merge(currentDS, downloadedDS);

                DataTable dataTable = currentDS.Tables[tableName];

                if (dataTable != null)
                {
                    // If the merged table has no row with this key, dr becomes null and no reload
                    // happens.
                    dr = dataTable.Rows.Find(primaryKey);

                    if (dr != null)
                    {
                        // AcceptChanges marks the merged row unchanged before the loader rebuilds
                        // the node from it.
                        dr.AcceptChanges();
                        this.Reload(true, true);
                    }
                }
            }
            finally
            {
                AddinManager.Instance.State.EndInteractWithSolutionExplorer();
            }
        }

        /// <summary>
        /// Deletes the element on the server after a field check, then its local files, tree node
        /// and data branch. A refused deletion reloads the element from the server, and a failed
        /// field check is shown as an error.
        /// </summary>
        public void DeleteFromDatabase()
        {
            // FieldChecker.Check returns an empty string when the row passes and the error text
            // otherwise.
            string checkFieldFailed = FieldChecker.Check(WebService, dr, true);

            if (String.IsNullOrEmpty(checkFieldFailed))
            {
                bool needDownload;

                if (WebService.DeleteElement(HierarchyElementName, Id, out needDownload))
                {
                    // The files and tree node go first, while Delete still reads the row (the
                    // personal folder), then the local data branch.
                    this.Delete();

                    DataTraverser.RemoveBranch(dr);

                    // needDownload only triggers a notice; the parent is not downloaded here.
                    if (needDownload)
                        MessageBox.Show("Get latest version (recursive) of parent element", "Get latest version",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Перезапрашиваем элемент с сервера
                    GetLatestVersion(true);
                }
            }
            else
                MessageBox.Show(checkFieldFailed, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// True when the active document and this node belong to the same template. Both tree nodes
        /// are walked up to level 4, which is the template level: TreeNode.Level is zero-based, so
        /// a node with a five-segment path is at level 4.
        /// </summary>
        private bool IsCurrentDocumentInSameTemplate
        {
            get
            {
                bool isInSameTemplate = false;
                string currentDocumentRelativePath = AddinManager.Instance.GetActiveDocumentRelativePath();

                if (!String.IsNullOrEmpty(currentDocumentRelativePath))
                {
                    // The node is resolved from the active document's relative path; the walk
                    // below assumes it is found and lies at level 4 or deeper.
                    TreeNode currentDocumentTreeNode = TreeStateSaver.GetTreeNodeByPath(currentDocumentRelativePath);

                    // Получаем узел соответствующий ближайшему родительскому шаблону для текущего документа
                    TreeNode currentDocumentTemplateNode = currentDocumentTreeNode;
                    while (currentDocumentTemplateNode.Level != 4)
                        currentDocumentTemplateNode = currentDocumentTemplateNode.Parent;

                    // Получаем узел соответствующий ближайшему родительскому шаблону для текущего элемента
                    TreeNode currentTreeNodeTemplateNode = hierarchyElement;
                    while (currentTreeNodeTemplateNode.Level != 4)
                        currentTreeNodeTemplateNode = currentTreeNodeTemplateNode.Parent;

                    isInSameTemplate = currentDocumentTemplateNode == currentTreeNodeTemplateNode;
                }

                return isInSameTemplate;
            }
        }

        /// <summary>
        /// Builds a dotted display name for objects and formats: template, object and format, for
        /// example Main.Menu.Default, with the template part left out when the active document is
        /// in the same template. Any other node uses its tree node's name.
        /// </summary>
        public override string FullElementName
        {
            get
            {
                string fullElementName = hierarchyElement.Name;
                string templateName = String.Empty;
                string baseName = String.Empty;
                string formatName = String.Empty;

                try
                {
                    DataSet ds = dr.Table.DataSet;
                    DataTable table = ds.Tables["Templates"];
                    DataTable page_table = ds.Tables["Template_Pages"];
                    // Evaluated for every table, including Templates and Template_Pages, so the
                    // active document's tree node is resolved even when the name does not use it.
                    bool addTemplateName = !IsCurrentDocumentInSameTemplate;

                    switch (BrowsablePresentation.DataTableName)
                    {
                        case "Page_Objects":
                        case "Template_Objects":
                            baseName = dr["OBJECT_NAME"].ToString();

                            if (addTemplateName)
                            {
                                object template_id = null;

                                if (BrowsablePresentation.DataTableName == "Page_Objects")
                                {
                                    // For a page object the template id comes from its page row;
                                    // for a template object it is in the object's own row.
                                    DataRow page_dr = page_table.Rows.Find(dr["PAGE_ID"]);
                                    template_id = page_dr["PAGE_TEMPLATE_ID"];
                                }
                                else if (BrowsablePresentation.DataTableName == "Template_Objects")
                                {
                                    template_id = dr["PAGE_TEMPLATE_ID"];
                                }
                                DataRow template_dr = table.Rows.Find(template_id);
                                templateName = template_dr["TEMPLATE_NAME"].ToString();
                            }

                            break;

                        case "Page_Object_Formats":
                        case "Template_Object_Formats":

                            DataRow parentObjectRow = null;
                            
                            if (BrowsablePresentation.DataTableName == "Page_Object_Formats")
                            {
                                // A format's parent object is found by OBJECT_ID in the matching
                                // object table; if no row is found, no name parts are set and the
                                // node name is used.
                                parentObjectRow = ds.Tables["Page_Objects"].Rows.Find(dr["OBJECT_ID"]);
                            }
                            else if (BrowsablePresentation.DataTableName == "Template_Object_Formats")
                            {
                                parentObjectRow = ds.Tables["Template_Objects"].Rows.Find(dr["OBJECT_ID"]);
                            }

                            if (parentObjectRow != null)
                            {
                                baseName = parentObjectRow["OBJECT_NAME"].ToString();
                                formatName = dr["FORMAT_NAME"].ToString();

                                if (addTemplateName)
                                {
                                    object template_id = null;

                                    if (BrowsablePresentation.DataTableName == "Page_Object_Formats")
                                    {
                                        DataRow page_dr = page_table.Rows.Find(parentObjectRow["PAGE_ID"]);
                                        template_id = page_dr["PAGE_TEMPLATE_ID"];
                                    }
                                    else if (BrowsablePresentation.DataTableName == "Template_Object_Formats")
                                    {
                                        template_id = parentObjectRow["PAGE_TEMPLATE_ID"];
                                    }

                                    DataRow template_dr = table.Rows.Find(template_id);
                                    templateName = template_dr["TEMPLATE_NAME"].ToString();
                                }
                            }

                            break;

                        default:
                            break;
                    }
                }
                catch
                {}

                // baseName decides the outcome: without it the tree node's name is kept even if
                // other parts were filled.
                if (!String.IsNullOrEmpty(baseName))
                {
                    fullElementName = baseName;
                    
                    if (!String.IsNullOrEmpty(formatName))
                        fullElementName = fullElementName + "." + formatName;

                    if (!String.IsNullOrEmpty(templateName))
                        fullElementName = templateName + "." + fullElementName;
                }

                return fullElementName;
            }
        }


        /// <summary>
        /// Templates and pages cannot be dragged; every other table allows it.
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                bool canDD = true;

                switch (BrowsablePresentation.DataTableName)
                {
                    //DESK: Так как включен режим ждь загрузки дочерних элементов, драг/дроп страниц можно перетащить только узел "Страницы" и пока не разрешаем данную операцию
                    case "Templates":
                    case "Template_Pages":
                        canDD = false;
                        break;
                    default:
                        break;
                }

                return canDD;
            }
        }

        /// <summary>
        /// Object nodes take an icon named after their SQL table, object type and lock state,
        /// parsed as a TreeViewImageIndex member; other nodes use the base icon. An OBJECT_TYPE_ID
        /// that is DBNull or not above zero leaves index 0.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                int myImageIndex = 0;

                if (dr.Table.TableName.EndsWith("_Objects") && BrowsablePresentation != null)
                {
                    decimal object_type_id = 0;

                    if (dr["OBJECT_TYPE_ID"] != System.DBNull.Value)
                        object_type_id = Convert.ToDecimal(dr["OBJECT_TYPE_ID"]);

                    if (object_type_id > 0)
                    {
                        // Example: object type 3 locked by another user gives
                        // <SqlTableName>_3_LockedBy, and with no lock no suffix is added.
                        string imageIndexName = BrowsablePresentation.SqlTableName + "_" + object_type_id;

                        switch (this.Locked)
                        {
                            case LockedState.Locked:
                                imageIndexName += "_Locked";
                                break;

                            case LockedState.LockedByAnotherUser:
                                imageIndexName += "_LockedBy";
                                break;
                        }

                        // Enum.Parse throws ArgumentException when no member has the composed
                        // name.
                        object myImageIndexAsObj = Enum.Parse(typeof(TreeViewImageIndex), imageIndexName);
                        if (myImageIndexAsObj != null)
                            myImageIndex = (int)myImageIndexAsObj;
                    }
                }
                else
                    myImageIndex = base.ImageIndex;

                return myImageIndex;
            }
        }

        /// <summary>
        /// Moves a page object to its template: checks a copy of the row with the page links
        /// cleared, saves pending changes, asks the server to promote it, then removes the
        /// page-level node and rows and loads the object under the template's Template Objects
        /// node.
        /// </summary>
        public void PromoteToTemplateLevel()
        {
            // The check runs on a copy of the row so clearing PAGE_ID and PARENT_OBJECT_ID does
            // not change the real row.
            DataSet tempDataSet = ConnectionController.CreateDataSet(dr);
            tempDataSet.Tables[0].Rows[0]["PAGE_ID"] = DBNull.Value;
            tempDataSet.Tables[0].Rows[0]["PARENT_OBJECT_ID"] = DBNull.Value;

            string checkFieldFailed = FieldChecker.Check(WebService, tempDataSet.Tables[0].Rows[0], false);

            if (String.IsNullOrEmpty(checkFieldFailed))
            {
                // Local edits are checked in first so the server promotes the current state of the
                // object.
                if (DataChanged)
                    CheckInWithoutGetLatestVersion(false, true);

                bool concurrencyException = false;
                try
                {
                    WebService.PromotePageObjectToTemplateLevel(Id);
                }
                catch (SoapException ex)
                {
                    // The SOAP fault detail is searched for an Exception node. A concurrency type
                    // leads to a reload from the server, any other type supplies the error
                    // message, and a fault without such a node sets neither, so the code below
                    // carries on as after success.
                    XmlNode exceptionNode = ex.Detail.SelectSingleNode("Exception");
                    
                    if (exceptionNode != null)
                    {
                        concurrencyException = exceptionNode.Attributes["type"].Value ==
                            typeof(DBConcurrencyException).ToString();

                        if (!concurrencyException)
                            checkFieldFailed = exceptionNode.Attributes["message"].Value;
                    }
                }

                if (concurrencyException)
                {
                    // Перезапрашиваем элемент с сервера
                    GetLatestVersion(true);
                }
                else if (String.IsNullOrEmpty(checkFieldFailed))
                {
                    // The promoted object is downloaded from the template objects table, under the
                    // same id.
                    string hierarchyElementName = "Template_Objects";

                    QPWebService.OperationEntryPoint operationEntryPoint = new ValroLix.PublishingExplorer2.AddinController.QPWebService.OperationEntryPoint();
                    operationEntryPoint.HierarchyElementName = hierarchyElementName;
                    operationEntryPoint.Id = Id;
                    operationEntryPoint.Recursive = true;

                    DataSet downloadedDS = WebService.GetLatestVersion(new QPWebService.OperationEntryPoint[] { operationEntryPoint });
                    // The key is read before the row is removed, because the merged row is found
                    // again by this value.
                    object primaryKey = dr[dr.Table.PrimaryKey[0].ColumnName];

                    DataSet currentDs = dr.Table.DataSet;
                    // Four Parent steps from a page object pass Page Objects, the page and
                    // Template Pages, ending at the level-4 template node.
                    TreeNode siteNode = hierarchyElement.Parent.Parent.Parent.Parent;
                    // Replacing the underscore maps the table name Template_Objects to the group
                    // node name Template Objects.
                    TreeNode templateObjectsNode = siteNode.Nodes[hierarchyElementName.Replace('_', ' ')];
                    // The new loader is set before Delete clears hierarchyElement, so the reload
                    // below builds the node under the template's objects group.
                    loader = new ElementLoader(templateObjectsNode);
                    this.Delete();

                    // The page-level rows are removed before the merge, so the downloaded rows for
                    // the same key are not merged into the old page-object data.
                    DataTraverser.RemoveBranch(dr);
                    DataMerger.Merge(currentDs, downloadedDS);

                    DataTable dataTable = currentDs.Tables[hierarchyElementName];

                    // перезагружаем созданный объект
                    if (dataTable != null)
                    {
                        dr = dataTable.Rows.Find(primaryKey);

                        if (dr != null)
                        {
                            dr.AcceptChanges();
                            this.Reload(true, true);
                        }
                        else if (hierarchyElement != null)
                        {
                            // If the server data lacks the promoted row, nothing is reloaded here;
                            // the node and files went with the Delete above.
                            this.Delete();
                        }
                    }
                }
            }

            // Shows the field-check message, or the server's non-concurrency error captured above.
            if (!String.IsNullOrEmpty(checkFieldFailed))
                MessageBox.Show(checkFieldFailed, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Passes straight to the web service with this element's hierarchy name and id.
        /// </summary>
        public string GetDefaultValue(string formatColumnName)
        {
            return WebService.GetFormatDefaultValue(HierarchyElementName, Id, formatColumnName);  
        }

        /// <summary>
        /// Generates files only for templates, pages and formats; objects and unknown nodes return
        /// without writing anything. Any exception is reported in a message box naming the element
        /// and is not rethrown, so callers carry on with the next element.
        /// </summary>
        public override void CreateSourceFiles()
        {
            try
            {
                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                        CreateSourceCodeForController();
                        break;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                        CreateSourceCodeForFormat();
                        break;

                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format("{0} - failed ({1})\n", FullElementName, ex.Message);
                MessageBox.Show(exceptionMsg, "Exception threw in ElementController.CreateSourceFiles()");
            }
        }

        /// <summary>
        /// Generates a template's or page's files from its wrapper. Paths are filled before any
        /// file name is read, the folder is created if missing, and each saved file's project item
        /// goes straight into the cache.
        /// </summary>
        private void CreateSourceCodeForController()
        {
            QA_Assembling.Code aspxCode;

            // AssembleControllerWrapper is null for a template or page until
            // CreateAssembleControllerWrapper has run, which the recreate paths do right before
            // this.
            aspxCode = AssembleControllerWrapper.GetControllerCode();
            FillPathRelatedFields(aspxCode);

            if (!Directory.Exists(AbsoluteSourceFilesPath))
                Directory.CreateDirectory(AbsoluteSourceFilesPath);

            // CodeBehind
            singleProjectItemCodeBehind = SaveSourceCodeInFile(CodebehindSourceFullFileName, aspxCode.CodeBehind.Code);

            // Presentation
            singleProjectItemPresentation = SaveSourceCodeInFile(PresentationSourceFullFileName, aspxCode.Presentation.Code);

            // SystemCodeBehind
            if (ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE)
            {
                // Only a template writes its system code-behind file; pages skip it, matching
                // DeleteSourceFiles, which does not delete a page's partial item.
                singleProjectItemPartial = SaveSourceCodeInFile(PartialSourceFullFileName, aspxCode.SystemCodeBehind.Code);
            }
        }

        /// <summary>
        /// Generates a format's three files through the wrapper of its template or page, using the
        /// format's id.
        /// </summary>
        private void CreateSourceCodeForFormat()
        {
            FormatController presentationController = hierarchyElement.Nodes["Presentation"]?.Tag as FormatController;
            FormatController codebehindController = hierarchyElement.Nodes["Code Behind"]?.Tag as FormatController;

            // Format files are generated only when both the presentation and code-behind format
            // nodes exist; a format without a .NET language has neither.
            if (presentationController != null && codebehindController != null)
            {
                // Convert.ToInt16 throws OverflowException if the id is beyond the short range.
                short formatId = Convert.ToInt16(Id);

                QA_Assembling.Code aspxCode = AssembleControllerWrapper.GetFormatCode(formatId);
                FillPathRelatedFields(aspxCode);

                if (!Directory.Exists(AbsoluteSourceFilesPath))
                    Directory.CreateDirectory(AbsoluteSourceFilesPath);

                // CodeBehind
                singleProjectItemCodeBehind = SaveSourceCodeInFile(
                    CodebehindSourceFullFileName,
                    aspxCode.CodeBehind.Code);

                // Presentation
                singleProjectItemPresentation = SaveSourceCodeInFile(
                    PresentationSourceFullFileName,
                    aspxCode.Presentation.Code);

                // SystemCodeBehind
                singleProjectItemPartial = SaveSourceCodeInFile(
                    PartialSourceFullFileName,
                    aspxCode.SystemCodeBehind.Code);
            }
        }

        /// <summary>
        /// Writes a generated file only if it does not exist yet, sets its read-only flag from the
        /// lock state, and adds it to the project. An existing file keeps its content.
        /// </summary>
        private ProjectItem SaveSourceCodeInFile(string filePath, string fileSourceCode)
        {
            if (!File.Exists(filePath))
                File.WriteAllText(filePath, fileSourceCode, Encoding.UTF8);

            // The file is writable only in the Locked state; NonLocked and LockedByAnotherUser
            // both make it read-only.
            if (Locked == LockedState.NonLocked || Locked == LockedState.LockedByAnotherUser)
                File.SetAttributes(filePath, FileAttributes.ReadOnly);
            else
                File.SetAttributes(filePath, FileAttributes.Normal);

            // AddFromFile returns the item for the file, which the callers store in the project
            // item cache.
            return ParentProject.ProjectItems.AddFromFile(filePath);
        }

        /// <summary>
        /// Deletes and regenerates this node's files while keeping open editors. With
        /// withCacheSaving the user may save unsaved editors first, and each saved file is read
        /// back into its format controller's cache before deletion.
        /// </summary>
        public void RecreateSourceFiles(bool withCacheSaving)
        {
            ProjectItem exPresentation = ProjectItemPresentation;
            ProjectItem exCodebehind = ProjectItemCodeBehind;
            
            // The open state is read before deletion, so the same editors can be reopened
            // afterwards.
            // A format without a .NET language has no files.
            bool isCodebehindOpened = exCodebehind != null && exCodebehind.get_IsOpen(EnvDTE.Constants.vsViewKindPrimary);
            bool isPresentationOpened = exPresentation != null && exPresentation.get_IsOpen(EnvDTE.Constants.vsViewKindPrimary);

            if (withCacheSaving)
            {
                FormatController exCodebehindController;
                FormatController exPresentationController;

                // A template's format controllers sit under its Template Body node; for other
                // nodes they are direct children, and the null-conditional lookup leaves them null
                // when missing.
                if (ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE)
                {
                    exCodebehindController = hierarchyElement.Nodes["Template Body"]
                        .Nodes["Code Behind"].Tag as FormatController;
                    exPresentationController = hierarchyElement.Nodes["Template Body"]
                        .Nodes["Presentation"].Tag as FormatController;
                }
                else
                {
                    exCodebehindController = hierarchyElement.Nodes["Code Behind"]?.
                        Tag as FormatController;
                    exPresentationController = hierarchyElement.Nodes["Presentation"]?.
                        Tag as FormatController;
                }

                // The save prompt is shown only for an open editor with unsaved changes; answering
                // No leaves the changes unsaved.
                if (isCodebehindOpened && !exCodebehind.Saved)
                {
                    if (MessageBox.Show(string.Format("Found unsaved changes in file {0}. Save file before it will be reopened ?", exCodebehind.Name), "Attention",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Closing with vsSaveChangesYes writes the file to disk before the
                        // controller reads it back by its first file name.
                        exCodebehind.Document.Close(vsSaveChanges.vsSaveChangesYes);
                        exCodebehindController.RefreshCacheSourceValueWithPath(exCodebehind.get_FileNames(0));
                    }
                }

                if (isPresentationOpened && !exPresentation.Saved)
                {
                    if (MessageBox.Show(string.Format("Found unsaved changes in file {0}. Save file before it will be reopened ?", exPresentation.Name), "Attention",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        exPresentation.Document.Close(vsSaveChanges.vsSaveChangesYes);
                        exPresentationController.RefreshCacheSourceValueWithPath(exPresentation.get_FileNames(0));
                    }
                }
            }

            // Deletion runs after the open state and saves above, since the old items cannot be
            // queried afterwards.
            DeleteSourceFiles();

            // Templates and pages rebuild their wrapper before generation; objects and formats
            // reuse their template's or page's wrapper.
            if (ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE || 
                    ElementType == ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE)
            {
                CreateAssembleControllerWrapper();
            }
            CreateSourceFiles();
    
            if (isCodebehindOpened)
            {
                // The cache now holds the item added during generation, so the reopened editor
                // shows the new file.
                exCodebehind = ProjectItemCodeBehind;
                exCodebehind.Open(EnvDTE.Constants.vsViewKindPrimary);
                exCodebehind.Document.Activate();
            }

            if (isPresentationOpened)
            {
                exPresentation = ProjectItemPresentation;
                exPresentation.Open(EnvDTE.Constants.vsViewKindPrimary);
                exPresentation.Document.Activate();
            }
        }

        /// <summary>
        /// Public entry point that recreates this node and its subtree with the save prompts and
        /// cache refresh.
        /// </summary>
        public void RecreateWithCacheSaving()
        {
            Recreate(true);
        }
        /// <summary>
        /// Recreates a subtree from this node down. Templates and formats go through
        /// RecreateSourceFiles, pages delete and regenerate directly, and objects only pass the
        /// call on to their formats. Templates and pages then remove the controls folder item, and
        /// its parent folder item, once they are empty on disk.
        /// </summary>
        private void Recreate(bool withCacheSaving)
        {
            switch (ElementType)
            {
                case ElementControllerPathHelper.ElementTypes.TEMPLATE:

                    // The controls folder path and item are captured before regeneration, so the
                    // emptiness checks below test the folder used before recreation.
                    string controlsFolderPath = ControlsFolderPath;
                    ProjectItem projectItemControlsFolder = ProjectItemControlsFolder;

                    DirectoryInfo di = new DirectoryInfo(ControlsFolderPath);
                    string parentFolderPath = di.Parent.FullName;

                    // The template's own files are recreated before its pages and objects, whose
                    // generation goes through the template's freshly built wrapper.
                    RecreateSourceFiles(withCacheSaving);
                    
                    // Template Pages
                    foreach (TreeNode templatePageTreeNode in hierarchyElement.Nodes["Template Pages"].Nodes)
                    {
                        ElementController templatePage = templatePageTreeNode.Tag as ElementController;

                        if (templatePage != null)
                            templatePage.Recreate(withCacheSaving);
                    }

                    // Template Objects
                    foreach (TreeNode templateObjectTreeNode in hierarchyElement.Nodes["Template Objects"].Nodes)
                    {
                        ElementController templateObject = templateObjectTreeNode.Tag as ElementController;
                        
                        if (templateObject != null)
                            templateObject.Recreate(withCacheSaving);
                    }

                    // Directory.GetFiles throws if the folder no longer exists; the page branch
                    // below guards the same checks with Directory.Exists.
                    if (Directory.GetFiles(controlsFolderPath).Length == 0)
                        DeleteProjectItem(projectItemControlsFolder);

                    if ((Directory.GetDirectories(parentFolderPath, "*").Length == 0) &&
                        (Directory.GetFiles(parentFolderPath, "*").Length == 0))
                    {
                        ProjectItem projectItemParentFolderPath = FindProjectItem(ParentProject.ProjectItems, parentFolderPath, true);

                        if (projectItemParentFolderPath != null)
                            DeleteProjectItem(projectItemParentFolderPath);
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:

                    string pageControlsFolderPath = ControlsFolderPath;
                    ProjectItem pageProjectItemControlsFolder = ProjectItemControlsFolder;

                    DirectoryInfo pageControlsFolder = new DirectoryInfo(ControlsFolderPath);
                    string pageParentFolderPath = pageControlsFolder.Parent.FullName;

                    // A page does not use RecreateSourceFiles here, so no save prompt is shown and
                    // editors open on its files are not reopened.
                    DeleteSourceFiles();
                    CreateAssembleControllerWrapper();
                    CreateSourceFiles();

                    // Page Objects
                    foreach (TreeNode pageObjectTreeNode in hierarchyElement.Nodes["Page Objects"].Nodes)
                    {
                        ElementController pageObject = pageObjectTreeNode.Tag as ElementController;

                        if (pageObject != null)
                            pageObject.Recreate(withCacheSaving);
                    }

                    if (Directory.Exists(pageControlsFolderPath) && Directory.GetFiles(pageControlsFolderPath).Length == 0)
                        DeleteProjectItem(pageProjectItemControlsFolder);

                    if (Directory.Exists(pageParentFolderPath) &&
                        (Directory.GetDirectories(pageParentFolderPath, "*").Length == 0) &&
                        (Directory.GetFiles(pageParentFolderPath, "*").Length == 0))
                    {
                        ProjectItem projectItemPageParentFolder = FindProjectItem(ParentProject.ProjectItems, pageParentFolderPath, true);

                        if (projectItemPageParentFolder != null)
                            DeleteProjectItem(projectItemPageParentFolder);
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:

                    // Object Formats
                    foreach (TreeNode subNode in hierarchyElement.Nodes)
                    {
                        if (subNode.Name.Equals("Template Object Formats") ||
                            subNode.Name.Equals("Page Object Formats"))
                        {
                            foreach (TreeNode childNode in subNode.Nodes)
                            {
                                ElementController elementController = childNode.Tag as ElementController;
                                
                                if (elementController != null)
                                    elementController.Recreate(withCacheSaving);
                            }
                        }
                    }

                    break;

                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                    RecreateSourceFiles(withCacheSaving);
                    break;

                default:
                    return;
            }
        }
        /// <summary>
        /// Collects the documents with unsaved changes among the generated files of this node and
        /// its descendants. Any exception, such as a missing group node or a template item not
        /// found, makes the result null instead of a partial list.
        /// </summary>
        public override List<Document> GetChangedSourceFiles(TreeNode controllersNode)
        {
            List<Document> changedDocuments = new List<Document>();

            try
            {
                switch (ElementType)
                {
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE:

                        // A template's own items are read without a null check; a missing item
                        // throws and leads to the null result.
                        if (!ProjectItemPresentation.Saved)
                            changedDocuments.Add(ProjectItemPresentation.Document);

                        if (!ProjectItemCodeBehind.Saved)
                            changedDocuments.Add(ProjectItemCodeBehind.Document);

                        foreach (TreeNode templateObjectTreeNode in hierarchyElement.Nodes["Template Objects"].Nodes)
                        {
                            ElementController templateObject = templateObjectTreeNode.Tag as ElementController;

                            if (templateObject != null)
                            {
                                changedDocuments.AddRange(templateObject.GetChangedSourceFilesByFilter("Template Object Formats"));
                            }
                        }

                        // Pages contribute only through their objects' formats; the page's own
                        // files are not checked here.
                        foreach (TreeNode templatePageTreeNode in hierarchyElement.Nodes["Template Pages"].Nodes)
                        {
                            foreach (TreeNode pageObjectTreeNode in templatePageTreeNode.Nodes["Page Objects"].Nodes)
                            {
                                ElementController pageObject = pageObjectTreeNode.Tag as ElementController;

                                if (pageObject != null)
                                {
                                    changedDocuments.AddRange(pageObject.GetChangedSourceFilesByFilter(
                                        "Page Object Formats"));
                                }
                            }
                        }

                        break;

                    // Objects have no files of their own, so only their formats are checked.
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:

                        changedDocuments.AddRange(GetChangedSourceFilesByFilter("Template Object Formats"));
                        break;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:

                        foreach (TreeNode pageObjectTreeNode in hierarchyElement.Nodes["Page Objects"].Nodes)
                        {
                            ElementController pageObject = pageObjectTreeNode.Tag as ElementController;

                            if (pageObject != null)
                            {
                                changedDocuments.AddRange(pageObject.GetChangedSourceFilesByFilter(
                                    "Page Object Formats"));
                            }
                        }

                        break;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:

                        changedDocuments.AddRange(GetChangedSourceFilesByFilter("Page Object Formats"));
                        break;

                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                    case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:

                        if (ProjectItemPresentation != null && !ProjectItemPresentation.Saved)
                            changedDocuments.Add(ProjectItemPresentation.Document);

                        if (ProjectItemCodeBehind != null && !ProjectItemCodeBehind.Saved)
                            changedDocuments.Add(ProjectItemCodeBehind.Document);

                        break;

                    default:
                        break;
                }
            }
            catch
            {
                changedDocuments = null;
            }

            return changedDocuments;
        }

        /// <summary>
        /// Lists unsaved documents of the formats under the named group node of this object; the
        /// group must exist, since a null from the Nodes indexer throws here.
        /// </summary>
        private List<Document> GetChangedSourceFilesByFilter(string formatsFolderName)
        {
            List<Document> changedDocuments = new List<Document>();
            ElementController formatElementController;

            foreach (TreeNode formatTreeNode in hierarchyElement.Nodes[formatsFolderName].Nodes)
            {
                formatElementController = formatTreeNode.Tag as ElementController;

                if (formatElementController != null)
                {
                    // A format without a .NET language has no files.
                    if (formatElementController.ProjectItemPresentation != null && !formatElementController.ProjectItemPresentation.Saved)
                        changedDocuments.Add(formatElementController.ProjectItemPresentation.Document);

                    if (formatElementController.ProjectItemCodeBehind != null && !formatElementController.ProjectItemCodeBehind.Saved)
                        changedDocuments.Add(formatElementController.ProjectItemCodeBehind.Document);
                }
            }

            return changedDocuments;
        }

        /// <summary>
        /// Sends the element to the assembler for its type, using the web service of this node's
        /// connection controller.
        /// </summary>
        public override void Assemble()
        {
            ProgressWebService.ProgressClient webService = ConnectionController.GetConnectionController(hierarchyElement).WebService;

            switch (ElementType)
            {
                case ElementControllerPathHelper.ElementTypes.TEMPLATE:
                    // A template passes its own table together with the Template_Pages table from
                    // the same data set.
                    Assemblers.TemplateAssembler.Assemble(webService, dr.Table, dr.Table.DataSet.Tables["Template_Pages"]);
                    break;
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE:
                    Assemblers.PageAssembler.Assemble(webService, dr.Table);
                    break;
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT:
                    // Both kinds of object share one assembler and pass their own table.
                    Assemblers.ObjectAssembler.Assemble(webService, dr.Table);
                    break;
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_OBJECT_FORMAT:
                case ElementControllerPathHelper.ElementTypes.TEMPLATE_PAGE_OBJECT_FORMAT:
                    
                    // Formats assemble through their nearest ancestor that has an
                    // ElementController. That node is selected first, because the assemblers
                    // work on the tree's selected node. The loop assumes such an ancestor exists,
                    // or it fails at the root.
                    TreeNode parentNode = hierarchyElement.Parent;
                    ElementController parentElementController = parentNode.Tag as ElementController;

                    while (parentElementController == null)
                    {
                        parentNode = parentNode.Parent;
                        parentElementController = parentNode.Tag as ElementController;
                    }

                    hierarchyElement.TreeView.SelectedNode = parentNode;
                    parentElementController.Assemble();
                    break;
                default:
                    break;
            }
        }
    }
}
