/*
 * Backs a tree node for one source part of an element, either Presentation or Code_Behind, chosen
 * by the node text with spaces turned into underscores. The owning ElementController, found on the
 * parent or grandparent node, supplies the file path, the lock state and the data row.
 * CreateFormat writes that part from the row to a file inside the site project and adds it to the
 * project under matching folders, and Open shows it in a text view. In the other direction, edited
 * file text is stripped of its framing by the parent's assembler wrapper and stored back in the
 * row, which marks the parent as changed.
 */
#region using and pragma
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using EnvDTE;
using System.Text;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;
using QA_Assembling;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
#endregion

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
	internal class FormatController : IController
	{
		private TreeNode formatNode;
		private string formatValue;
		public string ProjectItemPath
		{
			get
			{
				// Only the node texts Presentation and Code Behind map to a parent source file.
				// Any other text, or an exception from the lookup, shows a message box with the
				// node path and the error and yields an empty string.
				try
				{
					switch (FullElementName)
					{
						case "Presentation":
							return ParentController.PresentationSourceFullFileName;
						case "Code_Behind":
							return ParentController.CodebehindSourceFullFileName;
					}
					throw new Exception(string.Format("Can't determine type of the format node \"{0}\", related with \"{1}\".", FullElementName, ParentController.FullElementName));
				}
				catch (Exception e)
				{
					MessageBox.Show(string.Format("Путь объекта: {0}\nОшибка:\n{1}", formatNode.FullPath, e.Message), "FormatController.ProjectItemPath");
					return string.Empty;
				}
			}
		}

		#region static methods
		/// <summary>
		/// Создает вспомогательный вложенный ProjectItem (папку).
		/// </summary>
		/// <param name="projectItems">Объект-контейнер</param>
		/// <param name="projectItemName">имя папки</param>
		/// <returns>вложенный ProjectItem</returns>
        public static ProjectItem CreateProjectItem(ProjectItems projectItems, string projectItemName)
		{
            ProjectItem projectItem = null;
            // Returns null for an empty name, for the name "con", and when the folder path is too
            // long. In the too-long case the user is shown the path that failed.
            if (!string.IsNullOrEmpty(projectItemName) && projectItemName != "con")
            {
                try
                {
                    projectItem = projectItems.AddFolder(projectItemName, EnvDTE.Constants.vsProjectItemKindPhysicalFolder);
                }
                catch (PathTooLongException)
                {
                    string parentFolderFullItemPath = string.Empty;
                    // EnvDTE FileNames is 1-based. The full path is only known when the container
                    // belongs to a ProjectItem; for a project root the message shows an empty
                    // path.
                    ProjectItem parentFolderProjectItem = projectItems.Parent as ProjectItem;
                    if (parentFolderProjectItem != null)
                        parentFolderFullItemPath = Path.Combine(parentFolderProjectItem.FileNames[1], projectItemName);

                    string msg = string.Format("Path to element (name '{0}',\npath '{1}')" + 
                        "\nis too long and element will not be loaded." +
                        "\nReduce path length (location textbox) in the settings dialog.", projectItemName, parentFolderFullItemPath);
                    MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return projectItem;
		}

        public static ProjectItem CreateOrLoadProjectItem(ProjectItems projectItems, string projectItemName)
		{
			// An existing item with exactly this name is reused, so repeated calls with one name
			// give the same folder instead of a second AddFolder.
			foreach (ProjectItem projectItem in projectItems)
				if (projectItem.Name == projectItemName)
					return projectItem;
			return CreateProjectItem(projectItems, projectItemName);
		}

        public static ProjectItem CreateOrLoadProjectItem(ProjectItem parentProjectItem, string projectItemName)
		{
            return CreateOrLoadProjectItem(parentProjectItem.ProjectItems, projectItemName);
		}

		public static ProjectItem CreateOrLoadProjectItem(Project parentProject, string projectItemName)
		{
			return CreateOrLoadProjectItem(parentProject.ProjectItems, projectItemName);
		}
		#endregion

		/// <summary>
		/// Returns null unless the file path lies inside the site project's folder. The file is
		/// written only when missing, but it is added to the project in both cases.
		/// </summary>
		private ProjectItem CreateFormat()
		{
			string formatFilePath = this.ProjectItemPath;
			ProjectItem newProjectItem = null;
			Project siteProject = SiteController.GetSiteController(formatNode).GetProject();

			if (formatFilePath.StartsWith(siteProject.FileName))
			{
				// отрезаем путь до функциональной папки сборки для того, чтобы организовать иерархию
				string formatProjectItemPath = formatFilePath.Remove(0, siteProject.FileName.Length);
				// делаем иерархию дочерних под-projectItem'ов
				string[] formatProjectItems = formatProjectItemPath.Split(Path.DirectorySeparatorChar);
				// Example: for project file name C:\S\Sites\Site3\ and path
				// C:\S\Sites\Site3\Templates\Main\Presentation.aspx, the rest splits into
				// Templates, Main and Presentation.aspx. Templates is made at project level, Main
				// inside it, and the file is added to Main.
				ProjectItem formatProjectItem = FormatController.CreateOrLoadProjectItem(siteProject, formatProjectItems[0]);
				// The last segment is the file name, so only the segments before it become
				// folders. A folder that cannot be made (null) skips the file.
				for (int i = 1; formatProjectItem != null && i < formatProjectItems.Length - 1; i++)
					formatProjectItem = FormatController.CreateOrLoadProjectItem(formatProjectItem, formatProjectItems[i]);
				if (formatProjectItem == null)
					return null;
                // создаем файл (если его не существовало)
				if (!File.Exists(formatFilePath))
				{
				    // The first text is the row column named by FullElementName, so the node text
				    // must match a column of the parent's row.
				    File.WriteAllText(formatFilePath, BrowsablePresentation.Row[formatNode.Text.Replace(" ", "_")].ToString(), Encoding.UTF8);

                    // открываем readonly        
                    FileAttributes attributes = FileAttributes.Normal;
                    // Only when the parent is in the Locked state does the file stay writable; any
                    // other state makes it read-only.
                    if (ParentController.Locked != LockedState.Locked)
                        attributes = FileAttributes.ReadOnly;
                    File.SetAttributes(formatFilePath, attributes);
				}

				// добавляем в проэкт
				newProjectItem = formatProjectItem.ProjectItems.AddFromFile(formatFilePath);
			}
			// возвращаем созданный на папке item
			return newProjectItem;
		}

		#region IController Members
		public EnvDTE.ProjectItem ProjectItem
		{
			get
			{
				// Looked up anew from ProjectItemPath on each read. Open treats a null result as
				// no source file.
				return AddinManager.Instance.Solution.FindProjectItem(ProjectItemPath);
			}
		}

		public FormatController(TreeNode node)
		{
			this.formatNode = node;
			// Controllers are found from tree nodes through Tag, as ParentController and
			// SiteController.GetSiteController do.
			this.formatNode.Tag = this;
		}

		public TextDocument Open()
		{
			ProjectItem item = this.ProjectItem;
			if (item != null)
			{
				Window window = item.Open(EnvDTE.Constants.vsViewKindTextView);
				window.Activate();
				TextDocument textDocument = (TextDocument)window.Document.Object("TextDocument");
				// A value passed to SetFormatValue is written into the document once and then
				// cleared, so later opens show the file unchanged.
				if (formatValue != null)
				{
					ElementLoader.SetDataInDocument(textDocument, formatValue);
					formatValue = null;
				}
				return textDocument;
			}
			else
				MessageBox.Show("No source file's related to this tree node.", "Error when opening file", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return null;
		}

		/// <summary>
		/// The value is put into the document when it is opened next.
		/// </summary>
		public void SetFormatValue(string formatValue)
		{
			this.formatValue = formatValue;
		}
        
		public ElementController ParentController
		{
			get
			{
                // The parent node normally carries the ElementController. Otherwise the
                // grandparent's Tag is cast, which throws if it is not an ElementController
                // either.
                ElementController parentController = formatNode.Parent.Tag as ElementController;
				if (parentController == null)
                    parentController = (ElementController)formatNode.Parent.Parent.Tag;
                return parentController;
			}
		}

		public void Reload()
		{
			// Both indexes are set so the icon looks the same whether the node is selected or not.
			this.formatNode.ImageIndex = this.formatNode.SelectedImageIndex = ImageIndex;
		}

		public int ImageIndex
		{
			get
			{
                int imageIndex = 0;
                // The enum member name is FullElementName plus a lock suffix, for example
                // Code_Behind_Locked. Enum.Parse throws if no such member exists, and an unlisted
                // lock state leaves index 0.
                switch (ParentController.Locked)
                {
                    case LockedState.Locked:
                        imageIndex = (int)Enum.Parse(typeof(TreeViewImageIndex), FullElementName + "_Locked");
                        break;
                    case LockedState.LockedByAnotherUser:
                        imageIndex = (int)Enum.Parse(typeof(TreeViewImageIndex), FullElementName + "_LockedBy");
                        break;
                    case LockedState.NonLocked:
                        imageIndex = (int)Enum.Parse(typeof(TreeViewImageIndex), FullElementName);
                        break;
                }
                return imageIndex;
			}
		}

		public string FullElementName
		{
			get
			{
				return formatNode.Text.Replace(" ", "_");
			}
		}

		public bool CanDragDrop
		{
			get
			{
				return false;
			}
		}

		public ElementWrapperBase BrowsablePresentation
		{
			get
			{
				return this.ParentController.BrowsablePresentation;
			}
		}

		public StandartOperations AllowGroupStandartOperation()
		{
            // SetDefaultValue is offered only while the parent is in the Locked state. Open is
            // allowed in every state.
            if (this.ParentController.Locked == LockedState.Locked)
                return StandartOperations.Open | StandartOperations.SetDefaultValue;
			return StandartOperations.Open;
		}

		public StandartOperations AllowStandartOperation()
		{
			// Acting on this single node adds Assemble to the set allowed for a group of nodes.
			return StandartOperations.Assemble | this.AllowGroupStandartOperation();
		}

		public void GetLatestVersion(bool recursive)
		{
		}

		public void CheckOut(bool recursive)
		{
		}

		public void UndoCheckOut(bool recursive)
		{
		}

		public void CheckIn(bool recursive, bool keepCheckOut)
		{
		}

		public void Assemble()
		{
			// Nothing to do there
		}

		public List<Document> GetChangedSourceFiles(TreeNode controllersNode)
		{
			return null;
		}
        
        /// <summary>
        /// Получает без обрамления из открытого окна шаблона или страницы.
        /// </summary>
        public string GetFormatUnframedSourceCode()
        {
            string formatFilePath = this.ProjectItemPath;
            return this.GetFormatUnframedSourceCodeWithPath(formatFilePath);
        }
        
        /// <summary>
        /// Получает без обрамления из переданного из пути.
        /// </summary>
        public string GetFormatUnframedSourceCodeWithPath(string formatFilePath)
        {
            // The file text goes into the slot that matches the node kind, and the other slots
            // stay empty. For a Code_Behind node, Presentation is empty and Code_Behind holds the
            // file text. The wrapper's InitialCode then gives back the same part without its
            // framing.
            string formatFileCodeValue = File.ReadAllText(formatFilePath);
            string presentation = string.Empty;
            string presentationFilePath = string.Empty;
            string codebehind = string.Empty;
            string codebehindFilePath = string.Empty;
            switch (FullElementName)
            {
                case "Presentation":
                    presentation = formatFileCodeValue;
                    presentationFilePath = formatFilePath;
                    break;
                case "Code_Behind":
                    codebehind = formatFileCodeValue;
                    codebehindFilePath = formatFilePath;
                    break;
                default:
                    throw new Exception(string.Format("Can't determine type of the format node \"{0}\", related with \"{1}\".", FullElementName, ParentController.FullElementName));
            }
            CodeFile presentationCodeFile = new CodeFile(presentation, presentationFilePath);
            CodeFile codebehindCodeFile = new CodeFile(codebehind, codebehindFilePath);
            CodeFile csharpCodeFile = new CodeFile(string.Empty, string.Empty);

            Code fileCode = new Code(presentationCodeFile, codebehindCodeFile, csharpCodeFile);
            InitialCode initialCode = ParentController.AssembleControllerWrapper.GetFormatInitialCode(fileCode);
            switch (FullElementName)
            {
                case "Presentation":
                    return initialCode.Presentation;
                case "Code_Behind":
                    return initialCode.CodeBehind;
                default:
                    throw new Exception(string.Format("No unframed code for format node \"{0}\" related with \"{1}\".", FullElementName, ParentController.FullElementName));
            }
        }
        
        /// <summary>
        /// Обновляет ввод из окна.
        /// </summary>
        public void RefreshCacheSourceValue()
        {
            string formatFilePath = this.ProjectItemPath;
            this.RefreshCacheSourceValueWithPath(formatFilePath);
        }
        
        /// <summary>
        /// Обновляет ввод из переданного пути.
        /// </summary>
        public void RefreshCacheSourceValueWithPath(string sourceCodePath)
        {
            // The row is written, and the parent marked changed, only when the unframed text
            // differs from the stored value. Saving an unedited file therefore does not flag the
            // element.
            string formatUnframedSourceCode = this.GetFormatUnframedSourceCodeWithPath(sourceCodePath);
            switch (this.FullElementName)
            {
                case "Presentation":
                    if (!BrowsablePresentation.Row["Presentation"].ToString().Equals(formatUnframedSourceCode))
                    {
                        BrowsablePresentation.Row["Presentation"] = formatUnframedSourceCode;
                        // For markup, the body column (TEMPLATE_BODY of a template, FORMAT_BODY of a
                        // format) is kept equal to Presentation.
                        BrowsablePresentation.Row[BrowsablePresentation.DataTableName == "Templates" ? "TEMPLATE_BODY" : "FORMAT_BODY"] = formatUnframedSourceCode;
                        this.ParentController.DataChanged = true;
                    }
                    break;
                case "Code_Behind":
                    if (!BrowsablePresentation.Row["Code_Behind"].ToString().Equals(formatUnframedSourceCode))
                    {
                        BrowsablePresentation.Row["Code_Behind"] = formatUnframedSourceCode;
                        this.ParentController.DataChanged = true;
                    }
                    break;
                default:
                    throw new Exception(string.Format("Can't determine type of the format node \"{0}\", related with \"{1}\".", FullElementName, ParentController.FullElementName));
            }
        }
		#endregion
	}
}
