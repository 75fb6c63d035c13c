/*
 * Loads the PST/OST reader plug-in through ReaderManager from the Plugins folder, scans the test
 * files in the foreground and checks what the scan raises. Each test builds a reader with
 * CreateReader, and Scan attaches a ScanLog to its events before starting, so the log records the
 * mailbox, the folders, per-folder counts, the items and the progress in the order they are
 * raised. The tests then compare the log with the files' known contents and use the IDs it
 * gathered to read single items, attachment bytes and folder contents back from the same reader.
 * Other tests cover stopping a scan from inside an event and a file that is not a personal folders
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The PST/OST reader plug-in, loaded from the Plugins folder as ViewManager.Scan loads it
    /// </summary>
    public class ReaderTests
    {
        /// <summary>
        /// Passed to the factory beside the CreateParam, and the same value is used for every
        /// reader these tests build.
        /// </summary>
        private const string READER_ID = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        /// <summary>
        /// What one scan raised, in order
        /// </summary>
        private class ScanLog
        {
            public readonly List<string> Events = new List<string>();
            public readonly List<Folder> Folders = new List<Folder>();
            public readonly List<GenericMessageItem> Items = new List<GenericMessageItem>();
            /// <summary>
            /// Item count per folder, keyed by the folder's m_strFolderID and filled by
            /// eFolderItemsCompletion; a second completion for the same ID overwrites the first.
            /// </summary>
            public readonly Dictionary<string, uint> Counts = new Dictionary<string, uint>();
            /// <summary>
            /// Set by eGetMailbox and stays null when the scan raises none, as with the non-PST
            /// file.
            /// </summary>
            public Mailbox Mailbox;

            /// <summary>
            /// Subscribes before the scan starts, because anything raised before a handler is added
            /// is missed. Every item kind lands in the one Items list, so tests pick kinds with
            /// OfType.
            /// </summary>
            public ScanLog(IReader2 p_objReader)
            {
                p_objReader.eGetMailbox += p_obj => { Mailbox = (Mailbox)p_obj; Events.Add("mailbox"); };
                p_objReader.eGetFolder += p_obj => { Folders.Add((Folder)p_obj); Events.Add("folder"); };
                p_objReader.eGetPercentage += p_iPercent => Events.Add(p_iPercent + "%");
                // The completion carries the folder ID as an object, so it is cast to FolderID to
                // read the string used as the key.
                p_objReader.eFolderItemsCompletion += p_obj => { Counts[((FolderID)p_obj.m_objFolderID).m_strFolderID] = p_obj.m_uiFolderItemsCnt; Events.Add("completion"); };
                p_objReader.eGetMail += p_obj => Items.Add((Mail)p_obj);
                p_objReader.eventCalendarFound += Items.Add;
                p_objReader.eventContactFound += Items.Add;
                p_objReader.eventDistListFound += Items.Add;
                p_objReader.eventNoteFound += Items.Add;
                p_objReader.eventTaskFound += Items.Add;
                p_objReader.eventJournalFound += Items.Add;
            }

            public Folder Folder(string p_strPath)
            {
                // Single throws unless exactly one folder has this path, so callers give the full
                // path with its leading backslash.
                return Folders.Single(p_objFolder => p_objFolder.m_folderPath == p_strPath);
            }
        }

        private static string TestFile(string p_strName)
        {
            DirectoryInfo l_objDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test output directory to the first ancestor that holds a testdata
            // folder; with none, Parent becomes null past the root and the loop throws.
            while (!Directory.Exists(Path.Combine(l_objDir.FullName, "testdata")))
                l_objDir = l_objDir.Parent;
            return Path.Combine(l_objDir.FullName, "testdata", "package", "example", "testdata", p_strName);
        }

        private static IReader2 CreateReader(string p_strPath)
        {
            CreateParam l_objParam = new CreateParam { m_strSourcePath = p_strPath, m_strDestinationPath = Path.GetTempPath() };
            // ReaderManager loads SysReader2Helper.dll from the Plugins folder beside the test
            // binaries and asks its SysReader2Factory for a reader, which is cast to IReader2.
            return (IReader2)new TORTEZA.ReaderManager.ReaderManager().GetReader(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "SysReader2Helper.dll"),
                "SysReader2Factory", new object[] { l_objParam, READER_ID });
        }

        private static ScanLog Scan(IReader2 p_objReader)
        {
            ScanLog l_objLog = new ScanLog(p_objReader);
            // Every item type is checked in undelete mode; the tests read the log right after this
            // call, relying on a foreground scan being finished when Scan returns.
            p_objReader.Scan(new ScanParams(ScanType.Foreground, 1, Mode.EM_UNDELETE, new CheckItemType { bChkAll = true }, null));
            return l_objLog;
        }

        [Fact]
        public void ScanOfEnronRaisesTheMailboxAndEveryFolderWithItsItemCount()
        {
            IReader2 l_objReader = CreateReader(TestFile("enron.pst"));
            ScanLog l_objLog = Scan(l_objReader);

            const string MLOKAY = "\\Top of Personal Folders\\lokay-m\\MLOKAY (Non-Privileged)";
            string[] l_strExpected =
            {
                "\\SPAM Search Folder 2=0", "\\Top of Personal Folders=0", "\\Top of Personal Folders\\Deleted Items=0",
                "\\Top of Personal Folders\\lokay-m=0", MLOKAY + "=1", MLOKAY + "\\TW-Commercial Group=14",
                MLOKAY + "\\Systems=7", MLOKAY + "\\Sent Items=2", MLOKAY + "\\Personal=47", "\\Search Root=0"
            };
            // Folders must arrive in exactly this order, each paired with its completion count;
            // the counts 1+14+7+2+47 sum to 71, the number of scanned items checked next.
            Assert.Equal(l_strExpected, l_objLog.Folders.Select(p_objFolder => p_objFolder.m_folderPath + "=" + l_objLog.Counts[p_objFolder.m_objFolderID.m_strFolderID]));
            Assert.Equal(71, l_objLog.Items.Count);
            Assert.All(l_objLog.Items, p_objItem => Assert.IsType<Mail>(p_objItem));

            // The mailbox comes before everything else and the 100% progress after everything
            // else, so folders and completions all fall between them.
            Assert.Equal("mailbox", l_objLog.Events.First());
            Assert.Equal("100%", l_objLog.Events.Last());
            Assert.Equal("Personal folders", l_objLog.Mailbox.m_strMailboxName);
            // The mailbox ID takes the reader's GUID as its reader part, and its mailbox part has
            // no underscore, so a split at the last '_' cannot fall inside it.
            Assert.Equal(l_objReader.m_ReaderGuid.ToString(), l_objLog.Mailbox.m_objMailboxID.m_strReaderID);
            Assert.DoesNotContain("_", l_objLog.Mailbox.m_objMailboxID.m_strMailboxID);
            // Every folder holds the very same MailboxID object. A folder with no parent must have
            // a path with one backslash, and any other folder's parent must have been raised
            // before it, so parents always precede children.
            for (int l_iIndex = 0; l_iIndex < l_objLog.Folders.Count; l_iIndex++)
            {
                Folder l_objFolder = l_objLog.Folders[l_iIndex];
                Assert.Equal(FolderType.Microsoft_Outlook_inbox, l_objFolder.m_FolderType);
                Assert.Same(l_objLog.Mailbox.m_objMailboxID, l_objFolder.m_objFolderID.m_objMailboxId);
                if (l_objFolder.m_objParentFolderID == null)
                    Assert.Equal(1, l_objFolder.m_folderPath.Count(p_cChar => p_cChar == '\\'));
                else
                    Assert.Contains(l_objFolder.m_objParentFolderID, l_objLog.Folders.Take(l_iIndex).Select(p_objParent => p_objParent.m_objFolderID));
            }
        }

        [Fact]
        public void MailWithAttachmentHasItsSenderAndTheAttachmentBytesComeOnRequest()
        {
            IReader2 l_objReader = CreateReader(TestFile("enron.pst"));
            ScanLog l_objLog = Scan(l_objReader);
            // Fails unless exactly one scanned mail has this subject.
            Mail l_objMail = l_objLog.Items.OfType<Mail>().Single(p_objMail => p_objMail.Subject == "eRequest");

            Assert.Equal("Carl Carter/NA/Enron@Enron", l_objMail.SenderEmailAddress);
            // Compared in UTC so the result does not depend on the machine's time zone.
            Assert.Equal(new DateTime(2001, 1, 30, 12, 44, 0, DateTimeKind.Utc), l_objMail.SentOn.ToUniversalTime());
            Assert.False(l_objMail.UnRead);
            Assert.Equal(1, l_objMail.AttachmentCount);
            Attachment l_objListed = (Attachment)l_objMail.Attachments[0];
            Assert.Equal("Navigating eRequest.doc", l_objListed.FileName);
            Assert.Equal(93696, l_objListed.Size);

            // The scan lists only the attachment's name and size; its bytes are fetched separately
            // by attachment ID through IReader and compared by their MD5 hash.
            Attachment l_objAttachment = ((IReader)l_objReader).GetAttachment(l_objListed.m_objAttachmentID);
            Assert.Equal("86140988522a5c14b7e7096aa613d8e6",
                BitConverter.ToString(MD5.Create().ComputeHash(l_objAttachment.AsArray)).Replace("-", "").ToLowerInvariant());

            // READERONLY mode with ExcludeAll false reads the mail again by its ID, attachment
            // content included, so the first attachment holds the 93696 bytes the scan listed.
            GetParams l_objParams = new GetParams { EnumMode = Mode.READERONLY, AttachFilter = new AttachFilterOptions { ExcludeAll = false } };
            Mail l_objRead = l_objReader.GetMail(l_objParams, l_objMail.m_objMail_ID);
            Assert.Equal("eRequest", l_objRead.Subject);
            Assert.Equal(93696, ((Attachment)l_objRead.Attachments[0]).AsArray.Length);

            FolderID l_objSystems = l_objLog.Folder("\\Top of Personal Folders\\lokay-m\\MLOKAY (Non-Privileged)\\Systems").m_objFolderID;
            // A second log on the same reader catches the 7 item events GetFolderItems raises for
            // the Systems folder; the first log's handlers stay attached and receive them too.
            ScanLog l_objAgain = new ScanLog(l_objReader);
            Assert.Equal(7, l_objReader.GetFolderItems(new GetParams { AttachFilter = new AttachFilterOptions { ExcludeAll = true } }, l_objSystems));
            Assert.Equal(7, l_objAgain.Items.Count);
        }

        [Fact]
        public void CalendarItemOfTheOstHasItsSubjectAndStart()
        {
            IReader2 l_objReader = CreateReader(TestFile("pstextractortest@outlook.com.ost"));
            ScanLog l_objLog = Scan(l_objReader);
            Folder l_objCalendar = l_objLog.Folder("\\Root - Mailbox\\IPM_SUBTREE\\Calendar");
            Assert.Equal(FolderType.Microsoft_Outlook_calendar, l_objCalendar.m_FolderType);
            // The suffix u is needed because the counts are uint and Assert.Equal needs matching
            // types.
            Assert.Equal(9u, l_objLog.Counts[l_objCalendar.m_objFolderID.m_strFolderID]);

            AppointmentItem l_objItem = l_objLog.Items.OfType<AppointmentItem>().Single(p_objItem => p_objItem.Subject == "repeats every monday for 10 weeks");
            // The appointment's ID holds the same FolderID instance the folder event raised, not
            // an equal copy.
            Assert.Same(l_objCalendar.m_objFolderID, l_objItem.Appointment_ID.m_objFolderID);
            Assert.Equal(new DateTime(2021, 8, 9, 17, 0, 0, DateTimeKind.Utc), l_objItem.Start.ToUniversalTime());
            Assert.Equal(new DateTime(2021, 8, 9, 18, 0, 0, DateTimeKind.Utc), l_objItem.End.ToUniversalTime());

            // Reads the appointment again by its ID with default GetParams; its start must equal
            // the scanned one exactly.
            AppointmentItem l_objRead = l_objReader.GetCalendar(new GetParams(), l_objItem.Appointment_ID);
            Assert.Equal(l_objItem.Subject, l_objRead.Subject);
            Assert.Equal(l_objItem.Start, l_objRead.Start);
        }

        [Fact]
        public void StopProcessCalledFromAFolderEventEndsTheScan()
        {
            IReader2 l_objReader = CreateReader(TestFile("enron.pst"));
            // Added before Scan's ScanLog, so StopProcess runs first in the first folder event;
            // the log's handler on that event still runs, and then the scan ends with no items,
            // completions or final progress.
            l_objReader.eGetFolder += p_obj => l_objReader.StopProcess();
            ScanLog l_objLog = Scan(l_objReader);

            Assert.Single(l_objLog.Folders);
            Assert.Empty(l_objLog.Items);
            Assert.DoesNotContain("completion", l_objLog.Events);
            Assert.DoesNotContain("100%", l_objLog.Events);
        }

        [Fact]
        public void AFileThatIsNoPstIsRefusedWithoutACrash()
        {
            // A uniquely named temporary file with a .pst extension but plain text inside.
            string l_strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pst");
            File.WriteAllText(l_strPath, "This is not a personal folders file.");
            try
            {
                IReader2 l_objReader = CreateReader(l_strPath);
                ScanLog l_objLog = Scan(l_objReader);

                // The reader is still created, but its scan raises nothing at all, not even the
                // mailbox.
                Assert.Empty(l_objLog.Events);
                Assert.Equal(l_strPath, l_objReader.m_strSrcFilePath);
                // Each CreateReader call makes a new reader with its own GUID, even for the same
                // path.
                Assert.NotEqual(l_objReader.m_ReaderGuid, CreateReader(l_strPath).m_ReaderGuid);
                // A hand-made ID for a folder that was never scanned; GetFolderItems returns 0 for
                // it.
                FolderID l_objFolderID = new FolderID { m_strFolderID = "290", m_objMailboxId = new MailboxID { m_strReaderID = l_objReader.m_ReaderGuid.ToString(), m_strMailboxID = "290" } };
                Assert.Equal(0, l_objReader.GetFolderItems(new GetParams(), l_objFolderID));
            }
            finally
            {
                // Runs even when an assertion fails, so the temporary file is not left behind.
                File.Delete(l_strPath);
            }
        }
    }
}
