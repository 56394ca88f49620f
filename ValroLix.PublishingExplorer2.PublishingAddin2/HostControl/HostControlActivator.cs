namespace ValroLix.PublishingExplorer2.PublishingAddin2.HostControl
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio;
    using ValroLix.PublishingExplorer2.AddinController;
    using ValroLix.PublishingExplorer2.PublishingAddin2.Properties;

    /// <summary>
    /// Дополнение Visual Studio и оболочка управляемого элемента управления
    /// </summary>
    internal partial class HostControlActivator : IDisposable
    {
        #region Private Members

        // Окно для отображения элемента управления
        private Window2 _toolWin = null;
        // Элемент управления, содержащий внутри себя ManagedControl объекты
        private PublishingExplorerControl _control = null;

        // Окно управляемой среды
        private Window2 _solutionExplorer = null;

        // Локер команд интегрированной среды
        private StandartVS2005CommandLocker _commandLocker = null;

        // Объект-прокидка для получения информации об изменении состояния веб-проекта
        private DTE2 _dte;

        // Объект-прокидка для получения информации об устанавливаемых командах
        private CommandEvents _commandEvents;

        // Объект-прокидка для получения информации об ввороде текста
        private TextDocumentKeyPressEvents _keyPressEvents;

        // Объект-прокидка для получения информации об изменении окон
        private WindowEvents _winEvents;

        // Флаг "Обработка нажатия кнопки" (используется для блокировки ввода текста)
        private bool _isProcessKeyPress = false;
        // Текущее состояние обработки события OnCommandEvents
        private static bool _handleOnCommandEvents = true;
        #endregion

        #region Public Members

        /// <summary>
        /// Arguments are used only on the first call; later calls return the existing instance and
        /// ignore them.
        /// </summary>
        public static HostControlActivator PublishingExplorer(DTE2 applicationObject, AddIn addInInstance)
        {
            if (_hostControlActivator == null)
            {
                _hostControlActivator = new HostControlActivator(applicationObject, addInInstance);
            }
            return _hostControlActivator;
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// A failure at any step goes to RegisterException and is not rethrown, so fields after the
        /// failing step stay null.
        /// </summary>
        private HostControlActivator(DTE2 applicationObject, AddIn addInInstance)
        {
            _dte = applicationObject;
            try
            {
                // CreateToolWindow2 fills objControl through the ref argument with the hosted
                // control instance.
                object objControl = null;
                // *************** TOOL WINDOW ****************** // 
                _toolWin = (Window2)((Windows2)applicationObject.Windows).CreateToolWindow2(
                    addInInstance, // This is the .AddIn instance.
                    Assembly.GetExecutingAssembly().Location,
                    typeof(PublishingExplorerControl).FullName, // The window class
                    Settings.Default.ToolWindowName, // Title
                    Settings.Default.UserControlGuid,
                    ref objControl // Contol
                    );

                // The cast holds because the class name passed above is that of
                // PublishingExplorerControl.
                _control = (PublishingExplorerControl)objControl;
                // The manager is initialised with the current solution before its events are
                // hooked below.
                _control.InitAddinManager((Solution2)(applicationObject.Solution));

                // Nothing in this class removes these handlers, so they stay attached for the
                // lifetime of the single instance.
                AddinManager.Instance.OnNewSelection += addinManager_OnNewSelection;
                AddinManager.Instance.OnExit += addinManager_OnExit;
                AddinManager.Instance.OnBlockCommands += addinManager_OnBlockCommands;
                AddinManager.Instance.OnStartVersionCommand += addinManager_OnStartVersionCommand;
                AddinManager.Instance.OnEndVersionCommand += addinManager_OnEndVersionCommand;

                // The window is kept so that OnExit can make it visible again.
                _solutionExplorer = (Window2)applicationObject.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}");
            }
            catch (Exception ex)
            {
                AddinManager.RegisterException(ex);
            }
        }

        #endregion

        #region Private members for handling events
        /// <summary>
        /// Обработка событий интегрированной среды разработки, перед исполнением указанной команды
        /// (область событий OnCommandEvents)
        /// </summary>
        /// <param name="Guid">GUID команды, задающий номер пакета встроенных команд, которому принадлежит команда.</param>
        /// <param name="ID">ID команды в пакте</param>
        /// <param name="CustomIn">Этот обьект приводит входные аргументы, свойственные для этой команды</param>
        /// <param name="CustomOut">Этот обьект возвращает входные аргументы, свойственные для этой команды</param>
        /// <param name="CancelDefault">Позволять обработать событие или нет</param>
        private void commandEvents_BeforeExecute(string Guid, int ID, object CustomIn, object CustomOut, ref bool CancelDefault)
        {
            // Если обработка события разрешена
            if (_handleOnCommandEvents)
            {
                // Convert.ToUInt32 throws OverflowException for a negative ID.
                uint commandNumber = Convert.ToUInt32(ID);

                switch (commandNumber)
                {
                    // "Cut(16)", "Delete(17)", "Paste(26)"
                    case (int)VSConstants.VSStd97CmdID.Cut:
                    case (int)VSConstants.VSStd97CmdID.Delete:
                    case (int)VSConstants.VSStd97CmdID.Paste:
                        // With no active document (e.g. in a tool window) there is no file to
                        // check. SuppressUI is turned on for the whole check and turned off again
                        // at the end of the case.
                        if (_dte.ActiveDocument == null)
                            break;
                        _dte.SuppressUI = true;

                        // Проверяем не ридонли ли файл? Если ридонли, то активная разметка не может быть изменена
                        // запоминаем буфер обмена
                        bool isWritable = (File.GetAttributes(_dte.ActiveDocument.FullName) & FileAttributes.ReadOnly) !=
                                       FileAttributes.ReadOnly;
                        // The caret offset and clipboard text are captured before the check so the
                        // refused edit can be restored at the same position.
                        int offset = GetCharOffsetOfActiveDocument();
                        // True means the edit is refused, which cancels the command.
                        CancelDefault = ProcessKeyPressedInDocument();
                        string data = Clipboard.GetText();
                        if (!isWritable)
                        {
                            // For a read-only file nothing is restored.
                            data = string.Empty;
                        }
                        // при заблокированной редактируемой зоне, восстанавливаем
                        if (CancelDefault && (ID == (int)VSConstants.VSStd97CmdID.Paste))
                        {
                            // Only Paste restores text; Cut and Delete are simply cancelled.
                            SetDataInActiveDocument(offset, data);
                        }
                        // при ридонли файле ничего не даем сделать; вообще
                        if (!CancelDefault && (File.GetAttributes(_dte.ActiveDocument.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            // A read-only file is never edited, even where the region check
                            // allowed it.
                            CancelDefault = true;
                        }
                        _dte.SuppressUI = false;
                        break;
                    // Запуск (295)
                    case (int)VSConstants.VSStd97CmdID.Start:
                        _dte.SuppressUI = true;

                        // The run is cancelled when ProcessNotSavedDocuments returns false.
                        CancelDefault = !AddinManager.Instance.ProcessNotSavedDocuments();

                        // Если операцию не отменили, то увеличиваем номер сборки
                        if (!CancelDefault)
                        {
                            // The build stamp is bumped only for runs that go ahead.
                            AddinManager.Instance.IncreaseBuildTimeInWebConfig(_dte);
                        }

                        _dte.SuppressUI = false;
                        break;

                    default:

                        // Если файл не редактируемый и не сохранен, то отменяем последнее действие над ним.
                        if ((_dte.ActiveDocument != null) && (File.GetAttributes(_dte.ActiveDocument.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly && !_dte.ActiveDocument.Saved)
                        {
                            // The static flag is cleared while Undo runs, so commands raised
                            // during Undo pass through without re-entering this branch; it is set
                            // again afterwards.
                            _handleOnCommandEvents = false;
                            // Проверяем не ридонли ли файл? Если ридонли, то активная разметка не может быть изменена
                            if (!ProcessKeyPressedInDocument())
                            {
                                // The last change is undone only when the edit check returns
                                // false.
                                _dte.ActiveDocument.Undo();
                            }
                            _handleOnCommandEvents = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Обработка событий интегрированной среды разработки, после исполнения указанной команды
        /// (область событий OnCommandEvents)
        /// </summary>
        /// <param name="Guid">GUID команды, задающий номер пакета встроенных команд, которому принадлежит команда.</param>
        /// <param name="ID">ID команды в пакте</param>
        /// <param name="CustomIn">Этот обьект приводит входные аргументы, свойственные для этой команды</param>
        /// <param name="CustomOut">Этот обьект возвращает входные аргументы, свойственные для этой команды</param>
        private void commandEvents_AfterExecute(string Guid, int ID, object CustomIn, object CustomOut)
        {
            uint commandNumber = Convert.ToUInt32(ID);

            switch (commandNumber)
            {
                // "SaveProjectItem(331)"
                case (int)VSConstants.VSStd97CmdID.SaveProjectItem:
                    _dte.SuppressUI = true;
                    // The saved file's path is passed so the manager can handle the save.
                    AddinManager.Instance.ProcessFileSaveSelectedItems(_dte.ActiveDocument.FullName);
                    _dte.SuppressUI = false;
                    break;
            }
        }

        /// <summary>
        /// Обработка событий интегрированной среды разработки, перед изменением текста
        /// (область событий OnKeyPressEvents)
        /// </summary>
        /// <param name="Keypress">Информация о вводимомом тексте</param>
        /// <param name="Selection">Информация о выделении</param>
        /// <param name="InStatementCompletion">Информация о завершении</param>
        /// <param name="CancelKeypress">Позволять обработать нажатие кнопки или нет</param>
        private void keyPressEvents_BeforeKeyPress(string Keypress, TextSelection Selection, bool InStatementCompletion, ref bool CancelKeypress)
        {
            // Если обработка нажатия кнопки заблокирована или идет загрузка
            if (_isProcessKeyPress || IsLoading)
            {
                // Key presses arriving while this handler is already running, or while the manager
                // is loading, are dropped.
                CancelKeypress = true;
            }
            else
            {
                // The flag guards against re-entry while this handler changes the document; it is
                // cleared below, after an exception too.
                _isProcessKeyPress = true;
                _dte.SuppressUI = true;

                try
                {
                    // Если пользователь ввел печатный символ, то проверяем, можно ли его вводить
                    if (IsPrintChar(Keypress[0]))
                    {
                        // Проверяем не ридонли ли файл? Если ридонли, то активная разметка не может быть изменена
                        // запоминаем буфер обмена
                        bool isWritable = (File.GetAttributes(_dte.ActiveDocument.FullName) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly;
                        int offset = GetCharOffsetOfActiveDocument();
                        CancelKeypress = ProcessKeyPressedInDocument();
                        string data = Keypress;
                        if (!isWritable)
                        {
                            data = string.Empty;
                        }

                        // при заблокированной редактируемой зоне, восстанавливаем
                        if (CancelKeypress && (Keypress.Length == 1) && (Keypress[0] != 0x08))
                        {
                            SetDataInActiveDocument(offset, data);
                        }
                        // при ридонли файле ничего не даем сделать; вообще
                        if (!CancelKeypress && (File.GetAttributes(_dte.ActiveDocument.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            CancelKeypress = true;
                        }
                    }
                }
                finally
                {
                    _isProcessKeyPress = false;
                    _dte.SuppressUI = false;
                }
            }
        }

        /// <summary>
        /// Обработка событий интегрированной среды разработки, после смены активного окна
        /// (область событий WindowEvents)
        /// </summary>
        /// <param name="GotFocus">Текуще активное окно</param>
        /// <param name="LostFocus">Окно, потерявшее фокус</param>
        private static void winEvents_WindowActivated(Window GotFocus, Window LostFocus)
        {
            // Only windows whose document exposes a TextDocument are tracked; other windows are
            // ignored.
            Document doc = GotFocus.Document;
            if (doc != null)
            {
                TextDocument textDoc = doc.Object(@"TextDocument") as TextDocument;
                if (textDoc != null)
                {
                    TrackChanges(textDoc);
                }
            }
        }

        /// <summary>
        /// Обработка событий окна активного проекта перед закрытием (событие закрытия окна и UI редактирования вообще)
        /// </summary>
        /// <param name="Window">Закрываемое окно</param>
        private void winEvents_WindowClosing(Window Window)
        {
            // A tool window has no document to save.
            if (Window.Document == null)
                return;
            _dte.SuppressUI = true;

            // A read-only document is closed without saving, which discards its changes.
            if ((File.GetAttributes(Window.Document.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                Window.Document.Close(vsSaveChanges.vsSaveChangesNo);
            }
            else
            {
                // The user is asked only when there are unsaved changes; answering No closes the
                // document without saving.
                if (!Window.Document.Saved && MessageBox.Show(string.Format("Document {0} have unsaved changes. Save it before closing ?", Window.Document.Name), "Document closing", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Window.Document.Save(Window.Document.FullName);
                    // The manager is told about this save, as after the Save command.
                    AddinManager.Instance.ProcessFileSaveSelectedItems(Window.Document.FullName);
                }
            }
            _dte.SuppressUI = false;

        }

        /// <summary>
        /// Изменить текст в активном документе
        /// </summary>
        private void SetDataInActiveDocument(int absoluteCharOffset, string text)
        {
            TextDocument txtDoc = (TextDocument)_dte.ActiveDocument.Object(@"TextDocument");
            try
            {
                // Any failure while moving or inserting sends the caret to the end of the document
                // instead.
                txtDoc.Selection.MoveToAbsoluteOffset(absoluteCharOffset, false);
                if (!string.IsNullOrEmpty(text))
                {
                    txtDoc.Selection.Insert(text, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    txtDoc.Selection.MoveToAbsoluteOffset(absoluteCharOffset + text.Length, false);
                }
            }
            catch
            {
                txtDoc.Selection.EndOfDocument(false);
            }
            // Cancel collapses the selection so that no text is left selected.
            txtDoc.Selection.Cancel();
        }

        /// <summary>
        /// Получить положение курсора ввода текста в активном документе
        /// </summary>
        private int GetCharOffsetOfActiveDocument()
        {
            // Returns 0 when no document is active.
            int result = 0;
            if (_dte.ActiveDocument != null)
            {
                TextDocument txtDoc = (TextDocument)_dte.ActiveDocument.Object(@"TextDocument");
                result = txtDoc.Selection.ActivePoint.AbsoluteCharOffset;
            }
            return result;
        }

        private static bool IsPrintChar(char c)
        {
            // Backspace (0x08) and angle brackets count as printable so they go through the edit
            // check.
            return (char.IsLetterOrDigit(c) || char.IsPunctuation(c) || char.IsWhiteSpace(c) || char.IsPunctuation(c) || char.IsSeparator(c) || c == 0x08 || c == '>' || c == '<');
        }

        #endregion

        #region Private members for handling events from AddinLogic

        private static void addinManager_OnBlockCommands(object sender, BlockCommandsEventArgs e)
        {
            // The setting is saved so that the next ShowPublishingExplorer applies it.
            Settings.Default.BlockCommands = e.BlockCommands;
            Settings.Default.Save();
        }

        private void addinManager_OnExit(object sender, EventArgs e)
        {
            // Unsubscribing comes first, so no editor events reach the handlers while the windows
            // change state.
            UnsubscribeToEvents();

            if (_toolWin != null) _toolWin.Visible = false;
            if (_commandLocker != null) _commandLocker.Unregister();
            if (_solutionExplorer != null) _solutionExplorer.Visible = true;
        }

        private void addinManager_OnNewSelection(object sender, SelectionEventArgs e)
        {
            try
            {
                // An empty array clears the selection container when there is no selection.
                object[] newSelection = new object[] { };
                if (e.Selection != null)
                {
                    if (e.OpenPropertyWindow)
                    {
                        // The other window is activated first and focus then returns to the tool
                        // window, so that window is shown while the explorer keeps focus.
                        Window prpWin = _dte.Windows.Item("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
                        prpWin.Activate();
                        _toolWin.Activate();
                    }
                    newSelection = new object[] { e.Selection };
                }
                _toolWin.SetSelectionContainer(ref newSelection);
            }
            catch (Exception ex)
            {
                AddinManager.RegisterException(ex);
            }
        }

        private void addinManager_OnStartVersionCommand(object sender, EventArgs e)
        {
            // Editor events are detached between the start and end of a version command and
            // attached again afterwards.
            UnsubscribeToEvents();
        }

        private void addinManager_OnEndVersionCommand(object sender, EventArgs e)
        {
            SubscribeToEvents();
        }

        #endregion

        #region Internal members for handling events from Connect

        internal void ShowPublishingExplorer()
        {
            // The stored setting is pushed to the manager before the window opens.
            AddinManager.Instance.SetBlockCommands(Settings.Default.BlockCommands);
            if (Settings.Default.BlockCommands)
            {
                Window classView = _dte.Windows.Item("{C9C0AE26-AA77-11D2-B3F0-0000F87570EE}");
                classView.Visible = false;

                // Only one locker is created, and it is registered only once.
                if (_commandLocker == null)
                {
                    _commandLocker = new StandartVS2005CommandLocker(_dte);
                }
                if (!_commandLocker.Registered)
                {
                    _commandLocker.Register();
                }
            }
            // This is checked before OpenAddin, so events are subscribed only when the manager was
            // not already open; otherwise a second show would subscribe twice.
            bool isNew = !AddinManager.Instance.IsOpen;

            _toolWin.Visible = true;
            AddinManager.Instance.OpenAddin();
            if (isNew)
            {
                SubscribeToEvents();
            }
        }

        internal static void OnDisconnection()
        {
            AddinManager.Instance.CloseAddin();
        }

        private bool ProcessKeyPressedInDocument()
        {
            return _control.ProcessKeyPressedInDocument();
        }

        /// <summary>
        /// Обработка события перехода с одного документа на другой, с фиксацией в нем используемой страницы
        /// </summary>
        /// <param name="textDoc"></param>
        private static void TrackChanges(TextDocument textDoc)
        {
            AddinManager.Instance.TrackChanges(textDoc);
        }

        private static bool IsLoading => AddinManager.Instance.IsLoading;

        #endregion

        private static HostControlActivator _hostControlActivator;
        /// <summary>
        /// Only the hosted control is disposed; the class has no finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && _control != null)
            {
                _control.Dispose();
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
