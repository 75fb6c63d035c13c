using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    /// <summary>
    /// Reads the attachments of the items of a mail file
    /// </summary>
    public interface IReader
    {
        /// <summary>
        /// The attachment with its data
        /// </summary>
        Attachment GetAttachment(AttachmentID p_objAttachmentID);
    }

    /// <summary>
    /// Base of a reader plug-in's factory class; the plug-in's factory has a public
    /// parameterless constructor and CreateInstance(CreateParam, string)
    /// </summary>
    public abstract class IReaderFactory
    {
        /// <summary>
        /// Returns object, so the caller casts the result to the reader interface it needs.
        /// </summary>
        public abstract object CreateInstance(CreateParam p_objParam, string p_strReaderID);
    }
}

namespace TORTEZA.Reader.Reader2
{
    /// <summary>
    /// The object-typed delegates carry whatever type the reader raises and handlers cast it. The
    /// calendar, contact, task, note, journal and list delegates are typed.
    /// </summary>
    public delegate void MailboxFound(object p_objMailbox);
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objCompletion);
    public delegate void FolderFound(object p_objFolder);
    public delegate void UpdatePercentage(int p_iPercent);
    public delegate void MailFound(object p_objMail);
    public delegate void CalendarFound(AppointmentItem p_objAppointment);
    public delegate void ContactFound(ContactItem p_objContact);
    public delegate void TaskFound(TaskItem p_objTask);
    public delegate void NoteFound(NoteItem p_objNote);
    public delegate void JournalFound(JournalItem p_objJournal);
    public delegate void DistributionListFound(DistListItem p_objDistList);

    /// <summary>
    /// Scans a mail file and reads its items; results are raised as events
    /// </summary>
    public interface IReader2
    {
        string m_strSrcFilePath { get; }
        Guid m_ReaderGuid { get; }

        /// <summary>
        /// An event reaches only the handlers attached when it is raised. Attach them before Scan
        /// or GetFolderItems, because nothing raised earlier is replayed.
        /// </summary>
        event MailboxFound eGetMailbox;
        event FolderItemsCompletion eFolderItemsCompletion;
        event FolderFound eGetFolder;
        event UpdatePercentage eGetPercentage;
        event MailFound eGetMail;
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event TaskFound eventTaskFound;
        event NoteFound eventNoteFound;
        event JournalFound eventJournalFound;
        event DistributionListFound eventDistListFound;

        /// <summary>
        /// Raises the mailbox, its folders and their items
        /// </summary>
        void Scan(ScanParams p_objScanParams);
        /// <summary>
        /// Forgets what an earlier scan or request left behind
        /// </summary>
        void Reset();
        /// <summary>
        /// Ends a running scan or request
        /// </summary>
        void StopProcess();
        /// <summary>
        /// Raises the items of a folder again; returns how many were raised
        /// </summary>
        int GetFolderItems(GetParams p_objParams, FolderID p_objFolderID);
        /// <summary>
        /// Each getter takes the id type of its own item kind. GetParams carries the reading mode
        /// and the attachment filter for the call.
        /// </summary>
        Mail GetMail(GetParams p_objParams, MailID p_objID);
        AppointmentItem GetCalendar(GetParams p_objParams, AppointmentID p_objID);
        ContactItem GetContact(GetParams p_objParams, ContactID p_objID);
        DistListItem GetDistributionList(GetParams p_objParams, DistributionListID p_objID);
        NoteItem GetNote(GetParams p_objParams, NoteID p_objID);
        TaskItem GetTask(GetParams p_objParams, TaskID p_objID);
        JournalItem GetJournal(GetParams p_objParams, JournalID p_objID);
    }
}
