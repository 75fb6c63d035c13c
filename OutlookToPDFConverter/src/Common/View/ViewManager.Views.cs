/*
 * Builds and wires the Outlook-style list and detail views for mails, calendars, contacts, tasks,
 * notes and journals, and answers the events those views raise. GetViewObject creates a control by
 * name and subscribes the static handlers below. Selecting a row goes to ShowItem, a right click
 * goes to the UI's context menu, and the header checkbox checks the matching tree node. Attachment
 * requests from detail views and the mail preview are resolved through the reader registered under
 * the attachment's reader id. All state is static and shared across the partial class, and the
 * static constructor sets it up before any member is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Logger;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using TORTEZA.Writer;
using static RalneLio.Tools.OutlookComponent.Common;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Task;
using SysPreviewControls;
using TORTEZA.Writer.SysWriterCommon;
using SysPreviewControls.UserControls.Contacts;
using System.Windows.Forms;
using SysPreviewControls.UserControls.Journal;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
         #region Private Constants
        /// <summary>
        /// Passed as the class label in every LogError call in this class.
        /// </summary>
        private const string CLASS_NAME = "ViewManager";
        #endregion 

        /// <summary>
        /// Created in the static constructor before Init runs, so Init's catch block can already
        /// log.
        /// </summary>
        private static Logger.ExceptionLogger LogObj;
        /// <summary>
        /// Target of the right-click and header-checkbox handlers; those handlers dereference it,
        /// so it must be assigned before any list view raises those events.
        /// </summary>
        private static OutlookStyleUIView OutlookStyleUIObj;
        private static AttributeManager AttrManagerObj;
        private static String m_SelectedFilePath;
        private static IWriter m_IWriterObj;
        private static String m_DestFileName;
        private static String m_DestFolderPath;
        private static ExportAs m_ExportType;
        private static NamingConvention m_NamingConv;
        private static ExportInfo m_ExpInfoObj;
        private static int ExpItmCnt = 0;
        private static string m_CurrentlyViewedReadrId;
        /// <summary>
        /// Views keyed by control name; the mail preview's processing handlers read the mail list
        /// from it under "MailsViewUserControl".
        /// </summary>
        private static Dictionary<string, IView> ViewDict;
        /// <summary>
        /// Maps a reader id to its reader; each attachment handler here looks up this map with the
        /// reader id carried inside the attachment id.
        /// </summary>
        private static Dictionary<string, IReader2> m_ReaderId_ReaderObj;
        private static Dictionary<string, string> m_ReaderId_FilePath;
        private static Dictionary<string, IReader2> m_FilePath_ReaderObj;
        private static Dictionary<string, ScanType> m_Readerid_ScanType;
        private static Dictionary<string, DataTable> m_FoldId_Dt_Dict;
        private static Dictionary<string, Dictionary<string, DataTable>> m_ReaderId_Dict;
        /// <summary>
        /// Internal so other parts of the assembly can read and change the selection; Init gives it
        /// an empty dictionary.
        /// </summary>
        internal static Dictionary<string, ArrayList> m_SelectedMailFolders;
        /// <summary>
        /// Internal flags shared with the rest of the assembly; only ExportFlag and
        /// m_MailFolderSelected get explicit initial values (false), the other two start at the
        /// bool default, also false.
        /// </summary>
        internal static bool ExportFlag = false;
        internal static bool m_ExpStopFlag;
        internal static bool m_ExpErrorFlag;
        internal static bool m_MailFolderSelected = false;

        /// <summary>
        /// Runs once, before the first use of any ViewManager member, so the dictionaries exist
        /// before any view handler fires.
        /// </summary>
        static ViewManager()
        {
            LogObj = new ExceptionLogger("NavigationManager");
            ViewManager.Init();
        }
        
        /// <summary>
        /// Allocates the empty lookup dictionaries and the attribute manager; a failure is logged
        /// and swallowed, so later code may still find some of these fields null.
        /// </summary>
        static void Init()
        {
            try
            {
                ViewManager.AttrManagerObj = new AttributeManager();
                ViewManager.ViewDict = new Dictionary<string, IView>();
                ViewManager.m_ReaderId_ReaderObj = new Dictionary<string, IReader2>();
                ViewManager.m_ReaderId_FilePath = new Dictionary<string, string>();
                ViewManager.m_FilePath_ReaderObj = new Dictionary<string, IReader2>();
                ViewManager.m_Readerid_ScanType = new Dictionary<string, ScanType>();
                ViewManager.m_ReaderId_Dict = new Dictionary<string, Dictionary<string, DataTable>>();
                ViewManager.m_SelectedMailFolders = new Dictionary<string, ArrayList>();
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "Init", exObj);

            }
        }

        /// <summary>
        /// Returns a new control for the given view name, or null when the name matches no case or
        /// construction throws. Each call builds a fresh instance with its own event subscriptions.
        /// </summary>
        static IView GetViewObject(string ViewName)
        {
            try
            {
                // Names are matched exactly and case-sensitively; for example
                // "mailsviewusercontrol" falls through to the final return null.
                switch (ViewName)
                {
                    case "MailsViewUserControl":
                        {
                            // Each list view is built from the DataTable that UserInput returns
                            // for the same name, so the switch key and the table key must stay in
                            // step.
                            DataTable dt = UserInput.GetDataTable("MailsViewUserControl");
                            MailsViewUserControl MailsViewObj = new MailsViewUserControl(dt);

                            // Selecting a row raises eGetMailObject, whose handler passes the
                            // object to ShowItem; the other two events feed the context menu and
                            // the mail tree checkbox.
                            MailsViewObj.eGetMailObject += new MailsViewUserControl.GetMailObject(MailsViewObj_eGetMailObject);
                            MailsViewObj.evt_RightClick += new MailsViewUserControl.del_RightClick(MailsViewObj_evt_RightClick);
                            MailsViewObj.evt_TopCkBoxChecked += new MailsViewUserControl.del_TopCkBoxChecked(MailsViewObj_evt_TopCkBoxChecked);

                            return MailsViewObj;
                        }

                    case "MailViewUserControl":
                        {
                            // Detail pane for mail: a preview tab control that fetches attachments
                            // through OnRequestItem and disables the mail list while it is
                            // processing.
                            SysMailPreviewTabControl MailViewObj = new SysMailPreviewTabControl();
                            // Image_HomePageFilePath and IsFirstImage are static, so setting them
                            // here affects every SysPreviewTabControl, not only this instance.
                            SysPreviewTabControl.Image_HomePageFilePath = UserInput.HomeImage;
                            SysPreviewTabControl.IsFirstImage = true;
                            MailViewObj.OnRequestItem += new SysPreviewTabControl.RequestItem(MailViewObj_OnRequestItem);
                            MailViewObj.OnShowProcessing += new SysPreviewTabControl.ShowProcessing(MailViewObj_OnShowProcessing);
                            MailViewObj.OnHideProcessing += new SysPreviewTabControl.HideProcessing(MailViewObj_OnHideProcessing);
                            // Sets further static paths shared by all preview tab controls before
                            // the instance is returned.
                            SetMailPreviewTabCtrlProperties(MailViewObj);
                            return MailViewObj;
                        }

                    case "CalendarsViewUserControl":
                        {
                            DataTable dt = UserInput.GetDataTable("CalendarsViewUserControl");
                            CalendarsViewUserControl CalendarsViewObj = new CalendarsViewUserControl(dt);

                            CalendarsViewObj.eGetCalendarObject += new CalendarsViewUserControl.GetCalendarObject(CalendarsViewObj_eGetCalendarObject);
                            CalendarsViewObj.evt_RightClick += new CalendarsViewUserControl.del_RightClick(CalendarsViewObj_evt_RightClick);
                            CalendarsViewObj.evt_TopCkBoxChecked += new CalendarsViewUserControl.del_TopCkBoxChecked(CalendarsViewObj_evt_TopCkBoxChecked);

                            return CalendarsViewObj;
                        }

                    case "CalendarViewUserControl":
                        {
                            // Calendar, task and journal detail views each subscribe an attachment
                            // handler that returns raw bytes; the contact and note detail views
                            // get no subscriptions.
                            DetailCalendarView CalendarViewObj = new DetailCalendarView();
                            CalendarViewObj.EventGetSelectedAttachmentData += new DetailCalendarView.GetSelectedAttachmentData(CalendarViewObj_EventGetSelectedAttachmentData);
                            return CalendarViewObj;
                        }

                    case "ContactsViewUserControl":
                        {
                            DataTable dt = UserInput.GetDataTable("ContactsViewUserControl");
                            ContactsViewUserControl ContactsViewObj = new ContactsViewUserControl(dt);

                            ContactsViewObj.eGetContactObject += new ContactsViewUserControl.GetContactObject(ContactsViewObj_eGetContactObject);
                            ContactsViewObj.evt_RightClick += new ContactsViewUserControl.del_RightClick(ContactsViewObj_evt_RightClick);
                            ContactsViewObj.evt_TopCkBoxChecked += new ContactsViewUserControl.del_TopCkBoxChecked(ContactsViewObj_evt_TopCkBoxChecked);

                            return ContactsViewObj;
                        }

                    case "ContactViewUserControl":
                        {
                            DetailContactView ContactViewObj = new DetailContactView();
                            return ContactViewObj;
                        }

                    case "TasksViewUserControl":
                        {
                            DataTable dt = UserInput.GetDataTable("TasksViewUserControl");
                            TasksViewUserControl TasksViewObj = new TasksViewUserControl(dt);

                            TasksViewObj.eGetTaskObject += new TasksViewUserControl.GetTaskObject(TasksViewObj_eGetTaskObject);
                            TasksViewObj.evt_RightClick += new TasksViewUserControl.del_RightClick(TasksViewObj_evt_RightClick);
                            TasksViewObj.evt_TopCkBoxChecked += new TasksViewUserControl.del_TopCkBoxChecked(TasksViewObj_evt_TopCkBoxChecked);

                            return TasksViewObj;
                        }

                    case "TaskViewUserControl":
                        {
                            DetailTaskView TaskViewObj = new DetailTaskView();
                            TaskViewObj.EventGetSelectedAttachmentData += new DetailTaskView.GetSelectedAttachmentData(TaskViewObj_EventGetSelectedAttachmentData);
                            return TaskViewObj;
                        }

                    case "NotesViewUserControl":
                        {
                            DataTable dt = UserInput.GetDataTable("NotesViewUserControl");
                            NotesViewUserControl NotesViewObj = new NotesViewUserControl(dt);

                            NotesViewObj.eGetNoteObject += new NotesViewUserControl.GetNoteObject(NotesViewObj_eGetNoteObject);
                            NotesViewObj.evt_RightClick += new NotesViewUserControl.del_RightClick(NotesViewObj_evt_RightClick);
                            NotesViewObj.evt_TopCkBoxChecked += new NotesViewUserControl.del_TopCkBoxChecked(NotesViewObj_evt_TopCkBoxChecked);

                            return NotesViewObj;
                        }

                    case "NoteViewUserControl":
                        {
                            DetailNoteView NoteViewObj = new DetailNoteView();
                            return NoteViewObj;
                        }

                    case "JournalsViewUserControl":
                        {
                             DataTable dt = UserInput.GetDataTable("JournalsViewUserControl");
                             // Fully qualified, so this is the JournalsViewUserControl from
                             // GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls, not a
                             // type of the same name from another imported namespace.
                             GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl JournalsViewObj = new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl(dt);

                             JournalsViewObj.eGetJournalObject += new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl.GetJournalObject(JournalsViewObj_eGetJournalObject);
                             JournalsViewObj.evt_RightClick += new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl.del_RightClick(JournalsViewObj_evt_RightClick);
                             JournalsViewObj.evt_TopCkBoxChecked += new GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls.JournalsViewUserControl.del_TopCkBoxChecked(JournalsViewObj_evt_TopCkBoxChecked);

                             return JournalsViewObj;
                        }
                    
                    case "JournalViewUserControl":
                        {
                            DetailJournalView JournalViewObj = new DetailJournalView();
                            JournalViewObj.EventGetSelectedAttachmentData += new DetailJournalView.GetAttachmentData(JournalViewObj_EventGetSelectedAttachmentData); 
                            return JournalViewObj;
                        }
                }
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "GetViewObject", exObj);
            }
            // Reached when no case matched or an exception was caught; callers must expect null.
            return null;
        }

        /// <summary>
        /// Turns the mail list back on when the preview finishes processing; pairs with
        /// MailViewObj_OnShowProcessing below.
        /// </summary>
        static void MailViewObj_OnHideProcessing(string p_itemType)
        {
            try
            {
                // Throws if no mail list is stored under this key or the stored view is another
                // type; the catch logs it and the list's state is left as it was.
                MailsViewUserControl ViewObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                ViewObj.Enabled = true;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailViewObj_OnShowProcessing", exObj);
            }
        }

        /// <summary>
        /// Disables the mail list while the preview works, so no new selection can be made until
        /// OnHideProcessing enables it again.
        /// </summary>
        static void MailViewObj_OnShowProcessing(string p_itemType)
        {
            try
            {
                MailsViewUserControl ViewObj = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                ViewObj.Enabled = false;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailViewObj_OnShowProcessing", exObj);
            }
        }
        
        /// <summary>
        /// Opens the context menu for the clicked journal id; the row and column indices are not
        /// used. The right-click handlers that follow work the same way for their item kinds.
        /// </summary>
        static void JournalsViewObj_evt_RightClick(object p_JournalId, int RowIndex, int ColumnIndex)
        {
            try
            {
                // A null OutlookStyleUIObj throws here; the exception is logged and no menu
                // appears.
                OutlookStyleUIObj.ShowContextMenu(p_JournalId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        static void NotesViewObj_evt_RightClick(object p_NoteId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_NoteId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        static void TasksViewObj_evt_RightClick(object p_TaskId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_TaskId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        static void ContactsViewObj_evt_RightClick(object p_ContactId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_ContactId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        static void CalendarsViewObj_evt_RightClick(object p_CalendarId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_CalendarId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        static void MailsViewObj_evt_RightClick(object p_MailId, int RowIndex, int ColumnIndex)
        {
            try
            {
                OutlookStyleUIObj.ShowContextMenu(p_MailId);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_RightClick", exObj);
            }
        }

        /// <summary>
        /// Forwards the state of the list's header checkbox to the journal tree node. Each
        /// TopCkBoxChecked handler differs only in the TreeName it passes, which ties each list
        /// kind to its own tree.
        /// </summary>
        static void JournalsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Journal, p_Checked);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        static void NotesViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Notes, p_Checked);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        static void TasksViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Tasks, p_Checked);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        static void ContactsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Contacts, p_Checked);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        static void CalendarsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Calendar, p_Checked);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        static void MailsViewObj_evt_TopCkBoxChecked(bool p_Checked)
        {
            try
            {
                OutlookStyleUIObj.CheckSelectedTreeViewNode(Common.TreeName.sysTreeView_Mails, p_Checked);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_evt_TopCkBoxChecked", exObj);
            }
        }

        /// <summary>
        /// Returns the bytes of the attachment the task detail view asked for, or null if any step
        /// fails.
        /// </summary>
        static byte[] TaskViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                // The argument must be an AttachmentID; any other type throws
                // InvalidCastException, which is caught and gives null.
                AttachmentID TaskAttachmentId = (AttachmentID)SelectedAttachmentID;
                // The reader id is reached through the chain attachment id, item id, folder id,
                // mailbox id; if the id is not a key in m_ReaderId_ReaderObj, KeyNotFoundException
                // is caught and null is returned.
                IReader2 ReaderObj = m_ReaderId_ReaderObj[TaskAttachmentId.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                // GetAttachment is declared on IReader, so the IReader2 from the map is cast to
                // IReader; a reader that does not implement IReader throws here and the handler
                // returns null.
                TORTEZA.SysMessagingItems.Attachment AttachmentObj = ((IReader)ReaderObj).GetAttachment(TaskAttachmentId);
                // AsArray turns the attachment into the byte array the detail view expects.
                return AttachmentObj.AsArray;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "TaskViewObj_EventGetSelectedAttachmentData", exObj);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the task handler, for attachments opened in the journal detail view;
        /// returns null on any failure.
        /// </summary>
        static byte[] JournalViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID JournalAttachmentId = (AttachmentID)SelectedAttachmentID;
                IReader2 ReaderObj = m_ReaderId_ReaderObj[JournalAttachmentId.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                TORTEZA.SysMessagingItems.Attachment AttachmentObj = ((IReader)ReaderObj).GetAttachment(JournalAttachmentId);
                return AttachmentObj.AsArray;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "JournalViewObj_EventGetSelectedAttachmentData", exObj);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as the task handler, for attachments opened in the calendar detail view;
        /// returns null on any failure.
        /// </summary>
        static byte[] CalendarViewObj_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            try
            {
                AttachmentID CalendarAttachmentId = (AttachmentID)SelectedAttachmentID;
                IReader2 ReaderObj = m_ReaderId_ReaderObj[CalendarAttachmentId.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                TORTEZA.SysMessagingItems.Attachment AttachmentObj = ((IReader)ReaderObj).GetAttachment(CalendarAttachmentId);
                return AttachmentObj.AsArray;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "CalendarViewObj_EventGetSelectedAttachmentData", exObj);
            }
            return null;
        }

        /// <summary>
        /// Copies the application, temp-folder, no-preview image, DSO framer and attachment-icon
        /// paths from UserInput into static properties, so every preview tab control created
        /// afterwards shares them.
        /// </summary>
        static void SetMailPreviewTabCtrlProperties(SysMailPreviewTabControl MailViewObj)
        {
            try
            {
                // Static assignment: the passed instance is not touched, and all of these values
                // apply across instances.
                SysPreviewTabControl.AppDestinationPath = Common.Strings.AppDirPath;
                SysPreviewTabControl.PreviewFolderPath = UserInput.TempFolderPath;
                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = UserInput.NoPreviewAvailableFilePath;
                SysPreviewTabControl.DSOFramerDllPath = UserInput.DSOFramerDllPath;
                SysMailPreviewTabControl.AttachmentIconPathXML = UserInput.AttachmentIconXMLFIlePath;                
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(CLASS_NAME, "MailViewObj_OnRequestItem", exObj);
            }
        }

        /// <summary>
        /// Same reader lookup as the attachment-byte handlers, but returns the Attachment object
        /// itself instead of its bytes, for the mail preview to render. Returns null on a bad cast,
        /// an unknown reader id or a reader error.
        /// </summary>
        static object MailViewObj_OnRequestItem(object p_itemID)
        {
            try
            {
                AttachmentID SelectedAttachmentID = (AttachmentID)p_itemID;
                IReader2 ReaderObj = m_ReaderId_ReaderObj[SelectedAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID];
                TORTEZA.SysMessagingItems.Attachment AttachmentObj = ((IReader)ReaderObj).GetAttachment(SelectedAttachmentID);
                return AttachmentObj;
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailViewObj_OnRequestItem", exObj);
            }
            return null;
        }

        /// <summary>
        /// Passes the object the journal list raised on selection to ShowItem, which decides what
        /// the detail pane shows; any exception is logged so it does not reach the list control.
        /// The other kinds below do the same.
        /// </summary>
        static void JournalsViewObj_eGetJournalObject(object p_JournalObj)
        {
            try
            {
                // The object goes on unchanged; the list control decides whether it is an id or a
                // full item.
                ShowItem(p_JournalObj);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "JournalsViewObj_eGetJournalObject", exObj);
            }
        }

        static void NotesViewObj_eGetNoteObject(object p_NoteObj)
        {
            try
            {
                ShowItem(p_NoteObj);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "NotesViewObj_eGetNoteObject", exObj);
            }
        }

        static void CalendarsViewObj_eGetCalendarObject(object p_CalendarObj)
        {
            try
            {
                ShowItem(p_CalendarObj);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "CalendarsViewObj_eGetCalendarObject", exObj);
            }
        }

        static void TasksViewObj_eGetTaskObject(object p_TaskIdObj)
        {
            try
            {
                ShowItem(p_TaskIdObj);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "TasksViewObj_eGetTaskObject", exObj);
            }
        }

        /// <summary>
        /// The parameter name suggests an id, but the value goes to ShowItem unchanged, as in the
        /// other selection handlers.
        /// </summary>
        static void ContactsViewObj_eGetContactObject(object p_ContactIdObj)
        {
            try
            {
                ShowItem(p_ContactIdObj);
            }
            catch (Exception exObj)
            {
                LogObj.LogError(CLASS_NAME, "ContactsViewObj_eGetContactObject", exObj);
            }
        }

        /// <summary>
        /// Mail selection goes to ShowItem with the object from the mail list.
        /// </summary>
        static void MailsViewObj_eGetMailObject(object p_MailIdObj)
        {
            try
            {
                ShowItem(p_MailIdObj);
            }
            catch (Exception exObj)
            {
                ViewManager.LogObj.LogError(ViewManager.CLASS_NAME, "MailsViewObj_eGetMailObject", exObj);
            }
        }
    }
}
