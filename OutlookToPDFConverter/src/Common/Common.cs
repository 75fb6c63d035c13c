/*
 * Holds the converter's shared state and constants: static flags and app-info strings, string keys
 * for navigation panels, views, containers, icons and writers, enums for export choices and tree
 * nodes, and plain data holders that carry folder and export details between callers. The Message
 * properties read ClassObjects.ResourceStrManager on every access, passing Strings.AppLanguage, so
 * the resource manager must be assigned before any message is read. Without it, each read throws a
 * NullReferenceException. The bitmaps are loaded from project resources by Common's static
 * initializers and are shared by all readers. A separate namespace adds an empty TableLayoutPanel
 * subclass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalneVan.Tools.SysTableLayout;
using System.ComponentModel;
using System.Xml.Serialization;
using SYSLocalLibrary;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Defines the <see cref="Common" />.
    /// </summary>
    class Common
    {
        /// <summary>
        /// Starts false and nothing in this class changes it, so demo behaviour depends entirely on
        /// whoever assigns it.
        /// </summary>
        internal static bool IsDemoVersion = false;
        /// <summary>
        /// Defaults to false; the shown code does not tie it to the string Strings.ReleaseBuild, so
        /// the two can disagree.
        /// </summary>
        internal static bool IsReleaseBuild;
        /// <summary>
        /// Null until assigned; the region comment below says its values are the NavPnl constants,
        /// so comparisons should use those constants rather than literals.
        /// </summary>
        internal static string CurrentContext;
        #region Class Objects
        internal class ClassObjects
        {
            /// <summary>
            /// Null until set at runtime; every property in Message dereferences it, so it must be
            /// assigned before the first message lookup.
            /// </summary>
            internal static ClassResourceManager ResourceStrManager = null;
        }
        #endregion
        #region strings
        internal class Strings
        {
            #region App info
            /// <summary>
            /// Culture name handed to every GetString call; because Message properties are
            /// recomputed on each read, changing this switches the language of all later messages
            /// without any other step.
            /// </summary>
            internal static string AppLanguage = "en-US";
            /// <summary>
            /// These start as empty strings, not null, so code reading them before they are filled
            /// sees "" and string methods on them do not throw.
            /// </summary>
            internal static string Company = "";
            internal static string Product = "";
            internal static string Version = "";
            internal static string VersionSequence = "";
            internal static string ProductWebsite = "";
            internal static string BuyWebsite = "";
            internal static string ReleaseBuild = "";
            internal static string AppDirPath = "";
            internal static string ScanFileExt = "";
            internal static string ReaderName = "";
            #endregion
            #region Navigation panel names (values of CurrentContext)
            /// <summary>
            /// Each constant aliases a NavigationBarPanels value, so the two names compare equal
            /// and editing a panel name there changes it here too; FolderList has no alias in this
            /// group.
            /// </summary>
            internal const string NavPnlMail = NavigationBarPanels.Mails;
            internal const string NavPnlCalen = NavigationBarPanels.Calendar;
            internal const string NavPnlCont = NavigationBarPanels.Contacts;
            internal const string NavPnlNotes = NavigationBarPanels.Notes;
            internal const string NavPnlTasks = NavigationBarPanels.Tasks;
            internal const string NavPnlJournal = NavigationBarPanels.Journal;
            #endregion
            /// <summary>
            /// Mutable static strings used as image keys; a lookup uses the value, so RssFeeds
            /// resolves to "RssFeed", not to the field name.
            /// </summary>
            internal class IconKeys
            {
                internal static string RootFolder = "Root-Folder";

                internal static string FileIcon_16 = "FileIcon_16";
                internal static string FolderIcon = "FolderIcon";
                internal static string Inbox = "Inbox";
                internal static string Outbox = "Outbox";
                internal static string SentItems = "SentItems";
                internal static string Drafts = "Drafts";
                internal static string JunkEmail = "JunkEmail";
                internal static string DeletedItems = "DeletedItems";
                internal static string Contacts = "Contacts";
                internal static string Journal = "Journal";
                internal static string Notes = "Notes";
                internal static string Tasks = "Tasks";
                internal static string Calendar = "Calendar";
                internal static string SearchRoot = "SearchRoot";
                internal static string RssFeeds = "RssFeed";
            }

            /// <summary>
            /// Display texts whose member names match the NamingConvention enum one for one;
            /// nothing here links the two, so a convention added to one must be added to the other
            /// by hand.
            /// </summary>
            internal struct NamingConventions
            {
                internal const string Subject = "Subject";
                internal const string Subject_Date_DD_MM_YYYY = "Subject+Date(DD-MM-YYYY)";
                internal const string From_Subject_Date_YYYY_MM_DD = "From+Subject+Date(YYYY-MM-DD)";
                internal const string Date_DD_MM_YYYY_From_Subject = "Date(DD-MM-YYYY)+From+Subject";
                internal const string Date_YYYY_MM_DD_From_Subject = "Date(YYYY-MM-DD)+From+Subject";
                internal const string Date_MM_DD_YYYY_Subject_From = "Date(MM-DD-YYYY)+Subject+From";
                internal const string Date_YYYY_MM_DD_Subject = "Date(YYYY-MM-DD)+Subject";
            }
        }
        #endregion
        #region NavBar Panels
        /// <summary>
        /// Constant panel identifiers; the NavPnl constants in Strings are defined from these, so a
        /// change here also changes them.
        /// </summary>
        internal class NavigationBarPanels
        {
            internal const string Mails = "exNavigationPanel_Mail";
            internal const string Calendar = "exNavigationPanel_Calendar";
            internal const string Contacts = "exNavigationPanel_Contacts";
            internal const string Tasks = "exNavigationPanel_Tasks";
            internal const string Notes = "exNavigationPanel_Notes";
            internal const string Journal = "exNavigationPanel_Journal";
            internal const string FolderList = "exNavigationPanel_FolderList";
        }
        #endregion

        #region Views List
        
        /// <summary>
        /// Constant view identifiers; they are plain strings, so a renamed control needs its entry
        /// updated or name-based matches stop finding it.
        /// </summary>
        internal class ViewsList
        {
            internal const string OutlookStyleUI = "OutlookStyleUI";
            internal const string MailsViewUserControl = "MailsViewUserControl";
            internal const string MailViewUserControl = "MailViewUserControl";
            internal const string CalendarsViewUserControl = "CalendarsViewUserControl";
            internal const string ContactsViewUserControl = "ContactsViewUserControl";
            internal const string TasksViewUserControl = "TasksViewUserControl";
            internal const string NotesViewUserControl = "NotesViewUserControl";
            internal const string CalendarViewUserControl = "CalendarViewUserControl";
            internal const string ContactViewUserControl = "ContactViewUserControl";
            internal const string TaskViewUserControl = "TaskViewUserControl";
            internal const string NoteViewUserControl = "NoteViewUserControl";
            internal const string JournalsViewUserControl = "JournalsViewUserControl";
            internal const string JournalViewUserControl = "JournalViewUserControl";
            internal const string ConversationViewUserControl = "ConversationViewUserControl";
        }
        #endregion

        #region Container List
        
        internal class ContainerList
        {
            /// <summary>
            /// Each value names a split container panel as "container.PanelN", so a lookup must
            /// treat the dot as part of the text or split it on the dot.
            /// </summary>
            internal const string NonFlickerSplitContainerPanel1 = "nonFlickerSplitContainer.Panel1";
            internal const string NonFlickerSplitContainerPanel2 = "nonFlickerSplitContainer.Panel2";
        }
        #endregion
        #region Messages
        /// <summary>
        /// Every property is expression-bodied, so each read calls GetString again with no caching;
        /// the resource key is the property name written exactly, including its spelling, and must
        /// match the resource entry.
        /// </summary>
        internal class Message
        {
            internal static string FILE_ALREADY_ADDED => ClassObjects.ResourceStrManager.GetString("FILE_ALREADY_ADDED", Strings.AppLanguage);
            internal static string SCAN_COMPLETE => ClassObjects.ResourceStrManager.GetString("SCAN_COMPLETE", Strings.AppLanguage);
            internal static string EXPORT_COMPLETE => ClassObjects.ResourceStrManager.GetString("EXPORT_COMPLETE", Strings.AppLanguage);
            internal static string EXPORT_FAILED => ClassObjects.ResourceStrManager.GetString("EXPORT_FAILED", Strings.AppLanguage);
            internal static string SELECT_FILEPATH_EMPTY => ClassObjects.ResourceStrManager.GetString("SELECT_FILEPATH_EMPTY", Strings.AppLanguage);
            internal static string SELECT_FOLDERS_TO_EXPORT => ClassObjects.ResourceStrManager.GetString("SELECT_FOLDERS_TO_EXPORT", Strings.AppLanguage);
            internal static string ASK_SCAN_STOP => ClassObjects.ResourceStrManager.GetString("ASK_SCAN_STOP", Strings.AppLanguage);
            internal static string ASK_EXPORT_STOP => ClassObjects.ResourceStrManager.GetString("ASK_EXPORT_STOP", Strings.AppLanguage);

            internal static string UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY", Strings.AppLanguage);
            internal static string UTIL_MSG_SELECT_LICENSE_FILE => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_SELECT_LICENSE_FILE", Strings.AppLanguage);
            internal static string UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION", Strings.AppLanguage);
            internal static string UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE", Strings.AppLanguage);
            internal static string UTIL_MSG_ENTER_ALL_DETAILS => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_ENTER_ALL_DETAILS", Strings.AppLanguage);

            internal static string UTIL_MSG_CANCEL_CURRENT_ACTIVITY => ClassObjects.ResourceStrManager.GetString("UTIL_MSG_CANCEL_CURRENT_ACTIVITY", Strings.AppLanguage);

            internal static string ASK_EXIT => ClassObjects.ResourceStrManager.GetString("ASK_EXIT", Strings.AppLanguage);

            internal static string SELECT_DESTINATION_EXPORT => ClassObjects.ResourceStrManager.GetString("SELECT_DESTINATION_EXPORT", Strings.AppLanguage);

            internal static string MAIL_FOLDER_NOT_SELECTED_EXPORT => ClassObjects.ResourceStrManager.GetString("MAIL_FOLDER_NOT_SELECTED_EXPORT", Strings.AppLanguage);

            internal static string SELECT_NAME_CONV_EXPORT => ClassObjects.ResourceStrManager.GetString("SELECT_NAME_CONV_EXPORT", Strings.AppLanguage);

            internal static string DEMO_VERSION => ClassObjects.ResourceStrManager.GetString("DEMO_VERSION", Strings.AppLanguage);

            internal static string ITEMS_NOT_SELECTED => ClassObjects.ResourceStrManager.GetString("ITEMS_NOT_SELECTED", Strings.AppLanguage);

            internal static string PROVIDE_PROPER_DEST_PST_FILE => ClassObjects.ResourceStrManager.GetString("PROVIDE_PROPER_DEST_PST_FILE", Strings.AppLanguage);

            internal static string DEST_DIR_DOES_NOT_EXITS => ClassObjects.ResourceStrManager.GetString("DEST_DIR_DOES_NOT_EXITS", Strings.AppLanguage);

            internal static string SELECT_PROPER_FILE_SCAN => ClassObjects.ResourceStrManager.GetString("SELECT_PROPER_FILE_SCAN", Strings.AppLanguage);

            internal static string CLOSE_FILE => ClassObjects.ResourceStrManager.GetString("CLOSE_FILE", Strings.AppLanguage);
            internal static string SELECT_FILE_TO_CLOSE => ClassObjects.ResourceStrManager.GetString("SELECT_FILE_TO_CLOSE", Strings.AppLanguage);
            internal static string RIGHT_CLK_EXPORT_OPTION => ClassObjects.ResourceStrManager.GetString("RIGHT_CLK_EXPORT_OPTION", Strings.AppLanguage);
        }
        #endregion
        #region Node Info
        /// <summary>
        /// Binary serialization of this type also needs the runtime value held in Fldr to be
        /// serializable, because the field is typed object. A new NodeInfo has FilePath, NodeText
        /// and FolderPath null, all flags false, and Nodetype FileNode.
        /// </summary>
        [Serializable]
        internal class NodeInfo
        {
            /// <summary>
            /// Gets or sets the Fldr.
            /// </summary>
            internal object Fldr;

            /// <summary>
            /// Gets or sets the Nodetype.
            /// </summary>
            internal NodeType Nodetype;

            /// <summary>
            /// Gets or sets the FilePath.
            /// </summary>
            internal string FilePath;

            /// <summary>
            /// Gets or sets a value indicating whether IsCntUpdated.
            /// </summary>
            internal bool IsCntUpdated;

            /// <summary>
            /// Gets or sets the NodeText.
            /// </summary>
            internal string NodeText;

            /// <summary>
            /// Gets or sets a value indicating whether Processed.
            /// </summary>
            internal bool Processed;

            /// <summary>
            /// Gets or sets the FolderPath.
            /// </summary>
            internal string FolderPath;

            /// <summary>
            /// Gets or sets a value indicating whether FolderComplete.
            /// </summary>
            internal bool FolderComplete;
        }
        #endregion
        #region Node Tag
        /// <summary>
        /// A lighter node payload with no Serializable attribute; Tag is typed object, so readers
        /// must cast it back to whatever the producer stored.
        /// </summary>
        internal class NodeTag
        {
            /// <summary>
            /// Gets or sets the Tag.
            /// </summary>
            internal object Tag;

            /// <summary>
            /// Gets or sets the FilePath.
            /// </summary>
            internal string FilePath;

            /// <summary>
            /// Gets or sets the NodeType.
            /// </summary>
            internal NodeType NodeType;
        }
        #endregion
        #region Enums
        /// <summary>
        /// Defines the ExportType.
        /// </summary>
        internal enum ExportType
        {
            /// <summary>
            /// Defines the ExpAllSelectedItems.
            /// </summary>
            ExpAllSelectedItems,

            /// <summary>
            /// Defines the ExpFolders.
            /// </summary>
            ExpFolders,

            /// <summary>
            /// Defines the ExpCurrentItem.
            /// </summary>
            ExpCurrentItem,
        }

        /// <summary>
        /// Defines the ExportAs.
        /// </summary>
        internal enum ExportAs
        {
            /// <summary>
            /// Defines the PST.
            /// </summary>
            PST,

            /// <summary>
            /// Defines the MSG.
            /// </summary>
            MSG,

            /// <summary>
            /// EML and PDF take the implicit values 2 and 3 after PST 0 and MSG 1; code that stores
            /// these as integers depends on this order.
            /// </summary>
            EML,
            PDF
        }

        /// <summary>
        /// Defines the TreeName.
        /// </summary>
        internal enum TreeName
        {
            /// <summary>
            /// Members are named after tree controls, so ToString() yields names such as
            /// "sysTreeView_Mails" that can be matched against control names.
            /// </summary>
            sysTreeView_Mails,
            sysTreeView_Calendar,
            sysTreeView_Contacts,
            sysTreeView_Tasks,
            sysTreeView_Notes,
            sysTreeView_Journal,
            sysTreeView_FolderList
        }
        /// <summary>
        /// FileNode is 0, so any NodeInfo or NodeTag that never sets its type reads as FileNode.
        /// </summary>
        internal enum NodeType
        {
            FileNode,
            Mailbox,
            Folder
        }
        /// <summary>
        /// Each value equals the name of the matching ExportAs member. For example,
        /// ExportAs.PDF.ToString() gives "PDF", the same text as PDFWriter.
        /// </summary>
        internal class WriterNames
        {
            internal const string PSTWriter = "PST";
            internal const string MSGWriter = "MSG";
            internal const string EMLWriter = "EML";
            internal const string PDFWriter = "PDF";
        }
        #endregion
        #region CheckFolderInfo
        /// <summary>
        /// Pairs a node's data with its check state; NodeChecked starts false and NodeInfo stays
        /// null until a caller fills it.
        /// </summary>
        internal class CheckFolderInfo
        {
            internal NodeInfo NodeInfo;
            internal bool NodeChecked = false;
        }
        #endregion

        #region ExportInfo
        /// <summary>
        /// Carries one export request. Unset, its enum fields fall to their zero members: ExpAs is
        /// PST, ExportType is ExpAllSelectedItems and NameConv is Subject, so forgetting to set
        /// them silently exports as PST named by subject.
        /// </summary>
        internal class ExportInfo
        {
            /// <summary>
            /// Gets or sets the DestFilePath.
            /// </summary>
            internal string DestFilePath;

            /// <summary>
            /// Gets or sets the DestFnameWoext.
            /// </summary>
            internal string DestFileNameWithOutExt;

            /// <summary>
            /// Gets or sets the DestFolderPath.
            /// </summary>
            internal string DestFolderPath;

            /// <summary>
            /// Gets or sets the ShortFolderPath.
            /// </summary>
            internal string ShortFolderPath;

            /// <summary>
            /// Gets or sets the WriterName.
            /// </summary>
            internal string WriterName;

            /// <summary>
            /// Gets or sets the ExpAs.
            /// </summary>
            internal ExportAs ExpAs;

            /// <summary>
            /// Gets or sets the ExportType.
            /// </summary>
            internal ExportType ExportType;

            /// <summary>
            /// Gets or sets the NameConv.
            /// </summary>
            internal NamingConvention NameConv;

            /// <summary>
            /// Gets or sets the ExportItem.
            /// </summary>
            internal object ExportItem;

        }
        /// <summary>
        /// Subject is pinned to 0 and the rest count up in order. For example,
        /// Date_YYYY_MM_DD_Subject is 6, so reordering members changes any stored number.
        /// </summary>
        internal enum NamingConvention
        {
            Subject = 0,
            Subject_Date_DD_MM_YYYY,
            From_Subject_Date_YYYY_MM_DD,
            Date_DD_MM_YYYY_From_Subject,
            Date_YYYY_MM_DD_From_Subject,
            Date_MM_DD_YYYY_Subject_From,
            Date_YYYY_MM_DD_Subject

        }
        /// <summary>
        /// Static bitmaps shared by every reader; disposing one through any reference leaves all
        /// other users holding a disposed image.
        /// </summary>
        internal static Bitmap BitMapAttachImg = Properties.Resources.Attachment;
        internal static Bitmap BitMapUnReadMailImg = Properties.Resources.MailUnRead;
        internal static Bitmap BitMapReadMailImg = Properties.Resources.MailRead;
        internal static Bitmap BitMapCalendatImg = Properties.Resources.calendar16;
        internal static Bitmap BitMapContactImg = Properties.Resources.contact16;
        internal static Bitmap BitMapDistListImg = Properties.Resources.DistList;
        internal static Bitmap BitMapNoteImg = Properties.Resources.notes16;
        internal static Bitmap BitMapTaskImg = Properties.Resources.tasks16;
        internal static Bitmap BitMapJournalImg = Properties.Resources.journal16;

        #endregion
        #region ItemType
        /// <summary>
        /// Item-kind names as constant strings; unlike NodeType these are text, so comparisons are
        /// case-sensitive ordinal matches unless callers choose otherwise.
        /// </summary>
        internal class ItemType
        {
            internal const string Mail = "Mail";
            internal const string Calendar = "Calendar";
            internal const string Contact = "Contact";
            internal const string Journal = "Journal";
            internal const string DistList = "DistList";
            internal const string Note = "Note";
            internal const string Task = "Task";
        }
        #endregion
        /// <summary>
        /// Until assigned, holds ScanType's zero value.
        /// </summary>
        internal static ScanType Scantype;
	}
}
namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// Defines the <see cref="SysTableLayoutPanel" />.
    /// </summary>
    public class SysTableLayoutPanel : TableLayoutPanel
    {
    }
}
