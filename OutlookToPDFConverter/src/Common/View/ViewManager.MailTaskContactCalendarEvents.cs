/*
 * Takes the tasks, contacts, appointments and mails that readers report and either exports each
 * one or adds it as a row to the list views. When ExportFlag is set, each handler checks the stop
 * flag and the demo item cap, finds the item's folder in the UI folder tree and passes it to
 * ExportItem. Otherwise it keeps a two-level map, m_ReaderId_Dict, from reader id to folder id to
 * DataTable, creating a table when a folder's first item arrives and appending rows through
 * AssigRowToDT, which picks a row builder by folder type. For foreground scans a new table is
 * bound to its view through AssignDataTable, and UpdateUserControl refreshes that view every 20
 * rows. Every method catches its own exceptions and logs them under CLASS_NAME instead of passing
 * them on.
 */
#region NameSpaces

using System;
using System.Data;
using System.Collections.Generic;

using System.IO;
using System.Runtime.CompilerServices;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;

#endregion

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        #region eventHandler

        /// <summary>
        /// p_IReaderObj_eventTaskFound
        /// </summary>
        /// <param name="p_objTask"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventTaskFound(TaskItem p_objTask)
        {
            // Any failure below is caught at the end and logged, including a missing key in the
            // reader or scan-type dictionaries or a failed cast, so a bad task is skipped and the
            // reader's event call returns normally.
            try
            {
                // The reader id comes from the mailbox of the item's folder. It is the outer key
                // of m_ReaderId_Dict and also the key for m_ReaderId_ReaderObj and
                // m_Readerid_ScanType.
                string strReaderId = p_objTask.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // ExportFlag picks one of two paths: export the item now, or add it to the
                // in-memory tables behind the list views.
                if (ExportFlag)
                {
                    // Once the export stop flag is set, any items the reader still raises are
                    // ignored instead of exported.
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    // The dictionary indexer throws KeyNotFoundException for an unregistered
                    // reader id, and the catch below logs it.
                    IReader2 objTemp = m_ReaderId_ReaderObj[p_objTask.Task_ID.
                                       m_objFolderID.m_objMailboxId.m_strReaderID];
                    // When IsDemoVersion is set and ExpItmCnt has reached 25, the reader is told
                    // to stop, the count goes back to 0, and the current item is not exported.
                    // This handler never raises ExpItmCnt itself.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objTemp.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }



                    // The last underscore-separated part of the folder's unique id is dropped
                    // before the tree lookup, so an id such as "A_B_C" becomes "A_B". If the id
                    // has no '_', LastIndexOf returns -1, Remove throws
                    // ArgumentOutOfRangeException, and the error is logged.
                    string strFoldId = p_objTask.Task_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));

                    string strFolderPath = string.Empty;

                    // The folder is found in the UI folder tree using the trimmed id and the
                    // reader's source file path, then cast to Folder. If the tree returns some
                    // other type, the cast throws and the task goes to the log.
                    Folder objFold = (Folder)OutlookStyleUIObj.
                        GetFolderFromFolderListTreeView(strFoldId,
                            objTemp.m_strSrcFilePath,
                            out strFolderPath);

                    // ExportItem gets the item's id rather than the item, along with the resolved
                    // folder and the shared export settings in m_ExpInfoObj.
                    ExportItem(p_objTask.Task_ID, objFold, m_ExpInfoObj);
                }
                else
                {
                    // This path builds its key with ViewManager's own GetUniqueFolderID and keeps
                    // it untrimmed. The export path uses the folder id's method and cuts it at the
                    // last '_', so the two paths do not share keys.
                    string strFoldId = GetUniqueFolderID(p_objTask.Task_ID.m_objFolderID);
                    // A personal folder can hold more than one kind of item. The "_Task" suffix
                    // gives its tasks their own table, apart from the "_Contact", "_Calendar" and
                    // "_Mail" tables built by the other handlers for the same folder.
                    if (p_objTask.Task_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        strFoldId = strFoldId + "_Task";
                    }

                    DataTable dtNew = null;
                    // This is the first item from this reader: build a table for its folder type,
                    // add this task's row, then register a new folder map for the reader.
                    if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                    {
                        dtNew = GetAppropriateDataTable(p_objTask.Task_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objTask.Task_ID.m_objFolderID.m_FolderType, dtNew, p_objTask);

                        // m_FoldId_Dt_Dict is a shared field and is replaced here. The same
                        // dictionary object is stored under the reader id, and every later lookup
                        // goes through m_ReaderId_Dict, not this field.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strFoldId, dtNew);

                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);
                        // Only foreground scans bind the new table to a view; background scans
                        // fill tables without touching the UI. AssignDataTable refreshes the view
                        // itself, so this branch needs no UpdateUserControl call.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objTask.Task_ID.m_objFolderID.m_FolderType, dtNew);
                        }
                    }
                    else
                    {
                        // The reader is known but this folder has no usable table, either because
                        // its key is missing or because the stored value is null. A new table then
                        // replaces the null entry or is added under a new key.
                        if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId) ||
                            null == m_ReaderId_Dict[strReaderId][strFoldId])
                        {
                            dtNew = GetAppropriateDataTable(p_objTask.Task_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId))
                                m_ReaderId_Dict[strReaderId][strFoldId] = dtNew;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strFoldId, dtNew);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objTask.Task_ID.m_objFolderID.m_FolderType, dtNew);
                            }
                        }
                        // The row goes into whatever table the map now holds for this folder: the
                        // one just made, or the one filled by earlier tasks from the same folder.
                        AssigRowToDT(p_objTask.Task_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strFoldId], p_objTask);
                        // Foreground views are refreshed only when the row count is a multiple of
                        // 20. A refresh runs after rows 20 and 40, while rows 41 through 59
                        // trigger no refresh from this handler.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground &&
                            m_ReaderId_Dict[strReaderId][strFoldId].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objTask.Task_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the handler's name and not rethrown, so the reader
                // raising the event never sees it.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", ex);
            }
        }

        /// <summary>
        /// p_IReaderObj_eventContactFound
        /// </summary>
        /// <param name="p_objContact"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventContactFound(ContactItem p_objContact)
        {
            // Works like the task handler, but for ContactItem, with "_Contact" as the
            // personal-folder suffix. Failures are caught and logged below.
            try
            {
                // The reader id read from the contact's folder mailbox selects the reader object,
                // the scan type and the reader's folder map.
                string strReaderId = p_objContact.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // In export mode the contact skips the tables entirely and is passed straight to
                // ExportItem.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objTemp = m_ReaderId_ReaderObj[p_objContact.Contact_ID.
                                       m_objFolderID.m_objMailboxId.m_strReaderID];
                    // The demo cap applies to contacts too: with ExpItmCnt at 25 or more, the
                    // reader is stopped, the counter resets and this contact is dropped.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objTemp.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    // The tree lookup uses the folder id minus its final '_' part. An id with no
                    // underscore makes Remove throw, and the contact ends up in the log.
                    string strFoldId = p_objContact.Contact_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));

                    string strFolderPath = string.Empty;

                    Folder objFold = (Folder)OutlookStyleUIObj.
                        GetFolderFromFolderListTreeView(strFoldId,
                            objTemp.m_strSrcFilePath,
                            out strFolderPath);

                    // The contact's id, not the ContactItem, is what gets exported, into the
                    // folder taken from the tree.
                    ExportItem(p_objContact.Contact_ID, objFold, m_ExpInfoObj);
                }
                else
                {
                    string strFoldId = GetUniqueFolderID(p_objContact.Contact_ID.m_objFolderID);
                    // With the suffix, contacts stored in a personal folder stay out of the tables
                    // that hold that folder's tasks, appointments or mails.
                    if (p_objContact.Contact_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        strFoldId = strFoldId + "_Contact";
                    }

                    DataTable dtNew = null;
                    // A reader seen for the first time gets a new folder map holding just this
                    // contact's table, with the contact already added as its first row.
                    if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                    {
                        dtNew = GetAppropriateDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objContact.Contact_ID.m_objFolderID.m_FolderType, dtNew, p_objContact);

                        // This overwrites the shared m_FoldId_Dt_Dict field; the map stays
                        // reachable under the new reader id.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strFoldId, dtNew);

                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);
                        // The m_Readerid_ScanType indexer throws if the reader has no scan type
                        // recorded. Only a foreground scan shows the table right away.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType, dtNew);
                        }
                    }
                    else
                    {
                        // A null entry is treated like a missing key, so a folder whose table was
                        // set to null gets a new table here instead of failing on the row insert.
                        if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId) ||
                            null == m_ReaderId_Dict[strReaderId][strFoldId])
                        {
                            dtNew = GetAppropriateDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId))
                                m_ReaderId_Dict[strReaderId][strFoldId] = dtNew;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strFoldId, dtNew);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objContact.Contact_ID.m_objFolderID.m_FolderType, dtNew);
                            }
                        }
                        // Both branches reach this line with a non-null table stored under
                        // strFoldId, so the contact row always goes into the stored table.
                        AssigRowToDT(p_objContact.Contact_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strFoldId], p_objContact);
                        // The modulo-20 check keeps redraws of the contacts view in batches; for
                        // example the 60th contact triggers one and the 61st does not.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground &&
                            m_ReaderId_Dict[strReaderId][strFoldId].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objContact.Contact_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under this handler's name, and the contact is lost.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", ex);
            }
        }

        /// <summary>
        /// p_IReaderObj_eventCalendarFound
        /// </summary>
        /// <param name="p_objAppointment"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            // Works like the task and contact handlers, for AppointmentItem, with "_Calendar" as
            // the personal-folder suffix.
            try
            {
                string strReaderId = p_objAppointment.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // When exporting, the appointment is not added to any table, and the view and
                // scan-type dictionaries are never read.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objTemp = m_ReaderId_ReaderObj[p_objAppointment.Appointment_ID.
                                       m_objFolderID.m_objMailboxId.m_strReaderID];
                    // At the demo cap the reader is stopped mid-scan, and this appointment is
                    // returned without being exported.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objTemp.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }
                
                    // The trimmed id here is the folder id used by the folder tree, unlike the
                    // untrimmed GetUniqueFolderID value used as the table key in the view path.
                    string strFoldId = p_objAppointment.Appointment_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));

                    string strFolderPath = string.Empty;

                    Folder objFold = (Folder)OutlookStyleUIObj.
                        GetFolderFromFolderListTreeView(strFoldId,
                            objTemp.m_strSrcFilePath,
                            out strFolderPath);

                    // The appointment id goes to the exporter with the folder found in the tree
                    // and the shared export settings.
                    ExportItem(p_objAppointment.Appointment_ID, objFold, m_ExpInfoObj);
                }
                else
                {
                    string strFoldId = GetUniqueFolderID(p_objAppointment.Appointment_ID.m_objFolderID);
                    if (p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        // Appointments in a personal folder get their own "_Calendar" table.
                        strFoldId = strFoldId + "_Calendar";
                    }

                    DataTable dtNew = null;
                    // The first appointment from a new reader both creates and fills a table
                    // before the table is registered and, for foreground scans, shown.
                    if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                    {
                        dtNew = GetAppropriateDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, dtNew, p_objAppointment);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strFoldId, dtNew);

                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);
                        // For a foreground reader, AssignDataTable opens or reuses the calendar
                        // view and refreshes it, so the first row shows at once.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, dtNew);
                        }
                    }
                    else
                    {
                        // An existing reader may still lack a table for this folder. One is
                        // created and bound here, before the row insert below.
                        if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId) ||
                            null == m_ReaderId_Dict[strReaderId][strFoldId])
                        {
                            dtNew = GetAppropriateDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId))
                                m_ReaderId_Dict[strReaderId][strFoldId] = dtNew;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strFoldId, dtNew);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, dtNew);
                            }
                        }
                        // AssigRowToDT chooses the calendar row builder only when the folder type
                        // is Microsoft_Outlook_calendar. Folder types outside the six handled
                        // cases add no row.
                        AssigRowToDT(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strFoldId], p_objAppointment);
                        // The refresh fires only on exact multiples of 20 rows, and only for
                        // foreground scans.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground &&
                            m_ReaderId_Dict[strReaderId][strFoldId].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objAppointment.Appointment_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under this handler's name.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", ex);
            }
        }

        /// <summary>
        /// p_IReaderObj_eGetMail
        /// </summary>
        /// <param name="p_obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eGetMail(object p_obj)
        {
            // Everything below, including the EML conversion and the cast, is inside this try, so
            // any failure is logged and the mail is skipped.
            try
            {
                // The event passes an object; a value that is not a Mail makes the cast throw
                // InvalidCastException, which the catch logs.
                Mail p_objMail = (Mail)p_obj;

                // If the mail has no EML file yet at its recorded path, one is written there
                // first. This runs before the export and stop-flag checks, so it happens even for
                // mails that will then be ignored.
                if (!File.Exists(p_objMail.m_strEMLFilePath))
                {
                    MailManipulator objMailManipulator = new MailManipulator();
                    // The mail is passed by ref, so the converter can replace p_objMail, and
                    // everything after this line uses whatever object comes back.
                    // UserInput.TempFolderPath is given as the working folder.
                    objMailManipulator.convertEmailItemToEml(ref p_objMail, p_objMail.m_strEMLFilePath, UserInput.TempFolderPath);
                }

                string strReaderId = p_objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // Mail follows the same two paths as the other handlers: direct export, or a row
                // in the mails table.
                if (ExportFlag)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objTemp = m_ReaderId_ReaderObj[p_objMail.m_objMail_ID.
                                       m_objFolderID.m_objMailboxId.m_strReaderID];
                    // Under the demo cap, reaching 25 stops this mail's reader and resets the
                    // counter before any export.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objTemp.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    // The final '_' part of the unique folder id is cut off so the id matches the
                    // folder tree's key.
                    string strFoldId = p_objMail.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                    strFoldId = strFoldId.Remove(strFoldId.LastIndexOf('_'));

                    string strFolderPath = string.Empty;

                    Folder objFold = (Folder)OutlookStyleUIObj.
                        GetFolderFromFolderListTreeView(strFoldId,
                            objTemp.m_strSrcFilePath,
                            out strFolderPath);

                    // The mail's id and resolved folder go to ExportItem, which shares the
                    // m_ExpInfoObj settings with every other item type.
                    ExportItem(p_objMail.m_objMail_ID, objFold, m_ExpInfoObj);
                }
                else
                {
                    string strFoldId = GetUniqueFolderID(p_objMail.m_objMail_ID.m_objFolderID);
                    if (p_objMail.m_objMail_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        // Mails in a personal folder are kept in a "_Mail" table apart from that
                        // folder's other item kinds.
                        strFoldId = strFoldId + "_Mail";
                    }

                    DataTable dtNew = null;
                    // For a reader's first mail, the table type comes from the folder type, so
                    // inbox and outbox folders each get the mail table layout.
                    if (!m_ReaderId_Dict.ContainsKey(strReaderId))
                    {
                        dtNew = GetAppropriateDataTable(p_objMail.m_objMail_ID.
                                               m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objMail.m_objMail_ID.m_objFolderID.m_FolderType, dtNew, p_objMail);

                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strFoldId, dtNew);

                        // The reader's folder map is registered only after its first table already
                        // holds a row.
                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objMail.m_objMail_ID.m_objFolderID.m_FolderType, dtNew);
                        }
                    }
                    else
                    {
                        // Later mails from the same reader reuse the stored table, unless it is
                        // missing or null, in which case one is created here.
                        if (!m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId) ||
                            null == m_ReaderId_Dict[strReaderId][strFoldId])
                        {
                            dtNew = GetAppropriateDataTable(p_objMail.m_objMail_ID.
                                                   m_objFolderID.m_FolderType);

                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strFoldId))
                                m_ReaderId_Dict[strReaderId][strFoldId] = dtNew;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strFoldId, dtNew);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objMail.m_objMail_ID.m_objFolderID.m_FolderType, dtNew);
                            }
                        }

                        // The row is added to the dictionary's table, not to dtNew, because dtNew
                        // stays null when a table already existed.
                        AssigRowToDT(p_objMail.m_objMail_ID.m_objFolderID.m_FolderType, 
                            m_ReaderId_Dict[strReaderId][strFoldId], p_objMail);
                        // Batching redraws every 20 rows keeps long foreground scans from
                        // refreshing the mails view after every single message.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground &&
                            m_ReaderId_Dict[strReaderId][strFoldId].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objMail.m_objMail_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under the handler's name, with the mail dropped.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMail", ex);
            }
        }

        #endregion

        #region USER DEFINED METHODS

        /// <summary>
        /// UpdateUserControl
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void UpdateUserControl(FolderType p_FoldType)
        {
            // Refreshes the list view for a folder type, but only if that view is already
            // registered in ViewDict. It never creates a view, so calls before AssignDataTable has
            // shown one do nothing.
            try
            {
                // Inbox and outbox share the mails view, and the other four handled types each map
                // to their own view. Any other type falls to the default case and nothing happens.
                switch (p_FoldType)
                {
                    case FolderType.Microsoft_Outlook_inbox:
                    case FolderType.Microsoft_Outlook_outbox:
                        MailsViewUserControl m_MailViewObj = null;
                        // The key check avoids a KeyNotFoundException. The null check also covers
                        // a key stored with a null value.
                        if (ViewDict.ContainsKey("MailsViewUserControl"))
                            m_MailViewObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                        if (null != m_MailViewObj)
                            m_MailViewObj.UpdateMailsViewUserCtrl();
                        break;

                    // The calendar view is refreshed the same way, looked up under its own
                    // ViewDict key.
                    case FolderType.Microsoft_Outlook_calendar:
                        CalendarsViewUserControl m_CalendarViewObj = null;
                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                            m_CalendarViewObj = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];
                        if (null != m_CalendarViewObj)
                            m_CalendarViewObj.UpdateCalendarsViewUserCtrl();
                        break;

                    // Contacts follow the same pattern.
                    case FolderType.Microsoft_Outlook_contact:
                        ContactsViewUserControl m_ContactViewObj = null;
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                            m_ContactViewObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];
                        if (null != m_ContactViewObj)
                            m_ContactViewObj.UpdateContactsViewUserCtrl();
                        break;

                    case FolderType.Microsoft_Outlook_notes:
                        NotesViewUserControl m_NoteViewObj = null;
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                            m_NoteViewObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];
                        if (null != m_NoteViewObj)
                            m_NoteViewObj.UpdateNotesViewUserCtrl();
                        break;

                    case FolderType.Microsoft_Outlook_tasks:
                        TasksViewUserControl m_TaskViewObj = null;
                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                            m_TaskViewObj = (TasksViewUserControl)ViewDict["TasksViewUserControl"];
                        if (null != m_TaskViewObj)
                            m_TaskViewObj.UpdateTasksViewUserCtrl();
                        break;

                    case FolderType.Microsoft_Outlook_journal:
                        JournalsViewUserControl m_JournalViewObj = null;
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                            m_JournalViewObj = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];
                        if (null != m_JournalViewObj)
                            m_JournalViewObj.UpdateJournalsViewUserCtrl();
                        break;

                    // Folder types outside these six have no list view here, so no refresh
                    // happens.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failed refresh is logged, and the rows already added to the table stay in
                // place.
                LogObj.LogError(CLASS_NAME, "UpdateUserControl", ex);
            }
        }

        /// <summary>
        /// AssignDataTable
        /// </summary>
        /// <param name="p_FoldType"></param>
        /// <param name="f_DataTable"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AssignDataTable(FolderType p_FoldType, DataTable f_DataTable)
        {
            // Declared outside the switch because every case that has to open a new view stores
            // the DisplayView result here.
            IView[] m_objView;
            try
            {
                // Binds a table to the list view for its folder type. A view already in ViewDict
                // is cleared, given the table and refreshed. Otherwise DisplayView opens a new
                // one, which is then given the table and refreshed.
                switch (p_FoldType)
                {
                    case FolderType.Microsoft_Outlook_inbox:
                    case FolderType.Microsoft_Outlook_outbox:
                        MailsViewUserControl m_MailViewObj = null;
                        // For an existing view, clearing comes first so the previous folder's rows
                        // are not left showing next to the new table.
                        if (ViewDict.ContainsKey("MailsViewUserControl"))
                        {
                            m_MailViewObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];

                            m_MailViewObj.ClearMailsViewUserCtrl();
                            m_MailViewObj.AssignDataTable(f_DataTable);
                            m_MailViewObj.UpdateMailsViewUserCtrl();
                        }
                        else
                        {
                            // DisplayView gets the list view's name and the matching single-item
                            // view's name, plus true. The first element of the result is taken as
                            // the list view and cast; any other type there makes the cast throw.
                            m_objView = DisplayView(new string[] { "MailsViewUserControl", "MailViewUserControl" }, true);
                            m_MailViewObj = (MailsViewUserControl)m_objView[0];
                            m_MailViewObj.AssignDataTable(f_DataTable);
                            m_MailViewObj.UpdateMailsViewUserCtrl();
                        }
                        break;

                    // The calendar case uses the same reuse-or-open steps with the calendar view
                    // names.
                    case FolderType.Microsoft_Outlook_calendar:
                        CalendarsViewUserControl m_CalendarViewObj = null;
                        if (ViewDict.ContainsKey("CalendarsViewUserControl"))
                        {
                            m_CalendarViewObj = (CalendarsViewUserControl)ViewDict["CalendarsViewUserControl"];

                            m_CalendarViewObj.ClearCalendarViewUserCtrl();
                            m_CalendarViewObj.AssignDataTable(f_DataTable);
                            m_CalendarViewObj.UpdateCalendarsViewUserCtrl();
                        }
                        else
                        {
                            m_objView = DisplayView(new string[] { "CalendarsViewUserControl", "CalendarViewUserControl" }, true);
                            m_CalendarViewObj = (CalendarsViewUserControl)m_objView[0];
                            m_CalendarViewObj.AssignDataTable(f_DataTable);
                            m_CalendarViewObj.UpdateCalendarsViewUserCtrl();
                        }                        
                        break;

                    // Contacts: clear an existing view before binding, or open the contacts list
                    // and item views together.
                    case FolderType.Microsoft_Outlook_contact:
                        ContactsViewUserControl m_ContactViewObj = null;
                        if (ViewDict.ContainsKey("ContactsViewUserControl"))
                        {
                            m_ContactViewObj = (ContactsViewUserControl)ViewDict["ContactsViewUserControl"];

                            m_ContactViewObj.ClearContactsViewUserCtrl();
                            m_ContactViewObj.AssignDataTable(f_DataTable);
                            m_ContactViewObj.UpdateContactsViewUserCtrl();
                        }
                        else
                        {
                            m_objView = DisplayView(new string[] { "ContactsViewUserControl", "ContactViewUserControl" }, true);
                            m_ContactViewObj = (ContactsViewUserControl)m_objView[0];
                            m_ContactViewObj.AssignDataTable(f_DataTable);
                            m_ContactViewObj.UpdateContactsViewUserCtrl();
                        }                        
                        break;

                    // Notes are bound here too, although no notes handler appears among this
                    // class's event handlers.
                    case FolderType.Microsoft_Outlook_notes:
                        NotesViewUserControl m_NoteViewObj = null;
                        if (ViewDict.ContainsKey("NotesViewUserControl"))
                        {
                            m_NoteViewObj = (NotesViewUserControl)ViewDict["NotesViewUserControl"];

                            m_NoteViewObj.ClearNotesViewUserCtrl();
                            m_NoteViewObj.AssignDataTable(f_DataTable);
                            m_NoteViewObj.UpdateNotesViewUserCtrl();
                        }
                        else
                        {
                            m_objView = DisplayView(new string[] { "NotesViewUserControl", "NoteViewUserControl" }, true);
                            m_NoteViewObj = (NotesViewUserControl)m_objView[0];
                            m_NoteViewObj.AssignDataTable(f_DataTable);
                            m_NoteViewObj.UpdateNotesViewUserCtrl();
                        }                        
                        break;

                    // Tasks: the table built by the task handler is shown in the tasks view.
                    case FolderType.Microsoft_Outlook_tasks:
                        TasksViewUserControl m_TaskViewObj = null;
                        if (ViewDict.ContainsKey("TasksViewUserControl"))
                        {
                            m_TaskViewObj = (TasksViewUserControl)ViewDict["TasksViewUserControl"];

                            m_TaskViewObj.ClearTasksViewUserCtrl();
                            m_TaskViewObj.AssignDataTable(f_DataTable);
                            m_TaskViewObj.UpdateTasksViewUserCtrl();
                        }
                        else
                        {
                            m_objView = DisplayView(new string[] { "TasksViewUserControl", "TaskViewUserControl" }, true);
                            m_TaskViewObj = (TasksViewUserControl)m_objView[0];
                            m_TaskViewObj.AssignDataTable(f_DataTable);
                            m_TaskViewObj.UpdateTasksViewUserCtrl();
                        }                        
                        break;

                    // Journals follow the same reuse-or-open steps as the other five types.
                    case FolderType.Microsoft_Outlook_journal:
                        JournalsViewUserControl m_JournalViewObj = null;
                        if (ViewDict.ContainsKey("JournalsViewUserControl"))
                        {
                            m_JournalViewObj = (JournalsViewUserControl)ViewDict["JournalsViewUserControl"];

                            m_JournalViewObj.ClearJournalsViewUserCtrl();
                            m_JournalViewObj.AssignDataTable(f_DataTable);
                            m_JournalViewObj.UpdateJournalsViewUserCtrl();
                        }
                        else
                        {
                            m_objView = DisplayView(new string[] { "JournalsViewUserControl", "JournalViewUserControl" }, true);
                            m_JournalViewObj = (JournalsViewUserControl)m_objView[0];
                            m_JournalViewObj.AssignDataTable(f_DataTable);
                            m_JournalViewObj.UpdateJournalsViewUserCtrl();
                        }                        
                        break;

                    // Tables for other folder types are never bound to a view.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", ex);
            }
        }

        /// <summary>
        /// AssignRowToDT
        /// </summary>
        /// <param name="p_FoldType"></param>
        /// <param name="p_DataTable"></param>
        /// <param name="p_GenItem"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AssigRowToDT(FolderType p_FoldType, DataTable p_DataTable,
            GenericMessageItem p_GenItem)
        {
            try
            {
                // Picks the row builder that matches the table layout GetAppropriateDataTable
                // chose for the same folder type, and passes the item to it as a
                // GenericMessageItem. Inbox and outbox both use the mail builder.
                switch (p_FoldType)
                {
                    case FolderType.Microsoft_Outlook_inbox:
                    case FolderType.Microsoft_Outlook_outbox:
                        AssignRowToMailDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.Microsoft_Outlook_calendar:
                        AssignRowToCalendarDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.Microsoft_Outlook_contact:
                        AssignRowToContactDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.Microsoft_Outlook_notes:
                        AssignRowToNoteDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.Microsoft_Outlook_tasks:
                        AssignRowToTaskDT(p_DataTable, p_GenItem);
                        break;

                    case FolderType.Microsoft_Outlook_journal:
                        AssignRowToJournalDT(p_DataTable, p_GenItem);
                        break;

                    // For folder types outside these six, the item is silently not added. The
                    // event handlers can still count rows and refresh views afterwards without
                    // error.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure inside a row builder is logged and does not stop the handler that
                // called it.
                LogObj.LogError(CLASS_NAME, "AssigRowToDT", ex);
            }
        }

        #endregion
    }
}
