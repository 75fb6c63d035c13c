/*
 * Loads, displays and collects mailbox items that pluggable reader objects produce. ShowItem
 * clears temporary files, picks the reader registered under the item's reader ID, fetches the item
 * in RTF mode and passes it to the matching preview control from ViewDict. The two XML lookups
 * decrypt the reader or writer configuration and return the factory class and DLL of the first
 * matching entry. RegisterReaderEvents wires a reader's found-item events to handlers. The
 * distribution list, journal and note handlers shown here either export each item, when ExportFlag
 * is set, or append it to a per-reader, per-folder DataTable kept in m_ReaderId_Dict.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        /// <summary>
        /// Shows one item in its preview control. p_IdObj is tested against the ID types in turn,
        /// and any other type leaves the current view unchanged. Each branch looks up
        /// m_ReaderId_ReaderObj by the reader ID held on the item's folder's mailbox, so the reader
        /// must already be registered under that ID. A failed lookup, fetch or cast of the ViewDict
        /// entry is caught and logged, and nothing more is shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowItem(object p_IdObj)
        {
            try
            {
                GetParams objGetParams = new GetParams();
                // Every item type below is requested with this one GetParams, set to RTF mode.
                objGetParams.EnumMode = Mode.RTF;

                // The files in both temp folders are deleted before the new item is fetched and
                // displayed.
                ClearTempFiles();
                if (p_IdObj is MailID)
                {
                    MailID objMailID = (MailID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objMailID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    Mail objMail = objReader.GetMail(objGetParams, objMailID);
                    // DisplayView gets the same single control name that the following ViewDict
                    // lookup uses. The cast only succeeds if that entry holds the expected control
                    // type.
                    DisplayView(new string[] { "MailViewUserControl" }, true);
                    SysMailPreviewTabControl objMailPreviewTabControl = (SysMailPreviewTabControl)ViewDict["MailViewUserControl"];
                    objMailPreviewTabControl.SetObjectToView(objMail);
                }
                else if (p_IdObj is AppointmentID)
                {
                    AppointmentID objCalendarID = (AppointmentID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objCalendarID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    AppointmentItem objCalendar = objReader.GetCalendar(objGetParams, objCalendarID);
                    DisplayView(new string[] { "CalendarViewUserControl" }, true);
                    DetailCalendarView objCalenderCtrl = (DetailCalendarView)ViewDict["CalendarViewUserControl"];
                    objCalenderCtrl.AssignValues(objCalendar);
                }
                else if (p_IdObj is ContactID)
                {
                    ContactID objContactID = (ContactID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objContactID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    ContactItem objContactItem = objReader.GetContact(objGetParams, objContactID);
                    DisplayView(new string[] { "ContactViewUserControl" }, true);
                    DetailContactView objContactViewCtrl = (DetailContactView)ViewDict["ContactViewUserControl"];
                    objContactViewCtrl.AssignValues(objContactItem, null);
                }
                else if (p_IdObj is DistributionListID)
                {
                    DistributionListID objDLID = (DistributionListID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objDLID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    DistListItem objDLItem = objReader.GetDistributionList(objGetParams, objDLID);
                    // Distribution lists reuse the contact control through another AssignValues
                    // overload, with null as the second argument just as for contacts.
                    DisplayView(new string[] { "ContactViewUserControl" }, true);
                    DetailContactView objContactViewCtrl = (DetailContactView)ViewDict["ContactViewUserControl"];
                    objContactViewCtrl.AssignValues(objDLItem, null);
                }
                else if (p_IdObj is NoteID)
                {
                    NoteID objNoteID = (NoteID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objNoteID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    NoteItem objNote = objReader.GetNote(objGetParams, objNoteID);
                    DisplayView(new string[] { "NoteViewUserControl" }, true);
                    DetailNoteView objNoteCtrl = (DetailNoteView)ViewDict["NoteViewUserControl"];
                    objNoteCtrl.AssignValues(objNote);
                }
                else if (p_IdObj is TaskID)
                {
                    TaskID objTaskID = (TaskID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objTaskID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    TaskItem objTask = objReader.GetTask(objGetParams, objTaskID);
                    DisplayView(new string[] { "TaskViewUserControl" }, true);
                    DetailTaskView objTaskView = (DetailTaskView)ViewDict["TaskViewUserControl"];
                    objTaskView.AssignValues(objTask);
                }
                else if (p_IdObj is JournalID)
                {
                    JournalID objJournalID = (JournalID)p_IdObj;
                    IReader2 objReader = m_ReaderId_ReaderObj[objJournalID.m_objFolderID.m_objMailboxId.m_strReaderID];
                    JournalItem objJournal = objReader.GetJournal(objGetParams, objJournalID);
                    DisplayView(new string[] { "JournalViewUserControl" }, true);
                    DetailJournalView objJournalView = (DetailJournalView)ViewDict["JournalViewUserControl"];
                    objJournalView.AssignValues(objJournal);
                }
            }
            catch (Exception ex)
            {
                // Any failure in this method ends here and is only logged; the caller gets no
                // signal.
                LogObj.LogError(CLASS_NAME, "ShowItem", ex);
            }
        }

        /// <summary>
        /// Deletes the files directly inside the user temp folder and the application directory.
        /// GetFiles is not recursive, so subfolders and their contents stay, and a folder that does
        /// not exist is skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ClearTempFiles()
        {
            try
            {
                if (System.IO.Directory.Exists(UserInput.TempFolderPath))
                {
                    string[] strFileArr = System.IO.Directory.GetFiles(UserInput.TempFolderPath);

                    for (int cnt = 0; cnt < strFileArr.Length; cnt++)
                    {
                        // Per-file errors, such as a file still in use, are swallowed so that the
                        // loop still tries every remaining file.
                        try
                        {
                            System.IO.File.Delete(strFileArr[cnt]);
                        }
                        catch (Exception) { }
                    }
                }

                if (System.IO.Directory.Exists(Common.Strings.AppDirPath))
                {
                    string[] strFileArr = System.IO.Directory.GetFiles(Common.Strings.AppDirPath);

                    for (int cnt = 0; cnt < strFileArr.Length; cnt++)
                    {
                        try
                        {
                            System.IO.File.Delete(strFileArr[cnt]);
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ClearTempFiles", ex);
            }
        }

        /// <summary>
        /// This function is used to assign 
        /// attributes to view.
        /// </summary>
        /// <param name="MVPViewObj"></param>
        /// <param name="ViewAttrObj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignAttributesToView(IView MVPViewObj, ViewAttributes ViewAttrObj)
        {
            try
            {
                // The attributes object must be the subclass that matches the view:
                // FormViewAttributes for a form view and UserControlViewAttributes for a
                // user-control view. A mismatch makes the first cast throw, which is logged and
                // leaves the view untouched. Views of any other type are left as they are.
                if (MVPViewObj is MVPWinFormView)
                {
                    ((MVPWinFormView)MVPViewObj).ViewParent = ((FormViewAttributes)ViewAttrObj).ViewParent;
                    ((MVPWinFormView)MVPViewObj).DisplayType = ((FormViewAttributes)ViewAttrObj).ViewDisplatype;
                }
                else if (MVPViewObj is MVPUserControlView)
                {
                    ((MVPUserControlView)MVPViewObj).ViewParent = ((UserControlViewAttributes)ViewAttrObj).ViewParent;
                    ((MVPUserControlView)MVPViewObj).ViewContainer = ((UserControlViewAttributes)ViewAttrObj).ViewContainer;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "AssignAttributesToView", ex);
            }
        }

        /// <summary>
        /// Finds the reader factory class and DLL in the encrypted reader XML file. An entry is
        /// chosen by file extension when Common.Strings.ScanFileExt is set, and otherwise by reader
        /// name. The first matching entry wins, and its name is written back to
        /// Common.Strings.ReaderName. If both settings are empty, no entry can match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName)
        {
            // Set before the try so that the out parameters hold empty strings when the file is
            // missing, decrypts to nothing, has no match or throws.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;

            try
            {
                if (System.IO.File.Exists(UserInput.ReaderXmlFilePath))
                {
                    FileProtection objProtectManager = new FileProtection();
                    string strResult = objProtectManager.DecryptXMLFile(UserInput.ReaderXmlFilePath);

                    if (!string.IsNullOrEmpty(strResult))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        // With no resolver, LoadXml does not fetch external DTDs or entities that
                        // the decrypted text refers to.
                        xDoc.XmlResolver = null;
                        xDoc.LoadXml(strResult);

                        XmlNodeList itemList = xDoc.GetElementsByTagName(UserInput.ReaderXMLTagName);

                        if (itemList != null && itemList.Count > 0)
                        {

                            foreach (XmlNode xItem in itemList)
                            {
                                // Entries lacking a Name, ClassName or Dll attribute are skipped.
                                // Extensions is not part of this check and is read directly below.
                                if (xItem != null && xItem.Name.ToLower() == UserInput.ReaderXMLTagName.ToLower() && xItem.Attributes[UserInput.RdrWriXMlAttributes.Name] != null && xItem.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null && xItem.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null)
                                {
                                    if (!string.IsNullOrEmpty(Common.Strings.ScanFileExt))
                                    {
                                        // Case-insensitive substring test: a ScanFileExt of "abc"
                                        // matches an Extensions value of ".ABC;.XYZ". An entry
                                        // without Extensions makes this line throw, so the catch
                                        // logs it and the search stops with the out values still
                                        // empty.
                                        if (xItem.Attributes[UserInput.RdrWriXMlAttributes.Extensions].Value.ToLower().Contains(Common.Strings.ScanFileExt.ToLower()))
                                        {
                                            p_FactoryClassName = xItem.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                            p_DllName = xItem.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                            // Overwrites the shared reader name with the entry's
                                            // Name value, so after an extension match it follows
                                            // the XML's spelling.
                                            Common.Strings.ReaderName = xItem.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                            break;
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(Common.Strings.ReaderName))
                                    {
                                        // Case-insensitive name match: a stored "abc" selects an
                                        // entry named "ABC", and the name is then stored again in
                                        // the entry's spelling.
                                        if (xItem.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == Common.Strings.ReaderName.ToLower())
                                        {
                                            p_FactoryClassName = xItem.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                            p_DllName = xItem.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                            Common.Strings.ReaderName = xItem.Attributes[UserInput.RdrWriXMlAttributes.Name].Value;
                                            break;
                                        }
                                    }

                                }
                            }

                        }

                    }
                }

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", ex);
            }
        }

        /// <summary>
        /// Finds the writer factory class and DLL for p_WriterName in the encrypted writer XML
        /// file, matching the Name attribute without regard to case. The first match wins. The out
        /// values stay empty when the file is missing, decrypts to nothing or has no match, and a
        /// null p_WriterName throws inside the try and is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;

            try
            {
                if (System.IO.File.Exists(UserInput.WriterXmlFilePath))
                {
                    FileProtection objProtectManager = new FileProtection();
                    string strResult = objProtectManager.DecryptXMLFile(UserInput.WriterXmlFilePath);

                    if (!string.IsNullOrEmpty(strResult))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        // Turns off external resource resolution for the decrypted document, as in
                        // the reader lookup.
                        xDoc.XmlResolver = null;
                        xDoc.LoadXml(strResult);

                        XmlNodeList itemList = xDoc.GetElementsByTagName(UserInput.WriterXMLTagName);

                        // An empty node list runs no iterations, so unlike the reader lookup there
                        // is no count check here.
                        foreach (XmlNode xItem in itemList)
                        {
                            // Entries are considered only when they carry Name, Dll and ClassName
                            // attributes.
                            if (xItem != null && xItem.Name.ToLower() == UserInput.WriterXMLTagName.ToLower() && xItem.Attributes[UserInput.RdrWriXMlAttributes.Name] != null && xItem.Attributes[UserInput.RdrWriXMlAttributes.Dll] != null && xItem.Attributes[UserInput.RdrWriXMlAttributes.ClassName] != null)
                            {
                                if (xItem.Attributes[UserInput.RdrWriXMlAttributes.Name].Value.ToLower() == p_WriterName.ToLower())
                                {
                                    p_FactoryClassName = xItem.Attributes[UserInput.RdrWriXMlAttributes.ClassName].Value;
                                    p_DllName = xItem.Attributes[UserInput.RdrWriXMlAttributes.Dll].Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", ex);
            }
        }

        /// <summary>
        /// This function is used to register reader events
        /// </summary>
        /// <param name="p_IReaderObj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterReaderEvents(IReader2 p_IReaderObj)
        {
            try
            {
                // Subscribes eleven handlers of this class to the reader's events. Each call adds
                // another subscription, so registering the same reader twice makes each handler
                // run twice per event.
                p_IReaderObj.eGetMailbox += new MailboxFound(p_IReaderObj_eGetMailbox);
                p_IReaderObj.eFolderItemsCompletion += new FolderItemsCompletion(p_IReaderObj_eFolderItemsCompletion);
                p_IReaderObj.eGetFolder += new FolderFound(p_IReaderObj_eGetFolder);
                p_IReaderObj.eGetPercentage += new UpdatePercentage(p_IReaderObj_eGetPercentage);
                p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
                p_IReaderObj.eventCalendarFound += new CalendarFound(p_IReaderObj_eventCalendarFound);
                p_IReaderObj.eventContactFound += new ContactFound(p_IReaderObj_eventContactFound);
                p_IReaderObj.eventTaskFound += new TaskFound(p_IReaderObj_eventTaskFound);
                p_IReaderObj.eventNoteFound += new NoteFound(p_IReaderObj_eventNoteFound);
                p_IReaderObj.eventJournalFound += new JournalFound(p_IReaderObj_eventJournalFound);
                p_IReaderObj.eventDistListFound += new DistributionListFound(p_IReaderObj_eventDistListFound);

            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "RegisterReaderEvents", ex);
            }
        }

        /// <summary>
        /// This function is used to append datatable rows
        /// are coming from distribution list object
        /// </summary>
        /// <param name="p_objDistList"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventDistListFound(DistListItem p_objDistList)
        {
            // Handles one distribution list found by a reader. In export mode it exports the item
            // into the tree folder that matches its source folder. Otherwise it adds a row to the
            // DataTable kept for the item's reader and folder, creating that table and the
            // reader's folder dictionary when needed.
            try
            {
                string strReaderId = p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                // ExportFlag chooses between exporting and listing. Once m_ExpStopFlag is set,
                // every later export event returns at once.
                if (ExportFlag == true)
                {
                    if(m_ExpStopFlag)
                    {
                        return;
                    }
                    IReader2 objReaderObj = m_ReaderId_ReaderObj[p_objDistList.DistList_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // In the demo version, once ExpItmCnt reaches 25 the reader is told to stop,
                    // the counter returns to 0 and this item is not exported. ExpItmCnt is not
                    // incremented in this method.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string id = p_objDistList.DistList_ID.m_objFolderID.GetUniqueFolderID();
                    // Drops the last '_' and everything after it, so "A_B_7" becomes "A_B", and
                    // that shorter ID is the key for the folder tree lookup. An ID with no '_'
                    // makes LastIndexOf return -1, so Remove throws and the catch logs it.
                    id = id.Remove(id.LastIndexOf('_'));
                    string FolderPath = string.Empty;
                    // Finds the folder in the tree by the trimmed ID and the reader's source file
                    // path. The call fills FolderPath, but the value is not used afterwards, and
                    // the cast throws if the result is not a Folder.
                    Folder objfold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(id, objReaderObj.m_strSrcFilePath, out FolderPath);

                    ExportItem(p_objDistList.DistList_ID, objfold, m_ExpInfoObj);
                }
                #region comment
                else
                {
                    // Key of this folder's table inside the reader's folder dictionary.
                    string strUniqueFolderID = GetUniqueFolderID(p_objDistList.DistList_ID.m_objFolderID);

                    if (p_objDistList.DistList_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        // In personal folders the key takes a "_Contact" suffix, so distribution
                        // lists there are stored under the suffixed key rather than the plain
                        // folder ID.
                        strUniqueFolderID += "_Contact";
                    }

                    DataTable objDistListDataTable = null;

                    // First item from this reader: build a table that already holds this row, wrap
                    // it in a new folder dictionary, and register that dictionary under the reader
                    // ID.
                    if (m_ReaderId_Dict.ContainsKey(strReaderId) == false)
                    {
                        objDistListDataTable = GetAppropriateDataTable(p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDistListDataTable, p_objDistList);
                        // m_FoldId_Dt_Dict is a shared static field. It is replaced here, so
                        // afterwards it points to the newest reader's dictionary.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqueFolderID, objDistListDataTable);
                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                        // Only foreground scans bind the table to the visible control; background
                        // scans only collect rows.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDistListDataTable);
                        }
                    }
                    else
                    {
                        // The reader is known, but the folder is new or its entry was set to null.
                        // A fresh table is stored under the key, replacing the null or being
                        // added, and is bound to the control for foreground scans.
                        if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID) == false ||
                            m_ReaderId_Dict[strReaderId][strUniqueFolderID] == null)
                        {
                            objDistListDataTable = GetAppropriateDataTable(p_objDistList.DistList_ID.m_objFolderID.m_FolderType);

                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID))
                                m_ReaderId_Dict[strReaderId][strUniqueFolderID] = objDistListDataTable;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strUniqueFolderID, objDistListDataTable);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objDistList.DistList_ID.m_objFolderID.m_FolderType, objDistListDataTable);
                            }
                        }

                        // The row goes into whichever table now sits under the key, new or already
                        // existing.
                        AssigRowToDT(p_objDistList.DistList_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strUniqueFolderID], p_objDistList);

                        // Foreground scans refresh the control on every 20th row, after rows 20,
                        // 40, 60 and so on, so a table with 23 rows was last refreshed at row 20.
                        // The first-reader branch above binds the table but does not refresh.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground && m_ReaderId_Dict[strReaderId][strUniqueFolderID].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objDistList.DistList_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", ex);
            }
        }

        /// <summary>
        /// This fucntion is used to append datatable rows
        /// are coming from journal object
        /// </summary>
        /// <param name="p_objJournal"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventJournalFound(JournalItem p_objJournal)
        {
            // Handles a journal item with the same two paths as the distribution list handler:
            // export into the matching tree folder, or a row in the reader's per-folder table.
            try
            {
                string strReaderId = p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag == true)
                {
                    // A set stop flag ends every later journal export event here.
                    if(m_ExpStopFlag)
                    {
                        return;
                    }

                    IReader2 objReaderObj = m_ReaderId_ReaderObj[p_objJournal.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // Same demo cap: at 25 the reader stops, the counter resets and this journal
                    // is skipped.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string id = p_objJournal.Journal_ID.m_objFolderID.GetUniqueFolderID();
                    // Trims the final '_' segment of the folder's unique ID before the tree
                    // lookup, and throws and logs if there is no '_'.
                    id = id.Remove(id.LastIndexOf('_'));
                    string FolderPath = string.Empty;
                    Folder objfold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(id, objReaderObj.m_strSrcFilePath, out FolderPath);

                    ExportItem(p_objJournal.Journal_ID, objfold, m_ExpInfoObj);
                }
                #region comment
                else
                {
                    string strUniqueFolderID = GetUniqueFolderID(p_objJournal.Journal_ID.m_objFolderID);

                    if (p_objJournal.Journal_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        // Personal-folder keys get "_Journal", which keeps them apart from the
                        // "_Contact" and "_Note" keys the other handlers here use for the same
                        // folder.
                        strUniqueFolderID += "_Journal";
                    }

                    DataTable objJournalDataTable = null;

                    // New reader: the journal row is added before the table is stored and, for
                    // foreground scans, bound to the control.
                    if (m_ReaderId_Dict.ContainsKey(strReaderId) == false)
                    {
                        objJournalDataTable = GetAppropriateDataTable(p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objJournalDataTable, p_objJournal);
                        // The shared m_FoldId_Dt_Dict field now refers to this reader's new
                        // dictionary.
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqueFolderID, objJournalDataTable);
                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objJournalDataTable);
                        }
                    }
                    else
                    {
                        // A missing or null folder entry gets a fresh table. An existing non-null
                        // table is kept and appended to.
                        if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID) == false ||
                            m_ReaderId_Dict[strReaderId][strUniqueFolderID] == null)
                        {
                            objJournalDataTable = GetAppropriateDataTable(p_objJournal.Journal_ID.m_objFolderID.m_FolderType);

                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID))
                                m_ReaderId_Dict[strReaderId][strUniqueFolderID] = objJournalDataTable;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strUniqueFolderID, objJournalDataTable);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objJournal.Journal_ID.m_objFolderID.m_FolderType, objJournalDataTable);
                            }
                        }

                        AssigRowToDT(p_objJournal.Journal_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strUniqueFolderID], p_objJournal);

                        // During foreground scans the control is refreshed each time the row count
                        // becomes a multiple of 20.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground && m_ReaderId_Dict[strReaderId][strUniqueFolderID].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objJournal.Journal_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", ex);
            }
        }

        /// <summary>
        /// This function is used to append datatable rows
        /// are coming from note object
        /// </summary>
        /// <param name="p_objNote"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eventNoteFound(NoteItem p_objNote)
        {
            // Handles a note item with the same export-or-list flow, using "_Note" as the
            // personal-folder suffix.
            try
            {
                string strReaderId = p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                if (ExportFlag == true)
                {
                    // A set stop flag ends every later note export event here.
                    if(m_ExpStopFlag)
                    {
                        return;
                    }
                    IReader2 objReaderObj = m_ReaderId_ReaderObj[p_objNote.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID];

                    // Demo cap again: at 25 the reader stops, ExpItmCnt returns to 0 and this note
                    // is not exported.
                    if (Common.IsDemoVersion && ExpItmCnt >= 25)
                    {
                        objReaderObj.StopProcess();
                        ExpItmCnt = 0;
                        return;
                    }

                    string id = p_objNote.Note_ID.m_objFolderID.GetUniqueFolderID();
                    // Cuts the unique folder ID at its last '_', so "A_B_7" becomes "A_B" before
                    // the tree lookup.
                    id = id.Remove(id.LastIndexOf('_'));
                    string FolderPath = string.Empty;
                    Folder objfold = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(id, objReaderObj.m_strSrcFilePath, out FolderPath);

                    ExportItem(p_objNote.Note_ID, objfold, m_ExpInfoObj);
                }
                #region comment
                else
                {
                    string strUniqueFolderID = GetUniqueFolderID(p_objNote.Note_ID.m_objFolderID);

                    if (p_objNote.Note_ID.m_objFolderID.m_FolderType == FolderType.Outlook_PersonalFolder)
                    {
                        // The suffix gives notes in a personal folder their own key and table.
                        strUniqueFolderID += "_Note";
                    }

                    DataTable objNoteDataTable = null;

                    // First note from this reader: a one-row table goes into a new folder
                    // dictionary under the reader ID.
                    if (m_ReaderId_Dict.ContainsKey(strReaderId) == false)
                    {
                        objNoteDataTable = GetAppropriateDataTable(p_objNote.Note_ID.m_objFolderID.m_FolderType);
                        AssigRowToDT(p_objNote.Note_ID.m_objFolderID.m_FolderType, objNoteDataTable, p_objNote);
                        m_FoldId_Dt_Dict = new Dictionary<string, DataTable>();
                        m_FoldId_Dt_Dict.Add(strUniqueFolderID, objNoteDataTable);
                        m_ReaderId_Dict.Add(strReaderId, m_FoldId_Dt_Dict);

                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                        {
                            AssignDataTable(p_objNote.Note_ID.m_objFolderID.m_FolderType, objNoteDataTable);
                        }
                    }
                    else
                    {
                        // Create or replace the folder's table when it is absent or null, and bind
                        // it for foreground scans.
                        if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID) == false ||
                            m_ReaderId_Dict[strReaderId][strUniqueFolderID] == null)
                        {
                            objNoteDataTable = GetAppropriateDataTable(p_objNote.Note_ID.m_objFolderID.m_FolderType);

                            if (m_ReaderId_Dict[strReaderId].ContainsKey(strUniqueFolderID))
                                m_ReaderId_Dict[strReaderId][strUniqueFolderID] = objNoteDataTable;
                            else
                                m_ReaderId_Dict[strReaderId].Add(strUniqueFolderID, objNoteDataTable);

                            if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground)
                            {
                                AssignDataTable(p_objNote.Note_ID.m_objFolderID.m_FolderType, objNoteDataTable);
                            }
                        }

                        AssigRowToDT(p_objNote.Note_ID.m_objFolderID.m_FolderType, m_ReaderId_Dict[strReaderId][strUniqueFolderID], p_objNote);

                        // Refreshes the foreground control after the 20th, 40th and later
                        // multiple-of-20 rows.
                        if (m_Readerid_ScanType[strReaderId] == ScanType.Foreground && m_ReaderId_Dict[strReaderId][strUniqueFolderID].Rows.Count % 20 == 0)
                        {
                            UpdateUserControl(p_objNote.Note_ID.m_objFolderID.m_FolderType);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure in any step is logged under this handler's name, and the event returns
                // normally.
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", ex);
            }
        }
    }
}
