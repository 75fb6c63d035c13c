/*
 * Reads a PST or OST mailbox through libpff handles and turns its folders and messages into the
 * Mailbox, Folder and item objects of the reader interfaces. Scan walks the whole folder tree once
 * under m_objLock into a list and raises the mailbox. It then opens each folder in turn, reads its
 * messages one at a time under the lock and raises each one outside it, checking the volatile stop
 * flag between items and between folders. The Get methods reopen a single item or attachment by
 * the numeric libpff identifier its id stores as text. Outside the constructor, libpff is called
 * only while m_objLock is held, and the file handle m_File is released by Dispose or the
 * finalizer, after which reads yield nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Reads a PST or OST file through libpff. Events are raised synchronously on the calling
    /// thread; libpff is only called under a lock, which is never held while an event is raised,
    /// so handlers may call back into the reader from any thread.
    /// </summary>
    public class SysReader2 : IReader2, IReader, IDisposable
    {
        #region Constants
        /// <summary>
        /// Class name passed to the exception logger with each logged error.
        /// </summary>
        private const string CLASS_NAME = "SysReader2";

        /// <summary>
        /// Property ids passed to the LibPff GetString, GetInt and GetTime helpers when reading the
        /// store, folders, messages and attachments.
        /// </summary>
        private const uint PR_MESSAGE_CLASS = 0x001a;
        private const uint PR_SUBJECT = 0x0037;
        private const uint PR_CLIENT_SUBMIT_TIME = 0x0039;
        private const uint PR_SENDER_NAME = 0x0c1a;
        private const uint PR_SENDER_ADDRTYPE = 0x0c1e;
        private const uint PR_SENDER_EMAIL_ADDRESS = 0x0c1f;
        private const uint PR_DISPLAY_CC = 0x0e03;
        private const uint PR_DISPLAY_TO = 0x0e04;
        private const uint PR_MESSAGE_DELIVERY_TIME = 0x0e06;
        private const uint PR_MESSAGE_FLAGS = 0x0e07;
        private const uint PR_MESSAGE_SIZE = 0x0e08;
        private const uint PR_ATTACH_SIZE = 0x0e20;
        private const uint PR_DISPLAY_NAME = 0x3001;
        private const uint PR_CREATION_TIME = 0x3007;
        private const uint PR_CONTAINER_CLASS = 0x3613;
        private const uint PR_ATTACH_FILENAME = 0x3704;
        private const uint PR_ATTACH_LONG_FILENAME = 0x3707;
        private const uint PR_BUSINESS_TELEPHONE_NUMBER = 0x3a08;
        private const uint PR_HOME_TELEPHONE_NUMBER = 0x3a09;
        private const uint PR_COMPANY_NAME = 0x3a16;
        private const uint PR_MOBILE_TELEPHONE_NUMBER = 0x3a1c;
        private const uint PR_BUSINESS_FAX_NUMBER = 0x3a24;
        private const uint PR_INTERNET_CPID = 0x3fde;
        private const uint PR_MESSAGE_CODEPAGE = 0x3ffd;
        private const uint PR_SENDER_SMTP_ADDRESS = 0x5d01;
        // named properties, by the ids libpff maps them to
        private const uint PID_LID_FILE_UNDER = 0x8005;
        /// <summary>
        /// Read as the distribution list name, with PR_DISPLAY_NAME used when it is empty.
        /// </summary>
        private const uint PID_LID_DISTRIBUTION_LIST_NAME = 0x8053;
        private const uint PID_LID_EMAIL1_EMAIL_ADDRESS = 0x8083;
        /// <summary>
        /// Task status number, turned into text through TASK_STATUS.
        /// </summary>
        private const uint PID_LID_TASK_STATUS = 0x8101;
        private const uint PID_LID_TASK_DUE_DATE = 0x8105;
        private const uint PID_LID_LOCATION = 0x8208;
        private const uint PID_LID_APPOINTMENT_START_WHOLE = 0x820d;
        private const uint PID_LID_APPOINTMENT_END_WHOLE = 0x820e;
        /// <summary>
        /// Journal start time and duration; a missing duration becomes 0.
        /// </summary>
        private const uint PID_LID_LOG_START = 0x8706;
        private const uint PID_LID_LOG_DURATION = 0x8707;

        /// <summary>
        /// Bit of PR_MESSAGE_FLAGS that marks a mail read; a mail whose flags lack it, or that has
        /// no flags, is UnRead.
        /// </summary>
        private const uint MSGFLAG_READ = 0x1;
        /// <summary>
        /// Indexed by the task status number: 0 gives "Not Started" and 2 gives "Completed"; a
        /// number of 5 or more, or no status at all, falls back to index 0.
        /// </summary>
        private static readonly string[] TASK_STATUS = { "Not Started", "In Progress", "Completed", "Waiting", "Deferred" };
        #endregion

        #region Member Variables
        /// <summary>
        /// Every public method catches its exceptions and writes them here instead of throwing.
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Guards m_File and every libpff call made after construction, including CloseFile, so
        /// Dispose on another thread waits for the item being read instead of closing the file
        /// under it.
        /// </summary>
        private readonly object m_objLock = new object();
        /// <summary>
        /// Fixed for the life of the reader; written into the MailboxID as reader id and into each
        /// .eml file name.
        /// </summary>
        private readonly Guid m_Guid = Guid.NewGuid();
        private readonly string m_strSourcePath;
        private readonly string m_strDestinationPath;
        /// <summary>
        /// libpff file handle; IntPtr.Zero when the file could not be opened or after CloseFile,
        /// which Scan, OpenItem and the item loop check before touching libpff.
        /// </summary>
        private IntPtr m_File = IntPtr.Zero;
        /// <summary>
        /// Set by StopProcess and cleared at the start of Scan and GetFolderItems; volatile because
        /// the item and folder loops read it while another thread may set it.
        /// </summary>
        private volatile bool m_bStop;
        #endregion

        #region Events
        /// <summary>
        /// Scan raises eGetMailbox once, then for each folder eGetPercentage, eGetFolder, the item
        /// events and eFolderItemsCompletion, and finally eGetPercentage with 100 unless stopped.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event FolderFound eGetFolder;
        public event UpdatePercentage eGetPercentage;
        public event MailFound eGetMail;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;
        public event DistributionListFound eventDistListFound;
        #endregion

        #region Constructor
        /// <summary>
        /// Opens the mail file p_objParam.m_strSourcePath; a file libpff cannot open is only logged
        /// </summary>
        /// <param name="p_objParam">the mail file and the folder for the .eml files of the mails</param>
        public SysReader2(CreateParam p_objParam)
        {
            // A null destination becomes empty, so Path.Combine of the .eml path yields a bare
            // file name.
            m_strSourcePath = p_objParam.m_strSourcePath;
            m_strDestinationPath = p_objParam.m_strDestinationPath ?? string.Empty;
            try
            {
                IntPtr l_File;
                // libpff calls return 1 on success; the file must exist and a handle must be
                // initialised before it can be opened.
                if (File.Exists(m_strSourcePath) && LibPff.libpff_file_initialize(out l_File, IntPtr.Zero) == 1)
                {
                    // libpff takes the path as NUL-terminated UTF-8 bytes, hence the appended
                    // "\0"; on open failure the initialised handle is freed so it does not leak,
                    // and m_File stays IntPtr.Zero.
                    if (LibPff.libpff_file_open(l_File, Encoding.UTF8.GetBytes(m_strSourcePath + "\0"), LibPff.OPEN_READ, IntPtr.Zero) == 1)
                        m_File = l_File;
                    else
                        LibPff.libpff_file_free(ref l_File, IntPtr.Zero);
                }
                // A missing file or a failing step leaves m_File at IntPtr.Zero; the reader still
                // exists, but Scan raises nothing and every Get returns null or 0.
                if (m_File == IntPtr.Zero)
                    m_objLogFile.LogError(CLASS_NAME, "SysReader2", "not a PST/OST file: " + m_strSourcePath);
            }
            catch (Exception ex)
            {
                // Any exception here is only logged, leaving m_File at IntPtr.Zero unless it was
                // already set.
                m_objLogFile.LogError(CLASS_NAME, "SysReader2", ex);
            }
        }

        /// <summary>
        /// Closes the file when the reader was not disposed
        /// </summary>
        ~SysReader2()
        {
            // Runs only when Dispose was not called, since Dispose suppresses finalization;
            // CloseFile does nothing once m_File is zero.
            CloseFile();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Path of the mail file
        /// </summary>
        public string m_strSrcFilePath
        {
            get { return m_strSourcePath; }
        }

        /// <summary>
        /// Id of this reader, the reader id of all its mailbox, folder and item ids
        /// </summary>
        public Guid m_ReaderGuid
        {
            get { return m_Guid; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the mailbox, then each folder below the root folder (parents first) with its
        /// items and its completion, and the percentage done; nothing for a file that is no PST/OST
        /// </summary>
        /// <param name="p_objScanParams">m_objCheckItemType.bChkAll decides whether items are raised</param>
        public void Scan(ScanParams p_objScanParams)
        {
            try
            {
                // Clears any stop request left from an earlier run, so a StopProcess made before
                // Scan starts has no effect.
                m_bStop = false;
                // A file that could not be opened ends the scan with no events at all, not even
                // the mailbox or 100 percent.
                if (m_File == IntPtr.Zero)
                    return;

                // With no params, no item-type check, or bChkAll set, every kind is raised. With
                // bChkAll false every kind is off: folders are still walked and items still read,
                // but none is raised and each completion count is 0.
                bool l_bAll = p_objScanParams == null || p_objScanParams.m_objCheckItemType == null || p_objScanParams.m_objCheckItemType.bChkAll;
                scanObject l_objScan = CreateScanObject(l_bAll);
                List<Folder> l_lstFolders = new List<Folder>();
                Mailbox l_objMailbox;
                // The whole folder tree is read in one locked step and kept as managed Folder
                // objects, so no handle from the tree walk is held across the events that follow.
                lock (m_objLock)
                {
                    l_objMailbox = ReadMailbox(l_lstFolders);
                }
                // Raised outside the lock, before any folder, with MailboxID holding the root
                // folder identifier.
                eGetMailbox?.Invoke(l_objMailbox);

                // Folders come in the order AddSubFolders added them, so each parent is raised
                // before its sub folders.
                for (int l_iIndex = 0; l_iIndex < l_lstFolders.Count; l_iIndex++)
                {
                    // A stop between folders returns without a completion event or the final 100
                    // percent.
                    if (m_bStop)
                        return;
                    // Percentage of folders started, in integer steps: with 4 folders the values
                    // are 0, 25, 50 and 75 before the 100 after the loop; with 3 they are 0, 33
                    // and 66.
                    eGetPercentage?.Invoke(l_iIndex * 100 / l_lstFolders.Count);
                    Folder l_objFolder = l_lstFolders[l_iIndex];
                    eGetFolder?.Invoke(l_objFolder);
                    // Scan never reads attachment data; attachments are listed with name and size
                    // only.
                    int l_iItems = RaiseFolderItems(l_objFolder.m_objFolderID, l_objScan, false);
                    // A stop during the folder's items skips its completion event, so a handler
                    // never gets a count for a partly raised folder.
                    if (m_bStop)
                        return;
                    // The count is of items raised, not of items in the folder, so kinds that are
                    // turned off are not counted.
                    eFolderItemsCompletion?.Invoke(new ClsFolderCompletion { m_objFolderID = l_objFolder.m_objFolderID, m_uiFolderItemsCnt = (uint)l_iItems });
                }
                eGetPercentage?.Invoke(100);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Scan", ex);
            }
        }

        /// <summary>
        /// Clears the stop request
        /// </summary>
        public void Reset()
        {
            try
            {
                // Does not restart a stopped Scan; a new Scan or GetFolderItems clears the flag
                // anyway.
                m_bStop = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Reset", ex);
            }
        }

        /// <summary>
        /// Makes a running Scan or GetFolderItems return after the item or folder at hand
        /// </summary>
        public void StopProcess()
        {
            try
            {
                // Takes effect at the next check in the item loop or between folders; the item
                // being read or raised at that moment is finished first.
                m_bStop = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopProcess", ex);
            }
        }

        /// <summary>
        /// Raises the items of a folder again
        /// </summary>
        /// <param name="p_objParams">whether attachment data is read</param>
        /// <param name="p_objFolderID">the folder, as raised by Scan</param>
        /// <returns>how many items were raised</returns>
        public int GetFolderItems(GetParams p_objParams, FolderID p_objFolderID)
        {
            try
            {
                // Clears a previous stop so this call reads the folder from its first item.
                m_bStop = false;
                // Every item kind is raised here, whatever filter an earlier scan used, and
                // attachment data is read unless the request's filter excludes all attachments.
                return RaiseFolderItems(p_objFolderID, CreateScanObject(true), WithAttachmentData(p_objParams));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFolderItems", ex);
            }
            // Reached only after a logged exception; an unknown folder gives 0 through
            // RaiseFolderItems instead.
            return 0;
        }

        /// <summary>
        /// Reads a mail
        /// </summary>
        public Mail GetMail(GetParams p_objParams, MailID p_objID)
        {
            try
            {
                // The MailID decides the kind that is read, so the result is a Mail whatever the
                // stored message class; null when the identifier does not open.
                return ReadItem(p_objID, p_objParams) as Mail;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMail", ex);
            }
            // Null after a logged exception, as for the other Get methods.
            return null;
        }

        /// <summary>
        /// Reads a calendar item
        /// </summary>
        public AppointmentItem GetCalendar(GetParams p_objParams, AppointmentID p_objID)
        {
            try
            {
                // Read as an appointment because the id is an AppointmentID; null when the
                // identifier does not open.
                return ReadItem(p_objID, p_objParams) as AppointmentItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCalendar", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a contact
        /// </summary>
        public ContactItem GetContact(GetParams p_objParams, ContactID p_objID)
        {
            try
            {
                return ReadItem(p_objID, p_objParams) as ContactItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetContact", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a distribution list
        /// </summary>
        public DistListItem GetDistributionList(GetParams p_objParams, DistributionListID p_objID)
        {
            try
            {
                return ReadItem(p_objID, p_objParams) as DistListItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDistributionList", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a note
        /// </summary>
        public NoteItem GetNote(GetParams p_objParams, NoteID p_objID)
        {
            try
            {
                return ReadItem(p_objID, p_objParams) as NoteItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNote", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a task
        /// </summary>
        public TaskItem GetTask(GetParams p_objParams, TaskID p_objID)
        {
            try
            {
                return ReadItem(p_objID, p_objParams) as TaskItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTask", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a journal item
        /// </summary>
        public JournalItem GetJournal(GetParams p_objParams, JournalID p_objID)
        {
            try
            {
                return ReadItem(p_objID, p_objParams) as JournalItem;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetJournal", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads an attachment with its data
        /// </summary>
        /// <param name="p_objAttachmentID">the item and the index of the attachment</param>
        /// <returns>the attachment, AsArray holding its bytes; null when not found</returns>
        public Attachment GetAttachment(AttachmentID p_objAttachmentID)
        {
            try
            {
                // The attachment is found by its item's identifier and by its index in that
                // message, as ReadAttachments numbered it; the folder in the id is not used.
                lock (m_objLock)
                {
                    IntPtr l_Message = OpenItem(p_objAttachmentID.m_objItemID.m_strItemID);
                    IntPtr l_Attachment = IntPtr.Zero;
                    try
                    {
                        // An index the message lacks makes libpff_message_get_attachment return
                        // something other than 1, giving null.
                        if (l_Message != IntPtr.Zero
                            && LibPff.libpff_message_get_attachment(l_Message, p_objAttachmentID.m_iAttachmentIndex, out l_Attachment, IntPtr.Zero) == 1)
                            return ReadAttachment(l_Attachment, p_objAttachmentID, true);
                    }
                    finally
                    {
                        // Both handles are freed under the lock on every path, after
                        // ReadAttachment has copied the data out: the attachment first, then the
                        // message it came from.
                        LibPff.Free(ref l_Attachment);
                        LibPff.Free(ref l_Message);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", ex);
            }
            // Null when the item or attachment is missing, or after a logged exception.
            return null;
        }

        /// <summary>
        /// Closes the mail file
        /// </summary>
        public void Dispose()
        {
            try
            {
                // CloseFile waits for any item being read under the lock, so the file is not
                // closed during a libpff call.
                CloseFile();
                // The file is already closed, so the finalizer need not run.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Dispose", ex);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Closes and frees the libpff file
        /// </summary>
        private void CloseFile()
        {
            lock (m_objLock)
            {
                // A second call, or a file that was never opened, does nothing.
                if (m_File != IntPtr.Zero)
                {
                    LibPff.libpff_file_close(m_File, IntPtr.Zero);
                    LibPff.libpff_file_free(ref m_File, IntPtr.Zero);
                    // Cleared after freeing so later reads see no file: the item loop breaks on it
                    // and OpenItem returns IntPtr.Zero.
                    m_File = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Which item kinds are raised
        /// </summary>
        private static scanObject CreateScanObject(bool p_bAll)
        {
            // One flag sets every kind: true raises all seven item kinds and false raises none; no
            // mix of kinds is built here.
            return new scanObject
            {
                m_bMail = p_bAll, m_bCalendar = p_bAll, m_bContact = p_bAll, m_bTask = p_bAll,
                m_bJournal = p_bAll, m_bNote = p_bAll, m_bDistList = p_bAll
            };
        }

        /// <summary>
        /// Whether a request reads attachment data
        /// </summary>
        private static bool WithAttachmentData(GetParams p_objParams)
        {
            // Data is read unless an attachment filter is given with ExcludeAll set; a null
            // request or a null filter means data is read.
            return p_objParams == null || p_objParams.AttachFilter == null || !p_objParams.AttachFilter.ExcludeAll;
        }

        /// <summary>
        /// The item of a libpff identifier (caller holds the lock and frees it), IntPtr.Zero when not found
        /// </summary>
        private IntPtr OpenItem(string p_strIdentifier)
        {
            uint l_uiIdentifier;
            IntPtr l_Item;
            // Ids carry the libpff identifier as decimal text, so "1234" parses to 1234. Text that
            // is not a uint, a closed file, or a lookup not returning 1 gives IntPtr.Zero.
            if (m_File == IntPtr.Zero || !uint.TryParse(p_strIdentifier, out l_uiIdentifier)
                || LibPff.libpff_file_get_item_by_identifier(m_File, l_uiIdentifier, out l_Item, IntPtr.Zero) != 1)
                return IntPtr.Zero;
            return l_Item;
        }

        /// <summary>
        /// The mailbox, and all folders below the root folder in p_lstFolders (caller holds the lock)
        /// </summary>
        private Mailbox ReadMailbox(List<Folder> p_lstFolders)
        {
            // The mailbox id carries this reader's Guid; its mailbox id part is filled in below
            // once the root is known.
            Mailbox l_objMailbox = new Mailbox { m_objMailboxID = new MailboxID { m_strReaderID = m_Guid.ToString() } };
            IntPtr l_Store = IntPtr.Zero;
            IntPtr l_Root = IntPtr.Zero;
            try
            {
                if (LibPff.libpff_file_get_message_store(m_File, out l_Store, IntPtr.Zero) == 1)
                    l_objMailbox.m_strMailboxName = LibPff.GetString(l_Store, PR_DISPLAY_NAME);
                if (string.IsNullOrEmpty(l_objMailbox.m_strMailboxName))
                    l_objMailbox.m_strMailboxName = Path.GetFileNameWithoutExtension(m_strSourcePath);

                // Stays 0 when the root folder cannot be opened; then no folders are added and the
                // mailbox id is "0".
                uint l_uiRootID = 0;
                if (LibPff.libpff_file_get_root_folder(m_File, out l_Root, IntPtr.Zero) == 1)
                {
                    LibPff.libpff_item_get_identifier(l_Root, out l_uiRootID, IntPtr.Zero);
                    // The root itself is not listed; its sub folders get a null parent id and
                    // paths built from an empty parent path.
                    AddSubFolders(l_Root, null, string.Empty, l_objMailbox.m_objMailboxID, p_lstFolders);
                }
                l_objMailbox.m_objMailboxID.m_strMailboxID = l_uiRootID.ToString();
            }
            finally
            {
                // Store and root handles are freed even if reading the tree throws; the caller's
                // lock is still held here.
                LibPff.Free(ref l_Store);
                LibPff.Free(ref l_Root);
            }
            return l_objMailbox;
        }

        /// <summary>
        /// Adds the sub folders of a folder and theirs, each before its own sub folders
        /// </summary>
        private static void AddSubFolders(IntPtr p_Folder, FolderID p_objParentID, string p_strParentPath, MailboxID p_objMailboxID, List<Folder> p_lstFolders)
        {
            int l_iCount;
            // A folder whose sub folder count cannot be read adds nothing, so its subtree is
            // skipped.
            if (LibPff.libpff_folder_get_number_of_sub_folders(p_Folder, out l_iCount, IntPtr.Zero) != 1)
                return;
            for (int l_iIndex = 0; l_iIndex < l_iCount; l_iIndex++)
            {
                IntPtr l_SubFolder;
                // A sub folder that cannot be opened is skipped along with everything below it;
                // later siblings are still read.
                if (LibPff.libpff_folder_get_sub_folder(p_Folder, l_iIndex, out l_SubFolder, IntPtr.Zero) != 1)
                    continue;
                try
                {
                    uint l_uiIdentifier;
                    LibPff.libpff_item_get_identifier(l_SubFolder, out l_uiIdentifier, IntPtr.Zero);
                    Folder l_objFolder = new Folder();
                    l_objFolder.m_strFolderName = LibPff.GetFolderName(l_SubFolder);
                    // The container class sets the folder type, which is also copied into the
                    // folder's id.
                    l_objFolder.m_FolderType = GetFolderType(LibPff.GetString(l_SubFolder, PR_CONTAINER_CLASS));
                    l_objFolder.m_objFolderID = new FolderID { m_objMailboxId = p_objMailboxID, m_strFolderID = l_uiIdentifier.ToString(), m_FolderType = l_objFolder.m_FolderType };
                    l_objFolder.m_objParentFolderID = p_objParentID;
                    // Paths join names with backslashes from the top: a root child Inbox gets
                    // \Inbox, and its child Sub gets \Inbox\Sub.
                    l_objFolder.m_folderPath = p_strParentPath + "\\" + l_objFolder.m_strFolderName;
                    p_lstFolders.Add(l_objFolder);
                    // Recursing after Add gives depth-first order with each folder before its sub
                    // folders, which Scan relies on to raise parents first; this handle stays open
                    // until its subtree is done.
                    AddSubFolders(l_SubFolder, l_objFolder.m_objFolderID, l_objFolder.m_folderPath, p_objMailboxID, p_lstFolders);
                }
                finally
                {
                    LibPff.Free(ref l_SubFolder);
                }
            }
        }

        /// <summary>
        /// The folder type of a container class
        /// </summary>
        private static FolderType GetFolderType(string p_strContainerClass)
        {
            // Prefix match ignoring case, so IPF.Appointment and any class starting with it is a
            // calendar.
            if (p_strContainerClass.StartsWith("IPF.Appointment", StringComparison.OrdinalIgnoreCase))
                return FolderType.Microsoft_Outlook_calendar;
            if (p_strContainerClass.StartsWith("IPF.Contact", StringComparison.OrdinalIgnoreCase))
                return FolderType.Microsoft_Outlook_contact;
            if (p_strContainerClass.StartsWith("IPF.StickyNote", StringComparison.OrdinalIgnoreCase))
                return FolderType.Microsoft_Outlook_notes;
            if (p_strContainerClass.StartsWith("IPF.Task", StringComparison.OrdinalIgnoreCase))
                return FolderType.Microsoft_Outlook_tasks;
            if (p_strContainerClass.StartsWith("IPF.Journal", StringComparison.OrdinalIgnoreCase))
                return FolderType.Microsoft_Outlook_journal;
            // Mail folders, an empty class and any other unmatched class fall back to the inbox
            // type.
            return FolderType.Microsoft_Outlook_inbox;
        }

        /// <summary>
        /// The id of the kind of item its message class names
        /// </summary>
        private static GenericItemID CreateItemID(string p_strMessageClass)
        {
            // Prefix match ignoring case, e.g. IPM.Schedule.Meeting.Request gives an AppointmentID
            // and IPM.Contact.X gives a ContactID.
            Func<string, bool> l_IsClass = p_strPrefix => p_strMessageClass.StartsWith(p_strPrefix, StringComparison.OrdinalIgnoreCase);
            if (l_IsClass("IPM.Appointment") || l_IsClass("IPM.Schedule.Meeting"))
                return new AppointmentID();
            if (l_IsClass("IPM.Contact"))
                return new ContactID();
            if (l_IsClass("IPM.DistList"))
                return new DistributionListID();
            if (l_IsClass("IPM.StickyNote"))
                return new NoteID();
            if (l_IsClass("IPM.Task"))
                return new TaskID();
            if (l_IsClass("IPM.Activity"))
                return new JournalID();
            // IPM.Note and every class not matched above, including an empty one, are read as
            // mail.
            return new MailID();
        }

        /// <summary>
        /// Reads the items of a folder one by one and raises each (the lock is held only while reading)
        /// </summary>
        /// <returns>how many items were raised</returns>
        private int RaiseFolderItems(FolderID p_objFolderID, scanObject p_objScan, bool p_bAttachmentData)
        {
            IntPtr l_Folder;
            int l_iCount = 0;
            int l_iRaised = 0;
            // The folder is opened and counted under the lock, and its handle is kept open across
            // the loop while the lock is released between items.
            lock (m_objLock)
            {
                l_Folder = OpenItem(p_objFolderID.m_strFolderID);
                // An unknown folder, or one whose message count cannot be read, raises no items
                // and returns 0.
                if (l_Folder == IntPtr.Zero || LibPff.libpff_folder_get_number_of_sub_messages(l_Folder, out l_iCount, IntPtr.Zero) != 1)
                    l_iCount = 0;
            }
            try
            {
                // The stop flag is checked before each item, so a stop ends the loop after the
                // current item has been raised.
                for (int l_iIndex = 0; l_iIndex < l_iCount && !m_bStop; l_iIndex++)
                {
                    GenericMessageItem l_objItem = null;
                    // Each item is read under its own short lock and raised after the lock is
                    // released, so handlers, even on other threads, can call Get methods or
                    // StopProcess, and Dispose can run between items.
                    lock (m_objLock)
                    {
                        // If Dispose closed the file between items, reading stops; the items
                        // already raised still count.
                        if (m_File == IntPtr.Zero)
                            break;
                        IntPtr l_Message;
                        // A message that cannot be opened is skipped and not counted.
                        if (LibPff.libpff_folder_get_sub_message(l_Folder, l_iIndex, out l_Message, IntPtr.Zero) == 1)
                        {
                            try
                            {
                                uint l_uiIdentifier;
                                LibPff.libpff_item_get_identifier(l_Message, out l_uiIdentifier, IntPtr.Zero);
                                // The message class picks the kind of id, and that id's type then
                                // picks what ReadItem reads.
                                GenericItemID l_objID = CreateItemID(LibPff.GetString(l_Message, PR_MESSAGE_CLASS));
                                l_objID.m_objFolderID = p_objFolderID;
                                l_objID.m_strItemID = l_uiIdentifier.ToString();
                                // Attachment data is read here only when asked for, so never
                                // during Scan.
                                l_objItem = ReadItem(l_Message, l_objID, p_bAttachmentData);
                            }
                            finally
                            {
                                LibPff.Free(ref l_Message);
                            }
                        }
                    }
                    // Only items whose kind the scan object turns on are raised and counted.
                    if (l_objItem != null && RaiseItem(l_objItem, p_objScan))
                        l_iRaised++;
                }
            }
            finally
            {
                // The folder handle is freed under the lock, also on a stop or when a handler
                // throws.
                lock (m_objLock)
                {
                    LibPff.Free(ref l_Folder);
                }
            }
            return l_iRaised;
        }

        /// <summary>
        /// Raises the event of the item's kind if the scan asks for that kind
        /// </summary>
        private bool RaiseItem(GenericMessageItem p_objItem, scanObject p_objScan)
        {
            // The first matching branch wins; an item whose kind is turned off returns false and
            // is not counted by RaiseFolderItems.
            if (p_objItem is Mail && p_objScan.m_bMail)
                eGetMail?.Invoke(p_objItem);
            else if (p_objItem is AppointmentItem && p_objScan.m_bCalendar)
                eventCalendarFound?.Invoke((AppointmentItem)p_objItem);
            else if (p_objItem is ContactItem && p_objScan.m_bContact)
                eventContactFound?.Invoke((ContactItem)p_objItem);
            else if (p_objItem is DistListItem && p_objScan.m_bDistList)
                eventDistListFound?.Invoke((DistListItem)p_objItem);
            else if (p_objItem is NoteItem && p_objScan.m_bNote)
                eventNoteFound?.Invoke((NoteItem)p_objItem);
            else if (p_objItem is TaskItem && p_objScan.m_bTask)
                eventTaskFound?.Invoke((TaskItem)p_objItem);
            else if (p_objItem is JournalItem && p_objScan.m_bJournal)
                eventJournalFound?.Invoke((JournalItem)p_objItem);
            else
                return false;
            // True as soon as a branch is taken, even when no handler is attached, since the
            // null-conditional Invoke does not affect the result.
            return true;
        }

        /// <summary>
        /// Reads the item of an id by its libpff identifier
        /// </summary>
        private GenericMessageItem ReadItem(GenericItemID p_objID, GetParams p_objParams)
        {
            // Reopens the message by its identifier; the id's own type decides the kind read, not
            // the stored message class.
            lock (m_objLock)
            {
                IntPtr l_Message = OpenItem(p_objID.m_strItemID);
                try
                {
                    // Attachment data follows the request's filter, as in GetFolderItems.
                    return l_Message == IntPtr.Zero ? null : ReadItem(l_Message, p_objID, WithAttachmentData(p_objParams));
                }
                finally
                {
                    // The message handle is freed before the lock is released, after all its
                    // properties have been copied into the item.
                    LibPff.Free(ref l_Message);
                }
            }
        }

        /// <summary>
        /// Reads a message as the kind of item its id names (caller holds the lock)
        /// </summary>
        private GenericMessageItem ReadItem(IntPtr p_Message, GenericItemID p_objID, bool p_bAttachmentData)
        {
            // Kind-specific properties are read first; the properties common to all kinds are read
            // below.
            GenericMessageItem l_objItem;
            if (p_objID is AppointmentID)
            {
                l_objItem = new AppointmentItem
                {
                    Appointment_ID = (AppointmentID)p_objID,
                    Location = LibPff.GetString(p_Message, PID_LID_LOCATION),
                    Start = LibPff.GetTime(p_Message, PID_LID_APPOINTMENT_START_WHOLE),
                    End = LibPff.GetTime(p_Message, PID_LID_APPOINTMENT_END_WHOLE)
                };
            }
            else if (p_objID is ContactID)
            {
                l_objItem = new ContactItem
                {
                    Contact_ID = (ContactID)p_objID,
                    FileAs = LibPff.GetString(p_Message, PID_LID_FILE_UNDER),
                    FullName = LibPff.GetString(p_Message, PR_DISPLAY_NAME),
                    CompanyName = LibPff.GetString(p_Message, PR_COMPANY_NAME),
                    Email1Address = LibPff.GetString(p_Message, PID_LID_EMAIL1_EMAIL_ADDRESS),
                    BusinessTelephoneNumber = LibPff.GetString(p_Message, PR_BUSINESS_TELEPHONE_NUMBER),
                    BusinessFaxNumber = LibPff.GetString(p_Message, PR_BUSINESS_FAX_NUMBER),
                    HomeTelephoneNumber = LibPff.GetString(p_Message, PR_HOME_TELEPHONE_NUMBER),
                    MobileTelephoneNumber = LibPff.GetString(p_Message, PR_MOBILE_TELEPHONE_NUMBER)
                };
            }
            else if (p_objID is DistributionListID)
            {
                // The list name falls back to the display name when it is empty.
                l_objItem = new DistListItem
                {
                    DistList_ID = (DistributionListID)p_objID,
                    DLName = FirstNonEmpty(LibPff.GetString(p_Message, PID_LID_DISTRIBUTION_LIST_NAME), LibPff.GetString(p_Message, PR_DISPLAY_NAME))
                };
            }
            else if (p_objID is NoteID)
            {
                l_objItem = new NoteItem { Note_ID = (NoteID)p_objID };
            }
            else if (p_objID is TaskID)
            {
                // A missing status counts as 0, giving Not Started.
                uint l_uiStatus = LibPff.GetInt(p_Message, PID_LID_TASK_STATUS) ?? 0;
                l_objItem = new TaskItem
                {
                    Task_ID = (TaskID)p_objID,
                    Status = l_uiStatus < TASK_STATUS.Length ? TASK_STATUS[l_uiStatus] : TASK_STATUS[0],
                    DueDate = LibPff.GetTime(p_Message, PID_LID_TASK_DUE_DATE)
                };
            }
            else if (p_objID is JournalID)
            {
                // Duration is cast to int; a missing value gives 0.
                l_objItem = new JournalItem
                {
                    Journal_ID = (JournalID)p_objID,
                    Start = LibPff.GetTime(p_Message, PID_LID_LOG_START),
                    Duration = (int)(LibPff.GetInt(p_Message, PID_LID_LOG_DURATION) ?? 0)
                };
            }
            else
            {
                // UnRead holds when MSGFLAG_READ is clear: flags 0x1 mean read, and 0x0 or missing
                // flags mean unread. The .eml path is built as destination\<reader
                // guid>_<identifier>.eml; this method writes no file.
                l_objItem = new Mail
                {
                    m_objMail_ID = (MailID)p_objID,
                    UnRead = ((LibPff.GetInt(p_Message, PR_MESSAGE_FLAGS) ?? 0) & MSGFLAG_READ) == 0,
                    ReceivedDateTime = LibPff.GetTime(p_Message, PR_MESSAGE_DELIVERY_TIME),
                    CC = LibPff.GetString(p_Message, PR_DISPLAY_CC),
                    m_strEMLFilePath = Path.Combine(m_strDestinationPath, m_Guid.ToString() + "_" + p_objID.m_strItemID + ".eml")
                };
            }

            // Set for every kind and copied into the item's IPM class type.
            l_objItem.IPMClass = LibPff.GetString(p_Message, PR_MESSAGE_CLASS);
            l_objItem.m_objIPMClassType.m_strMessageClass = l_objItem.IPMClass;
            l_objItem.Subject = LibPff.GetString(p_Message, PR_SUBJECT);
            // A subject starting with U+0001 loses its first two characters, so U+0001, one more
            // character, then "Hello" becomes "Hello"; any other subject is kept as read.
            if (l_objItem.Subject.Length >= 2 && l_objItem.Subject[0] == '\u0001')
                l_objItem.Subject = l_objItem.Subject.Substring(2);
            string l_strSender = LibPff.GetString(p_Message, PR_SENDER_EMAIL_ADDRESS);
            // For an EX sender type, the SMTP address property replaces the sender email address;
            // otherwise the email address is used as read.
            if (string.Equals(LibPff.GetString(p_Message, PR_SENDER_ADDRTYPE), "EX", StringComparison.OrdinalIgnoreCase))
                l_strSender = LibPff.GetString(p_Message, PR_SENDER_SMTP_ADDRESS);
            // When the chosen address is empty, the sender's display name is used, else an empty
            // string.
            l_objItem.SenderEmailAddress = FirstNonEmpty(l_strSender, LibPff.GetString(p_Message, PR_SENDER_NAME));
            l_objItem.To = LibPff.GetString(p_Message, PR_DISPLAY_TO);
            // Body text comes from the first usable body of plain text, HTML and RTF; see
            // ReadBody.
            l_objItem.Body = ReadBody(p_Message);
            l_objItem.SentOn = LibPff.GetTime(p_Message, PR_CLIENT_SUBMIT_TIME);
            l_objItem.CreationTime = LibPff.GetTime(p_Message, PR_CREATION_TIME);
            // Size falls back to 0 when the property is missing.
            l_objItem.Size = LibPff.GetInt(p_Message, PR_MESSAGE_SIZE) ?? 0;
            // Attachments are always listed, with their bytes only when p_bAttachmentData is set,
            // and the count comes from that list.
            l_objItem.Attachments = ReadAttachments(p_Message, p_objID, p_bAttachmentData);
            l_objItem.AttachmentCount = l_objItem.Attachments.Count;
            return l_objItem;
        }

        /// <summary>
        /// The plain-text body, else the text of the HTML body, else the text of the RTF body
        /// </summary>
        private static string ReadBody(IntPtr p_Message)
        {
            // A body of only whitespace counts as missing, so the HTML body is tried next.
            string l_strBody = LibPff.GetPlainTextBody(p_Message);
            if (!string.IsNullOrWhiteSpace(l_strBody))
                return l_strBody;
            byte[] l_byHtml = LibPff.GetHtmlBody(p_Message);
            if (l_byHtml != null)
            {
                // The HTML code page comes from PR_INTERNET_CPID, else PR_MESSAGE_CODEPAGE, else
                // 0, and is passed to BodyText.GetEncoding with UTF-8 as its fallback argument.
                int l_iCodePage = (int)(LibPff.GetInt(p_Message, PR_INTERNET_CPID) ?? LibPff.GetInt(p_Message, PR_MESSAGE_CODEPAGE) ?? 0);
                // Trailing NUL characters are trimmed before the markup is turned into text.
                return BodyText.HtmlToText(BodyText.GetEncoding(l_iCodePage, Encoding.UTF8).GetString(l_byHtml).TrimEnd('\0'));
            }
            byte[] l_byRtf = LibPff.GetRtfBody(p_Message);
            // RTF bytes are decoded with code page 28591 and trimmed of trailing NULs; an item
            // with none of the three bodies gets an empty string.
            return l_byRtf == null ? string.Empty : BodyText.RtfToText(Encoding.GetEncoding(28591).GetString(l_byRtf).TrimEnd('\0'));
        }

        /// <summary>
        /// The attachments of a message, with their data when p_bAttachmentData
        /// </summary>
        private static ArrayList ReadAttachments(IntPtr p_Message, GenericItemID p_objID, bool p_bAttachmentData)
        {
            ArrayList l_lstAttachments = new ArrayList();
            int l_iCount;
            // A message whose attachment count cannot be read gets an empty list, not null.
            if (LibPff.libpff_message_get_number_of_attachments(p_Message, out l_iCount, IntPtr.Zero) != 1)
                return l_lstAttachments;
            for (int l_iIndex = 0; l_iIndex < l_iCount; l_iIndex++)
            {
                IntPtr l_Attachment;
                // An attachment that cannot be opened is left out, so list positions can differ
                // from the libpff indexes kept in each id.
                if (LibPff.libpff_message_get_attachment(p_Message, l_iIndex, out l_Attachment, IntPtr.Zero) != 1)
                    continue;
                try
                {
                    // The id keeps the libpff index, which GetAttachment later uses to reopen this
                    // attachment.
                    AttachmentID l_objID = new AttachmentID { m_objItemID = p_objID, m_iAttachmentIndex = l_iIndex };
                    l_lstAttachments.Add(ReadAttachment(l_Attachment, l_objID, p_bAttachmentData));
                }
                finally
                {
                    // Each attachment handle is freed in finally, once its data has been read.
                    LibPff.Free(ref l_Attachment);
                }
            }
            return l_lstAttachments;
        }

        /// <summary>
        /// An attachment: name, size and, when p_bData, its bytes
        /// </summary>
        private static Attachment ReadAttachment(IntPtr p_Attachment, AttachmentID p_objID, bool p_bData)
        {
            Attachment l_objAttachment = new Attachment { m_objAttachmentID = p_objID };
            // The name is the long file name, else the short one, else the display name, else
            // empty.
            l_objAttachment.FileName = FirstNonEmpty(LibPff.GetString(p_Attachment, PR_ATTACH_LONG_FILENAME),
                LibPff.GetString(p_Attachment, PR_ATTACH_FILENAME), LibPff.GetString(p_Attachment, PR_DISPLAY_NAME));
            ulong l_ulSize;
            // Size is libpff's data size when it can report one, else PR_ATTACH_SIZE, else 0.
            l_objAttachment.Size = LibPff.libpff_attachment_get_data_size(p_Attachment, out l_ulSize, IntPtr.Zero) == 1
                ? (long)l_ulSize : LibPff.GetInt(p_Attachment, PR_ATTACH_SIZE) ?? 0;
            // Bytes are read only on request; AsArray is not assigned otherwise.
            if (p_bData)
                l_objAttachment.AsArray = LibPff.ReadAttachmentData(p_Attachment);
            return l_objAttachment;
        }

        /// <summary>
        /// The first value that is not empty
        /// </summary>
        private static string FirstNonEmpty(params string[] p_strValues)
        {
            // Null and empty values are skipped, but whitespace counts as a value; e.g. (null, "",
            // "a") gives "a".
            foreach (string l_strValue in p_strValues)
                if (!string.IsNullOrEmpty(l_strValue))
                    return l_strValue;
            // No values, or none that are non-empty, gives string.Empty, never null.
            return string.Empty;
        }
        #endregion
    }
}
