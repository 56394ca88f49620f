/*
 * Hides Visual Studio commands by placing itself in the shell's command routing as a priority
 * command target. Register gets the IVsRegisterPriorityCommandTarget service through the DTE2
 * object passed to the constructor, keeps that object as serviceProvider, and enrolls this
 * instance under a cookie that Unregister later hands back. Once enrolled, the shell asks
 * QueryStatus about command states. When the active window is the solution or class window,
 * QueryStatus hides nearly every command; otherwise it hides chosen IDs per command group and
 * consults IsCommandVisible for guidVSStd97. Exec reports every group as unknown, so this target
 * never runs a command itself.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE80;
using Microsoft.VisualStudio.OLE.Interop;
using System.Runtime.InteropServices;

namespace ValroLix.PublishingExplorer2.PublishingAddin2.HostControl
{
    /// <summary>
    /// Implements IOleCommandTarget only to veto command visibility; it holds no command handlers
    /// of its own, and all its state comes from the constructor and Register.
    /// </summary>
    internal class StandartVS2005CommandLocker : IOleCommandTarget
    {
        #region Command IDs
        /// <summary>
        /// Command IDs are compared with prgCmds[0].cmdID in QueryStatus. The ECMD_ values and
        /// cmdidNewSolutionFolder are checked only inside the guidVSStd2K branch, and the cmdid
        /// values only inside the guidVSStd97 branch. A number means a different command in each
        /// group, so the group test must always come before the ID test.
        /// </summary>
        private const uint ECMD_REMOVE = 355;
        private const uint ECMD_ADDREFERENCE = 1113;
        private const uint ECMD_ADDWEBREFERENCE = 1114;
        private const uint ECMD_ADDWEBREFERENCECTX = 1115;
        private const uint ECMD_UPDATEWEBREFERENCE = 1116;
        private const uint ECMD_ADDREFERENCECTX = 1125;
        private const uint ECMD_EXCLUDEFROMPROJECT = 1110;
        private const uint ECMD_ADDWFCFORM = 406;
        private const uint ECMD_ADDWEBUSERCONTROL = 438;
        private const uint ECMD_ADDUSERCONTROL = 412;
        private const uint ECMD_ADDWEBFORM = 410;
        private const uint ECMD_ADDFILE = 701;
        private const uint ECMD_ADDTBXCOMPONENT = 442;
        private const uint ECMD_ADDMODULE = 402;
        private const uint ECMD_ADDCOMPONENTS = 703;
        private const uint ECMD_ADDREFERENCE_Studio2008 = 1914;
        private const uint cmdidNewSolutionFolder = 1613;
        private const uint ECMD_PUBLISH = 1120;
        private const uint ECMD_PUBLISHCTX = 1121;
        /// <summary>
        /// These six are internal instead of private, so other code in the assembly can refer to
        /// them; here they feed the switch in IsCommandVisible.
        /// </summary>
        internal const uint cmdidCopy = 0x000F;
        internal const uint cmdidCut = 0x0010;
        internal const uint cmdidDelete = 0x0011;
        internal const uint cmdidPaste = 0x001A;
        internal const uint cmdidFileSaveSelectedItems = 0x014B;
        internal const uint cmdidStart = 0x0127;
        /// <summary>
        /// Exit is the one command that stays untouched in QueryStatus when all window commands are
        /// hidden, and it is in neither list of IsCommandVisible, so it is never hidden.
        /// </summary>
        private const uint cmdidExit = 0x00E5;
        private const uint cmdidLoadUnloadedProject = 0x0157;
        private const uint cmdidUnloadLoadedProject = 0x0158;
        private const uint cmdidCVNewFolder = 0x03cf;
        private const uint cmdidRename = 0x0096;
        private const uint cmdidAddClass = 0x03b2;
        private const uint cmdidAddNestedClass = 0x03b3;
        private const uint cmdidAddInterface = 0x03b4;
        private const uint cmdidAddMethod = 0x03b5;
        private const uint cmdidAddProperty = 0x03b6;
        private const uint cmdidAddEvent = 0x03b7;
        private const uint cmdidAddVariable = 0x03b8;
        private const uint cmdidImplementInterface = 0x03b9;
        private const uint cmdidOverride = 0x03ba;
        private const uint cmdidAddFunction = 0x03bb;
        private const uint cmdidAddConnectionPoint = 0x03bc;
        private const uint cmdidAddIndexer = 0x03bd;
        private const uint cmdidRemove = 0x00A8;
        private const uint cmdidNewProject = 0x00d8;
        private const uint cmdidOpenProject = 0x00d9;
        private const uint cmdidOpenSolution = 0x00da;
        private const uint cmdidCloseSolution = 0x00db;
        private const uint cmdidFileNew = 0x00dD;
        private const uint cmdidNewProjectFromExisting = 0x0181;
        private const uint cmdidFileOpen = 0x00dE;
        private const uint cmdidFileOpenFromWeb = 0x01c3;
        private const uint cmdidFileClose = 0x00dF;
        private const uint cmdidSaveSolution = 0x00e0;
        private const uint cmdidSaveSolutionAs = 0x00e1;
        private const uint cmdidOpenProjectStartPage = 0x0141;
        private const uint cmdidProjectExplorer = 0x00ea;
        private const uint cmdidPropertiesWindow = 0x00eb;
        private const uint cmdidAddNewItem = 0x00dc;
        private const uint cmdidAddExistingItem = 0x00f4;
        private const uint cmdidNewFolder = 0x00f5;
        private const uint cmdidSetStartupProject = 0x00f6;
        private const uint cmdidProjectSettings = 0x00F7;
        private const uint cmdidProjectReferences = 0x016F;
        private const uint cmdidStepInto = 0x00f8;
        private const uint cmdidStepOver = 0x00f9;
        private const uint cmdidStepOut = 0x00fa;
        private const uint cmdidRunToCursor = 0x00fb;
        private const uint cmdidToolboxAddItem = 0x0149;
        private const uint cmdidToolboxReset = 0x014a;
        private const uint cmdidSaveOptions = 0x03bf;
        private const uint cmdidStartNoDebug = 0x0170;
        private const uint cmdidProjectProperties = 0x018C;
        private const uint cmdidPropSheetOrProperties = 0x018D;
        private const uint cmdidReloadProject = 0x019C;
        private const uint cmdidUnloadProject = 0x019D;
        private const uint cmdidNewBlankSolution = 0x019E;
        private const uint cmdidSelectProjectTemplate = 0x019F;

        /// <summary>
        /// Every constant below that appears in the IsCommandVisible switch must have a distinct
        /// value, because a duplicate case label is a compile error; check this before adding an
        /// ID.
        /// </summary>
        private const uint cmdidClassView = 0x257;
        private const uint cmdidMRUProj1 = 0x258;
        private const uint cmdidMRUProj2 = 0x259;
        private const uint cmdidMRUProj3 = 0x25A;
        private const uint cmdidMRUProj4 = 0x25B;
        private const uint cmdidMRUProj5 = 0x25C;
        private const uint cmdidMRUProj6 = 0x25D;
        private const uint cmdidMRUProj7 = 0x25E;
        private const uint cmdidMRUProj8 = 0x25F;
        private const uint cmdidMRUProj9 = 0x260;
        private const uint cmdidMRUProj10 = 0x261;
        private const uint cmdidMRUProj11 = 0x262;
        private const uint cmdidMRUProj12 = 0x263;
        private const uint cmdidMRUProj13 = 0x264;
        private const uint cmdidMRUProj14 = 0x265;
        private const uint cmdidMRUProj15 = 0x266;
        private const uint cmdidMRUProj16 = 0x267;
        private const uint cmdidMRUProj17 = 0x268;
        private const uint cmdidMRUProj18 = 0x269;
        private const uint cmdidMRUProj19 = 0x26A;
        private const uint cmdidMRUProj20 = 0x26B;
        private const uint cmdidMRUProj21 = 0x26C;
        private const uint cmdidMRUProj22 = 0x26D;
        private const uint cmdidMRUProj23 = 0x26E;
        private const uint cmdidMRUProj24 = 0x26F;
        private const uint cmdidMRUProj25 = 0x270;
        private const uint cmdidProjectDependencies = 0x291;
        private const uint cmdidSlnCfgMgr = 0x303;
        private const uint cmdidAddNewProject = 0x304;
        private const uint cmdidAddExistingProject = 0x305;
        private const uint cmdidBuildSln = 0x372;
        private const uint cmdidRebuildSln = 0x373;
        private const uint cmdidDeploySln = 0x374;
        private const uint cmdidCleanSln = 0x375;
        private const uint cmdidBuildSel = 0x376;
        private const uint cmdidRebuildSel = 0x377;
        private const uint cmdidDeploySel = 0x378;
        private const uint cmdidCleanSel = 0x379;
        private const uint cmdidCancelBuild = 0x37A;
        private const uint cmdidBatchBuildDlg = 0x37B;
        private const uint cmdidBuildCtx = 0x37C;
        private const uint cmdidRebuildCtx = 0x37D;
        private const uint cmdidDeployCtx = 0x37E;
        private const uint cmdidCleanCtx = 0x37F;
        private const uint cmdidMRUFile1 = 0x384;
        private const uint cmdidMRUFile2 = 0x385;
        private const uint cmdidMRUFile3 = 0x386;
        private const uint cmdidMRUFile4 = 0x387;
        private const uint cmdidMRUFile5 = 0x388;
        private const uint cmdidMRUFile6 = 0x389;
        private const uint cmdidMRUFile7 = 0x38A;
        private const uint cmdidMRUFile8 = 0x38B;
        private const uint cmdidMRUFile9 = 0x38C;
        private const uint cmdidMRUFile10 = 0x38D;
        private const uint cmdidMRUFile11 = 0x38E;
        private const uint cmdidMRUFile12 = 0x38F;
        private const uint cmdidMRUFile13 = 0x390;
        private const uint cmdidMRUFile14 = 0x391;
        private const uint cmdidMRUFile15 = 0x392;
        private const uint cmdidMRUFile16 = 0x393;
        private const uint cmdidMRUFile17 = 0x394;
        private const uint cmdidMRUFile18 = 0x395;
        private const uint cmdidMRUFile19 = 0x396;
        private const uint cmdidMRUFile20 = 0x397;
        private const uint cmdidMRUFile21 = 0x398;
        private const uint cmdidMRUFile22 = 0x399;
        private const uint cmdidMRUFile23 = 0x39A;
        private const uint cmdidMRUFile24 = 0x39B;
        private const uint cmdidMRUFile25 = 0x39C;
        private const uint cmdidExtToolsCurPath = 0x039D;
        private const uint cmdidExtToolsCurDir = 0x039E;
        private const uint cmdidExtToolsCurFileName = 0x039F;
        private const uint cmdidExtToolsCurExtension = 0x03A0;
        private const uint cmdidExtToolsProjDir = 0x03A1;
        private const uint cmdidExtToolsProjFileName = 0x03A2;
        private const uint cmdidExtToolsSlnDir = 0x03A3;
        private const uint cmdidExtToolsSlnFileName = 0x03A4;
        private const uint cmdidBuildOrder = 0x03BE;
        private const uint cmdidBuild1 = 0x03d3;
        private const uint cmdidBuild2 = 0x03d4;
        private const uint cmdidBuild3 = 0x03d5;
        private const uint cmdidBuild4 = 0x03d6;
        private const uint cmdidBuild5 = 0x03d7;
        private const uint cmdidBuild6 = 0x03d8;
        private const uint cmdidBuild7 = 0x03d9;
        private const uint cmdidBuild8 = 0x03da;
        private const uint cmdidBuild9 = 0x03db;
        private const uint cmdidBuildLast = 0x03dc;
        private const uint cmdidRebuild1 = 0x03dd;
        private const uint cmdidRebuild2 = 0x03de;
        private const uint cmdidRebuild3 = 0x03df;
        private const uint cmdidRebuild4 = 0x03e0;
        private const uint cmdidRebuild5 = 0x03e1;
        private const uint cmdidRebuild6 = 0x03e2;
        private const uint cmdidRebuild7 = 0x03e3;
        private const uint cmdidRebuild8 = 0x03e4;
        private const uint cmdidRebuild9 = 0x03e5;
        private const uint cmdidRebuildLast = 0x03e6;
        private const uint cmdidClean1 = 0x03e7;
        private const uint cmdidClean2 = 0x03e8;
        private const uint cmdidClean3 = 0x03e9;
        private const uint cmdidClean4 = 0x03ea;
        private const uint cmdidClean5 = 0x03eb;
        private const uint cmdidClean6 = 0x03ec;
        private const uint cmdidClean7 = 0x03ed;
        private const uint cmdidClean8 = 0x03ee;
        private const uint cmdidClean9 = 0x03ef;
        private const uint cmdidCleanLast = 0x03f0;
        private const uint cmdidDeploy1 = 0x03f1;
        private const uint cmdidDeploy2 = 0x03f2;
        private const uint cmdidDeploy3 = 0x03f3;
        private const uint cmdidDeploy4 = 0x03f4;
        private const uint cmdidDeploy5 = 0x03f5;
        private const uint cmdidDeploy6 = 0x03f6;
        private const uint cmdidDeploy7 = 0x03f7;
        private const uint cmdidDeploy8 = 0x03f8;
        private const uint cmdidDeploy9 = 0x03f9;
        private const uint cmdidDeployLast = 0x03fa;
        private const uint cmdidBuildProjPicker = 0x03FB;
        private const uint cmdidRebuildProjPicker = 0x03FC;
        private const uint cmdidCleanProjPicker = 0x03FD;
        private const uint cmdidDeployProjPicker = 0x03FE;
        private const uint cmdidResourceView = 0x03FF;
        private const uint cmdidMoveFileToProject1 = 0x042e;
        private const uint cmdidMoveFileToProject2 = 0x042f;
        private const uint cmdidMoveFileToProject3 = 0x0430;
        private const uint cmdidMoveFileToProject4 = 0x0431;
        private const uint cmdidMoveFileToProject5 = 0x0432;
        private const uint cmdidMoveFileToProject6 = 0x0433;
        private const uint cmdidMoveFileToProject7 = 0x0434;
        private const uint cmdidMoveFileToProject8 = 0x0435;
        private const uint cmdidMoveFileToProject9 = 0x0436;
        private const uint cmdidMoveFileToProjectLast = 0x0437;
        private const uint cmdidMoveFileToProjectPick = 0x0439;
        private const uint cmdidRestart = 0x0128;
        private const uint cmdidTshellStep = 0x018E;
        private const uint cmdidTshellRun = 0x018F;
        #endregion

        #region Result codes
        /// <summary>
        /// S_OK is returned from QueryStatus on every path, whether or not a command's flags were
        /// changed.
        /// </summary>
        private const int S_OK = 0;
        /// <summary>
        /// 0x80040104 is 2147746052, which exceeds int.MaxValue, so the unchecked cast keeps the
        /// bit pattern and yields -2147221244, the value the interop signature expects as an
        /// HRESULT.
        /// </summary>
        private const int OLECMDERR_E_UNKNOWNGROUP = unchecked((int)0x80040104);
        #endregion

        #region Command groups
        /// <summary>
        /// The first three GUIDs are matched against pguidCmdGroup in QueryStatus; guidVSStd97 is
        /// internal, the rest private.
        /// </summary>
        internal static readonly Guid guidVSStd97 = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
        private static readonly Guid guidVSStd2K = new Guid("1496A755-94DE-11D0-8C3F-00C04FC2AAE2");
        private static readonly Guid guidSHLMainMenu = new Guid("d309f791-903f-11d0-9efc-00a0c911004f");

        /// <summary>
        /// These two are matched against the active window's ObjectKind in IsWindowCommandsVisible,
        /// not against command groups.
        /// </summary>
        private static readonly Guid guidSolutionWindow = new Guid("3AE79031-E1BC-11D0-8F78-00A0C9110057");
        private static readonly Guid guidClassWindow = new Guid("C9C0AE26-AA77-11D2-B3F0-0000F87570EE");
        #endregion

        // Internal members
        private Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider;
        /// <summary>
        /// Kept after Register so that Unregister can call back into the same service object; it
        /// stays null if Register was never called.
        /// </summary>
        IVsRegisterPriorityCommandTarget regPriCmdTarget;
        /// <summary>
        /// Raw COM pointer from QueryService; it is released right after the managed wrapper is
        /// made, so it must not be used later.
        /// </summary>
        private IntPtr service;
        /// <summary>
        /// Cookie issued by RegisterPriorityCommandTarget; Unregister needs it to remove exactly
        /// this registration.
        /// </summary>
        private UInt32 vsCookie;
        /// <summary>
        /// The DTE2 object from the constructor; Register casts it to the OLE IServiceProvider, so
        /// it must also implement that interface.
        /// </summary>
        DTE2 application;
        /// <summary>
        /// Set to true only at the end of Register and to false by Unregister; it mirrors the last
        /// call made and nothing more.
        /// </summary>
        private bool registered = false;
        public bool Registered { get { return registered; } }

        /// <summary>
        /// Stores the DTE2 object only; nothing is hooked into the shell until Register runs.
        /// </summary>
        public StandartVS2005CommandLocker(DTE2 application)
        {
            this.application = application;
        }

        // Register the priority command target.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Register()
        {
            // The interface GUID serves as both the service ID and the requested interface ID in
            // the QueryService call below.
            Guid SIDSVsRegisterPriorityCommandTarget = typeof(IVsRegisterPriorityCommandTarget).GUID;

            // Get VsRegisterPriorityCommandTarget service
            serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)application;
            // This is also where serviceProvider gets its value, so the visibility checks treat it
            // as non-null only after Register has run.
            serviceProvider.QueryService(ref SIDSVsRegisterPriorityCommandTarget, ref SIDSVsRegisterPriorityCommandTarget, out service);

            // GetObjectForIUnknown builds a runtime callable wrapper around the pointer so the
            // service can be called through the managed interface.
            regPriCmdTarget = (IVsRegisterPriorityCommandTarget)Marshal.GetObjectForIUnknown(service);
            // The wrapper holds its own reference; the one QueryService handed out is released.
            Marshal.Release(service);
            // The first argument is the reserved value 0. Calling Register again makes a second
            // registration and overwrites vsCookie, so only the newest one could be removed by
            // Unregister; pair each Register with one Unregister.
            regPriCmdTarget.RegisterPriorityCommandTarget(0, this, out vsCookie);
            registered = true;
        }

        /// <summary>
        /// Removes the registration recorded in vsCookie, after which the shell stops asking this
        /// object about command status.
        /// </summary>
        public void Unregister()
        {
            // Without a prior Register there is no service and no cookie, so only the flag is
            // reset.
            if (regPriCmdTarget != null)
            {
                regPriCmdTarget.UnregisterPriorityCommandTarget(vsCookie);
            }
            // regPriCmdTarget and vsCookie keep their values, so the flag is the only state that
            // changes here when no service exists.
            registered = false;
        }

        /// <summary>
        /// Returns false when the active window is the solution window or the class window, which
        /// makes QueryStatus hide almost every command; it also returns false before Register, when
        /// serviceProvider is still null.
        /// </summary>
        private bool IsWindowCommandsVisible()
        {
            bool isVisible = false;
            if (serviceProvider != null)
            {
                // serviceProvider holds the same object as application, so casting it back to DTE2
                // works. ObjectKind is parsed as a GUID so it can be compared by value, without
                // depending on letter case or braces in the string.
                Guid window = new Guid(((DTE2)serviceProvider).ActiveWindow.ObjectKind);
                // Example: an active window whose ObjectKind equals guidClassWindow gives false;
                // any other kind gives true.
                isVisible = ((window != guidSolutionWindow) && (window != guidClassWindow));
            }
            return isVisible;
        }

        /// <summary>
        /// Decides whether a guidVSStd97 command stays visible. The result is false before
        /// Register, depends on the active window for the editing and debugging group, is false for
        /// the second group, and is true for any ID in neither group, such as cmdidExit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private bool IsCommandVisible(uint cmdid)
        {
            bool isVisible = true;
            // With no service provider there is no DTE2 to inspect, so every command counts as
            // hidden.
            if (serviceProvider == null)
            {
                isVisible = false;
            }
            else
            {
                DTE2 app = (DTE2)serviceProvider;

                // The cases fall through in two groups, and any ID that matches neither keeps the
                // default value true.
                switch (cmdid)
                {
                    // The editing, stepping, save-selected and selection-build commands stay
                    // visible only while a document window is active.
                    case cmdidDelete:
                    case cmdidCopy:
                    case cmdidCut:
                    case cmdidPaste:
                    case cmdidStart:
                    case cmdidStepInto:
                    case cmdidStepOver:
                    case cmdidStepOut:
                    case cmdidRunToCursor:
                    case cmdidRestart:
                    case cmdidFileSaveSelectedItems:
                    case cmdidBuildSel:
                    case cmdidRebuildSel:
                    case cmdidBuildCtx:
                    case cmdidRebuildCtx:
                        // Passing true makes the comparison ignore case, so a Kind of "Document"
                        // matches "document". For example, Copy queried while a tool window is
                        // active is hidden, and while an editor is active it stays visible.
                        if (string.Compare(app.ActiveWindow.Kind, "document", true) != 0)
                        {
                            isVisible = false;
                        }
                        break;

                    // The commands listed from here on are hidden in every window: project and
                    // solution management, most-recently-used lists, build, rebuild, clean and
                    // deploy variants, external tool arguments, class view editing and moving
                    // files between projects.
                    case cmdidLoadUnloadedProject:
                    case cmdidUnloadLoadedProject:
                    case cmdidRename:
                    case cmdidRemove:
                    case cmdidCVNewFolder:
                    case cmdidAddClass:
                    case cmdidAddNestedClass:
                    case cmdidAddInterface:
                    case cmdidAddMethod:
                    case cmdidAddProperty:
                    case cmdidAddEvent:
                    case cmdidAddVariable:
                    case cmdidImplementInterface:
                    case cmdidOverride:
                    case cmdidAddFunction:
                    case cmdidAddConnectionPoint:
                    case cmdidAddIndexer:
                    case cmdidSaveOptions:
                    case cmdidTshellStep:
                    case cmdidTshellRun:
                    case cmdidNewProject:
                    case cmdidOpenProject:
                    case cmdidOpenSolution:
                    case cmdidCloseSolution:
                    case cmdidFileNew:
                    case cmdidNewProjectFromExisting:
                    case cmdidFileOpen:
                    case cmdidFileOpenFromWeb:
                    case cmdidFileClose:
                    case cmdidSaveSolution:
                    case cmdidSaveSolutionAs:
                    case cmdidProjectExplorer:
                    case cmdidPropertiesWindow:
                    case cmdidAddNewItem:
                    case cmdidAddExistingItem:
                    case cmdidNewFolder:
                    case cmdidSetStartupProject:
                    case cmdidProjectSettings:
                    case cmdidProjectReferences:
                    case cmdidToolboxAddItem:
                    case cmdidToolboxReset:
                    case cmdidOpenProjectStartPage:
                    case cmdidStartNoDebug:
                    case cmdidProjectProperties:
                    case cmdidPropSheetOrProperties:
                    case cmdidReloadProject:
                    case cmdidUnloadProject:
                    case cmdidNewBlankSolution:
                    case cmdidSelectProjectTemplate:
                    case cmdidClassView:
                    case cmdidMRUProj1:
                    case cmdidMRUProj2:
                    case cmdidMRUProj3:
                    case cmdidMRUProj4:
                    case cmdidMRUProj5:
                    case cmdidMRUProj6:
                    case cmdidMRUProj7:
                    case cmdidMRUProj8:
                    case cmdidMRUProj9:
                    case cmdidMRUProj10:
                    case cmdidMRUProj11:
                    case cmdidMRUProj12:
                    case cmdidMRUProj13:
                    case cmdidMRUProj14:
                    case cmdidMRUProj15:
                    case cmdidMRUProj16:
                    case cmdidMRUProj17:
                    case cmdidMRUProj18:
                    case cmdidMRUProj19:
                    case cmdidMRUProj20:
                    case cmdidMRUProj21:
                    case cmdidMRUProj22:
                    case cmdidMRUProj23:
                    case cmdidMRUProj24:
                    case cmdidMRUProj25:
                    case cmdidProjectDependencies:
                    case cmdidSlnCfgMgr:
                    case cmdidAddNewProject:
                    case cmdidAddExistingProject:
                    case cmdidBuildSln:
                    case cmdidRebuildSln:
                    case cmdidDeploySln:
                    case cmdidCleanSln:
                    case cmdidDeploySel:
                    case cmdidCleanSel:
                    case cmdidCancelBuild:
                    case cmdidBatchBuildDlg:
                    case cmdidDeployCtx:
                    case cmdidCleanCtx:
                    case cmdidMRUFile1:
                    case cmdidMRUFile2:
                    case cmdidMRUFile3:
                    case cmdidMRUFile4:
                    case cmdidMRUFile5:
                    case cmdidMRUFile6:
                    case cmdidMRUFile7:
                    case cmdidMRUFile8:
                    case cmdidMRUFile9:
                    case cmdidMRUFile10:
                    case cmdidMRUFile11:
                    case cmdidMRUFile12:
                    case cmdidMRUFile13:
                    case cmdidMRUFile14:
                    case cmdidMRUFile15:
                    case cmdidMRUFile16:
                    case cmdidMRUFile17:
                    case cmdidMRUFile18:
                    case cmdidMRUFile19:
                    case cmdidMRUFile20:
                    case cmdidMRUFile21:
                    case cmdidMRUFile22:
                    case cmdidMRUFile23:
                    case cmdidMRUFile24:
                    case cmdidMRUFile25:
                    case cmdidExtToolsCurPath:
                    case cmdidExtToolsCurDir:
                    case cmdidExtToolsCurFileName:
                    case cmdidExtToolsCurExtension:
                    case cmdidExtToolsProjDir:
                    case cmdidExtToolsProjFileName:
                    case cmdidExtToolsSlnDir:
                    case cmdidExtToolsSlnFileName:
                    case cmdidBuildOrder:
                    case cmdidBuild1:
                    case cmdidBuild2:
                    case cmdidBuild3:
                    case cmdidBuild4:
                    case cmdidBuild5:
                    case cmdidBuild6:
                    case cmdidBuild7:
                    case cmdidBuild8:
                    case cmdidBuild9:
                    case cmdidBuildLast:
                    case cmdidRebuild1:
                    case cmdidRebuild2:
                    case cmdidRebuild3:
                    case cmdidRebuild4:
                    case cmdidRebuild5:
                    case cmdidRebuild6:
                    case cmdidRebuild7:
                    case cmdidRebuild8:
                    case cmdidRebuild9:
                    case cmdidRebuildLast:
                    case cmdidClean1:
                    case cmdidClean2:
                    case cmdidClean3:
                    case cmdidClean4:
                    case cmdidClean5:
                    case cmdidClean6:
                    case cmdidClean7:
                    case cmdidClean8:
                    case cmdidClean9:
                    case cmdidCleanLast:
                    case cmdidDeploy1:
                    case cmdidDeploy2:
                    case cmdidDeploy3:
                    case cmdidDeploy4:
                    case cmdidDeploy5:
                    case cmdidDeploy6:
                    case cmdidDeploy7:
                    case cmdidDeploy8:
                    case cmdidDeploy9:
                    case cmdidDeployLast:
                    case cmdidBuildProjPicker:
                    case cmdidRebuildProjPicker:
                    case cmdidCleanProjPicker:
                    case cmdidDeployProjPicker:
                    case cmdidResourceView:
                    case cmdidMoveFileToProject1:
                    case cmdidMoveFileToProject2:
                    case cmdidMoveFileToProject3:
                    case cmdidMoveFileToProject4:
                    case cmdidMoveFileToProject5:
                    case cmdidMoveFileToProject6:
                    case cmdidMoveFileToProject7:
                    case cmdidMoveFileToProject8:
                    case cmdidMoveFileToProject9:
                    case cmdidMoveFileToProjectLast:
                    case cmdidMoveFileToProjectPick:
                        // Hidden unconditionally, whatever window is active, as long as Register
                        // has run.
                        isVisible = false;
                        break;
                }
            }
            // The caller hides the command when this returns false and otherwise leaves the
            // shell's status unchanged.
            return isVisible;
        }

        /// <summary>
        /// Returns OLECMDERR_E_UNKNOWNGROUP for every group and ID, so this target never executes
        /// anything and routing goes on to the other command targets.
        /// </summary>
        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// Only the first entry of prgCmds is read and written, and cCmds and pCmdText are not
        /// used. For a command this target leaves alone, cmdf is not written and the method still
        /// returns S_OK.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // OLECMDF_SUPPORTED (1) combined with OLECMDF_INVISIBLE (16) gives 17: supported but
            // hidden. ENABLED is not set, so a hidden command is also reported as disabled.
            uint STATE = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_INVISIBLE);
            // prgCmds must hold at least one entry, because index 0 is read unconditionally.
            uint cmdId = prgCmds[0].cmdID;
            // The window check comes first, so while the solution or class window is active the
            // group-specific rules below are never consulted.
            if (!IsWindowCommandsVisible())
            {
                // Everything is hidden except Exit, and only when Exit is queried in guidVSStd97.
                // For example, Copy in guidVSStd97 is hidden, Exit in guidVSStd97 is left alone,
                // and any guidVSStd2K command is hidden.
                if ((pguidCmdGroup != guidVSStd97) || (prgCmds[0].cmdID != cmdidExit))
                {
                    prgCmds[0].cmdf = STATE;
                }
            }
            else
            {
                // In the standard group the decision goes through IsCommandVisible, which may also
                // look at the active window's Kind.
                if (pguidCmdGroup == guidVSStd97)
                {
                    // cmdf is written only when the command is to be hidden; visible commands keep
                    // whatever status the shell supplied.
                    if (!IsCommandVisible(prgCmds[0].cmdID))
                    {
                        prgCmds[0].cmdf = STATE;
                    }
                }
                else if (pguidCmdGroup == guidVSStd2K)
                {
                    // In guidVSStd2K only this fixed list is hidden, with no dependence on the
                    // active window; every other guidVSStd2K ID is left untouched.
                    if (
                        cmdId == ECMD_PUBLISH ||
                        cmdId == ECMD_PUBLISHCTX ||
                        cmdId == ECMD_ADDWFCFORM ||
                        cmdId == ECMD_REMOVE ||
                        cmdId == ECMD_ADDWEBFORM ||
                        cmdId == ECMD_ADDUSERCONTROL ||
                        cmdId == ECMD_ADDWEBUSERCONTROL ||
                        cmdId == ECMD_ADDTBXCOMPONENT ||
                        cmdId == ECMD_EXCLUDEFROMPROJECT ||
                        cmdId == ECMD_ADDFILE ||
                        cmdId == ECMD_ADDMODULE ||
                        cmdId == ECMD_ADDCOMPONENTS ||
                        cmdId == ECMD_ADDREFERENCE ||
                        cmdId == ECMD_ADDWEBREFERENCE ||
                        cmdId == ECMD_ADDWEBREFERENCECTX ||
                        cmdId == ECMD_UPDATEWEBREFERENCE ||
                        cmdId == ECMD_ADDREFERENCECTX ||
                        cmdId == ECMD_ADDREFERENCE_Studio2008 ||
                        cmdId == cmdidNewSolutionFolder
                        )
                    {
                        // The publishing, add-item, reference, remove, exclude and
                        // new-solution-folder commands in this group are hidden.
                        prgCmds[0].cmdf = STATE;
                    }
                }
                else if (pguidCmdGroup == guidSHLMainMenu)
                {
                    // Every command in guidSHLMainMenu is hidden outright. Groups other than the
                    // three listed here pass through without change.
                    prgCmds[0].cmdf = STATE;
                }
            }
            // S_OK tells the shell the status was handled, whether or not cmdf was changed.
            return S_OK;
        }
    }
}
