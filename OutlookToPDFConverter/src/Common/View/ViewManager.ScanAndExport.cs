/*
 * Loads a mailbox file through a reader, shows its folders' items in the list and detail views,
 * and exports items through a writer. Scan builds a reader from a DLL named in the reader XML and
 * files it in four lookups keyed by file path or reader GUID. It then adds a file node to the tree
 * and starts the scan. GetFolderItems clears the views for a folder, then shows a DataTable cached
 * per reader and folder id, or asks the reader for the items when no table is cached. Export
 * stores its settings in static fields, creates a writer and hands off to the helper for the
 * export type.
 */
using GalneVan.Tools.SysMVPCommon;
using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using TORTEZA.ReaderManager;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using System.Data;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using log4net;
using log4net.Config;


namespace RalneLio.Tools.OutlookComponent
{
  internal static partial class ViewManager
  {
    #region Private Methods

    #region ClearUserControls
    /// <summary>
    /// ClearUserControls
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ClearUserControls()
    {
      // Clears every list and detail control present in ViewDict. Each key is checked and each
      // entry null-tested before use, so absent or null controls are skipped. A cast failure
      // throws into the catch below and stops the remaining clears.
      try
      {
        if (null != ViewDict)
        {
          // Mail list and mail preview are cleared together; each later pair is handled the same
          // way for its item type.
          if (ViewDict.ContainsKey("MailsViewUserControl"))
          {
            MailsViewUserControl _MailsViewUserControlObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
            if (null != _MailsViewUserControlObj)
              _MailsViewUserControlObj.ClearMailsViewUserCtrl();
          }
          if (ViewDict.ContainsKey("MailViewUserControl"))
          {
            SysMailPreviewTabControl _MailPreviewUserCtrlObj = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
            if (null != _MailPreviewUserCtrlObj)
              _MailPreviewUserCtrlObj.SetObjectToView(null);
          }
          if (ViewDict.ContainsKey("CalendarsViewUserControl"))
          {
            CalendarsViewUserControl _CalendarsViewUserControlObj = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
            if (null != _CalendarsViewUserControlObj)
              _CalendarsViewUserControlObj.ClearCalendarViewUserCtrl();
          }
          if (ViewDict.ContainsKey("CalendarViewUserControl"))
          {
            SysPreviewControls.UserControls.Task.DetailCalendarView _CalendarViewUserControlObj = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
            if (null != _CalendarViewUserControlObj)
              _CalendarViewUserControlObj.ClearValues();
          }
          if (ViewDict.ContainsKey("ContactsViewUserControl"))
          {
            ContactsViewUserControl _ContactsViewUserControlObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
            if (null != _ContactsViewUserControlObj)
              _ContactsViewUserControlObj.ClearContactsViewUserCtrl();
          }
          if (ViewDict.ContainsKey("ContactViewUserControl"))
          {
            SysPreviewControls.UserControls.Contacts.DetailContactView _ContactViewUserControlObj = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
            if (null != _ContactViewUserControlObj)
              _ContactViewUserControlObj.ClearValues();
          }
          if (ViewDict.ContainsKey("TasksViewUserControl"))
          {
            TasksViewUserControl _TasksViewUserControlObj = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
            if (null != _TasksViewUserControlObj)
              _TasksViewUserControlObj.ClearTasksViewUserCtrl();
          }
          if (ViewDict.ContainsKey("TaskViewUserControl"))
          {
            SysPreviewControls.UserControls.Task.DetailTaskView _TaskViewUserControlObj = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
            if (null != _TaskViewUserControlObj)
              _TaskViewUserControlObj.ClearValues();
          }
          if (ViewDict.ContainsKey("NotesViewUserControl"))
          {
            NotesViewUserControl _NotesViewUserControlObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
            if (null != _NotesViewUserControlObj)
              _NotesViewUserControlObj.ClearNotesViewUserCtrl();
          }
          if (ViewDict.ContainsKey("NoteViewUserControl"))
          {
            SysPreviewControls.UserControls.DetailNoteView _NoteViewUserControlObj = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
            if (null != _NoteViewUserControlObj)
              _NoteViewUserControlObj.ClearValues();
          }
          if (ViewDict.ContainsKey("JournalsViewUserControl"))
          {
            JournalsViewUserControl _JournalsViewUserControlObj = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
            if (null != _JournalsViewUserControlObj)
              _JournalsViewUserControlObj.ClearJournalsViewUserCtrl();
          }
          if (ViewDict.ContainsKey("JournalViewUserControl"))
          {
            SysPreviewControls.UserControls.Journal.DetailJournalView _JournalViewUserControlObj = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
            if (null != _JournalViewUserControlObj)
              _JournalViewUserControlObj.ClearValues();
          }
        }
      }
      catch (Exception _Exception)
      {
        LogObj.LogError(CLASS_NAME, "ClearUserControl", _Exception);
      }
    }
    #endregion

    #region ClearUserControl
    /// <summary>
    /// ClearUserControl(Folder p_FolderObj)
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ClearUserControl(Folder p_FolderObj)
    {
      // Clears only the list and detail pair for the folder's type. Unlike ClearUserControls, this
      // indexes ViewDict directly, so a missing key throws KeyNotFoundException and a null folder
      // throws NullReferenceException; both are logged. Types not listed, such as
      // Outlook_PersonalFolder, leave all views as they are.
      try
      {
        switch (p_FolderObj.m_FolderType)
        {
          // Inbox and outbox share one mail list and one mail preview control.
          case FolderType.Microsoft_Outlook_inbox:
          case FolderType.Microsoft_Outlook_outbox:

            MailsViewUserControl _MailsViewUserControlObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
            _MailsViewUserControlObj.ClearMailsViewUserCtrl();

            SysMailPreviewTabControl _MailPreviewUserCtrlObj = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
            _MailPreviewUserCtrlObj.SetObjectToView(null);
            break;

          case FolderType.Microsoft_Outlook_calendar:

            CalendarsViewUserControl _CalendarsViewUserControlObj = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
            _CalendarsViewUserControlObj.ClearCalendarViewUserCtrl();

            SysPreviewControls.UserControls.Task.DetailCalendarView _CalendarViewUserControlObj = (SysPreviewControls.UserControls.Task.DetailCalendarView)ViewDict["CalendarViewUserControl"];
            _CalendarViewUserControlObj.ClearValues();
            break;

          case FolderType.Microsoft_Outlook_contact:

            ContactsViewUserControl _ContactsViewUserControlObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
            _ContactsViewUserControlObj.ClearContactsViewUserCtrl();

            SysPreviewControls.UserControls.Contacts.DetailContactView _ContactViewUserControlObj = (SysPreviewControls.UserControls.Contacts.DetailContactView)ViewDict["ContactViewUserControl"];
            _ContactViewUserControlObj.ClearValues();
            break;

          case FolderType.Microsoft_Outlook_tasks:

            TasksViewUserControl _TasksViewUserControlObj = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
            _TasksViewUserControlObj.ClearTasksViewUserCtrl();

            SysPreviewControls.UserControls.Task.DetailTaskView _TaskViewUserControlObj = (SysPreviewControls.UserControls.Task.DetailTaskView)ViewDict["TaskViewUserControl"];
            _TaskViewUserControlObj.ClearValues();
            break;

          case FolderType.Microsoft_Outlook_notes:

            NotesViewUserControl _NotesViewUserControlObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
            _NotesViewUserControlObj.ClearNotesViewUserCtrl();

            SysPreviewControls.UserControls.DetailNoteView _NoteViewUserControlObj = (SysPreviewControls.UserControls.DetailNoteView)ViewDict["NoteViewUserControl"];
            _NoteViewUserControlObj.ClearValues();
            break;

          case FolderType.Microsoft_Outlook_journal:

            JournalsViewUserControl _JournalsViewUserControl = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
            _JournalsViewUserControl.ClearJournalsViewUserCtrl();

            SysPreviewControls.UserControls.Journal.DetailJournalView _JournalViewUserControlObj = (SysPreviewControls.UserControls.Journal.DetailJournalView)ViewDict["JournalViewUserControl"];
            _JournalViewUserControlObj.ClearValues();
            break;
        }
      }
      catch (Exception _Exception)
      {
        LogObj.LogError(CLASS_NAME, "ClearUserControl", _Exception);
      }
    }
    #endregion ClearUserControl

    #region StoreOutlookStyleUiObj
    /// <summary>
    /// StoreOutlookStyleUiObj
    /// </summary>
    /// <param name="p_OutlookStyleUIObj"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void StoreOutlookStyleUiObj(OutlookStyleUIView p_OutlookStyleUIObj)
    {
      // Scan and GetFolderItems read OutlookStyleUIObj to add tree nodes and set folder item
      // counts.
      OutlookStyleUIObj = p_OutlookStyleUIObj;
    }
    #endregion

    #region Scan
    /// <summary>
    /// Scan
    /// </summary>
    /// <param name="FilePath"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Scan(string FilePath)
    {
      // Creates and registers a reader for the file, adds its node to the tree, then starts the
      // scan; results come back through the events hooked by RegisterReaderEvents. Any failure is
      // logged and the scan does not start.
      try
      {
        string _ReaderClassName = string.Empty;
        string _ReaderDLLName = string.Empty;

        // Kept in a static field so the tree node and the path lookup below use the same path.
        m_SelectedFilePath = FilePath;

        ReaderManager _ReaderManagerObj = new ReaderManager();

        // The reader class and DLL names come from the reader XML, and the DLL is loaded from
        // UserInput.DynamicDllPath.
        GetClassNameFromReaderXMLFile(out _ReaderClassName, out _ReaderDLLName);

        string _ReaderDLLPath = System.IO.Path.Combine(UserInput.DynamicDllPath, _ReaderDLLName);
        // The reader gets a two-element argument array: a CreateParam with the source file and the
        // application directory as destination, plus a fixed GUID string.
        CreateParam paramObj = new CreateParam();
        object[] param = new object[2];
        paramObj.m_strSourcePath = FilePath;
        paramObj.m_strDestinationPath = Common.Strings.AppDirPath;
        param[0] = paramObj;
        param[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        CheckItemType _CheckItemTypeObj = new CheckItemType();
        // bChkAll set to true asks the scan for every item type rather than a chosen subset.
        _CheckItemTypeObj.bChkAll = true;

        // GetReader loads the DLL and creates the named class; the cast throws
        // InvalidCastException if that class does not implement IReader2.
        IReader2 ReaderObj = (IReader2)_ReaderManagerObj.GetReader(_ReaderDLLPath, _ReaderClassName, param);


        // Dictionary.Add throws ArgumentException on a duplicate key, so scanning a path already
        // in m_FilePath_ReaderObj fails here. Nothing else is registered, and the error is logged.
        m_FilePath_ReaderObj.Add(m_SelectedFilePath, ReaderObj);
        // The reader GUID string is the key for the other three lookups; GetFolderItems finds them
        // through the m_strReaderID carried in each folder id.
        m_ReaderId_ReaderObj.Add(ReaderObj.m_ReaderGuid.ToString(), ReaderObj);
        m_ReaderId_FilePath.Add(ReaderObj.m_ReaderGuid.ToString(), FilePath);
        m_Readerid_ScanType.Add(ReaderObj.m_ReaderGuid.ToString(), Common.Scantype);

        // Events are hooked before ReaderObj.Scan so callbacks raised during the scan reach their
        // handlers.
        RegisterReaderEvents(ReaderObj);

        // The file node's folder carries only the reader id, which links the tree node back to
        // this reader.
        Common.NodeInfo _NodeInfo = new Common.NodeInfo();
        _NodeInfo.FilePath = m_SelectedFilePath;
        _NodeInfo.Nodetype = Common.NodeType.FileNode;
        Folder rootFolder = new Folder();
        rootFolder.m_objFolderID = new FolderID();
        rootFolder.m_objFolderID.m_objMailboxId = new MailboxID();
        // Convert.ToString on the GUID gives the same text as ToString above, so this id matches
        // the lookup keys.
        rootFolder.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(ReaderObj.m_ReaderGuid);

        _NodeInfo.Fldr = rootFolder;

        // The node is added only through Invoke, which runs when Scan is called off the UI thread;
        // when InvokeRequired is false no node is added.
        if (OutlookStyleUIObj.InvokeRequired)
          OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), _NodeInfo);
        _NodeInfo = null;

        // Enumeration uses undelete mode and the all-types filter built above.
        ScanParams scanParams = new ScanParams(Common.Scantype, 1, TORTEZA.MailExaminerCommon.Mode.EM_UNDELETE, _CheckItemTypeObj, null);
        ReaderObj.Scan(scanParams);
      }
      catch (Exception _Exception)
      {
        LogObj.LogError(CLASS_NAME, "Scan", _Exception);
      }
    }
    #endregion

    #region GetFolderItems
    /// <summary>
    /// GetFolderItems
    /// </summary>
    /// <param name="p_NodeInfo"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void GetFolderItems(Common.NodeInfo p_NodeInfo)
    {
      // Clears the views for the folder, then fills its list control from the per-reader cache
      // when a non-null table is stored. Otherwise it asks the reader for the folder's items.
      // Errors, including unknown reader ids, are logged.
      try
      {
        Folder _Folder = (Folder)p_NodeInfo.Fldr;
        bool bExists = false;
        // Views are cleared first so rows from the previously shown folder do not stay visible
        // while this one loads or if loading fails.
        ClearUserControl(_Folder);

        // Records which reader's folder is now on screen.
        m_CurrentlyViewedReadrId = _Folder.m_objFolderID.m_objMailboxId.m_strReaderID;
        // GetUniqueFolderID builds the key used in the per-reader folder-to-DataTable dictionary.
        string sFolderID = GetUniqueFolderID(_Folder.m_objFolderID);

        DataTable _FolderDataTable = null;

        // The cache has two levels: reader id, then folder id, then DataTable.
        if (m_ReaderId_Dict.ContainsKey(_Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
        {
          Dictionary<string, DataTable> folderIdDTDict = m_ReaderId_Dict[_Folder.m_objFolderID.m_objMailboxId.m_strReaderID];

          // A personal folder holds data for several navigation panes, so its key gets a suffix
          // for the current pane. For example, id "X" viewed in the calendar pane becomes
          // "X_Calendar". A context not listed leaves the key unsuffixed.
          if (_Folder.m_FolderType == FolderType.Outlook_PersonalFolder)
          {
            string currContext = Common.CurrentContext;
            switch (currContext)
            {
              case Common.Strings.NavPnlMail:
                sFolderID = sFolderID + "_Mail";
                break;
              case Common.Strings.NavPnlCalen:
                sFolderID = sFolderID + "_Calendar";
                break;
              case Common.Strings.NavPnlCont:
                sFolderID = sFolderID + "_Contact";
                break;
              case Common.Strings.NavPnlNotes:
                sFolderID = sFolderID + "_Note";
                break;
              case Common.Strings.NavPnlTasks:
                sFolderID = sFolderID + "_Task";
                break;
              case Common.Strings.NavPnlJournal:
                sFolderID = sFolderID + "_Journal";
                break;
            }
          }

          // A key that maps to null, such as the placeholder added further down, counts as not
          // cached and falls through to the reader fetch.
          if (folderIdDTDict.ContainsKey(sFolderID))
          {
            _FolderDataTable = folderIdDTDict[sFolderID];
            if (null != _FolderDataTable)
            {
              // Each folder type's table goes to its own list control, which is refreshed after
              // the table is assigned.
              switch (_Folder.m_FolderType)
              {
                case FolderType.Microsoft_Outlook_inbox:
                case FolderType.Microsoft_Outlook_outbox:
                  MailsViewUserControl _MailsViewUserControlObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                  _MailsViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _MailsViewUserControlObj.UpdateMailsViewUserCtrl();
                  break;

                case FolderType.Microsoft_Outlook_calendar:
                  CalendarsViewUserControl _CalendarsViewUserControlObj = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                  _CalendarsViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _CalendarsViewUserControlObj.UpdateCalendarsViewUserCtrl();
                  break;

                case FolderType.Microsoft_Outlook_contact:
                  ContactsViewUserControl _ContactsViewUserControlObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                  _ContactsViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _ContactsViewUserControlObj.UpdateContactsViewUserCtrl();
                  break;

                case FolderType.Microsoft_Outlook_notes:
                  NotesViewUserControl _NotesViewUserControlObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                  _NotesViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _NotesViewUserControlObj.UpdateNotesViewUserCtrl();
                  break;

                case FolderType.Microsoft_Outlook_tasks:
                  TasksViewUserControl _TasksViewUserControlObj = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                  _TasksViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _TasksViewUserControlObj.UpdateTasksViewUserCtrl();
                  break;

                case FolderType.Microsoft_Outlook_journal:
                  JournalsViewUserControl _JournalsViewUserControlObj = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                  _JournalsViewUserControlObj.AssignDataTable(_FolderDataTable);
                  _JournalsViewUserControlObj.UpdateJournalsViewUserCtrl();
                  break;
                  
                // A personal folder's table is pushed into every list control present in ViewDict,
                // each checked before use.
                case FolderType.Outlook_PersonalFolder:
                  if (ViewDict != null && ViewDict.ContainsKey("MailsViewUserControl"))
                  {
                    MailsViewUserControl _MailsViewUserControlObj1 = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                    _MailsViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _MailsViewUserControlObj1.UpdateMailsViewUserCtrl();
                  }
                  if (ViewDict != null && ViewDict.ContainsKey("CalendarsViewUserControl"))
                  {
                    CalendarsViewUserControl _CalendarsViewUserControlObj1 = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                    _CalendarsViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _CalendarsViewUserControlObj1.UpdateCalendarsViewUserCtrl();
                  }
                  if (ViewDict != null && ViewDict.ContainsKey("ContactsViewUserControl"))
                  {
                    ContactsViewUserControl _ContactsViewUserControlObj1 = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                    _ContactsViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _ContactsViewUserControlObj1.UpdateContactsViewUserCtrl();
                  }
                  if (ViewDict != null && ViewDict.ContainsKey("NotesViewUserControl"))
                  {
                    NotesViewUserControl _NotesViewUserControlObj1 = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                    _NotesViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _NotesViewUserControlObj1.UpdateNotesViewUserCtrl();
                  }
                  if (ViewDict != null && ViewDict.ContainsKey("TasksViewUserControl"))
                  {
                    TasksViewUserControl _TasksViewUserControlObj1 = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                    _TasksViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _TasksViewUserControlObj1.UpdateTasksViewUserCtrl();
                  }
                  if (ViewDict != null && ViewDict.ContainsKey("JournalsViewUserControl"))
                  {
                    JournalsViewUserControl _JournalsViewUserControlObj1 = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                    _JournalsViewUserControlObj1.AssignDataTable(_FolderDataTable);
                    _JournalsViewUserControlObj1.UpdateJournalsViewUserCtrl();
                  }
                  break;
              }
              // Set only when a non-null cached table was shown; this skips the reader fetch
              // below.
              bExists = true;

              // When the folder has finished loading, its row count is sent to the tree.
              // BeginInvoke queues the call without waiting when off the UI thread; otherwise the
              // count is set directly. The file path comes from the reader-id lookup filled in
              // Scan.
              if (p_NodeInfo.FolderComplete)
              {
                if (OutlookStyleUIObj.InvokeRequired)
                  OutlookStyleUIObj.BeginInvoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount), _Folder.m_objFolderID, m_ReaderId_FilePath[_Folder.m_objFolderID.m_objMailboxId.m_strReaderID], Convert.ToUInt32(_FolderDataTable.Rows.Count));
                else
                  OutlookStyleUIObj.SetFolderItemCount(_Folder.m_objFolderID, m_ReaderId_FilePath[_Folder.m_objFolderID.m_objMailboxId.m_strReaderID], Convert.ToUInt32(_FolderDataTable.Rows.Count));

              }
            }
          }
        }
        if (!bExists)
        {
          // The indexer throws KeyNotFoundException for a reader id that Scan never registered;
          // the catch below logs it.
          IReader2 ReaderObj = m_ReaderId_ReaderObj[_Folder.m_objFolderID.m_objMailboxId.m_strReaderID];
          GetParams _GetParamsObj = new GetParams();
          // Items are enumerated in undelete mode with all attachments excluded.
          _GetParamsObj.EnumMode = TORTEZA.MailExaminerCommon.Mode.EM_UNDELETE;
          _GetParamsObj.AttachFilter = new AttachFilterOptions();
          _GetParamsObj.AttachFilter.ExcludeAll = true;

          ClearTempFiles();

          // The first fetch for a reader creates its folder dictionary with a null placeholder for
          // this folder id. When the reader already has a dictionary, nothing is added here.
          // m_FoldId_Dt_Dict is a shared field and is replaced each time.
          if (m_ReaderId_Dict != null && !m_ReaderId_Dict.ContainsKey(_Folder.m_objFolderID.m_objMailboxId.m_strReaderID))
          {
            m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
            m_FoldId_Dt_Dict.Add(sFolderID, null);
            m_ReaderId_Dict.Add(_Folder.m_objFolderID.m_objMailboxId.m_strReaderID, m_FoldId_Dt_Dict);
          }

          // A return of 0 leads to AssignDataTable for the folder type; any other return refreshes
          // the controls through UpdateUserControl.
          if (0 == ReaderObj.GetFolderItems(_GetParamsObj, _Folder.m_objFolderID))
          {
            AssignDataTable(_Folder.m_FolderType,_FolderDataTable);
          }
          else
          {
            UpdateUserControl(_Folder.m_FolderType);
          }
        }
      }
      catch (Exception _Exception)
      {
        LogObj.LogError(CLASS_NAME, "GetFolderItems", _Exception);
      }
    }
    #endregion GetFolderItems

    #region StopScan
    /// <summary>
    /// StopScan
    /// </summary>
    /// <param name="p_FilePath"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void StopScan(string p_FilePath)
    {
      // Looks up the reader by file path and asks it to stop. An unknown path throws
      // KeyNotFoundException, which is logged. The reader stays in all four lookups, so a later
      // Scan of the same path fails on the duplicate Add.
      try
      {
        IReader2 ReaderObj = m_FilePath_ReaderObj[p_FilePath];//Get Reader object from filepath
        ReaderObj.StopProcess();//Call StopProcess method on reader object
      }
      catch (Exception _Exception)
      {
        LogObj.LogError(CLASS_NAME, "StopScan", _Exception);
      }
    }
    #endregion



    #region GetValidFolderPath
    /// <summary>
    /// GetValidFolderPath
    /// </summary>
    /// <param name="FolderPath"></param>
    /// <param name="SourceExtension"></param>
    /// <param name="DestType"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string getValidFolderPath(string FolderPath, string SourceExtension, Type DestType)
    {

      // Returns FolderPath unchanged unless the destination type's full name equals
      // "PSTWriter.RedemptionWriter", ignoring case. In that case leading segments are dropped by
      // source type: 4 for ost, 3 for pst and edb, 1 for nsf. The extension match is a
      // case-sensitive substring test, so "OST" matches no branch. A null SourceExtension throws,
      // and the catch returns the original path.
      string retFolderPath = FolderPath;
      try
      {

        #region Validate
        if (!string.IsNullOrEmpty(FolderPath))
        {
          if (DestType != null)
          {
            #region ost

            // Type.ToString gives the namespace-qualified name, so the comparison is against the
            // full type name, lowercased on both sides.
            if (SourceExtension.Contains("ost"))
            {
              //We are sending only upto PrimaryMailbox

              if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                retFolderPath = getSubstring(FolderPath, '\\', 4);
            }
            #endregion

            #region pst
            else if (SourceExtension.Contains("pst"))
            {
              //We are sending only upto PrimaryMailbox

              if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                retFolderPath = getSubstring(FolderPath, '\\', 3);
            }
            #endregion

            #region edb
            else if (SourceExtension.Contains("edb"))
            {
              //We are sending only upto PrimaryMailbox

              if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                retFolderPath = getSubstring(FolderPath, '\\', 3);
            }
            #endregion

            #region nsf
            else if (SourceExtension.Contains("nsf"))
            {
              //We are sending only upto PrimaryMailbox

              if (DestType.ToString().ToLower() == "PSTWriter.RedemptionWriter".ToLower())
                retFolderPath = getSubstring(FolderPath, '\\', 1);
            }
            #endregion
          }
        }
        #endregion
      }
      catch (Exception ex)
      {
        LogObj.LogError(CLASS_NAME, "GetValidFolderPath", ex);
      }
      finally
      {

        // Setting parameters to null only clears the local copies; the caller's variables and
        // retFolderPath are unaffected.
        FolderPath = null;

        DestType = null;

        SourceExtension = null;
      }
      return retFolderPath;

    }
    #endregion GetValidFolderPath

    #region GetSubstring
    /// <summary>
    /// GetSubstring
    /// </summary>
    /// <param name="SourceStr"></param>
    /// <param name="CharToConsiderForSubstr"></param>
    /// <param name="numOfOccOfCharToConsiderForSubstr"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string getSubstring(string SourceStr, char CharToConsiderForSubstr, int numOfOccOfCharToConsiderForSubstr)
    {
      // Drops the first numOfOcc separator-delimited segments. For example, @"\Mbox\Top\Inbox\Sub"
      // with '\\' and 3 trims to "Mbox\Top\Inbox\Sub", then to "Top\Inbox\Sub", "Inbox\Sub" and
      // "Sub", returning "Sub".
      string DestSubstr = null;

      try
      {
        // Leading separators are removed first, and again after each cut, so runs of separators
        // count as one.
        DestSubstr = SourceStr.TrimStart(CharToConsiderForSubstr);
        for (int j = 0; j < numOfOccOfCharToConsiderForSubstr; j++)
        {
          // When fewer separators remain than requested, the loop stops and the last segment is
          // kept; for example "A\B" with 3 yields "B".
          if (DestSubstr.Contains(CharToConsiderForSubstr.ToString()))
          {
            DestSubstr = DestSubstr.Substring(DestSubstr.IndexOf(CharToConsiderForSubstr));
            DestSubstr = DestSubstr.TrimStart(CharToConsiderForSubstr);
          }
          else
            break;
        }
        // The end is always trimmed of backslashes, whatever separator was passed.
        DestSubstr = DestSubstr.TrimEnd('\\');
        // An empty result, as for @"\A\" with 1, becomes the two-character string @"\\".
        if (DestSubstr == string.Empty)
        {
          DestSubstr = @"\\";
        }
      }
      catch (Exception _Exception)
      {
        // On failure, such as a null SourceStr, the input is returned unchanged.
        DestSubstr = SourceStr;
        LogObj.LogError(CLASS_NAME, "GetSubstring", _Exception);
      }
      finally
      {
        SourceStr = null;
      }
      return DestSubstr;

    }
    #endregion GetSubstring

    #region Export

    /// <summary>
    /// Export
    /// </summary>
    /// <param name="p_ExpInfoObj"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Export(Common.ExportInfo p_ExpInfoObj)
    {
      // Resets the per-run counters and stores the export settings in static fields that the
      // export helpers read. It then creates the writer and hands off by export type. An export
      // type not listed creates the writer but exports nothing.
      try
      {   
        // ExpItmCnt and m_ExpErrorFlag are reset so they describe only this run.
        ExpItmCnt = 0;
        m_ExpErrorFlag = false;
        
        m_ExportType = p_ExpInfoObj.ExpAs;

        m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;

        m_DestFolderPath = p_ExpInfoObj.DestFolderPath;

        m_NamingConv = p_ExpInfoObj.NameConv;

        m_ExpInfoObj = p_ExpInfoObj;

        string _WriterClassName, _WriterDLLName;

        // The writer class and DLL are looked up by the chosen writer name and loaded from
        // UserInput.DynamicDllPath.
        GetClassNameFromWriterXMLFile(p_ExpInfoObj.WriterName, out _WriterClassName, out _WriterDLLName);

        string _WriterDLLPath = System.IO.Path.Combine(UserInput.DynamicDllPath, _WriterDLLName);
        CreateWriterParams _CreateWriterParamsObj = new CreateWriterParams();
        _CreateWriterParamsObj.objMode = TORTEZA.Writer.SysWriterCommon.Mode.Create;

        // A PST export writes to a single destination file path; the other formats write into the
        // destination folder.
        if (p_ExpInfoObj.ExpAs == Common.ExportAs.PST)
          _CreateWriterParamsObj.p_strPath = p_ExpInfoObj.DestFilePath;
        else
          _CreateWriterParamsObj.p_strPath = p_ExpInfoObj.DestFolderPath;

        _CreateWriterParamsObj.SizeLimit = 19;
        object[] _ParamObj = new object[1];
        _ParamObj[0] = _CreateWriterParamsObj;

        TORTEZA.WriterManager.WriterManager _WriterManager = new TORTEZA.WriterManager.WriterManager();

        // The writer is kept in m_IWriterObj for the export helpers; the cast throws if the
        // created object does not implement IWriter.
        m_IWriterObj = (IWriter)_WriterManager.GetWriter(_WriterDLLPath, _WriterClassName, _ParamObj);

        if (p_ExpInfoObj.ExportType == Common.ExportType.ExpCurrentItem)
          ExportSingleItem(p_ExpInfoObj);
        else if (p_ExpInfoObj.ExportType == Common.ExportType.ExpAllSelectedItems)
          ExportAllSelectedItems(p_ExpInfoObj);
        else if (p_ExpInfoObj.ExportType == Common.ExportType.ExpFolders)
          ExportFolders(p_ExpInfoObj);
      }
      catch (Exception _Exception)
      {
        // Any exception that reaches here marks the run as failed through m_ExpErrorFlag.
        LogObj.LogError(CLASS_NAME, "Export", _Exception);
        m_ExpErrorFlag = true;
      }
    }
    #endregion
  }
  #endregion
}
