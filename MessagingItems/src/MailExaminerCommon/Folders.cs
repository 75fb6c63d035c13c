using System;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Kind of a folder, from the kind of items it holds
    /// </summary>
    public enum FolderType
    {
        /// <summary>
        /// Members without a value count on from the one before. Inserting or moving a member
        /// changes every later number, so a stored or compared value would then name another type.
        /// </summary>
        Outlook_PersonalFolder = 0,
        Microsoft_Outlook_inbox,
        Microsoft_Outlook_outbox,
        Microsoft_Outlook_calendar,
        Microsoft_Outlook_contact,
        SMALLICONCONTACT,
        Microsoft_Outlook_notes,
        Microsoft_Outlook_tasks,
        Microsoft_Outlook_journal
    }

    /// <summary>
    /// Scan mode: Foreground fills the item lists while scanning
    /// </summary>
    public enum ScanType
    {
        Quick = 0,
        Foreground = 1
    }

    /// <summary>
    /// Reading mode of a reader request
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Values are implicit, 0 to 3 in this order.
        /// </summary>
        Load,
        READERONLY,
        RTF,
        EM_UNDELETE
    }

    /// <summary>
    /// A mailbox found in a mail file
    /// </summary>
    [Serializable]
    public class Mailbox
    {
        /// <summary>
        /// Serialized data holds the field names, so renaming a field breaks reading data that was
        /// serialized before.
        /// </summary>
        public MailboxID m_objMailboxID;
        public string m_strMailboxName;
    }

    /// <summary>
    /// A folder found in a mailbox
    /// </summary>
    [Serializable]
    public class Folder
    {
        public FolderID m_objFolderID;
        /// <summary>
        /// Id of the parent folder, null for a top folder of the mailbox
        /// </summary>
        public FolderID m_objParentFolderID;
        public string m_strFolderName;
        /// <summary>
        /// Path of the folder in the mailbox, names joined by '\'
        /// </summary>
        public string m_folderPath;
        public FolderType m_FolderType;
    }

    /// <summary>
    /// Raised when all items of a folder were found
    /// </summary>
    public class ClsFolderCompletion
    {
        /// <summary>
        /// Held as object, so a handler casts it to the id type the reader put in.
        /// </summary>
        public object m_objFolderID;
        /// <summary>
        /// Unsigned: zero for an empty folder, never negative.
        /// </summary>
        public uint m_uiFolderItemsCnt;
    }

    /// <summary>
    /// Which attachments a request reads
    /// </summary>
    public class AttachFilterOptions
    {
        public bool ExcludeAll;
    }

    /// <summary>
    /// Parameters of a reader request
    /// </summary>
    public class GetParams
    {
        public Mode EnumMode;
        public AttachFilterOptions AttachFilter;
    }

    /// <summary>
    /// Which item kinds a scan raises
    /// </summary>
    public class CheckItemType
    {
        public bool bChkAll;
    }

    /// <summary>
    /// Parameters of a scan
    /// </summary>
    public class ScanParams
    {
        public ScanType m_ScanType;
        public int m_iLevel;
        public Mode m_Mode;
        public CheckItemType m_objCheckItemType;
        public object m_objFilter;

        /// <summary>
        /// Stores the arguments as given. A null p_CheckItemType or p_objFilter is kept, not
        /// replaced.
        /// </summary>
        public ScanParams(ScanType p_ScanType, int p_iLevel, Mode p_Mode, CheckItemType p_CheckItemType, object p_objFilter)
        {
            m_ScanType = p_ScanType;
            m_iLevel = p_iLevel;
            m_Mode = p_Mode;
            m_objCheckItemType = p_CheckItemType;
            m_objFilter = p_objFilter;
        }
    }

    /// <summary>
    /// Parameters a reader is created with: the mail file and where it keeps its temporary files
    /// </summary>
    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDestinationPath;
    }
}
