namespace ValroLix.PublishingExplorer2.AddinController
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Xml;
    using EnvDTE;
    using EnvDTE80;
    using ValroLix.PublishingExplorer2.AddinController.Controllers;
    using ValroLix.PublishingExplorer2.AddinController.Dialogs;
    using ValroLix.PublishingExplorer2.AddinController.Helpers;
    using ValroLix.PublishingExplorer2.AddinController.Loaders;
    using ValroLix.PublishingExplorer2.AddinController.Properties;
    using ValroLix.PublishingExplorer2.AddinController.QPWebService;
    using ValroLix.PublishingExplorer2.Forms;
    using ValroLix.PublishingExplorer2.PropertyWindowHandler;
#if CODE_ANALYSIS
    using System.Diagnostics.CodeAnalysis;
#endif

    public class AddinManager
    {
        private static AddinManager instance = new AddinManager();
        private AddinManagerState state = new AddinManagerState();
        private Solution2 solution;
        private MultiSelectTreeView treeView;
        private Progress progress;

        public event EventHandler OnExit;

        public event EventHandler<SelectionEventArgs> OnNewSelection;

        public event EventHandler<BlockCommandsEventArgs> OnBlockCommands;

        public event EventHandler OnStartVersionCommand;
        public event EventHandler OnEndVersionCommand;

        internal AddinManagerState State
        {
            get { return this.state; }
        }

        public void SetBlockCommands(bool blockCommands)
        {
            this.state.BlockCommands = blockCommands;
        }

        public bool IsLoading
        {
            get { return this.state.IsLoading; }
        }

        public bool IsOpen
        {
            get { return this.state.IsOpen; }
        }

        internal Solution2 Solution
        {
            get { return this.solution; }
        }

        internal void SaveSolution()
        {
            this.solution.SaveAs(this.solution.FileName);
        }

        internal MultiSelectTreeView Tree
        {
            get { return this.treeView; }
        }

        internal Progress Progress
        {
            get { return this.progress; }
        }

        internal bool ControlEnabled
        {
            get { return this.treeView.Parent.Enabled; }
            set { this.treeView.Parent.Enabled = value; }
        }

        internal string SolutionPath
        {
            get { return Path.GetDirectoryName(this.solution.FileName); }
        }

        /// <summary>
        /// Экземпляр синглетона
        /// </summary>
        public static AddinManager Instance
        {
            get { return instance; }
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "treeView")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "solution")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "blockCommands")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "progressBar")]
#endif
        public void Init(Solution2 solution, MultiSelectTreeView treeView, ProgressBar progressBar, bool blockCommands)
        {
            this.solution = solution;
            this.treeView = treeView;
            this.state.BlockCommands = blockCommands;
            this.progress = new Progress(progressBar);
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        public static void ClearNodeSelection(TreeNode node)
        {
            if (node != null && node.Tag is string)
            {
                node.ForeColor = SystemColors.ControlLight;
            }
        }

        private static void ChangeCommonAddinPathInSettings(string path)
        {
            Settings.Default.CommonAddinPath = path;
            Settings.Default.Save();
            MessageBox.Show(String.Format("The connection's files location was changed to: '{0}'", path), "Attention", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
#endif
        private static void DoFirstStartAction()
        {
            // Cоздаем папку с паблишингом:
            // Диск_юзера:\<папка_по_умолчанию>_<имя_пользователя>
            var drivesInfo = DriveInfo.GetDrives();

            if (drivesInfo.Length > 0)
            {
                DriveInfo driveInfo = null;

                foreach (DriveInfo info in drivesInfo)
                {
                    if (info.DriveType == DriveType.Fixed)
                    {
                        driveInfo = info;

                        break;
                    }
                }

                if (driveInfo != null)
                {
                    var user = Environment.UserName;
                    var path = String.Format("{0}_{1}", Path.Combine(driveInfo.RootDirectory.FullName, Settings.Default.DefaultCommonAddinFolder), user.Replace(" ", "_").Replace(".", "_"));

                    if (Directory.Exists(path))
                    {
                        DirectoryHelper.ClearFolder(path);
                    }
                    else
                    {
                        Directory.CreateDirectory(path);
                    }

                    ChangeCommonAddinPathInSettings(path);
                }
            }

            if (Settings.Default.CommonAddinPath.Length == 0)
            {
                throw new ApplicationException("Set the connection's files location");
            }
        }

        public void CreateNewConnection()
        {
            if (Settings.Default.CommonAddinPath.Length == 0)
            {
                DoFirstStartAction();
            }

            if (this.solution.Count > 0)
            {
                if (DialogResult.OK == MessageBox.Show("Open solution exists. Close?", "Attention", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    // Если выбранный проект относится к другому соединению, то оно будет закрыто,
                    // для того чтобы общий список файлов загружался корректно.
                    if (this.treeView.SelectedNode != null)
                    {
                        ConnectionController.GetConnectionController(this.treeView.SelectedNode).CloseSolution();
                    }
                    else
                    {
                        this.solution.Close(false);
                    }
                }
                else
                {
                    return;
                }
            }

            NewConnection nc = new NewConnection();
            if (DialogResult.OK == nc.ShowDialog())
            {
                string connectionName = nc.txtConnectionName.Text;
                bool saveOffline = nc.cbSaveDataOffline.Checked;
                ConnectionParameters cp = nc.connectionParameters;
                if (this.treeView.Nodes.Find(connectionName, false).Length == 0)
                {
                    // Заполнение секьюрити хэдера
                    SecurityHeader sh = new SecurityHeader();
                    sh.Username = cp.txtLogin.Text.Trim();
                    sh.Password = cp.txtPassword.Text.Trim();
                    sh.CustomerCode = cp.txtCustomerCode.Text.Trim();

                    // Заполнение версии бэкэнда
                    Assembly currentAssembly = Assembly.GetAssembly(this.GetType());
                    sh.BEVersion = currentAssembly.GetName().Version.ToString();

                    // Заполнение параметров для QP
                    StartAddinParams startParams = new StartAddinParams();
                    startParams.SecurityHeader = sh;
                    startParams.Url = cp.txtURL.Text.Trim();

                    if (cp.cbUseProxy.Checked)
                    {
                        startParams.Proxy = new WebProxyParams();
                        startParams.Proxy.Host = cp.txtHost.Text.Trim();
                        startParams.Proxy.Port = Convert.ToInt32(cp.txtPort.Text.Trim());
                        startParams.Proxy.Credentials = new NetworkCredential(cp.txtCredentialUserName.Text.Trim(), cp.txtCredentialPassword.Text.Trim(), cp.txtCredentialDomain.Text.Trim());
                    }

                    ConnectionController cc = null;
                    try
                    {
                        cc = new ConnectionController(saveOffline, connectionName, startParams);
                        cc.GetLatestVersion(true);
                    }
                    catch (Exception ex)
                    {
                        RegisterException(ex);
                        if (cc != null)
                        {
                            cc.Delete();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Connection already exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        public void EditSettings()
        {
            SettingsDialog sd = new SettingsDialog();

            // Заполняем текущие настройки
            string oldPath = Settings.Default.CommonAddinPath;
            sd.AddinLocation = oldPath;
            sd.BlockCommands = this.state.BlockCommands;

            // Применяем настройки
            if (DialogResult.OK == sd.ShowDialog())
            {
                string newPath = sd.AddinLocation;

                bool changePath = oldPath.Length > 0 && newPath != oldPath;
                bool changeCommands = sd.BlockCommands != this.state.BlockCommands;

                if (changePath || changeCommands)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    this.CloseAddin();

                    if (changeCommands && this.OnBlockCommands != null)
                    {
                        this.state.BlockCommands = sd.BlockCommands;
                        this.OnBlockCommands(this, new BlockCommandsEventArgs(sd.BlockCommands));
                    }

                    if (changePath)
                    {
                        DirectoryHelper.Move(oldPath, newPath);
                        ChangeCommonAddinPathInSettings(newPath);
                    }

                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Reload Visual Studio", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        public void OpenCurrentItem(bool openPropertiesWindow)
        {
            if (this.treeView.SingleSelection)
            {
                if (this.treeView.SelectedNode.Tag != null)
                {
                    FormatController fc = this.treeView.SelectedNode.Tag as FormatController;
                    if (fc != null)
                    {
                        fc.Open();
                        return;
                    }

                    if (this.treeView.SelectedNode.Tag.ToString() == "Double click to load connection...")
                    {
                        this.LoadConnection((ConnectionController)this.treeView.SelectedNode.Parent.Tag, false);
                        return;
                    }
                    
                    this.NewSelection(this.treeView.SelectedNode, openPropertiesWindow);
                    return;
                }

                this.NewNullSelection();
            }
        }

        public void OpenCurrentItems()
        {
            if (this.treeView.MultipleSelection)
            {
                foreach (TreeNode node in this.treeView.SelectedNodes)
                {
                    var element = node.Tag as FormatController;
                    if (element != null)
                    {
                        element.Open();
                    }
                }

                this.NewNullSelection();
            }
            else
            {
                this.OpenCurrentItem(true);
            }
        }

        internal void NewNullSelection()
        {
            if (!this.state.IsLoading && this.OnNewSelection != null)
            {
                this.OnNewSelection(this, new SelectionEventArgs(null, false));
            }
        }

        internal void NewSelection(TreeNode node, bool openPropertiesWindow)
        {
            try
            {
                if (!this.state.IsLoading && this.OnNewSelection != null)
                {
                    object selection = null;
                    IController controller = node.Tag as IController;

                    if (controller != null)
                    {
                        ConnectionController cc = controller as ConnectionController;
                        if (cc != null)
                        {
                            selection = cc.ConnectionPresentation;
                        }
                        else
                        {
                            selection = controller.BrowsablePresentation;
                        }
                    }

                    this.OnNewSelection(this, new SelectionEventArgs(selection, openPropertiesWindow));
                }
            }
            catch (Exception ex)
            {
                RegisterException(ex);
            }
        }

        public void NewSelection(TreeNode node)
        {
            if (!this.state.IsLoading && node != null)
            {
                ConnectionController.GetConnectionController(node).OpenSolution();
                this.NewSelection(node, false);
            }
        }

        public void DeleteConnection()
        {
            if (this.treeView.SingleSelection && this.treeView.SelectedNode.Parent == null && DialogResult.OK == MessageBox.Show("Are you sure you want to remove the connection?", "Attention", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
               ((ConnectionController)this.treeView.SelectedNode.Tag).Delete();
            } 
        }

        public static void CheckOut(bool doRecursive)
        {
            SCCOperations.CheckOut(doRecursive);
        }

        public static void UndoCheckOut()
        {
            SCCOperations.UndoCheckOut();
        }

        public static void CheckIn()
        {
            SCCOperations.CheckIn();
        }

        public static void GetLatestVersion()
        {
            SCCOperations.GetLatestVersion();
        }

        public void CloseAddin()
        {
            try
            {
                if (this.state.IsOpen)
                {
                    if (this.solution.Projects.Count != 0 && this.treeView.Nodes.Count != 0)
                    {
                        if (!this.ProcessNotSavedDocuments())
                        {
                            return;
                        }
                    }

                    this.ControlEnabled = false;
                    foreach (TreeNode node in new System.Collections.ArrayList(this.treeView.Nodes))
                    {
                        ((ConnectionController)node.Tag).Close();
                    }

                    if (this.OnExit != null)
                    {
                        this.OnExit(this, EventArgs.Empty);
                    }

                    this.state.IsOpen = false;
                }
            }
            catch (Exception ex)
            {
                RegisterException(ex);
            }
        }

        /// <summary>
        /// Отображение списка не сохраненных документов и их сохранение
        /// </summary>
        /// <returns>True - если действие не было отменено</returns>
        public bool ProcessNotSavedDocuments()
        {
            this.solution.DTE.SuppressUI = true;
            bool cancelExit = false;

            TreeNode startNode = this.treeView.SelectedNode;

            for (; startNode != null && startNode.Level != 0; startNode = startNode.Parent)
            {
            }

            List<Document> changedDocuments = new List<Document>();

            IController controller = startNode != null ? startNode.Tag as IController : null;
            if (controller != null)
            {
                List<Document> list = controller.GetChangedSourceFiles(startNode);

                if (list != null && list.Count != 0)
                {
                    changedDocuments.AddRange(list);
                }
            }

            cancelExit = changedDocuments.Count != 0;

            if (cancelExit)
            {
                SaveChangedFiles SCF = new SaveChangedFiles(this.ProcessFileSaveSelectedItems, changedDocuments);
                try
                {
                    var dialogResult = SCF.ShowDialog();
                    if (dialogResult != DialogResult.Cancel)
                    {
                        cancelExit = false;
                    }
                }
                catch
                {
                    cancelExit = true;
                }
            }

            this.solution.DTE.SuppressUI = false;
            
            if (changedDocuments.Count != 0)
            {
                changedDocuments.Clear();   
            }

            return !cancelExit;
        }

        private void LoadConnection(ConnectionController cc, bool onlyPreload)
        {
            if (cc != null)
            {
                bool currentState = this.ControlEnabled;
                if (currentState)
                {
                    this.ControlEnabled = false;
                }

                try
                {
                    if (onlyPreload)
                    {
                        cc.PreLoad();
                    }
                    else
                    {
                        TreeNode startNode = this.treeView.SelectedNode != null ? this.treeView.SelectedNode.Parent : null;

                        this.state.BeginOperation(startNode);
                        try
                        {
                            cc.Load();
                        }
                        finally
                        {
                            this.state.EndOperation();
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    if (DialogResult.OK == MessageBox.Show("Error has occured while loading.\nIt was caused by an incorrect exit from the addin or\nby removing a portion of the offline data.\nDelete offline data?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand))
                    {
                        cc.Delete();
                    }
                }
                catch (Exception ex)
                {
                    RegisterException(ex);
                }

                if (currentState)
                {
                    this.ControlEnabled = true;
                }
            }
        }

        public void OpenAddin()
        {
            if (!this.state.IsOpen)
            {
                try
                {
                    AddinManagerState.HideSolutionExplorer();

                    if (Settings.Default.CommonAddinPath.Length > 0)
                    {
                        ControlEnabled = false;
                        // Mono's TreeView keeps a cleared node selected; .NET's forgets it.
                        this.treeView.SelectedNode = null;
                        this.treeView.Nodes.Clear();
                        DirectoryInfo dir = new DirectoryInfo(Settings.Default.CommonAddinPath);
                        if (!dir.Exists)
                        {
                            dir.Create();
                        }

                        DirectoryInfo[] listConnections = dir.GetDirectories();
                        // Загрузка из директории, сохраненных в ней соединений (OFFLINE)
                        foreach (DirectoryInfo di in listConnections)
                        {
                            this.LoadConnection(new ConnectionController(true, di.Name), (listConnections.Length > 1));
                        }

                        if (this.treeView.Nodes.Count > 0)
                        {
                            this.treeView.SelectedNode = this.treeView.Nodes[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    RegisterException(ex);
                    ChangeCommonAddinPathInSettings(String.Empty);
                }
                finally
                {
                    this.state.IsOpen = true;
                    this.state.EndInteractWithSolutionExplorer();
                    ControlEnabled = true;
                }
            }
        }

        public static void RegisterException(Exception ex)
        {
            ExceptionLogger.RegisterException(ex);
        }

        public void Assemble()
        {
            if (this.ProcessNotSavedDocuments())
            {
                TreeNode node = this.treeView.SelectedNode;

                for (; node != null && (!(node.Tag is IController) || node.Tag is FormatController) ; node = node.Parent)
                {
                }

                if (node != null)
                {
                    IController controller = node.Tag as IController;
                    if (controller != null)
                    {
                        controller.Assemble();
                    }
                }
            }
        }

        public void UpdateReferences()
        {
            foreach (TreeNode node in this.treeView.SelectedNodes)
            {
                SiteController siteController = node.Tag as SiteController;
                if (siteController != null)
                {
                    siteController.UpdateReferences();
                }
            }
        }

        public void UpdateAppFolders()
        {
            foreach (TreeNode node in this.treeView.SelectedNodes)
            {
                SiteController siteController = node.Tag as SiteController;
                if (siteController != null)
                {
                    siteController.UpdateAppFolders();
                }
            }
        }

        public void Preview()
        {
            if (this.treeView.SingleSelection)
            {
                ElementWrapperBase element = ((IController)this.treeView.SelectedNode.Tag).BrowsablePresentation as ElementWrapperBase;
                ConnectionController.GetConnectionController(this.treeView.SelectedNode).Preview(element.DataTableName, element.Id);
            }
        }

        public void Delete()
        {
            if (this.treeView.SelectedNodes.Length > 0 
                && DialogResult.OK == MessageBox.Show("Are you sure you want to remove the element(s)?", "Attention", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                TreeNode[] nodesToDelete = this.treeView.SelectedNodes;
                this.treeView.SelectedNode = nodesToDelete[0].Parent; 

                foreach (TreeNode nodeToDelete in nodesToDelete)
                {
                    ElementController elementController = nodeToDelete.Tag as ElementController;
                    if (elementController != null)
                    {
                        elementController.DeleteFromDatabase();
                    }
                }
            }
        }

        public void PromoteToTemplateLevel()
        {
            if (this.treeView.SingleSelection)
            {
                ElementController pageObjectController = this.treeView.SelectedNode.Tag as ElementController;

                if (pageObjectController != null && DialogResult.OK == MessageBox.Show("Are you sure you want to promote the page object to template level?", "Attention", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    pageObjectController.PromoteToTemplateLevel();
                }
            }
        }
        
        public static void ProcessGroupTreeNode()
        {
            ElementCreator.Instance.ProcessGroupTreeNode();
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public static void OpenElementInBackend()
        {
            Browser.OpenElementInBackend();
        }
        
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public static void OpenArticleListInBackend()
        {
            Browser.OpenArticleListInBackend();
        }
        
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public static void OpenLiveFrontEnd()
        {
            Browser.OpenLiveFrontEnd();
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public static void OpenStageFrontEnd()
        {
            Browser.OpenStageFrontEnd();
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public static void OpenFormatHistory()
        {
            Browser.OpenFormatHistory();
        }

        public void SetFormatToDefault()
        {
            // Подавляем появление UI, чтобы не возникали ошибки при вызовах методов OPEN
            // и псевдоредактировании
            this.solution.DTE.SuppressUI = true;

            foreach (TreeNode node in this.treeView.SelectedNodes)
            {
                FormatController controller = node.Tag as FormatController;

                if (controller != null)
                {
                    TreeNode elementNode = node.Parent;

                    for (; elementNode != null && !(elementNode.Tag is ElementController); elementNode = elementNode.Parent)
                    {
                    }

                    if (elementNode != null)
                    {
                        ElementController parentElement = elementNode.Tag as ElementController;

                        if (parentElement != null && parentElement.Locked == LockedState.Locked)
                        {
                            string value = parentElement.GetDefaultValue(controller.FullElementName);

                            TextDocument td = null;

                            // Ищем открыт ли уже документ
                            foreach (Document currentDoc in this.solution.DTE.Documents)
                            {
                                if (currentDoc.FullName == controller.ProjectItemPath)
                                {
                                    td = (TextDocument)currentDoc.Object("TextDocument");
                                    break;
                                }
                            }

                            if (td == null)
                            {
                                // Документ еще не был открыт - ставим значение при открытии
                                controller.SetFormatValue(value);
                                controller.Open();
                            }
                            else
                            {
                                // Документ уже был открыт - ставим значение в открытом документе
                                ElementLoader.SetDataInDocument(td, value);
                            }
                        }
                    }
                }
            }

            this.solution.DTE.SuppressUI = false;
        }

        public static void CreateLike()
        {
            ElementCreator.Instance.CreateLike();
        }

        public static string GetRelativePath(string path)
        {
            string relativePath = String.Empty;
            string commonPath = Settings.Default.CommonAddinPath;

            if (path.IndexOf(commonPath) != -1 && path.Contains(".ascx"))
            {
                relativePath = path.Remove(0, commonPath.Length);
                if (relativePath[0] == Path.DirectorySeparatorChar)
                {
                    relativePath = relativePath.Remove(0, 1);
                }
            }

            return relativePath;
        }

        internal string GetActiveDocumentRelativePath()
        {
            string relativePath = String.Empty;

            Document d = this.solution.DTE.ActiveDocument;
            if (d != null)
            {
                relativePath = GetRelativePath(d.FullName);
            }

            return relativePath;
        }

        public bool ProcessKeyPressedInDocument()
        {
            bool keyProcessed = false;
            Document d = this.solution.DTE.ActiveDocument;
            if (d != null)
            {
                TreeNode node = TreeStateSaver.GetTreeNodeByPath(GetRelativePath(d.FullName));

                if (node != null)
                {
                    FormatController formatController = node.Tag as FormatController;
                    if (formatController != null)
                    {
                        ElementController parentController = formatController.ParentController;
                        if (parentController != null
                            && parentController.Locked != LockedState.Locked
                            && MessageBox.Show(String.Format("CheckOut file {0} and it parent node ?", Path.GetFileName(d.FullName)), "CheckOut", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Подавляем обновление UI, чтобы не возникали ошибки при вызовах методов OPEN. Необходимо,
                            // чтобы UI обновлялся только после обработки кода, связанного с необходимым псевдоредактированием поля
                            try
                            {
                                this.ControlEnabled = false;
                                this.state.IsLoading = true;

                                this.solution.DTE.SuppressUI = true;
                                this.solution.DTE.ActiveWindow.Visible = false;
                                parentController.CheckOut(false);
                                this.TrackChanges(formatController.Open());
                                keyProcessed = true;
                            }
                            finally
                            {
                                this.solution.DTE.ActiveWindow.Visible = true;
                                this.solution.DTE.SuppressUI = false;
                                
                                this.ControlEnabled = true;
                                this.state.IsLoading = false;
                            }
                        }
                    }
                }
            }

            return keyProcessed;
        }

        public void TrackChanges(TextDocument textDoc)
        {
            this.state.IsLoading = true;

            if (textDoc != null)
            {
                TreeNode node = TreeStateSaver.GetTreeNodeByPath(GetRelativePath(textDoc.Parent.FullName));

                if (node != null && this.treeView.SelectedNode != node)
                {
                    this.treeView.SelectedNode = node;
                }
            }

            this.state.IsLoading = false;
        }

        public static void DoDrop(TreeNode dragDropNode)
        {
            DragnDropper.DoDrop(dragDropNode);
        }

        public void ProcessFileSaveSelectedItems(string activeDocumentPath)
        {
            // Обновляем кэш полей загруженных из бд при сохранении документа
            TreeNode node = TreeStateSaver.GetTreeNodeByPath(GetRelativePath(activeDocumentPath));
            FormatController formatController = node != null ? node.Tag as FormatController : null;
            if (formatController != null)
            {
                formatController.RefreshCacheSourceValue();
            }
            else
            {
                MessageBox.Show("Local data cache don't refreshed with saved data because active document hasn't matched with corresponding TreeNode.\nPlease select TreeNode and retry saving.", "Cache refresh error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void OpenWebConfig()
        {
            TreeNode siteNode = this.treeView.SelectedNode;

            try
            {
                EnvDTE.Project project = SiteController.GetSiteController(siteNode).GetProject();
                string webConfigPath = Path.Combine(Path.GetDirectoryName(project.FullName), "Web.config");

                ProjectItem projectItem = project.ProjectItems.AddFromFile(webConfigPath);
                projectItem.Open("{00000000-0000-0000-0000-000000000000}");
                projectItem.Document.Activate();
            }
            catch
            {
                MessageBox.Show("This action not allowed for this node.\nPlease select node which belong to any Site.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void IncreaseBuildTimeInWebConfig(DTE2 dte)
        {
            try
            {
                EnvDTE.Project project = ((object[])dte.ActiveSolutionProjects)[0] as EnvDTE.Project;
                string webConfigPath = Path.Combine(Path.GetDirectoryName(project.FullName), "Web.config");

                XmlDocument xml = new XmlDocument();
                xml.Load(webConfigPath);

                XmlNode appSettings = xml.SelectSingleNode("configuration/appSettings");
                XmlNode internalExpirationTime = appSettings.SelectSingleNode("add[@key='InternalExpirationTime']");

                if (internalExpirationTime == null)
                {
                    internalExpirationTime = appSettings.AppendChild(xml.CreateNode(XmlNodeType.Element, "add", ""));
                    internalExpirationTime.Attributes.Append(xml.CreateAttribute("key"));
                    internalExpirationTime.Attributes["key"].InnerText = "InternalExpirationTime";
                    internalExpirationTime.Attributes.Append(xml.CreateAttribute("value"));
                    internalExpirationTime.Attributes["value"].InnerText = "0";
                    xml.Save(webConfigPath);
                }

            }
            catch
            {
            }
        }

        public void FireOnStartVersionCommandEvent()
        {
            if (this.OnStartVersionCommand != null)
            {
                this.OnStartVersionCommand(this, EventArgs.Empty);
            }
        }

        public void FireOnEndVersionCommandEvent()
        {
            if (this.OnEndVersionCommand != null)
            {
                this.OnEndVersionCommand(this, EventArgs.Empty);
            }
        }
    }
}
