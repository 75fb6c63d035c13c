using System.Data;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>The list of a mail folder</summary>
    public class MailsViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetMailObject(object p_MailId);
        /// <summary>
        /// Raised with the id of the chosen row; with no handler subscribed, the choice is dropped.
        /// </summary>
        public event GetMailObject eGetMailObject;

        /// <summary>
        /// The base shows this table's rows; rows added to it later appear only after the next
        /// Update call.
        /// </summary>
        public MailsViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateMailsViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearMailsViewUserCtrl() => ClearView();

        /// <summary>
        /// The base calls this when a row is chosen; the other list kinds below forward it the same
        /// way, each through its own event.
        /// </summary>
        protected override void RaiseItemChosen(object p_ItemId) => eGetMailObject?.Invoke(p_ItemId);
    }

    /// <summary>The list of a calendar folder</summary>
    public class CalendarsViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetCalendarObject(object p_CalendarId);
        public event GetCalendarObject eGetCalendarObject;

        public CalendarsViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateCalendarsViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearCalendarViewUserCtrl() => ClearView();

        protected override void RaiseItemChosen(object p_ItemId) => eGetCalendarObject?.Invoke(p_ItemId);
    }

    /// <summary>The list of a contacts folder</summary>
    public class ContactsViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetContactObject(object p_ContactId);
        public event GetContactObject eGetContactObject;

        public ContactsViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateContactsViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearContactsViewUserCtrl() => ClearView();

        protected override void RaiseItemChosen(object p_ItemId) => eGetContactObject?.Invoke(p_ItemId);
    }

    /// <summary>The list of a tasks folder</summary>
    public class TasksViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetTaskObject(object p_TaskId);
        public event GetTaskObject eGetTaskObject;

        public TasksViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateTasksViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearTasksViewUserCtrl() => ClearView();

        protected override void RaiseItemChosen(object p_ItemId) => eGetTaskObject?.Invoke(p_ItemId);
    }

    /// <summary>The list of a notes folder</summary>
    public class NotesViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetNoteObject(object p_NoteId);
        public event GetNoteObject eGetNoteObject;

        public NotesViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateNotesViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearNotesViewUserCtrl() => ClearView();

        protected override void RaiseItemChosen(object p_ItemId) => eGetNoteObject?.Invoke(p_ItemId);
    }
}

namespace GalneVan.Widgets.SysMessagingPreviewList.ViewUserControls
{
    /// <summary>The list of a journal folder</summary>
    public class JournalsViewUserControl : ItemsViewUserControl
    {
        /// <summary>A row was chosen: its item id</summary>
        public delegate void GetJournalObject(object p_JournalId);
        /// <summary>
        /// This list sits in the ViewUserControls namespace, unlike the other lists, so callers
        /// need that namespace to reach it.
        /// </summary>
        public event GetJournalObject eGetJournalObject;

        public JournalsViewUserControl(DataTable p_Table)
            : base(p_Table)
        {
        }

        /// <summary>Shows the rows added to the table since the last refresh</summary>
        public void UpdateJournalsViewUserCtrl() => UpdateView();

        /// <summary>Shows no rows</summary>
        public void ClearJournalsViewUserCtrl() => ClearView();

        /// <summary>
        /// With no handler subscribed, the chosen row is ignored.
        /// </summary>
        protected override void RaiseItemChosen(object p_ItemId) => eGetJournalObject?.Invoke(p_ItemId);
    }
}
