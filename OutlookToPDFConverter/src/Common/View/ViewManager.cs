/*
 * Tracks which mail folders are selected for each reader, exports them, and keeps the per-folder
 * item tables and the checkbox state of the item views in step. AddFolderIdToSelectedList fills
 * m_SelectedMailFolders, keyed by reader id, and ExportFolders walks it later. For each folder,
 * ExportFolders resolves the Folder from the tree and sets its destination path. It then either
 * passes each row's Tag from the folder's cached DataTable to ExportItem, which dispatches by id
 * type, or asks the reader to load every item. m_ExpStopFlag is polled throughout, and export
 * failures are logged and set m_ExpErrorFlag instead of ending the run. The remaining methods
 * query or prune the same shared dictionaries, or forward checkbox calls to the control registered
 * in ViewDict under the view's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Logger;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// This class is built for managing the Views according to the Selections made on the TreeView.
    /// </summary>
    internal static partial class ViewManager
    {
        /// <summary>
        /// Declare a Delegate for View Load.
        /// </summary>
        /// <param name="p_ViewAttr"></param>
        /// <param name="p_IView"></param>
        private delegate void LoadView(ViewAttributes p_ViewAttr, IView p_IView);

        /// <summary>
        /// Delegate to refresh the user controls.
        /// </summary>
        private delegate void m_RefreshUsrCtrl();

        /// <summary>
        /// Reader Delegate to Show the Status
        /// </summary>
        /// <param name="p_Status"></param>
        private delegate void SetStatus(string p_Status);

        /// <summary>
        /// Reader Delegate to Show the Progress of the task
        /// </summary>
        /// <param name="p_Percent"></param>
        private delegate void m_SetProgressDel(int p_Percent);

        /// <summary>
        /// Reader Delegate to Add the nodes to Tree View
        /// </summary>
        /// <param name="p_NodeInfoObj"></param>
        private delegate void m_AddNodeDel(Common.NodeInfo p_NodeInfoObj);

        /// <summary>
        /// Reader Delegare to set the updated folder count to the available collection
        /// </summary>
        /// <param name="f_FoldID"></param>
        /// <param name="p_filePath"></param>
        /// <param name="f_ItemCnt"></param>
        private delegate void SetFolderItemCount(
             FolderID f_FoldID, string p_filePath, uint f_ItemCnt);

        /// <summary>
        /// Returns the paren tnode from the tree based on the folder Id
        /// </summary>
        /// <param name="p_FolderIDObj"></param>
        /// <param name="p_FilePath"></param>
        /// <returns></returns>
        private delegate Object m_GetFolderFromTreeView
            (FolderID p_FolderIDObj, string p_FilePath);

        /// <summary>
        /// Method to set the object
        /// </summary>
        /// <param name="p_Mail"></param>
        private delegate void SetObjectToView(Object p_Mail);

        #region Methods

        /// <summary>
        /// Method used to export the selected folder items using the available values.
        /// </summary>
        /// <param name="p_ExpInfoObj"> object which holds all the information such
        /// as pst, dir, eml, location etc..</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExportFolders(Common.ExportInfo p_ExpInfoObj)
        {
            // Exports every selected folder of every reader. Failures inside one folder are caught
            // per folder below. A failure outside that inner try, such as a reader id that has no
            // entry in m_ReaderId_ReaderObj, is caught by the outer catch and ends the whole
            // export.
            try
            {

                string l_ReaderId = string.Empty;
                string l_FolderPath = string.Empty;
                ArrayList l_SelectedFolderIDColl = null;
                Folder l_FolderObj = null;
                IReader2 l_Reader = null;
                string l_NodeHtStr = string.Empty;
                DataTable l_MailDt = null;

                // m_SelectedMailFolders and its lists must not change while this runs. Modifying
                // either invalidates its enumerator, and the exception from the next MoveNext
                // lands in the outer catch, ending the export.
                foreach (KeyValuePair<string, ArrayList> l_ReaderID_FolderID_PairObj in m_SelectedMailFolders)
                {
                    // The stop flag is checked before each reader, each folder and each table row.
                    // A stop request therefore takes effect at the next of these points, and the
                    // method returns without setting the error flag.
                    if (m_ExpStopFlag)
                        return;

                    l_ReaderId = l_ReaderID_FolderID_PairObj.Key;
                    // This indexer throws if the reader was removed, for example by
                    // RemoveFileInfoFrmDtStruct, which also drops that reader's selection.
                    l_Reader = m_ReaderId_ReaderObj[l_ReaderId];
                    l_SelectedFolderIDColl = l_ReaderID_FolderID_PairObj.Value;
                    foreach (FolderID l_SelectedFolderIDObj in l_SelectedFolderIDColl)
                    {
                        try
                        {
                            if (m_ExpStopFlag)
                                return;

                            // ExpItmCnt is reset for each folder, so the demo cap below limits
                            // each folder separately rather than the whole export.
                            ExpItmCnt = 0;
                            // The unique folder id, cut at its last underscore, is the key for
                            // both the tree lookup and m_FoldId_Dt_Dict. For example, "R1_F7_X"
                            // becomes "R1_F7".
                            l_NodeHtStr = l_SelectedFolderIDObj.GetUniqueFolderID();
                            // An id with no underscore gives LastIndexOf = -1, and Remove(-1)
                            // throws. The inner catch then skips that folder and sets the error
                            // flag.
                            l_NodeHtStr = l_NodeHtStr.Remove(l_NodeHtStr.LastIndexOf('_'));
                            // If the tree lookup returns null, the first member access on
                            // l_FolderObj throws, and the inner catch skips the folder.
                            l_FolderObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(
                                l_NodeHtStr, l_Reader.m_strSrcFilePath,
                                out l_FolderPath);
                            //Trim the Current Folder Path
                            if (p_ExpInfoObj.ExpAs == Common.ExportAs.PST)
                            {
                                // For PST, the tree path is rewritten by getValidFolderPath using
                                // the source file's extension and the writer's runtime type. This
                                // needs m_IWriterObj to be non-null here.
                                l_FolderObj.m_folderPath = getValidFolderPath(l_FolderPath,
                                Path.GetExtension(l_Reader.m_strSrcFilePath), 
                                m_IWriterObj.GetType());
                            }
                            else
                            {
                                // EML export only handles inbox and outbox folders. Any other
                                // folder is skipped before a folder is added, a directory is
                                // created or the progress form is updated.
                                if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                {
                                    if (l_FolderObj.m_FolderType != FolderType.Microsoft_Outlook_inbox
                                       && l_FolderObj.m_FolderType != FolderType.Microsoft_Outlook_outbox)
                                    {
                                        continue;
                                    }
                                }

                                // All formats other than PST keep the tree path unchanged.
                                l_FolderObj.m_folderPath = l_FolderPath;
                            }


                            //Need to send Folder information to the Writer Dll for 
                            //creation of appropriate folder structure
                            if (null != m_IWriterObj)
                                m_IWriterObj.AddFolder(l_FolderObj);
                            else
                                CreateDestinationFolders(m_DestFolderPath, l_FolderPath);


                            //Populate the Destination Sub folder path to the Destination folder.
                            p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\')
                                + "\\" + l_FolderPath.TrimStart('\\');

                            //Update the Export Progress Form
                            OutlookStyleUIObj.UpdateFolderNmInExpPrg(l_FolderObj.m_strFolderName);

                            // If the folder has a cached DataTable, its rows are exported one by
                            // one. Otherwise the reader is asked to load the folder's items. A key
                            // that is present but maps to null takes neither path, so nothing is
                            // exported for that folder.
                            if (m_FoldId_Dt_Dict != null
                                && m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                if (m_FoldId_Dt_Dict != null
                                && null != m_FoldId_Dt_Dict[l_NodeHtStr])
                                {
                                    //Retrieves the Already Existing Datatable of the folder
                                    l_MailDt = m_FoldId_Dt_Dict[l_NodeHtStr];
                                    for (int RowCnt = 0;
                                        RowCnt < l_MailDt.Rows.Count; RowCnt++)
                                    {
                                        if (m_ExpStopFlag)
                                            return;

                                        // In the demo build, the rows of this folder stop once
                                        // ExpItmCnt reaches 25. The counter is cleared before
                                        // leaving, and the next folder starts again from zero.
                                        if (Common.IsDemoVersion && ExpItmCnt >= 25)
                                        {
                                            ExpItmCnt = 0;
                                            break;
                                        }

                                        // The row's Tag holds the item id that is passed on. Only
                                        // folder types with a case here export anything. Tasks,
                                        // contacts, calendar, journal and notes export nothing in
                                        // EML mode.
                                        switch (l_FolderObj.m_FolderType)
                                        {
                                            case FolderType.Microsoft_Outlook_inbox:
                                            case FolderType.Microsoft_Outlook_outbox:
                                                {
                                                    ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                    l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                            case FolderType.Microsoft_Outlook_tasks:
                                                {
                                                    if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                                        break;
                                                    ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                    l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                            case FolderType.Microsoft_Outlook_contact:
                                                {
                                                    if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                                        break;
                                                    // In a contacts folder, only rows whose Tag is a
                                                    // ContactID or a DistributionListID are exported.
                                                    // Rows with any other tag are passed over.
                                                    if (l_MailDt.Rows[RowCnt]["Tag"] is ContactID)
                                                        ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                        l_FolderObj, p_ExpInfoObj);
                                                    else if (l_MailDt.Rows[RowCnt]["Tag"] is DistributionListID)
                                                        ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                        l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                            case FolderType.Microsoft_Outlook_calendar:
                                                {
                                                    if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                                        break;

                                                    ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                    l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                            case FolderType.Microsoft_Outlook_journal:
                                                {
                                                    if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                                        break;
                                                    ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                    l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                            case FolderType.Microsoft_Outlook_notes:
                                                {
                                                    if (p_ExpInfoObj.ExpAs == Common.ExportAs.EML)
                                                        break;
                                                    ExportItem(l_MailDt.Rows[RowCnt]["Tag"],
                                                    l_FolderObj, p_ExpInfoObj);
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //here Select Statement is not called because
                                //here all items will be exported.
                                GetParams l_objGetParams = new GetParams();
                                // In this branch no DataTable rows are read. Temp files are
                                // cleared and the reader is reset before GetFolderItems is asked
                                // for the folder's items in Load mode.
                                l_objGetParams.EnumMode = Mode.Load;
                                ClearTempFiles();
                                l_Reader.Reset();
                                l_Reader.GetFolderItems(l_objGetParams, l_FolderObj.m_objFolderID);
                            }
                        }
                        catch (Exception Ex)
                        {
                            //Skip the current folder.

                            LogObj.LogError(CLASS_NAME, "ExportFoldersin foreach", Ex);
                            // A failing folder is logged and flagged, and the loop continues with
                            // the next folder of the same reader.
                            m_ExpErrorFlag = true;
                            continue;

                        }
                    }

                }

            }
            catch (Exception Ex)
            {
                // Reaching here ends the export. m_ExpErrorFlag lets the caller know that not
                // everything was written.
                LogObj.LogError(CLASS_NAME, "ExportFolders", Ex);
                m_ExpErrorFlag = true;
            }
        }

        /// <summary>
        /// Exports the item of the given id according to its type.
        /// </summary>
        /// <param name="p_ObjId"></param>
        /// <param name="p_FoldObj"></param>
        /// <param name="p_ExpInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ExportItem(object p_ObjId, Folder p_FoldObj,
            Common.ExportInfo p_ExpInfo)
        {
            // Dispatches on the runtime type of the id taken from a row's Tag. An id matching none
            // of the seven types is ignored without logging or flagging.
            try
            {
                if (p_ObjId is MailID)
                {
                    //Export Particular Mail.
                    ExportMail((MailID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is AppointmentID)
                {
                    //Export Particular Appointment.
                    ExportCalender((AppointmentID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is ContactID)
                {
                    //Export Particular Contact.
                    ExportContact((ContactID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is DistributionListID)
                {
                    //Export Particular Distribution List.
                    ExportDistList((DistributionListID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is NoteID)
                {
                    //Export Particular Note.
                    ExportNote((NoteID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is TaskID)
                {
                    //Export Particular Task.
                    ExportTask((TaskID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
                else if (p_ObjId is JournalID)
                {
                    //Export Particular Journal.
                    ExportJournal((JournalID)p_ObjId, p_FoldObj, p_ExpInfo);
                }
            }
            catch (Exception e)
            {

                // Errors are caught per item, so one failing item leaves the folder loop in
                // ExportFolders running and only sets the error flag.
                LogObj.LogError(CLASS_NAME, "ExportItem", e);
                m_ExpErrorFlag = true;
            }
        }


        /// <summary>
        /// Add Folder ID to Dictionary when selected, otherwise
        /// remove it.
        /// </summary>
        /// <param name="p_FolderIDObj"></param>
        /// <param name="p_SelectValue"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddFolderIdToSelectedList(FolderID p_FolderIDObj, bool p_SelectValue)
        {
            // Keeps m_SelectedMailFolders as reader id mapped to a list of FolderID. Selecting
            // adds the id once. Deselecting removes it, and removes the reader's entry when its
            // list becomes empty.
            try
            {

                // The reader id comes from the folder's mailbox id. A null folder id throws here,
                // and the exception is only logged.
                string l_ReaderId = p_FolderIDObj.m_objMailboxId.m_strReaderID;
                if (p_SelectValue)
                {
                    // The dictionary is created lazily on the first selection.
                    if (null == m_SelectedMailFolders)
                        m_SelectedMailFolders = new Dictionary<string, ArrayList>();

                    if (!m_SelectedMailFolders.ContainsKey(l_ReaderId))
                    {
                        ArrayList folderIdList = new ArrayList();
                        folderIdList.Add(p_FolderIDObj);
                        m_SelectedMailFolders.Add(l_ReaderId, folderIdList);
                    }
                    else
                    {
                        // ArrayList.Contains uses Equals, so selecting the same folder twice
                        // leaves a single entry.
                        if (!m_SelectedMailFolders[l_ReaderId].Contains(p_FolderIDObj))
                            m_SelectedMailFolders[l_ReaderId].Add(p_FolderIDObj);
                    }
                }
                else
                {
                    if (null != m_SelectedMailFolders)
                    {
                        if (m_SelectedMailFolders.ContainsKey(l_ReaderId)) 
                        {
                            if (m_SelectedMailFolders[l_ReaderId].Contains(p_FolderIDObj))
                                m_SelectedMailFolders[l_ReaderId].Remove(p_FolderIDObj);

                            // Dropping an empty list keeps a reader with no selected folders out
                            // of the loop in ExportFolders.
                            if (m_SelectedMailFolders[l_ReaderId].Count == 0)
                            {
                                m_SelectedMailFolders.Remove(l_ReaderId);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                LogObj.LogError(CLASS_NAME, "AddFolderIdToSelectedList", Ex);
            }
        }

        /// <summary>
        /// Removes the all information about the a file.
        /// </summary>
        /// <param name="p_FilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveFileInfoFrmDtStruct(string p_FilePath)
        {
            // Forgets everything held for one source file, across every dictionary keyed by its
            // reader id. An unknown file path throws at the first lookup, and the exception is
            // logged with nothing removed.
            try
            {
                // The reader's GUID string is read before the file-path entry is removed, because
                // it is the key for every other dictionary cleared below.
                string l_Reaerid = m_FilePath_ReaderObj[p_FilePath].m_ReaderGuid.ToString();
                m_FilePath_ReaderObj.Remove(p_FilePath);

                if (m_ReaderId_ReaderObj != null
                    && m_ReaderId_ReaderObj.ContainsKey(l_Reaerid))
                {
                    m_ReaderId_ReaderObj.Remove(l_Reaerid);
                }

                if (m_ReaderId_FilePath != null
                    && m_ReaderId_FilePath.ContainsKey(l_Reaerid))
                {
                    m_ReaderId_FilePath.Remove(l_Reaerid);
                }


                if (m_Readerid_ScanType != null
                    && m_Readerid_ScanType.ContainsKey(l_Reaerid))
                    m_Readerid_ScanType.Remove(l_Reaerid);


                if (m_ReaderId_Dict != null && m_ReaderId_Dict.ContainsKey(l_Reaerid))
                {
                    // The inner table dictionary is cleared before its entry is removed, so code
                    // still holding that dictionary sees it empty.
                    if (m_ReaderId_Dict[l_Reaerid] != null)
                        m_ReaderId_Dict[l_Reaerid].Clear();
                    m_ReaderId_Dict.Remove(l_Reaerid);
                }


                if (m_SelectedMailFolders != null && m_SelectedMailFolders.ContainsKey(l_Reaerid))
                    m_SelectedMailFolders.Remove(l_Reaerid);

                // The visible grids are cleared only when they show the reader being removed.
                if (!string.IsNullOrEmpty(m_CurrentlyViewedReadrId)
                    && m_CurrentlyViewedReadrId == l_Reaerid)
                    ClearUserControls();
            }
            catch (Exception Expt)
            {
                LogObj.LogError(CLASS_NAME, "RemoveFileInfoFrmDtStruct", Expt);
            }
        }

        /// <summary>
        /// Method used to store the CheckBox value in the available user controls.
        /// </summary>
        /// <param name="p_strView">Name of the current view</param>
        /// <param name="p_checked">boolean (Selection if True otherwise)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StoreCkBoxValue(string p_strView, bool p_checked)
        {

            try
            {
                // Looks up the control for the view name and casts it to the class of the same
                // name. An unknown name does nothing. A name missing from ViewDict throws
                // KeyNotFoundException, which is logged.
                switch (p_strView)
                {
                    case "MailsViewUserControl":
                        {
                            MailsViewUserControl l_MailUsrCtrlObj
                                = (MailsViewUserControl)ViewDict[p_strView];
                            l_MailUsrCtrlObj.StoreCkBoxValue(p_checked);
                            break;
                        }

                    case "CalendarsViewUserControl":
                        {
                            CalendarsViewUserControl l_CalenUsrCtrlObj
                                = (CalendarsViewUserControl)ViewDict[p_strView];
                            l_CalenUsrCtrlObj.StoreCkBoxValue(p_checked);
                            break;
                        }

                    case "ContactsViewUserControl":
                        {
                            ContactsViewUserControl l_ContactUsrCtrl
                                = (ContactsViewUserControl)ViewDict[p_strView];
                            l_ContactUsrCtrl.StoreCkBoxValue(p_checked);
                            break;
                        }
                    case "TasksViewUserControl":
                        {
                            TasksViewUserControl l_TaskUsrCtrlObj
                                = (TasksViewUserControl)ViewDict[p_strView];
                            l_TaskUsrCtrlObj.StoreCkBoxValue(p_checked);
                            break;
                        }
                    case "NotesViewUserControl":
                        {
                            NotesViewUserControl l_NoteUsrCtrlObj
                                = (NotesViewUserControl)ViewDict[p_strView];
                            l_NoteUsrCtrlObj.StoreCkBoxValue(p_checked);
                            break;
                        }
                    case "JournalsViewUserControl":
                        {
                            JournalsViewUserControl l_JournalUsrCtrlObj
                                = (JournalsViewUserControl)ViewDict[p_strView];
                            l_JournalUsrCtrlObj.StoreCkBoxValue(p_checked);
                            break;
                        }
                }

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "CheckCKBox", e);

            }

        }

        /// <summary>
        /// Method used to set the CheckBox value to the available user controls.
        /// </summary>
        /// <param name="p_strView">Name of the current view</param>
        /// <param name="p_checked">boolean (Selection if True otherwise)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CheckCKBox(string p_strView, bool p_checked)
        {
            // Uses the same name-to-control lookup as StoreCkBoxValue, but calls CheckCkBox so the
            // control applies the value rather than storing it. Errors are logged only.
            try
            {
                switch (p_strView)
                {
                    case "MailsViewUserControl":
                        {
                            MailsViewUserControl l_MailUsrCtrlObj = (MailsViewUserControl)ViewDict[p_strView];
                            l_MailUsrCtrlObj.CheckCkBox(p_checked);
                            break;
                        }

                    case "CalendarsViewUserControl":
                        {
                            CalendarsViewUserControl l_CalenUsrCtrlObj = (CalendarsViewUserControl)ViewDict[p_strView];
                            l_CalenUsrCtrlObj.CheckCkBox(p_checked);
                            break;
                        }

                    case "ContactsViewUserControl":
                        {
                            ContactsViewUserControl l_ContactUsrCtrl = (ContactsViewUserControl)ViewDict[p_strView];
                            l_ContactUsrCtrl.CheckCkBox(p_checked);
                            break;
                        }
                    case "TasksViewUserControl":
                        {
                            TasksViewUserControl l_TaskUsrCtrlObj = (TasksViewUserControl)ViewDict[p_strView];
                            l_TaskUsrCtrlObj.CheckCkBox(p_checked);
                            break;
                        }
                    case "NotesViewUserControl":
                        {
                            NotesViewUserControl l_NoteUsrCtrlObj = (NotesViewUserControl)ViewDict[p_strView];
                            l_NoteUsrCtrlObj.CheckCkBox(p_checked);
                            break;
                        }
                    case "JournalsViewUserControl":
                        {
                            JournalsViewUserControl l_JournalUsrCtrlObj = (JournalsViewUserControl)ViewDict[p_strView];
                            l_JournalUsrCtrlObj.CheckCkBox(p_checked);
                            break;
                        }
                }
            }
            catch (Exception e)
            {

                LogObj.LogError(CLASS_NAME, "CheckCKBox", e);

            }
        }


        /// <summary>
        /// Method used to determine the Selection made in treeview.
        /// </summary>
        /// <returns>True if Selection made, else False.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsItemsSelected()
        {

            // True when any item table of any reader has at least one row whose "Select All"
            // column is true. The column name needs brackets in the filter because it contains a
            // space.
            bool l_BoolRetVal = false;
            try
            {
                if (m_ReaderId_Dict != null && m_ReaderId_Dict.Count > 0)
                {
                    foreach (KeyValuePair<string, Dictionary<string, DataTable>> l_KeyValuePr
                        in m_ReaderId_Dict)
                    {
                        if (null != l_KeyValuePr.Value)
                        {
                            foreach (KeyValuePair<string, DataTable> p_KeyVlueObj in l_KeyValuePr.Value)
                            {
                                // A table without a "Select All" column makes Select throw. The
                                // catch then returns whatever was found before that table.
                                if (p_KeyVlueObj.Value != null
                                     && p_KeyVlueObj.Value.Select(
                                     "[Select All] = true").Length > 0)
                                {
                                    l_BoolRetVal = true;
                                    // This break leaves only the inner loop. The outer loop keeps
                                    // scanning, but the result cannot turn back to false.
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "IsItemsSelected", e);
            }
            return l_BoolRetVal;
        }

        /// <summary>
        /// Method used to stop the current export opearation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopExport()
        {
            // Asks every known reader to stop its current process. This method does not set
            // m_ExpStopFlag. If one reader throws, the exception is logged and the readers after
            // it are not asked to stop.
            try
            {
                foreach (IReader2 l_Reader in m_ReaderId_ReaderObj.Values)
                {
                    l_Reader.StopProcess();
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "StopExport", e);
            }
        }



        /// <summary>
        /// Function to get all folder item count
        /// </summary>
        /// <param name="p_FoldId"></param>
        /// <param name="p_ItemType"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetAllFolderItemCount(FolderID p_FoldId, string p_ItemType)
        {
            // Counts the rows of one type in the folder's cached table. The key is the folder id
            // cut at its last underscore plus "_" and the type. For example, "R1_F7_X" with "Note"
            // looks up "R1_F7_Note" and counts rows where Type='Note'.
            int l_RetVal = 0;
            try
            {
                string l_ReaderId = p_FoldId.m_objMailboxId.m_strReaderID;
                string l_NodeHtStr = p_FoldId.GetUniqueFolderID();
                l_NodeHtStr = l_NodeHtStr.Remove(l_NodeHtStr.LastIndexOf('_'));

                DataTable l_MailTable = null;
                // An item type with no case here, or a key with no table, returns 0.
                switch (p_ItemType)
                {
                    case "Mail":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Mail";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                l_RetVal = (l_MailTable.Select("Type='Mail'")).Length;
                            }
                            break;
                        }
                    case "Calendar":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Calendar";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                l_RetVal = (l_MailTable.Select("Type='Calendar'")).Length;
                            }
                            break;
                        }
                    case "Contact":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Contact";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                // Contacts count both Contact and DistList rows, matching the two
                                // id types ExportFolders exports from a contacts folder.
                                l_RetVal = (l_MailTable.Select("Type='Contact' OR Type='DistList'")).Length;
                            }
                            break;
                        }
                    case "Journal":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Journal";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                l_RetVal = (l_MailTable.Select("Type='Journal'")).Length;
                            }
                            break;
                        }
                    case "Note":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Note";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                l_RetVal = (l_MailTable.Select("Type='Note'")).Length;
                            }
                            break;
                        }
                    case "Task":
                        {
                            l_NodeHtStr = l_NodeHtStr + "_Task";
                            if (m_FoldId_Dt_Dict.ContainsKey(l_NodeHtStr))
                            {
                                l_MailTable = m_FoldId_Dt_Dict[l_NodeHtStr];
                                l_RetVal = (l_MailTable.Select("Type='Task'")).Length;
                            }
                            break;
                        }
                }

            }
            catch (Exception Ex)
            {
                // Any failure, including a null m_FoldId_Dt_Dict, is logged and returns 0.
                LogObj.LogError(CLASS_NAME, "AllFolderItemCount", Ex);
            }
            return l_RetVal;
        }
        #endregion Methods


    }
}
