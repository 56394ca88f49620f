/*
 * Loads database sites into the tree and makes sure each has a Visual Studio web site project. For
 * each row, LoadElement builds a SiteController and its node under the group node. When the site
 * has no project, CreateProject makes one from a template, fills it through UpdateReferences and
 * UpdateAppFolders, saves it and swaps its web.config for the add-in's own. Both update methods
 * read the arrays set beforehand through the two setters and write each entry's DllBody to disk.
 * Failures for a single file are shown and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using VsWebSite;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;
using System.Diagnostics.CodeAnalysis;

namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
	/// <summary>
	/// Загрузчик группы узлов базы данных студии QP
	/// </summary>
	internal class SiteLoader : LoaderStrategy
	{
        #region Fields

        /// <summary>
        /// DLLs copied into the project's Bin folder and added as references; null or empty means
        /// nothing is copied.
        /// </summary>
        private SiteBinDll[] siteReferences = null;
        /// <summary>
        /// Files written relative to the project folder, where DllName may include subfolders.
        /// </summary>
        private SiteBinDll[] siteAppFolders = null;        
			
        #endregion

        #region Strategy public methods

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "siteReferences")]
        public void SetSiteReferences(SiteBinDll[] siteReferences)
        {
            this.siteReferences = siteReferences;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "siteReferences")]
        public void SetSiteAppFolders(SiteBinDll[] siteAppFolders)
        {
            this.siteAppFolders = siteAppFolders;
        }
        		
        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="siteGroupNode">Группа узла данной базы данных</param>
        public SiteLoader(TreeNode siteGroupNode)
			: base(siteGroupNode)
		{
		}

        #endregion

 		#region Public overriden methods

        /// <summary>
        /// Обновляем ссылки Visual Studio в web-site
        /// </summary>
        public void UpdateReferences(Project project)
        {
            // Progress is owned here only when none is running yet, so the method works alone or
            // inside a site load.
            if (siteReferences != null && siteReferences.Length > 0)
            {
                bool loaderProgressInit = !AddinManager.Instance.Progress.IsInit;
                if (loaderProgressInit)
                {
                    AddinManager.Instance.Progress.Initialize(siteReferences.Length);
                }

                string binFolder = string.Empty;
                try
                {
                    // Bin sits next to the project file; if it cannot be found or created, the
                    // error is shown and no reference is copied.
                    string projectFolder = Path.GetDirectoryName(project.FileName);
                    binFolder = Path.Combine(projectFolder, "Bin");
                    if (!Directory.Exists(binFolder))
                    {
                        Directory.CreateDirectory(binFolder);
                    }
                }
                catch (Exception error)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", error.Message, error.InnerException, error.StackTrace), "Error");
                    if (loaderProgressInit)
                    {
                        AddinManager.Instance.Progress.Complete();
                    }

                    return;
                }

                // A failing file is reported and skipped, so one bad entry does not stop the rest
                // of the copy.
                foreach (SiteBinDll sbd in siteReferences)
                {
                    try
                    {
                        // Next is called before any skip, so every entry advances the progress by
                        // one step.
                        AddinManager.Instance.Progress.Next();

                        string dllPath = Path.Combine(binFolder, sbd.DllName);
                        // Entries whose name resolves outside Bin are skipped.
                        if (!IsInsideFolder(binFolder, dllPath))
                        {
                            continue;
                        }
                        if (File.Exists(dllPath))
                        {
                            // An existing file is deleted and rewritten with DllBody, then
                            // registered as a reference of the web site project.
                            File.Delete(dllPath);
                        }
                        using (FileStream fs = File.Create(dllPath))
                        {
                            fs.Write(sbd.DllBody, 0, sbd.DllBody.Length);
                        }
                        ((VSWebSite)project.Object).References.AddFromFile(dllPath);
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(string.Format("{0}\n{1}\n{2}\n{3}", sbd.DllName, error.Message, error.InnerException, error.StackTrace), "Error");
                    }
                }

                if (loaderProgressInit)
                {
                    AddinManager.Instance.Progress.Complete();
                }
            }
        }

 		/// <summary>
        /// Обновляем дополнительные папки в web-site
        /// </summary>
        public void UpdateAppFolders(Project project)
        {
            if (siteAppFolders != null && siteAppFolders.Length > 0)
            {
                bool loaderProgressInit = !AddinManager.Instance.Progress.IsInit;
                if (loaderProgressInit)
                {
                    AddinManager.Instance.Progress.Initialize(siteAppFolders.Length);
                }

                string projectFolder = string.Empty;
                try
                {
                    projectFolder = Path.GetDirectoryName(project.FileName);
                }
                catch (Exception error)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", error.Message, error.InnerException, error.StackTrace), "Error");
                    if (loaderProgressInit)
                    {
                        AddinManager.Instance.Progress.Complete();
                    }

                    return;
                }

                List<String> createdFolders = new List<string>();

                foreach (SiteBinDll sbd in siteAppFolders)
                {
                    try
                    {
                        AddinManager.Instance.Progress.Next();

                        // Entries resolving outside the project folder are skipped; for example
                        // "App_Code\a.cs" is written under the project folder's App_Code, which is
                        // created when missing.
                        string dllPath = Path.Combine(projectFolder, sbd.DllName);
                        if (!IsInsideFolder(projectFolder, dllPath))
                        {
                            continue;
                        }
                        string dir = Path.GetDirectoryName(dllPath);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                            // Only folders created by this call are remembered; files placed in
                            // folders that already existed are written to disk but not added to
                            // the project here.
                            createdFolders.Add(dir);
                        }

                        if (File.Exists(dllPath))
                        {
                            File.Delete(dllPath);
                        }
                        using (FileStream fs = File.Create(dllPath))
                        {
                            fs.Write(sbd.DllBody, 0, sbd.DllBody.Length);
                        }
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(string.Format("{0}\n{1}\n{2}\n{3}", sbd.DllName, error.Message, error.InnerException, error.StackTrace), "Error");
                    }
                }

                // Folders are added after all files are written, so each folder is added together
                // with its files.
                foreach (string folder in createdFolders)
                {
                    project.ProjectItems.AddFromDirectory(folder);
                }

                if (loaderProgressInit)
                {
                    AddinManager.Instance.Progress.Complete();
                }
            }
        }        

        #endregion

        #region Strategy private

        /// <summary>
        /// Both paths are made absolute and compared case-insensitively, with exactly one trailing
        /// separator on the base. So "C:\Site\Bin2\a.dll" does not pass for folder "C:\Site\Bin",
        /// and "C:\Site\Bin\..\x.dll" resolves to "C:\Site\x.dll" and fails. An empty folder means
        /// the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates an empty C# web project from the "EmptyWeb.zip" template. It then finds the
        /// project by comparing each FullName exactly with projectPath, and throws when none
        /// matches or the match has no file name.
        /// </summary>
        private void CreateProject(string projectPath, string projectName)
        {
            Solution2 solution2 = AddinManager.Instance.Solution;

            string zipPath = solution2.GetProjectTemplate("EmptyWeb.zip", "Web\\CSharp");
            solution2.AddFromTemplate(zipPath, projectPath, projectName, false);

            Project project = null;
            foreach (Project p in solution2.Projects)
            {
                if (p.FullName.Equals(projectPath))
                {
                    project = p;
                    break;
                }
            }

            if (project == null || string.IsNullOrEmpty(project.FileName))
            {
                throw new Exception(string.Format("Visual Studio can't create project for \"{0}\" WEB-site.", projectName));
            }
            // References and app folders are filled before the save, from the arrays set earlier
            // through the setters.
            UpdateReferences(project);
            UpdateAppFolders(project);
            project.Save(project.FileName);

            foreach (ProjectItem pi in project.ProjectItems)
            {
                // EnvDTE indexes FileNames from 1; only the first item named web.config, compared
                // in lower case, is deleted.
                string fileName = Path.GetFileName(pi.FileNames[1]);
                if (fileName.ToLower().Equals("web.config"))
                {
                    pi.Delete();
                    break;
                }                
            }

            // The replacement is Resources\Web.config beside the add-in's assembly; when it is
            // missing, the project is kept and only a warning is shown.
            string webConfigTemplatePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Resources\\Web.config");
            if (File.Exists(webConfigTemplatePath))
            {
                project.ProjectItems.AddFromFileCopy(webConfigTemplatePath);
            }
            else
            {
                MessageBox.Show("Can't find web.config in add-in installation folder. Copy it or create later.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Takes one progress step per site row. When GetProject finds no project, one is created.
        /// If creation fails, the error is shown and null is returned, but the node already added
        /// under the group node stays in the tree.
        /// </summary>
        public override TreeNode LoadElement(DataRow dr)
        {
            AddinManager.Instance.Progress.Next();

            SiteController site = new SiteController(dr, this);
            TreeNode newNode = CreateTreeViewPresentation(site, GroupNode, false);
            site.Link(newNode);

            try
            {
                if (site.GetProject() == null)
                {
                    CreateProject(site.ProjectPath, newNode.Text);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                newNode = null;
            }

            return newNode;
        }        

        #endregion
	}
}
