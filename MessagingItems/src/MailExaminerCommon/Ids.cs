using System;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Identifies a mailbox of a reader
    /// </summary>
    [Serializable]
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;
    }

    /// <summary>
    /// Identifies a folder of a mailbox
    /// </summary>
    [Serializable]
    public class FolderID
    {
        /// <summary>
        /// Must be set before GetUniqueFolderID is called, since a null mailbox id throws
        /// NullReferenceException there.
        /// </summary>
        public MailboxID m_objMailboxId;
        public string m_strFolderID;
        public FolderType m_FolderType;

        /// <summary>
        /// Reader id, folder id and mailbox id joined by '_', the mailbox id last
        /// </summary>
        public string GetUniqueFolderID()
        {
            // Example: reader "R1", folder "17" and mailbox "M2" give "R1_17_M2".
            return m_objMailboxId.m_strReaderID + "_" + m_strFolderID + "_" + m_objMailboxId.m_strMailboxID;
        }
    }

    /// <summary>
    /// Base of the ids of all items: the folder the item is in and its own id
    /// </summary>
    [Serializable]
    public class GenericItemID
    {
        public FolderID m_objFolderID;
        public string m_strItemID;
    }

    /// <summary>
    /// The empty subclasses give each item kind its own id type, so each IReader2 getter accepts
    /// only the id of its own kind.
    /// </summary>
    [Serializable]
    public class MailID : GenericItemID { }

    [Serializable]
    public class AppointmentID : GenericItemID { }

    [Serializable]
    public class ContactID : GenericItemID { }

    [Serializable]
    public class DistributionListID : GenericItemID { }

    [Serializable]
    public class NoteID : GenericItemID { }

    [Serializable]
    public class TaskID : GenericItemID { }

    [Serializable]
    public class JournalID : GenericItemID { }

    /// <summary>
    /// Identifies an attachment: its item and its index in the item
    /// </summary>
    [Serializable]
    public class AttachmentID
    {
        /// <summary>
        /// Typed as the base, so it can hold the id of any item kind.
        /// </summary>
        public GenericItemID m_objItemID;
        public int m_iAttachmentIndex;
    }
}
