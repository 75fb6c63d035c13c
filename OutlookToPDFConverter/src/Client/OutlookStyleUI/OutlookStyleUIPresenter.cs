/*
 * Runs the main Outlook-style window's file and export workflow and hands the real work to
 * ViewManager. When a mail file is added, its path is recorded and scanned on a BackgroundWorker
 * while a modal scan progress dialog waits for the worker to finish. Exports gather options from a
 * dialog into a Common.ExportInfo, run ViewManager.Export on a second worker, and show a modal
 * export progress dialog. m_FilePaths and the static AddedFileCnt are shared: the scan worker
 * reads the newest path as m_FilePaths[AddedFileCnt-1], so the list and the count must be changed
 * together. Progress and label updates come back through SetScanProgress, UpdateFolderNmInExpPrg
 * and UpdateItemCntInExpPrg.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using PrinoVex.Gadgets;

using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// This is presenter class of OutlookStyleUI
    /// </summary>
    internal class OutlookStyleUIPresenter
    {
        #region Private Members

        //Class Name of presenter class
        private const String CLASS_NAME = "OutlookStyleUIPresenter";
        /// <summary>
        /// Matches the signature of the view's ProcessAfterCheck, so that a checked tree node can
        /// be passed to it through Control.Invoke.
        /// </summary>
        private delegate void Del_ProcessAfterCheck(TreeNode p_TreeNode);
        private OutlookStyleUIView OutlookStyleUIObj;
        /// <summary>
        /// Static, so every presenter instance shares one logger, and each constructor call
        /// replaces it.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        /// <summary>
        /// Paths of the added mail files in the order they were added. It is used to reject
        /// duplicates and to find the path the scan worker should read.
        /// </summary>
        private List<String> m_FilePaths; 
        /// <summary>
        /// Created on the first file add and reused for every later scan, so its event handlers are
        /// attached only once.
        /// </summary>
        private BackgroundWorker ScanBakGrndWorkr;
        private ScanProgressView m_ScanProgressObj;
        private ExportProgressView m_ExpProgressObj;
        private BackgroundWorker ExportBakGrndWorkr;
        /// <summary>
        /// Public and static. It counts the added files and serves as index+1 of the newest path in
        /// m_FilePaths; for example, after two adds it is 2 and the scan worker reads
        /// m_FilePaths[1].
        /// </summary>
        public static int AddedFileCnt; 
        
        #endregion

        #region Public Methods & Delegates
        
        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="p_OutlookStyleUIObj"></param>
        public OutlookStyleUIPresenter(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            // The logger has to exist before Init runs, because Init's catch block logs through
            // it.
            LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            OutlookStyleUIObj = p_OutlookStyleUIObj;
            // Gives the view to ViewManager before any scan or export can start.
            ViewManager.StoreOutlookStyleUiObj(OutlookStyleUIObj);            
            Init();            
        }

        /// <summary>
        /// Starts the presenter with no files: the count is 0 and the path list is empty. Because
        /// AddedFileCnt is static, creating a second presenter also resets the count for the first.
        /// </summary>
        private void Init()
        {
            try
            {
                AddedFileCnt = 0;               
                m_FilePaths = new List<String>(); 
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }

        /// <summary>
        /// Scans Mail File Addde by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread. AddedFileCnt-1 selects the path added last, because
                // the click handler appends the path and increments the count before calling
                // RunWorkerAsync. Exceptions are logged here, so RunWorkerCompleted still runs and
                // the progress dialog closes.
                ViewManager.Scan(m_FilePaths[AddedFileCnt-1]);
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_DoWork", ex);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so the label can be set
        /// directly. A reported value of 42 shows as "42%".
        /// </summary>
        private void ScanBakGrndWorkr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                 m_ScanProgressObj.LabelProgressPercent = Convert.ToString(e.ProgressPercentage) + "%";
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_ProgressChanged", ex);
            }
        }

        /// <summary>
        /// Closes the modal scan dialog, which lets addFileToolStripMenuItem_Click's ShowDialog
        /// return.
        /// </summary>
        private void ScanBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // ScanStopped has to be read before the dialog is disposed and the field cleared
                // on the lines below.
                bool scanstop = m_ScanProgressObj.ScanStopped;

                // Close progress ..
                m_ScanProgressObj.Close();
                m_ScanProgressObj.Dispose();
                m_ScanProgressObj = null;
                
                // The completion message appears only when the user did not press Stop. Export and
                // Close are enabled and the trees expanded in both cases.
                if (!scanstop)
                OutlookStyleUIObj.ShowMessage(Common.Message.SCAN_COMPLETE,Choice.OK,IconType.Information);

                OutlookStyleUIObj.EnableMenuExport = true;
                OutlookStyleUIObj.EnableToolStripExport = true;

                OutlookStyleUIObj.EnableMenuClose = true;
                OutlookStyleUIObj.EnableToolStripClose = true;
                OutlookStyleUIObj.ExpandAllTrees();
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ScanBakGrndWorkr_RunWorkerCompleted", ex);
               
            }
        }
        
        /// <summary>
        /// Thread-pool callback queued by GetFolderItems. The argument arrives as Object and must
        /// be a Common.NodeInfo; any other type fails the cast and is only logged.
        /// </summary>
        private void GetFldrItems(Object p_NodeInfo)
        {
            try
            {
                Common.NodeInfo _NodeInfo = (Common.NodeInfo)p_NodeInfo;

                ViewManager.GetFolderItems(_NodeInfo);
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetFldrItems", ex);
            }
        }
       
        /// <summary>
        /// This method reads naming convention configuration file 
        /// and returns all conventions in a List
        /// </summary>
        /// <returns> list of conventions </returns>
        private List<String> GetNamingConvFrmXML()
        {
            // Returns an empty list when the naming convention file is missing or when decrypting
            // or parsing fails, because failures are caught below and the list is still returned.
            List<String> lstName = new List<string>();

            try
            {
                if (File.Exists(UserInput.NamingConvXMLFilePath))
                {
                    // Pass conventions to ExportOptions UI.
                    FileProtection objData = new FileProtection();

                    // The file on disk is encrypted, so FileProtection decrypts it into XML text
                    // before it is parsed.
                    String strData = objData.DecryptXMLFile(UserInput.NamingConvXMLFilePath);

                    XmlDocument xmldoc = new XmlDocument();
                    // With no resolver, external DTDs and entities named in the decrypted text are
                    // not fetched while the document loads.
                    xmldoc.XmlResolver = null;

                    xmldoc.LoadXml(strData);

                    // Collects every Convention element at any depth, in document order, and keeps
                    // that order in the returned list.
                    XmlNodeList convention = xmldoc.GetElementsByTagName("Convention");

                    foreach (XmlNode node in convention)
                    {
                        if (node != null)
                        {
                            // An element without a Name attribute is skipped without raising an
                            // error. Duplicate names are all added.
                            if (node.Attributes["Name"] != null)
                                lstName.Add(node.Attributes["Name"].Value);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetNamingConvFrmXML", ex);
            }

            return lstName;
        }

        #endregion 

        #region Internal Methods & Delegates

        /// <summary>
        /// Loads every menu, toolbar and navigation caption from the resource file for
        /// Common.Strings.AppLanguage. The base name is built from this class's namespace:
        /// RalneLio.Tools.OutlookComponent plus ".OutlookComponent" gives
        /// "RalneLio.Tools.OutlookComponent.OutlookComponent". If building the manager throws, no
        /// caption is set.
        /// </summary>
        internal void InitializeControlLabelsFromResourceFile()
        {
            try
            {
                // Get the string enum of the application language to
                // laod strings from appropriate resource
                Common.ClassObjects.ResourceStrManager
                    = new SYSLocalLibrary.ClassResourceManager(
                    this.GetType().Namespace + ".OutlookComponent",
                    typeof(OutlookStyleUIView).Assembly);
                        
                // IMP***If BA changes any naming in the GUI, it does not need any code
                // change; just update the string in all language resource files for
                // the given constant
                
                // Outlook Navigation Panels..
                if (OutlookStyleUIObj.ShowExNavigationMailPanel)
                    OutlookStyleUIObj.NavigationMailPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL",
                        Common.Strings.AppLanguage);

                // Each navigation panel gets its text only when the view reports that panel as
                // shown. The menu and toolbar captions further down are always assigned.
                if (OutlookStyleUIObj.ShowExNavigationCalendarPanel)
                    OutlookStyleUIObj.NavigationCalendarPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR",
                        Common.Strings.AppLanguage);

                if (OutlookStyleUIObj.ShowExNavigationContactsPanel)
                    OutlookStyleUIObj.NavigationContactsPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS",
                        Common.Strings.AppLanguage);

                if (OutlookStyleUIObj.ShowExNavigationTasksPanel)
                    OutlookStyleUIObj.NavigationTasksPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS",
                        Common.Strings.AppLanguage);

                if (OutlookStyleUIObj.ShowExNavigationNotesPanel)
                    OutlookStyleUIObj.NavigationNotesPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES",
                        Common.Strings.AppLanguage);
                
                if (OutlookStyleUIObj.ShowExNavigationJournalPanel)
                    OutlookStyleUIObj.NavigationJournalPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL",
                        Common.Strings.AppLanguage);

                if (OutlookStyleUIObj.ShowExNavigationFolderListPanel)
                    OutlookStyleUIObj.NavigationFolderListPanelText =
                        Common.ClassObjects.ResourceStrManager
                        .GetString("OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST",
                        Common.Strings.AppLanguage);
                
                // Menu items and toolbar buttons that do the same action use the same resource
                // key. ADD_FILE, EXPORT, CLOSE, EXIT, ACTIVATE and BUY are each read twice, so
                // changing one string changes both controls.
                OutlookStyleUIObj.FileToolStripMenuItemText = Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText", Common.Strings.AppLanguage);

                OutlookStyleUIObj.HelpToolStripMenuItemText = Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText", Common.Strings.AppLanguage);

                OutlookStyleUIObj.AddFileToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                   .GetString("OUTLOOKSTYLEUIFORM_ADD_FILE", Common.Strings.AppLanguage);

                OutlookStyleUIObj.ExportToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_EXPORT", Common.Strings.AppLanguage);

                OutlookStyleUIObj.AboutUsToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_ABOUT_US", Common.Strings.AppLanguage);

                OutlookStyleUIObj.HelpContentsToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_HELP", Common.Strings.AppLanguage);

                OutlookStyleUIObj.exitToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_EXIT", Common.Strings.AppLanguage);

                OutlookStyleUIObj.activateToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                    .GetString("COMMON_ACTION_ACTIVATE", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStrpMnuItem_BuyText = Common.ClassObjects.ResourceStrManager
                    .GetString("COMMON_ACTION_BUY", Common.Strings.AppLanguage);

                // Toolbar captions start here and reuse the keys already read for the matching
                // menu items.
                OutlookStyleUIObj.toolStripBtn_AddFileText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_ADD_FILE", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStripBtn_ExportText= Common.ClassObjects.ResourceStrManager
                    .GetString("OUTLOOKSTYLEUIFORM_EXPORT", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStripBtn_ActivateText= Common.ClassObjects.ResourceStrManager
                .GetString("COMMON_ACTION_ACTIVATE", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStrpBtn_CloseText= Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_CLOSE", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStripBtn_ExitText= Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_EXIT", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStrpMnuItem_CloseText= Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_CLOSE", Common.Strings.AppLanguage);

                // The switch-view drop-down and its horizontal and vertical entries are read from
                // the SWITCH_VIEW keys.
                OutlookStyleUIObj.toolStripDropDownButtonText=Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW", Common.Strings.AppLanguage);

                OutlookStyleUIObj.toolStrpBtn_BuyText = Common.ClassObjects.ResourceStrManager
                .GetString("COMMON_ACTION_BUY", Common.Strings.AppLanguage);
                
                    
                OutlookStyleUIObj.horizontalToolStripMenuItemText= Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL", Common.Strings.AppLanguage);

                OutlookStyleUIObj.verticalToolStripMenuItemText = Common.ClassObjects.ResourceStrManager
                .GetString("OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL", Common.Strings.AppLanguage);
    
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFromResourceFile", ex);

            }
        }

        /// <summary>
        /// Shows an Add File UI
        /// </summary>
        internal void addFileToolStripMenuItem_Click()
        {
            // Everything from the file dialog to the end of the scan runs inside this try, so a
            // failure at any step is logged and the handler returns.
            try
            {
                AddFileView _AddFileWin = new AddFileView();
                // Modal: nothing below runs until the user closes the add-file dialog.
                _AddFileWin.ShowDialog();
                _AddFileWin.Dispose();
                // On cancel nothing changes. Otherwise Close is enabled at once, even if the file
                // turns out to be a duplicate.
                if (!_AddFileWin.AddFileCanceled)
                {
                    OutlookStyleUIObj.toolStrpBtn_CloseEnable = true;
                    OutlookStyleUIObj.toolStrpMnuItem_CloseEnable = true;

                    // Ordinal, case-sensitive string comparison. The same file given with
                    // different letter case counts as a new path and is scanned again.
                    if (m_FilePaths.Contains(_AddFileWin.SelectedFilePath))
                    {
                        OutlookStyleUIObj.ShowMessage(Common.Message.FILE_ALREADY_ADDED, Choice.OK, IconType.Information);
                        return; 
                    }
                    // The path is added and the count incremented before the worker starts, so
                    // ScanBakGrndWorkr_DoWork reads this path as m_FilePaths[AddedFileCnt-1].
                    m_FilePaths.Add(_AddFileWin.SelectedFilePath);

                    // The scan mode is stored globally in Common.Scantype. Foreground mode resets
                    // every view before this file is scanned.
                    Common.Scantype = _AddFileWin.SelectedScanMode;
                    ++AddedFileCnt;
                    if (Common.Scantype == ScanType.Foreground)
                    {
                        OutlookStyleUIObj.InitializeAllViews(); 
                    }

                    // Start Scanning ...
                    FileInfo _FileInfo = new FileInfo(_AddFileWin.SelectedFilePath);
                    String _strDateTime, _strSize;
                    _strDateTime = Convert.ToString(_FileInfo.CreationTime);
                    // The size is in whole kilobytes using integer division; a 5000-byte file
                    // shows as "4".
                    _strSize = Convert.ToString(_FileInfo.Length / 1024);

                    // The completion handler sets this field to null, so each scan normally gets a
                    // new progress dialog for its own path.
                    if (null == m_ScanProgressObj)
                        m_ScanProgressObj = new ScanProgressView(_AddFileWin.SelectedFilePath);

                    // The stop handler is attached to the current dialog object. A new dialog
                    // therefore carries only its own subscription.
                    m_ScanProgressObj.eStopScanBtnClicked += new ScanProgressView.StopScanBtnClicked(m_ScanProgressObj_eStopScanBtnClicked);
                    m_ScanProgressObj.LabelFileCreated = _strDateTime;
                    m_ScanProgressObj.LabelSize = _strSize;
                    // The worker and its three handlers are set up only once. Attaching them again
                    // on a reused worker would run each handler more than once per scan.
                    if (ScanBakGrndWorkr == null)
                    {
                        ScanBakGrndWorkr = new BackgroundWorker();
                        // Must be true, otherwise SetScanProgress's ReportProgress call throws.
                        ScanBakGrndWorkr.WorkerReportsProgress = true;
                        ScanBakGrndWorkr.DoWork += new DoWorkEventHandler(ScanBakGrndWorkr_DoWork);
                        ScanBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScanBakGrndWorkr_RunWorkerCompleted);
                        ScanBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ScanBakGrndWorkr_ProgressChanged);
                    }
                    // The worker starts before the modal dialog opens. ShowDialog then blocks this
                    // method until ScanBakGrndWorkr_RunWorkerCompleted closes the dialog.
                    ScanBakGrndWorkr.RunWorkerAsync();
                    m_ScanProgressObj.ShowDialog();
                }
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// Raised by the scan dialog's Stop button with the path that dialog was opened for. The
        /// scan is stopped through ViewManager, and the completion handler later sees ScanStopped
        /// and shows no completion message.
        /// </summary>
        void m_ScanProgressObj_eStopScanBtnClicked(String p_FilePath)
        {
            try
            {
                ViewManager.StopScan(p_FilePath);
            }

            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "m_ScanProgressObj_eStopScanBtnClicked", exp);
            }
        }

        /// <summary>
        ///  Reads app settings from .config file
        /// </summary>
        internal void ReadAppSettings()
        {
            try
            {
                // Reads the exe's own configuration file, not the user-level one.
                Configuration applicationConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);               
                // Each key must exist in appSettings. A missing key gives a null entry, the .Value
                // access throws, and the keys after it keep their previous values.
                Common.Strings.Company = applicationConfiguration.AppSettings.Settings["Company"].Value;
                Common.Strings.Product = applicationConfiguration.AppSettings.Settings["Product"].Value;
                Common.Strings.Version = applicationConfiguration.AppSettings.Settings["Version"].Value;
                Common.Strings.ProductWebsite = applicationConfiguration.AppSettings.Settings["ProductWebsite"].Value;             
                Common.Strings.BuyWebsite = applicationConfiguration.AppSettings.Settings["BuyWebsite"].Value;
                Common.Strings.ReleaseBuild = applicationConfiguration.AppSettings.Settings["ReleaseBuild"].Value;
                Common.Strings.ScanFileExt = applicationConfiguration.AppSettings.Settings["ScanFileExt"].Value;
                Common.Strings.ReaderName = applicationConfiguration.AppSettings.Settings["ReaderName"].Value;

            }

            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", exp);
            }
        }

        /// <summary>
        /// Creates app dir under Applicationdata folder.
        /// </summary>
        internal bool CreateAppDir()
        {
            // Returns true only when both the application folder and the temp folder exist by the
            // end, whether they were created now or already existed.
            bool isCreate = false;
            try
            {
                // The folder is placed under the roaming ApplicationData special folder and named
                // by UserInput.AppDirname.
                String _strAppDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserInput.AppDirname);
                if (!Directory.Exists(_strAppDirPath))
                {
                    try
                    {
                        Directory.CreateDirectory(_strAppDirPath);
                        // The temp folder is created here along with a new application folder. If
                        // that fails, the check below gets a second chance.
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch(Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
                    }
                }
                
                // Published even when creation failed, so AppDirPath is set whatever this method
                // returns.
                Common.Strings.AppDirPath = _strAppDirPath;
                // Covers the case where the application folder already existed but its temp folder
                // did not.
                if (!Directory.Exists(UserInput.TempFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(UserInput.TempFolderPath);
                    }
                    catch (Exception ex)
                    {
                        LogObj.LogError(CLASS_NAME, "ReadAppSettings", ex);
                    }
                }
                isCreate = Directory.Exists(_strAppDirPath) && Directory.Exists(UserInput.TempFolderPath);
            }

            catch (Exception exp)
            {
                LogObj.LogError(CLASS_NAME, "ReadAppSettings", exp);
            }

            return isCreate;
        }       
        /// <summary>
        /// Entry point for scan progress percentages. It forwards the value to the worker, which
        /// raises ScanBakGrndWorkr_ProgressChanged on the UI thread. Calls made before the first
        /// scan creates the worker are ignored.
        /// </summary>
        internal void SetScanProgress(Int32 p_Percent)
        {
            try
            {
                if (null != ScanBakGrndWorkr)
                {
                    ScanBakGrndWorkr.ReportProgress(p_Percent);
                }
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "SetScanProgress", ex);
            }
        }
        
        /// <summary>
        /// Implementation of View's BaseInterface
        /// </summary>
        /// <param name="p_FolderObj"></param>
        internal void GetFolderItems(Object p_FolderObj)
        {
            try
            {
                // Returns at once. The folder items are fetched on a thread-pool thread by
                // GetFldrItems, so any exception there is logged by that method and not here.
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetFldrItems), p_FolderObj);

            }
            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "GetFolderItems", ex);
            }
        }
       
        /// <summary>
        /// This method is to get nodeinfo object and send folder object and ischecked bool value.
        /// This changed folder object in ViewManager's datastructure.
        /// </summary>
        /// <param name="p_ChkedNodeInfo"></param>
        internal void SelectMailFolder(Object p_ChkedNodeInfo)
        {
            try
            {
                // The argument must be a Common.CheckFolderInfo; any other type throws and is
                // logged.
                Common.CheckFolderInfo _ChkFld = (Common.CheckFolderInfo)p_ChkedNodeInfo;
                Common.NodeInfo _NodeInfo = _ChkFld.NodeInfo;
                
                // A tree node with no NodeInfo attached is logged and skipped, and the selection
                // list is left unchanged.
                if (null == _NodeInfo)
                {
                    LogObj.LogError(CLASS_NAME, "SelectFolder", "NodeTag is null");
                    return;
                }
                // Adds the folder's ID to ViewManager's selection along with the node's checked
                // state. NodeInfo.Fldr must hold a Folder, or the cast throws and the selection is
                // left unchanged.
                ViewManager.AddFolderIdToSelectedList(((Folder)_NodeInfo.Fldr).m_objFolderID, _ChkFld.NodeChecked);
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "SelectFolder", ex);
            }
        }

        /// <summary>
        /// Called from OutlookStyleUIView when export is performed
        /// </summary>
        /// <param name="p_ExpType"></param>
        /// <param name="p_Item"></param>
        internal void exportToolStripMenuItem_Click(Common.ExportType p_ExpType, Object p_Item)
        {
            try
            {
                // The demo notice is informational only: the export still goes ahead after it.
                if (Common.IsDemoVersion)
                {
                  OutlookStyleUIObj.ShowMessage(Common.Message.DEMO_VERSION, Choice.OK,IconType.Information);
                }
                // Read before the dialog opens so the naming conventions can fill its combo box;
                // an empty list gives an empty combo box.
                List<String> _lstName = GetNamingConvFrmXML();
                ExportOptionView _ExpView = new ExportOptionView();

                _ExpView.evt_TreeViewAfterChk += new ExportOptionView.TreeViewAfterChk(f_ExpOptView_evt_TreeViewAfterChk);
                _ExpView.ExpType = p_ExpType;

                // A folder export clears the previous folder selection, then shows the main folder
                // tree in the options dialog. Checking nodes there refills the selection through
                // the TreeViewAfterChk handler.
                if (p_ExpType == Common.ExportType.ExpFolders)
                {
                    if (null != ViewManager.m_SelectedMailFolders)
                        ViewManager.m_SelectedMailFolders.Clear();
                    _ExpView.ShowFolderSelTreeView(OutlookStyleUIObj.sysTreeView_FolderList.Nodes,
                                                  OutlookStyleUIObj.sysTreeView_FolderList.ImageList);
                }

                _ExpView.AddNamingConvToComboBox(_lstName);
                _ExpView.ShowDialog();
                
                // On cancel the dialog is disposed and the method returns, so no worker or
                // progress dialog is created.
                if (_ExpView.ExportCanceled)
                {
                    _ExpView.Dispose();
                    _ExpView = null;
                    return;
                }

                // For PST, the chosen path is a file. For example, "C:\Out\mail.pst" gives
                // DestFileNameWithOutExt "mail" and DestFolderPath "C:\Out". MSG, EML and PDF
                // treat the chosen path as a folder and take a naming convention. Any other ExpAs
                // value leaves only ExportType set.
                Common.ExportInfo _ExpInfo = new Common.ExportInfo();
                _ExpInfo.ExportType = p_ExpType;
                if (_ExpView.ExpAs == Common.ExportAs.PST)
                {
                    _ExpInfo.WriterName = "PST";
                    _ExpInfo.ExpAs = Common.ExportAs.PST;
                    _ExpInfo.DestFilePath = _ExpView.DestPath;
                    _ExpInfo.DestFileNameWithOutExt = Path.GetFileNameWithoutExtension(_ExpView.DestPath);
                    _ExpInfo.DestFolderPath = Path.GetDirectoryName(_ExpView.DestPath);
                    _ExpInfo.ShortFolderPath = _ExpInfo.DestFolderPath; 

                }
                else if (_ExpView.ExpAs == Common.ExportAs.MSG)
                {
                    _ExpInfo.WriterName = "MSG";
                    _ExpInfo.ExpAs = Common.ExportAs.MSG;
                    _ExpInfo.DestFilePath = "";
                    _ExpInfo.DestFileNameWithOutExt = "";
                    _ExpInfo.DestFolderPath = _ExpView.DestPath; 
                    _ExpInfo.ShortFolderPath = _ExpInfo.DestFolderPath;
                    _ExpInfo.NameConv = _ExpView.NameConv;


                }
                else if (_ExpView.ExpAs == Common.ExportAs.EML)
                {
                    _ExpInfo.WriterName = "EML";
                    _ExpInfo.ExpAs = Common.ExportAs.EML;
                    _ExpInfo.DestFilePath = "";
                    _ExpInfo.DestFileNameWithOutExt = "";
                    _ExpInfo.DestFolderPath = _ExpView.DestPath;
                    _ExpInfo.ShortFolderPath = _ExpInfo.DestFolderPath;
                    _ExpInfo.NameConv = _ExpView.NameConv;

                }
                else if (_ExpView.ExpAs == Common.ExportAs.PDF)
                {
                    _ExpInfo.WriterName = "PDF";
                    _ExpInfo.ExpAs = Common.ExportAs.PDF;
                    _ExpInfo.DestFilePath = "";
                    _ExpInfo.DestFileNameWithOutExt = "";
                    _ExpInfo.DestFolderPath = _ExpView.DestPath;
                    _ExpInfo.ShortFolderPath = _ExpInfo.DestFolderPath;
                    _ExpInfo.NameConv = _ExpView.NameConv;

                }

                // A null p_Item leaves ExportItem at its default value.
                if (null != p_Item)
                    _ExpInfo.ExportItem = p_Item;
                _ExpView.Dispose();

                // A new progress dialog is created for each export, and its Stop button is wired
                // to m_ExpProgressObj_eExportStopBtnClicked.
                m_ExpProgressObj = new ExportProgressView();
                m_ExpProgressObj.eExportStopBtnClicked += new ExportProgressView.ExportStopBtnClicked(m_ExpProgressObj_eExportStopBtnClicked);
                // As with the scan worker, the export worker and its handlers are created once and
                // reused.
                if (ExportBakGrndWorkr == null)
                {
                    ExportBakGrndWorkr = new BackgroundWorker();
                    ExportBakGrndWorkr.DoWork += new DoWorkEventHandler(ExportBakGrndWorkr_DoWork);
                    
                    ExportBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ExportBakGrndWorkr_RunWorkerCompleted);
                }

                // The ExportInfo travels to DoWork as e.Argument. ShowDialog blocks until
                // ExportBakGrndWorkr_RunWorkerCompleted closes the dialog.
                ExportBakGrndWorkr.RunWorkerAsync(_ExpInfo);
                m_ExpProgressObj.ShowDialog();
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", ex);
            }
        }
        
        /// <summary>
        /// Reports whether any node in the folder-list tree is checked, and returns false if the
        /// check throws.
        /// </summary>
        private Boolean f_ExpOptView_evt_IsFoldSelectedForExp()
        {
            try
            {
                return OutlookStyleUIObj.IsAnyNodeChked(Common.TreeName.sysTreeView_FolderList);
            }
            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "f_ExpOptView_evt_IsFoldSelectedForExp", ex);
            }
            return false;
        }
        
        /// <summary>
        /// Handler for the export options dialog's tree-check event; it passes the checked node to
        /// the main view's ProcessAfterCheck.
        /// </summary>
        private void f_ExpOptView_evt_TreeViewAfterChk(TreeNode e)
        {
            try
            {
                if (OutlookStyleUIObj.InvokeRequired)
                {
                    OutlookStyleUIObj.Invoke(new Del_ProcessAfterCheck(OutlookStyleUIObj.ProcessAfterCheck), new object[] { e });
                }
                OutlookStyleUIObj.ProcessAfterCheck(e);
            }
            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "f_ExpOptView_evt_TreeViewAfterChk", ex);
            }
        }
        
        /// <summary>
        /// Returns ViewManager's flag for whether a mail folder is selected.
        /// </summary>
        private Boolean f_ExpOptView_m_evtChkIfMailSelExp()
        {
            return ViewManager.m_MailFolderSelected;
        }
        
        /// <summary>
        /// Sets the folder name shown in the export dialog. When called off the UI thread, it
        /// re-invokes itself on the dialog's thread and returns. It does nothing when no export
        /// dialog is open.
        /// </summary>
        internal void UpdateFolderNmInExpPrg(String p_StrFolderNm)
        {
            try
            {
                if (null != m_ExpProgressObj)
                {
                    if (m_ExpProgressObj.InvokeRequired)
                    {
                        m_ExpProgressObj.Invoke(new UpdateExpPrg(UpdateFolderNmInExpPrg), new object[] { p_StrFolderNm });
                        return;
                    }
                    m_ExpProgressObj.sysLabel_FolderNameText = p_StrFolderNm;
                }
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", ex);
            }
        }

        /// <summary>
        /// Same marshalling pattern for the item count label, through the same UpdateExpPrg
        /// delegate.
        /// </summary>
        internal void UpdateItemCntInExpPrg(String p_ItemCnt)
        {
            try
            {
                if (m_ExpProgressObj.InvokeRequired)
                {
                    m_ExpProgressObj.Invoke(new UpdateExpPrg(UpdateItemCntInExpPrg), new object[] { p_ItemCnt });
                    return;
                }   
                m_ExpProgressObj.sysLabel_ItemCountText = p_ItemCnt;
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "UpdateItemCntInExpPrg", ex);
            }
        }
        
        /// <summary>
        /// String-argument delegate used by both label updaters to re-enter themselves through
        /// Invoke.
        /// </summary>
        private delegate void UpdateExpPrg(String p_Value);
        
        /// <summary>
        /// Sets the stop flag before calling StopExport, so export code that reads m_ExpStopFlag
        /// sees it before the stop completes.
        /// </summary>
        private void m_ExpProgressObj_eExportStopBtnClicked()
        {
            try
            {
                ViewManager.m_ExpStopFlag = true;
                ViewManager.StopExport();
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "m_ExpProgressObj_eExportStopBtnClicked", ex);
            }
        }
        
        /// <summary>
        /// Runs on the UI thread when the export worker ends. It resets the shared export flags,
        /// closes the dialog, and picks one message. Example: stopped by the user, no message;
        /// error flag set, EXPORT_FAILED; otherwise EXPORT_COMPLETE.
        /// </summary>
        private void ExportBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The stopped state has to be read before the dialog is disposed and the field
                // cleared.
                bool _bStop = m_ExpProgressObj.m_ExportStopped;
                ViewManager.ExportFlag = false;
                ViewManager.m_ExpStopFlag = false;
                m_ExpProgressObj.Close();
                m_ExpProgressObj.Dispose();
                m_ExpProgressObj = null;

                if (!_bStop && ViewManager.m_ExpErrorFlag)
                    OutlookStyleUIObj.ShowMessage(Common.Message.EXPORT_FAILED, Choice.OK, IconType.Error);
                else if (!_bStop)
                    OutlookStyleUIObj.ShowMessage(Common.Message.EXPORT_COMPLETE, Choice.OK, IconType.Information);
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_RunWorkerCompleted", ex);

            }
        }

        /// <summary>
        /// Runs on the worker thread. ExportFlag is raised before the export starts and lowered in
        /// the completion handler.
        /// </summary>
        private void ExportBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Common.ExportInfo _ExportInfo = (Common.ExportInfo)e.Argument;
                ViewManager.ExportFlag = true; 
                ViewManager.Export(_ExportInfo);
                
            }
            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "ExportBakGrndWorkr_DoWork", ex);
                // An exception sets m_ExpErrorFlag instead of reaching e.Error, and the completion
                // handler reads that flag to show EXPORT_FAILED.
                ViewManager.m_ExpErrorFlag = true;
            }
        }

        /// <summary>
        /// Checks if Items are selected by user in List View
        /// </summary>
        /// <returns></returns>
        internal bool IsItemsSelected()
        {
            // Returns false when the ViewManager query throws, so a failure counts the same as no
            // selection.
            bool isItmSel = false;
            try
            {
                isItmSel = ViewManager.IsItemsSelected();
            }

            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "IsItemsSelected", ex);
            }

            return isItmSel;
        }

        #endregion

        /// <summary>
        /// Removes a closed file's path when present and decrements the shared count. When the
        /// count drops below 1, Export and Close are disabled. ViewManager then drops its own data
        /// for the path.
        /// </summary>
        internal void RemoveFileInfoFrmDtStruct(String p_FilePath)
        {
            try
            {
                if (m_FilePaths != null && m_FilePaths.Contains(p_FilePath))
                    m_FilePaths.Remove (p_FilePath); 
                AddedFileCnt--;  
                if (AddedFileCnt < 1)
                {
                    OutlookStyleUIObj.EnableMenuExport = false;
                    OutlookStyleUIObj.EnableToolStripExport = false;
                    OutlookStyleUIObj.EnableMenuClose = false;
                    OutlookStyleUIObj.EnableToolStripClose = false;
                }
                
                ViewManager.RemoveFileInfoFrmDtStruct(p_FilePath);
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", ex);
            }
        }

        /// <summary>
        /// Passes the view name and checked state straight to ViewManager.CheckCKBox; any exception
        /// is logged.
        /// </summary>
        internal void CheckCkBox(String p_strView, Boolean p_checked)
        {
            try
            {
                ViewManager.CheckCKBox(p_strView, p_checked); 
            }

            catch (Exception ex)
            {

                LogObj.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }
        
        /// <summary>
        /// Stores the checkbox value for the given view in ViewManager; errors are logged under the
        /// name CheckCkBoxAfterAssignDT.
        /// </summary>
        internal void StoreCkBoxValue(String p_strView, Boolean p_Checked)
        {
            try
            {
                ViewManager.StoreCkBoxValue(p_strView, p_Checked); 
            }

            catch (Exception ex)
            {
                
                LogObj.LogError(CLASS_NAME, "CheckCkBoxAfterAssignDT", ex);
            }
        }   
    }
}
