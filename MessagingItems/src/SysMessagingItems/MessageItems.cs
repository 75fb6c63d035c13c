using System;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Message class of an item (IPM.Note, IPM.Appointment ...)
    /// </summary>
    [Serializable]
    public class IPMClassType
    {
        /// <summary>
        /// The message class string as stored in the mail file
        /// </summary>
        public string m_strMessageClass = string.Empty;
    }

    /// <summary>
    /// An attachment of an item; its data is read on request
    /// </summary>
    [Serializable]
    public class Attachment : IDisposable
    {
        /// <summary>
        /// Id of the attachment within its item
        /// </summary>
        public AttachmentID m_objAttachmentID;
        /// <summary>
        /// File name of the attachment
        /// </summary>
        public string FileName = string.Empty;
        /// <summary>
        /// Size of the attachment in bytes
        /// </summary>
        public long Size;
        /// <summary>
        /// Data of the attachment (null until read)
        /// </summary>
        public byte[] AsArray { get; set; }

        /// <summary>
        /// Only drops the data. File name, size and id stay, so the attachment can still be listed
        /// after disposal.
        /// </summary>
        public void Dispose()
        {
            AsArray = null;
        }
    }

    /// <summary>
    /// Mail item
    /// </summary>
    [Serializable]
    public class Mail : GenericMessageItem
    {
        /// <summary>
        /// Each item class keeps its own typed id besides the base fields, and CopyFields copies
        /// that id too.
        /// </summary>
        public MailID m_objMail_ID;
        /// <summary>
        /// Path of the .eml file the mail is written to
        /// </summary>
        public string m_strEMLFilePath;
        public bool UnRead;
        public DateTime ReceivedDateTime;
        /// <summary>
        /// MailManipulator reads it as a ';'-separated list, like To.
        /// </summary>
        public string CC = string.Empty;

        /// <summary>
        /// Copies only from another Mail; any other source returns false (see CopyFields).
        /// </summary>
        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Calendar item
    /// </summary>
    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        public AppointmentID Appointment_ID;
        public string Location = string.Empty;
        public DateTime Start;
        public DateTime End;

        /// <summary>
        /// Same rule as Mail.Clone: the source must be an AppointmentItem.
        /// </summary>
        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Contact item
    /// </summary>
    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        public ContactID Contact_ID;
        public string FileAs = string.Empty;
        public string FullName = string.Empty;
        public string CompanyName = string.Empty;
        public string Email1Address = string.Empty;
        public string BusinessTelephoneNumber = string.Empty;
        public string BusinessFaxNumber = string.Empty;
        public string HomeTelephoneNumber = string.Empty;
        public string MobileTelephoneNumber = string.Empty;
        public bool Journal;
        public string Location = string.Empty;

        /// <summary>
        /// Same rule: the source must be a ContactItem.
        /// </summary>
        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Distribution list item
    /// </summary>
    [Serializable]
    public class DistListItem : GenericMessageItem
    {
        public DistributionListID DistList_ID;
        public string DLName = string.Empty;
        public string Location = string.Empty;

        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Note item
    /// </summary>
    [Serializable]
    public class NoteItem : GenericMessageItem
    {
        public NoteID Note_ID;

        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Task item
    /// </summary>
    [Serializable]
    public class TaskItem : GenericMessageItem
    {
        public TaskID Task_ID;
        public string Status = string.Empty;
        public DateTime DueDate;

        public override bool Clone(object source) { return CopyFields(source); }
    }

    /// <summary>
    /// Journal item
    /// </summary>
    [Serializable]
    public class JournalItem : GenericMessageItem
    {
        public JournalID Journal_ID;
        public DateTime Start;
        public int Duration;

        public override bool Clone(object source) { return CopyFields(source); }
    }
}
