/*
 * Builds the main window from seven navigation panels, each pairing a button, a folder tree and a
 * list and preview view name, and fills their trees as a scan reports files, mailboxes and
 * folders. Nodes are keyed by name (file path, mailbox ids, unique folder id), so one folder has
 * the same key in the Folder List tree and in the tree of its kind; lookups, counts, checks and
 * closing find all its copies by that key. Calls from worker threads are marshalled to the
 * window's thread, and failures are logged, not thrown. Checking a node cascades to its subfolders
 * and its copies, and the presenter's export selection follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysTreeView;
using PrinoVex.Gadgets;
using TORTEZA.MailExaminerCommon;

[assembly: InternalsVisibleTo("OutlookToPDF.Tests")]

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The main window: Outlook-style navigation panels with their folder trees on the left,
    /// the item list and the item preview on the right, the menus and the tool strip.
    /// </summary>
    public partial class OutlookStyleUIView : Form
    {
        #region Private Members

        private const string CLASS_NAME = "OutlookStyleUIView";
        /// <summary>
        /// File-node keys are this prefix plus the mail file's path; every tree's top-level nodes
        /// use them.
        /// </summary>
        private const string FILE_KEY_PREFIX = "FILE_";
        /// <summary>
        /// Mailbox-node keys are this prefix plus reader id, "_" and mailbox id, as MailboxKey
        /// builds them.
        /// </summary>
        private const string MAILBOX_KEY_PREFIX = "MAILBOX_";

        private Logger.ExceptionLogger m_LogObj;
        private OutlookStyleUIPresenter m_PresenterObj;
        private NavigatorPresenter m_NavigatorObj;
        /// <summary>
        /// The seven panels in constructor order; index 0 (Mails) is shown on load, and HasPanel,
        /// GetPanel and FindAll search this list.
        /// </summary>
        private List<NavigationPanel> m_NavPanels;
        /// <summary>
        /// Set by ShowPanel; null until the Load handler shows the first panel.
        /// </summary>
        private NavigationPanel m_ActivePanel;

        /// <summary>
        /// Folder node whose items the list shows
        /// </summary>
        private TreeNode m_ShownFolderNode;

        /// <summary>
        /// Item the context menu was opened for
        /// </summary>
        private object m_ContextItem;

        /// <summary>
        /// Set while sysTreeView_AfterCheck copies a check to subnodes and other trees; those
        /// programmatic checks raise AfterCheck again, and the flag stops them from cascading a
        /// second time.
        /// </summary>
        private bool m_UpdatingChecks;
        /// <summary>
        /// Set while CheckSelectedTreeViewNode changes a node from the list's top check box, so the
        /// AfterCheck that change raises does not write the state back to that check box.
        /// </summary>
        private bool m_CheckFromList;
        /// <summary>
        /// Set by the Exit menu after its own confirmation, so FormClosing does not ask again.
        /// </summary>
        private bool m_ExitConfirmed;

        /// <summary>
        /// A navigation panel: its button, its tree and the list and preview views it shows
        /// </summary>
        private sealed class NavigationPanel
        {
            internal string Name;
            internal SysButton Button;
            internal SysTreeView Tree;
            /// <summary>
            /// Key GetPanel finds a panel by, for the methods that name a tree.
            /// </summary>
            internal Common.TreeName TreeName;
            /// <summary>
            /// List view name first, preview view name second; the AfterSelect and AfterCheck
            /// handlers take index 0 as the list view's name.
            /// </summary>
            internal string[] ViewNames;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the window, its presenters and its navigation panels
        /// </summary>
        public OutlookStyleUIView()
        {
            // Created first, outside the try, so the catch below and every handler can log.
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            try
            {
                // The Folder List panel shows the same mail list and preview views as the Mails
                // panel; the order here fixes which panel Load shows first.
                m_NavPanels = new List<NavigationPanel>
                {
                    NewPanel(Common.NavigationBarPanels.Mails, sysBtn_NavMail, sysTreeView_Mails, Common.TreeName.sysTreeView_Mails,
                        Common.ViewsList.MailsViewUserControl, Common.ViewsList.MailViewUserControl),
                    NewPanel(Common.NavigationBarPanels.Calendar, sysBtn_NavCalendar, sysTreeView_Calendar, Common.TreeName.sysTreeView_Calendar,
                        Common.ViewsList.CalendarsViewUserControl, Common.ViewsList.CalendarViewUserControl),
                    NewPanel(Common.NavigationBarPanels.Contacts, sysBtn_NavContacts, sysTreeView_Contacts, Common.TreeName.sysTreeView_Contacts,
                        Common.ViewsList.ContactsViewUserControl, Common.ViewsList.ContactViewUserControl),
                    NewPanel(Common.NavigationBarPanels.Tasks, sysBtn_NavTasks, sysTreeView_Tasks, Common.TreeName.sysTreeView_Tasks,
                        Common.ViewsList.TasksViewUserControl, Common.ViewsList.TaskViewUserControl),
                    NewPanel(Common.NavigationBarPanels.Notes, sysBtn_NavNotes, sysTreeView_Notes, Common.TreeName.sysTreeView_Notes,
                        Common.ViewsList.NotesViewUserControl, Common.ViewsList.NoteViewUserControl),
                    NewPanel(Common.NavigationBarPanels.Journal, sysBtn_NavJournal, sysTreeView_Journal, Common.TreeName.sysTreeView_Journal,
                        Common.ViewsList.JournalsViewUserControl, Common.ViewsList.JournalViewUserControl),
                    NewPanel(Common.NavigationBarPanels.FolderList, sysBtn_NavFolderList, sysTreeView_FolderList, Common.TreeName.sysTreeView_FolderList,
                        Common.ViewsList.MailsViewUserControl, Common.ViewsList.MailViewUserControl)
                };
                // The ViewManager keeps this window, and the two presenters are then built around
                // it.
                ViewManager.StoreOutlookStyleUiObj(this);
                m_PresenterObj = new OutlookStyleUIPresenter(this);
                m_NavigatorObj = new NavigatorPresenter(this);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "OutlookStyleUIView", ex);
            }
            // Runs outside the try, so the Help items are wired even when panel or presenter setup
            // failed; it has its own catch.
            InitializeHelpMenu();
        }

        /// <summary>
        /// Wires the Help menu items and tool strip buttons (About, Help, Buy, Activate)
        /// </summary>
        partial void InitializeHelpMenu();

        #endregion

        #region Internal Properties

        // Whether the navigation bar has a panel (the presenter labels the panels it has)
        internal bool ShowExNavigationMailPanel => HasPanel(Common.NavigationBarPanels.Mails);
        /// <summary>
        /// HasPanel returns false while m_NavPanels is null, so these read false if the constructor
        /// failed before building the list.
        /// </summary>
        internal bool ShowExNavigationCalendarPanel => HasPanel(Common.NavigationBarPanels.Calendar);
        internal bool ShowExNavigationContactsPanel => HasPanel(Common.NavigationBarPanels.Contacts);
        internal bool ShowExNavigationTasksPanel => HasPanel(Common.NavigationBarPanels.Tasks);
        internal bool ShowExNavigationNotesPanel => HasPanel(Common.NavigationBarPanels.Notes);
        internal bool ShowExNavigationJournalPanel => HasPanel(Common.NavigationBarPanels.Journal);
        internal bool ShowExNavigationFolderListPanel => HasPanel(Common.NavigationBarPanels.FolderList);

        // Labels of the navigation panels, menus and tool strip items
        internal string NavigationMailPanelText { set { SetPanelText(Common.NavigationBarPanels.Mails, value); } }
        /// <summary>
        /// Each setter relabels a panel's button and, when that panel is the active one, the header
        /// above the trees (see SetPanelText).
        /// </summary>
        internal string NavigationCalendarPanelText { set { SetPanelText(Common.NavigationBarPanels.Calendar, value); } }
        internal string NavigationContactsPanelText { set { SetPanelText(Common.NavigationBarPanels.Contacts, value); } }
        internal string NavigationTasksPanelText { set { SetPanelText(Common.NavigationBarPanels.Tasks, value); } }
        internal string NavigationNotesPanelText { set { SetPanelText(Common.NavigationBarPanels.Notes, value); } }
        internal string NavigationJournalPanelText { set { SetPanelText(Common.NavigationBarPanels.Journal, value); } }
        internal string NavigationFolderListPanelText { set { SetPanelText(Common.NavigationBarPanels.FolderList, value); } }

        /// <summary>
        /// Each setter relabels one menu or tool strip item on the window's thread.
        /// </summary>
        internal string FileToolStripMenuItemText { set { SetItemText(fileToolStripMenuItem, value); } }
        internal string HelpToolStripMenuItemText { set { SetItemText(helpToolStripMenuItem, value); } }
        internal string AddFileToolStripMenuItemText { set { SetItemText(addFileToolStripMenuItem, value); } }
        internal string ExportToolStripMenuItemText { set { SetItemText(exportToolStripMenuItem, value); } }
        internal string AboutUsToolStripMenuItemText { set { SetItemText(aboutUsToolStripMenuItem, value); } }
        internal string HelpContentsToolStripMenuItemText { set { SetItemText(helpContentsToolStripMenuItem, value); } }
        internal string exitToolStripMenuItemText { set { SetItemText(exitToolStripMenuItem, value); } }
        internal string activateToolStripMenuItemText { set { SetItemText(activateToolStripMenuItem, value); } }
        internal string toolStrpMnuItem_BuyText { set { SetItemText(toolStrpMnuItem_Buy, value); } }
        internal string toolStripBtn_AddFileText { set { SetItemText(toolStripBtn_AddFile, value); } }
        internal string toolStripBtn_ExportText { set { SetItemText(toolStripBtn_Export, value); } }
        internal string toolStripBtn_ActivateText { set { SetItemText(toolStripBtn_Activate, value); } }
        internal string toolStrpBtn_CloseText { set { SetItemText(toolStrpBtn_Close, value); } }
        internal string toolStripBtn_ExitText { set { SetItemText(toolStripBtn_Exit, value); } }
        internal string toolStrpMnuItem_CloseText { set { SetItemText(toolStrpMnuItem_Close, value); } }
        internal string toolStripDropDownButtonText { set { SetItemText(toolStripDropDownButton, value); } }
        internal string toolStrpBtn_BuyText { set { SetItemText(toolStrpBtn_Buy, value); } }
        internal string horizontalToolStripMenuItemText { set { SetItemText(horizontalToolStripMenuItem, value); } }
        internal string verticalToolStripMenuItemText { set { SetItemText(verticalToolStripMenuItem, value); } }

        // Whether Export and Close can be used
        internal bool EnableMenuExport { set { SetItemEnabled(exportToolStripMenuItem, value); } }
        /// <summary>
        /// Export and Close each have a menu item and a tool strip button, enabled separately;
        /// toolStrpBtn_CloseEnable and toolStrpMnuItem_CloseEnable set the same items as
        /// EnableToolStripClose and EnableMenuClose.
        /// </summary>
        internal bool EnableToolStripExport { set { SetItemEnabled(toolStripBtn_Export, value); } }
        internal bool EnableMenuClose { set { SetItemEnabled(toolStrpMnuItem_Close, value); } }
        internal bool EnableToolStripClose { set { SetItemEnabled(toolStrpBtn_Close, value); } }
        internal bool toolStrpBtn_CloseEnable { set { SetItemEnabled(toolStrpBtn_Close, value); } }
        internal bool toolStrpMnuItem_CloseEnable { set { SetItemEnabled(toolStrpMnuItem_Close, value); } }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Adds the node of a mail file, a mailbox or a folder found by the scan: a file or mailbox node to
        /// every tree, a folder node to the Folder List tree and to the tree of its kind
        /// </summary>
        /// <param name="p_NodeInfo">What was found, with the path of its mail file</param>
        internal void AddFolderToTreeView(Common.NodeInfo p_NodeInfo)
        {
            // Scan workers call this, so the whole update runs on the window's thread; an error is
            // logged and that node is not added.
            RunOnUiThread("AddFolderToTreeView", () =>
            {
                // The same NodeInfo object becomes the Tag of every copy, so later changes to it
                // (label text, count flags) are seen from every tree.
                if (p_NodeInfo.Nodetype == Common.NodeType.FileNode)
                {
                    // The label is the file name without its directory, e.g. C:\mail\a.pst shows
                    // as a.pst.
                    p_NodeInfo.NodeText = Path.GetFileName(p_NodeInfo.FilePath);
                    foreach (NavigationPanel l_Panel in m_NavPanels)
                        AddNode(l_Panel.Tree.Nodes, FILE_KEY_PREFIX + p_NodeInfo.FilePath, p_NodeInfo);
                }
                else if (p_NodeInfo.Nodetype == Common.NodeType.Mailbox)
                {
                    // A mailbox goes under its file's node in each tree; a tree that has no node
                    // for that file gets no mailbox node.
                    Mailbox l_Mailbox = (Mailbox)p_NodeInfo.Fldr;
                    p_NodeInfo.NodeText = l_Mailbox.m_strMailboxName;
                    foreach (NavigationPanel l_Panel in m_NavPanels)
                    {
                        TreeNode l_FileNode = FindNode(l_Panel.Tree, FILE_KEY_PREFIX + p_NodeInfo.FilePath);
                        if (l_FileNode != null)
                            AddNode(l_FileNode.Nodes, MailboxKey(l_Mailbox.m_objMailboxID), p_NodeInfo);
                    }
                }
                else
                {
                    Folder l_Folder = (Folder)p_NodeInfo.Fldr;
                    string l_strKey = l_Folder.m_objFolderID.GetUniqueFolderID();
                    // A folder with no parent id, or whose parent id has no mailbox id, gets a
                    // null parent key, so FindFolderParent places it under its mailbox node or
                    // else its file node.
                    string l_strParentKey = l_Folder.m_objParentFolderID == null || l_Folder.m_objParentFolderID.m_objMailboxId == null
                        ? null : l_Folder.m_objParentFolderID.GetUniqueFolderID();
                    p_NodeInfo.NodeText = l_Folder.m_strFolderName;

                    // The Folder List tree is placed first, and the parent found there supplies
                    // the path this folder's FolderPath extends.
                    TreeNode l_ListParent = FindFolderParent(sysTreeView_FolderList, l_strParentKey, l_Folder, p_NodeInfo.FilePath);
                    Common.NodeInfo l_ParentInfo = l_ListParent == null ? null : l_ListParent.Tag as Common.NodeInfo;
                    string l_strName = ValidFolderName(l_Folder.m_strFolderName);
                    // Only a folder parent contributes its path; under a mailbox or file node the
                    // path restarts at the folder's own name. E.g. parent path Inbox and name
                    // Work/2 give Inbox\Work_2.
                    p_NodeInfo.FolderPath = l_ParentInfo != null && l_ParentInfo.Nodetype == Common.NodeType.Folder
                        ? l_ParentInfo.FolderPath + "\\" + l_strName : l_strName;
                    // Where no parent node is found, the folder is left out of that tree.
                    if (l_ListParent != null)
                        AddNode(l_ListParent.Nodes, l_strKey, p_NodeInfo);

                    // Kinds with no tree of their own (GetKindPanel returns null) appear only in
                    // the Folder List tree.
                    NavigationPanel l_KindPanel = GetKindPanel(l_Folder.m_FolderType);
                    if (l_KindPanel != null && l_KindPanel.Tree != sysTreeView_FolderList)
                    {
                        // The parent is searched again in the kind tree, so a folder whose parent
                        // is of another kind sits directly under the mailbox or file node there.
                        TreeNode l_KindParent = FindFolderParent(l_KindPanel.Tree, l_strParentKey, l_Folder, p_NodeInfo.FilePath);
                        if (l_KindParent != null)
                            AddNode(l_KindParent.Nodes, l_strKey, p_NodeInfo);
                    }
                }
            });
        }

        /// <summary>
        /// Shows the item count of a folder in its nodes: "Name (count)"
        /// </summary>
        /// <param name="p_FolderID">The folder</param>
        /// <param name="p_FilePath">Its mail file (the reader id in the folder id already tells it)</param>
        /// <param name="p_ItemCount">Number of its items</param>
        internal void SetFolderItemCount(FolderID p_FolderID, string p_FilePath, uint p_ItemCount)
        {
            RunOnUiThread("SetFolderItemCount", () =>
            {
                // FindAll returns the folder's nodes in every tree, so the count shows in the
                // Folder List and in the kind tree alike.
                foreach (TreeNode l_Node in FindAll(p_FolderID.GetUniqueFolderID()))
                {
                    // Every node AddNode creates carries a NodeInfo; the copies share it, so the
                    // flags end up the same however many copies there are.
                    Common.NodeInfo l_Info = (Common.NodeInfo)l_Node.Tag;
                    l_Info.FolderComplete = true;
                    l_Info.IsCntUpdated = true;
                    // The label is rebuilt from NodeText, not appended to, so a later call
                    // replaces the count: NodeText Inbox with 12 items reads "Inbox (12)".
                    l_Node.Text = l_Info.NodeText + " (" + p_ItemCount + ")";
                }
            });
        }

        /// <summary>
        /// Finds a folder of a mail file in the Folder List tree
        /// </summary>
        /// <param name="p_FolderId">FolderID.GetUniqueFolderID() less its last "_mailboxId" part, or the
        /// ViewManager's key of the folder's table (reader_mailbox_folder, maybe with a "_Kind" suffix)</param>
        /// <param name="p_SrcFilePath">The mail file</param>
        /// <param name="p_FolderPath">The folder's path from the top folder, names joined by '\'</param>
        /// <returns>The Folder, or null</returns>
        internal object GetFolderFromFolderListTreeView(string p_FolderId, string p_SrcFilePath, out string p_FolderPath)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // not-found and error returns.
            p_FolderPath = string.Empty;
            try
            {
                // From another thread the same method runs again on the window's thread; the out
                // value comes back through a local because a lambda cannot capture an out
                // parameter.
                if (InvokeRequired)
                {
                    string l_strPath = string.Empty;
                    object l_Result = Invoke(new Func<object>(() => GetFolderFromFolderListTreeView(p_FolderId, p_SrcFilePath, out l_strPath)));
                    p_FolderPath = l_strPath;
                    return l_Result;
                }
                // Only top-level file nodes are walked; a null or empty source path searches every
                // file, otherwise files are compared by full path so relative and absolute forms
                // of one path match.
                foreach (TreeNode l_FileNode in sysTreeView_FolderList.Nodes)
                {
                    string l_strFile = ((Common.NodeInfo)l_FileNode.Tag).FilePath;
                    if (!string.IsNullOrEmpty(p_SrcFilePath) && !string.Equals(Path.GetFullPath(l_strFile), Path.GetFullPath(p_SrcFilePath)))
                        continue;
                    // The first match wins; its FolderPath is the "\"-joined path
                    // AddFolderToTreeView built.
                    TreeNode l_Node = FindFolderNode(l_FileNode.Nodes, p_FolderId);
                    if (l_Node != null)
                    {
                        Common.NodeInfo l_Info = (Common.NodeInfo)l_Node.Tag;
                        p_FolderPath = l_Info.FolderPath;
                        return l_Info.Fldr;
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetFolderFromFolderListTreeView", ex);
            }
            return null;
        }

        /// <summary>
        /// Checks or unchecks the node of the folder the list shows, when the list's top check box changes
        /// </summary>
        /// <param name="p_TreeName">Tree of the list's kind</param>
        /// <param name="p_Checked">State of the top check box</param>
        internal void CheckSelectedTreeViewNode(Common.TreeName p_TreeName, bool p_Checked)
        {
            RunOnUiThread("CheckSelectedTreeViewNode", () =>
            {
                // The node whose items the list shows is used; before any folder has been
                // selected, the selected node of the named tree is used instead.
                TreeNode l_Node = m_ShownFolderNode ?? GetPanel(p_TreeName).Tree.SelectedNode;
                // A node already in the requested state is left alone, so no cascade starts.
                if (l_Node == null || l_Node.Checked == p_Checked)
                    return;
                // The flag stays set while the AfterCheck this raises runs, so subfolders and
                // other trees follow but the list's check box is not set back; finally clears it
                // even on error.
                m_CheckFromList = true;
                try
                {
                    l_Node.Checked = p_Checked;
                }
                finally
                {
                    m_CheckFromList = false;
                }
            });
        }

        /// <summary>
        /// Tells whether any node of a tree is checked
        /// </summary>
        internal bool IsAnyNodeChked(Common.TreeName p_TreeName)
        {
            try
            {
                if (InvokeRequired)
                    return (bool)Invoke(new Func<Common.TreeName, bool>(IsAnyNodeChked), p_TreeName);
                // Searches every depth of the named tree and stops at the first checked node; an
                // error is logged and reads as false.
                return AnyChecked(GetPanel(p_TreeName).Tree.Nodes);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "IsAnyNodeChked", ex);
            }
            return false;
        }

        /// <summary>
        /// Selects or leaves out the folder of a checked or unchecked node for export
        /// </summary>
        /// <param name="p_TreeNode">A node of a navigation tree or a copy of it</param>
        internal void ProcessAfterCheck(TreeNode p_TreeNode)
        {
            try
            {
                Common.NodeInfo l_Info = p_TreeNode.Tag as Common.NodeInfo;
                // File and mailbox nodes are not reported; checking one reaches the presenter
                // through the AfterCheck each of its folder nodes raises as the cascade checks
                // them.
                if (l_Info != null && l_Info.Nodetype == Common.NodeType.Folder)
                    m_PresenterObj.SelectMailFolder(new Common.CheckFolderInfo { NodeInfo = l_Info, NodeChecked = p_TreeNode.Checked });
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessAfterCheck", ex);
            }
        }

        /// <summary>
        /// Shows the context menu ("Export") for an item of a list
        /// </summary>
        /// <param name="p_Item">Id of the item</param>
        internal void ShowContextMenu(object p_Item)
        {
            RunOnUiThread("ShowContextMenu", () =>
            {
                // The item is kept for the menu's Export entry, which passes it to the presenter;
                // the menu opens at the mouse pointer.
                m_ContextItem = p_Item;
                contextMenuStrip_Item.Show(Cursor.Position);
            });
        }

        /// <summary>
        /// Expands every navigation tree
        /// </summary>
        internal void ExpandAllTrees()
        {
            RunOnUiThread("ExpandAllTrees", () =>
            {
                // Each panel's tree is expanded whether or not it is visible.
                foreach (NavigationPanel l_Panel in m_NavPanels)
                    l_Panel.Tree.ExpandAll();
            });
        }

        /// <summary>
        /// Creates every list and preview view (a foreground scan fills them as it goes), then shows the
        /// views of the active panel again
        /// </summary>
        internal void InitializeAllViews()
        {
            RunOnUiThread("InitializeAllViews", () =>
            {
                // Each panel's views are requested in turn, then the active panel's again, so its
                // views are the ones left shown.
                foreach (NavigationPanel l_Panel in m_NavPanels)
                    m_NavigatorObj.OutlookStyleUIObj_NavigationPanelClicked(l_Panel.ViewNames, true);
                m_NavigatorObj.OutlookStyleUIObj_NavigationPanelClicked(m_ActivePanel.ViewNames, true);
            });
        }

        /// <summary>
        /// Shows the scan's progress in the scan progress window
        /// </summary>
        internal void SetScanProgress(int p_Percent)
        {
            try
            {
                // This and the two methods below only forward to the presenter and log what it
                // throws.
                m_PresenterObj.SetScanProgress(p_Percent);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetScanProgress", ex);
            }
        }

        /// <summary>
        /// Shows the name of the folder being exported in the export progress window
        /// </summary>
        internal void UpdateFolderNmInExpPrg(string p_FolderName)
        {
            try
            {
                m_PresenterObj.UpdateFolderNmInExpPrg(p_FolderName);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateFolderNmInExpPrg", ex);
            }
        }

        /// <summary>
        /// Shows the number of exported items in the export progress window
        /// </summary>
        internal void UpdateItmCntInExpPrg(string p_ItemCount)
        {
            try
            {
                m_PresenterObj.UpdateItemCntInExpPrg(p_ItemCount);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateItmCntInExpPrg", ex);
            }
        }

        /// <summary>
        /// Shows a message to the user once the window's thread is idle: callers raise it while closing
        /// a modal progress window, inside whose closing a new modal window would not show
        /// </summary>
        internal void ShowMessage(string p_Message, Choice p_Choice, IconType p_IconType)
        {
            try
            {
                // BeginInvoke queues the alert and returns at once, even on the window's thread;
                // when the queued call runs, RunOnUiThread shows the alert directly and logs any
                // error.
                BeginInvoke(new Action(() => RunOnUiThread("ShowMessage", () => SysDialog.ShowAlert(p_Message, p_Choice, p_IconType))));
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowMessage", ex);
            }
        }

        /// <summary>
        /// The control a view container name of Common.ContainerList stands for
        /// </summary>
        internal Control GetViewContainer(string p_ContainerName)
        {
            try
            {
                // Names are compared by value with the two Common.ContainerList entries; any other
                // name gives null.
                if (p_ContainerName == Common.ContainerList.NonFlickerSplitContainerPanel1)
                    return nonFlickerSplitContainer.Panel1;
                if (p_ContainerName == Common.ContainerList.NonFlickerSplitContainerPanel2)
                    return nonFlickerSplitContainer.Panel2;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetViewContainer", ex);
            }
            return null;
        }

        #endregion

        #region Event Handlers

        private void OutlookStyleUIView_Load(object sender, EventArgs e)
        {
            try
            {
                // Settings are read and the application directory created before labels are loaded
                // from the resource file, and the Export item's label comes from Common.Message.
                m_PresenterObj.ReadAppSettings();
                m_PresenterObj.CreateAppDir();
                m_PresenterObj.InitializeControlLabelsFromResourceFile();
                toolStrpMnuItem_ExportItem.Text = Common.Message.RIGHT_CLK_EXPORT_OPTION;
                // The caption becomes Company, Product and Version separated by spaces, only when
                // a product name is set; otherwise the designer's caption stays.
                if (!string.IsNullOrEmpty(Common.Strings.Product))
                    this.Text = Common.Strings.Company + " " + Common.Strings.Product + " " + Common.Strings.Version;
                // Showing the first panel also sets m_ActivePanel, which later handlers need.
                ShowPanel(m_NavPanels[0]);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "OutlookStyleUIView_Load", ex);
            }
        }

        private void OutlookStyleUIView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a close by the user asks; a close after Exit's confirmation, or for any
                // other CloseReason, goes through. Any answer but Yes cancels it.
                if (!m_ExitConfirmed && e.CloseReason == CloseReason.UserClosing)
                    e.Cancel = SysDialog.ShowAlert(Common.Message.ASK_EXIT, Choice.YesNo, IconType.Question) != DialogResult.Yes;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "OutlookStyleUIView_FormClosing", ex);
            }
        }

        private void sysBtn_Nav_Click(object sender, EventArgs e)
        {
            try
            {
                // Every navigation button shares this handler; the panel is found by reference to
                // its Button.
                ShowPanel(m_NavPanels.Find(p => ReferenceEquals(p.Button, sender)));
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysBtn_Nav_Click", ex);
            }
        }

        private void sysTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                Common.NodeInfo l_Info = e.Node.Tag as Common.NodeInfo;
                // Selecting a file or mailbox node leaves the list as it is.
                if (l_Info == null || l_Info.Nodetype != Common.NodeType.Folder)
                    return;
                // The views follow the folder's kind, so a calendar folder picked in the Folder
                // List opens the calendar list; a folder of no kind uses the active panel's views.
                string[] l_ViewNames = GetViewNames(((Folder)l_Info.Fldr).m_FolderType);
                m_NavigatorObj.OutlookStyleUIObj_NavigationPanelClicked(l_ViewNames, true);
                // Recorded after the views are switched and before the items load, so the list's
                // check box and CheckSelectedTreeViewNode refer to this node.
                m_ShownFolderNode = e.Node;
                // The list's top check box starts with the node's check state, keyed by the list
                // view's name.
                m_PresenterObj.StoreCkBoxValue(l_ViewNames[0], e.Node.Checked);
                m_PresenterObj.GetFolderItems(l_Info);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysTreeView_AfterSelect", ex);
            }
        }

        private void sysTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Every check change, from the user or from the cascade below, is reported first.
                ProcessAfterCheck(e.Node);
                // A change to the shown folder's own node (same tree, same key) sets the list's
                // top check box, unless the change came from that check box.
                if (!m_CheckFromList && m_ShownFolderNode != null && e.Node.TreeView == m_ShownFolderNode.TreeView
                    && e.Node.Name == m_ShownFolderNode.Name)
                    m_PresenterObj.CheckCkBox(GetViewNames(((Folder)((Common.NodeInfo)e.Node.Tag).Fldr).m_FolderType)[0], e.Node.Checked);
                // Nested AfterCheck events raised by the loops below stop here, after reporting
                // their own node.
                if (m_UpdatingChecks)
                    return;

                // The node's subfolders and the same nodes in the other trees follow it
                m_UpdatingChecks = true;
                try
                {
                    // Subfolders follow the node, then every other tree's nodes with the same key
                    // and their subfolders. E.g. checking Inbox in the Mails tree also checks
                    // Inbox and its subfolders in the Folder List.
                    SetChecked(e.Node.Nodes, e.Node.Checked);
                    foreach (NavigationPanel l_Panel in m_NavPanels)
                    {
                        if (l_Panel.Tree == e.Node.TreeView)
                            continue;
                        foreach (TreeNode l_Same in l_Panel.Tree.Nodes.Find(e.Node.Name, true))
                        {
                            l_Same.Checked = e.Node.Checked;
                            SetChecked(l_Same.Nodes, e.Node.Checked);
                        }
                    }
                }
                finally
                {
                    // Cleared in finally, so an error in the cascade does not stop later checks
                    // from propagating.
                    m_UpdatingChecks = false;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysTreeView_AfterCheck", ex);
            }
        }

        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_PresenterObj.addFileToolStripMenuItem_Click();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "addFileToolStripMenuItem_Click", ex);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_PresenterObj.exportToolStripMenuItem_Click(m_PresenterObj.IsItemsSelected()
                    ? Common.ExportType.ExpAllSelectedItems : Common.ExportType.ExpFolders, null);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "exportToolStripMenuItem_Click", ex);
            }
        }

        private void toolStrpMnuItem_ExportItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_PresenterObj.exportToolStripMenuItem_Click(Common.ExportType.ExpCurrentItem, m_ContextItem);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "toolStrpMnuItem_ExportItem_Click", ex);
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The file to close is the root above the selected node of the visible tree; with
                // nothing selected the user is asked to select a file first.
                TreeNode l_FileNode = m_ActivePanel == null ? null : m_ActivePanel.Tree.SelectedNode;
                while (l_FileNode != null && l_FileNode.Parent != null)
                    l_FileNode = l_FileNode.Parent;
                if (l_FileNode == null)
                {
                    SysDialog.ShowAlert(Common.Message.SELECT_FILE_TO_CLOSE, Choice.OK, IconType.Information);
                    return;
                }
                if (SysDialog.ShowAlert(Common.Message.CLOSE_FILE, Choice.YesNo, IconType.Question) != DialogResult.Yes)
                    return;

                // The file is dropped from the presenter's data, then its top node is removed from
                // every tree by its key, together with every mailbox and folder under it.
                m_PresenterObj.RemoveFileInfoFrmDtStruct(((Common.NodeInfo)l_FileNode.Tag).FilePath);
                foreach (TreeNode l_Node in FindAll(l_FileNode.Name))
                    l_Node.Remove();
                // A removed node has no TreeView, so the shown folder is forgotten when it
                // belonged to the closed file.
                if (m_ShownFolderNode != null && m_ShownFolderNode.TreeView == null)
                    m_ShownFolderNode = null;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "closeToolStripMenuItem_Click", ex);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (SysDialog.ShowAlert(Common.Message.ASK_EXIT, Choice.YesNo, IconType.Question) != DialogResult.Yes)
                    return;
                // Set before Close so FormClosing does not ask a second time.
                m_ExitConfirmed = true;
                Close();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "exitToolStripMenuItem_Click", ex);
            }
        }

        private void switchViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both layout menu items share this handler; any sender other than the horizontal
                // item selects Vertical.
                SetPreviewOrientation(sender == horizontalToolStripMenuItem ? Orientation.Horizontal : Orientation.Vertical);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "switchViewToolStripMenuItem_Click", ex);
            }
        }

        #endregion

        #region Private Methods

        private static NavigationPanel NewPanel(string p_Name, SysButton p_Button, SysTreeView p_Tree,
            Common.TreeName p_TreeName, params string[] p_ViewNames)
        {
            return new NavigationPanel { Name = p_Name, Button = p_Button, Tree = p_Tree, TreeName = p_TreeName, ViewNames = p_ViewNames };
        }

        private bool HasPanel(string p_Name)
        {
            // Returns false before the list exists, as during construction.
            return m_NavPanels != null && m_NavPanels.Exists(p => p.Name == p_Name);
        }

        private NavigationPanel GetPanel(Common.TreeName p_TreeName)
        {
            // First panel with that tree name, or null.
            return m_NavPanels.Find(p => p.TreeName == p_TreeName);
        }

        /// <summary>
        /// The panel whose tree holds the folders of a kind; null for kinds only the Folder List shows
        /// </summary>
        private NavigationPanel GetKindPanel(FolderType p_FolderType)
        {
            // Inbox and outbox map to the Mails tree and both contact types to Contacts; every
            // other FolderType value gives null.
            switch (p_FolderType)
            {
                case FolderType.Microsoft_Outlook_inbox:
                case FolderType.Microsoft_Outlook_outbox:
                    return GetPanel(Common.TreeName.sysTreeView_Mails);
                case FolderType.Microsoft_Outlook_calendar:
                    return GetPanel(Common.TreeName.sysTreeView_Calendar);
                case FolderType.Microsoft_Outlook_contact:
                case FolderType.SMALLICONCONTACT:
                    return GetPanel(Common.TreeName.sysTreeView_Contacts);
                case FolderType.Microsoft_Outlook_tasks:
                    return GetPanel(Common.TreeName.sysTreeView_Tasks);
                case FolderType.Microsoft_Outlook_notes:
                    return GetPanel(Common.TreeName.sysTreeView_Notes);
                case FolderType.Microsoft_Outlook_journal:
                    return GetPanel(Common.TreeName.sysTreeView_Journal);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The list and preview views of a folder kind (a folder of no kind: those of the active panel)
        /// </summary>
        private string[] GetViewNames(FolderType p_FolderType)
        {
            // Falls back to the active panel, so a folder of no kind uses the views of whichever
            // panel is shown.
            NavigationPanel l_Panel = GetKindPanel(p_FolderType) ?? m_ActivePanel;
            return l_Panel.ViewNames;
        }

        /// <summary>
        /// Makes a panel the active one: its tree and its views are shown
        /// </summary>
        private void ShowPanel(NavigationPanel p_Panel)
        {
            m_ActivePanel = p_Panel;
            // The panel's name is also stored in Common.CurrentContext.
            Common.CurrentContext = p_Panel.Name;
            foreach (NavigationPanel l_Panel in m_NavPanels)
            {
                // Only the active panel's tree is visible and its button highlighted; the header
                // then takes that button's label.
                l_Panel.Tree.Visible = l_Panel == p_Panel;
                l_Panel.Button.BackColor = l_Panel == p_Panel ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.White;
            }
            sysLabel_NavHeader.Text = p_Panel.Button.Text;
            m_NavigatorObj.OutlookStyleUIObj_NavigationPanelClicked(p_Panel.ViewNames, true);
        }

        private void SetPanelText(string p_PanelName, string p_Text)
        {
            RunOnUiThread("SetPanelText", () =>
            {
                // A name with no panel gives null, the next line then throws, and RunOnUiThread
                // logs it.
                NavigationPanel l_Panel = m_NavPanels.Find(p => p.Name == p_PanelName);
                l_Panel.Button.Text = p_Text;
                if (l_Panel == m_ActivePanel)
                    sysLabel_NavHeader.Text = p_Text;
            });
        }

        private void SetItemText(ToolStripItem p_Item, string p_Text)
        {
            RunOnUiThread("SetItemText", () => p_Item.Text = p_Text);
        }

        private void SetItemEnabled(ToolStripItem p_Item, bool p_Enabled)
        {
            RunOnUiThread("SetItemEnabled", () => p_Item.Enabled = p_Enabled);
        }

        /// <summary>
        /// Lays the list and the preview out one above the other (Horizontal) or side by side (Vertical)
        /// </summary>
        private void SetPreviewOrientation(Orientation p_Orientation)
        {
            nonFlickerSplitContainer.Orientation = p_Orientation;
            // The splitter goes at two fifths of the height for Horizontal or of the width for
            // Vertical; multiplying first keeps integer precision, e.g. 500 pixels high gives 500
            // * 2 / 5 = 200.
            nonFlickerSplitContainer.SplitterDistance = (p_Orientation == Orientation.Horizontal
                ? nonFlickerSplitContainer.Height : nonFlickerSplitContainer.Width) * 2 / 5;
            // Exactly one of the two menu items is checked.
            horizontalToolStripMenuItem.Checked = p_Orientation == Orientation.Horizontal;
            verticalToolStripMenuItem.Checked = p_Orientation == Orientation.Vertical;
        }

        /// <summary>
        /// Runs an action on the window's thread (callers include the scan and export workers) and logs its errors
        /// </summary>
        private void RunOnUiThread(string p_MethodName, Action p_Action)
        {
            try
            {
                // Invoke blocks the calling worker until the action finishes, so callers see its
                // effects on return; an exception thrown by the action comes back through Invoke
                // and is logged here.
                if (InvokeRequired)
                    Invoke(p_Action);
                else
                    p_Action();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, p_MethodName, ex);
            }
        }

        private static string MailboxKey(MailboxID p_MailboxID)
        {
            // E.g. reader id R1 and mailbox id 7 give MAILBOX_R1_7.
            return MAILBOX_KEY_PREFIX + p_MailboxID.m_strReaderID + "_" + p_MailboxID.m_strMailboxID;
        }

        /// <summary>
        /// A folder name fit to be a folder of the export destination
        /// </summary>
        private static string ValidFolderName(string p_Name)
        {
            // A null or empty name becomes "_", so FolderPath never gets an empty part.
            string l_strName = string.IsNullOrEmpty(p_Name) ? "_" : p_Name;
            // Each invalid file-name character becomes '_'; '\' is replaced as well because it
            // joins the parts of FolderPath and not every platform lists it as invalid. E.g. a/b\c
            // becomes a_b_c.
            foreach (char l_Char in Path.GetInvalidFileNameChars())
                l_strName = l_strName.Replace(l_Char, '_');
            return l_strName.Replace('\\', '_');
        }

        private static void AddNode(TreeNodeCollection p_Nodes, string p_Key, Common.NodeInfo p_NodeInfo)
        {
            // Find with false looks only in this collection, so a key is added once per parent and
            // a repeated report of the same node is ignored.
            if (p_Nodes.Find(p_Key, false).Length == 0)
                p_Nodes.Add(new TreeNode(p_NodeInfo.NodeText) { Name = p_Key, Tag = p_NodeInfo });
        }

        private static TreeNode FindNode(TreeView p_Tree, string p_Key)
        {
            // Searches the whole tree; with several matches the first one found is used.
            TreeNode[] l_Found = p_Tree.Nodes.Find(p_Key, true);
            return l_Found.Length > 0 ? l_Found[0] : null;
        }

        /// <summary>
        /// The nodes of a key in every tree
        /// </summary>
        private List<TreeNode> FindAll(string p_Key)
        {
            List<TreeNode> l_Nodes = new List<TreeNode>();
            foreach (NavigationPanel l_Panel in m_NavPanels)
                l_Nodes.AddRange(l_Panel.Tree.Nodes.Find(p_Key, true));
            return l_Nodes;
        }

        /// <summary>
        /// Where a folder's node goes in a tree: its parent folder's node, else its mailbox's node, else its file's node
        /// </summary>
        private static TreeNode FindFolderParent(TreeView p_Tree, string p_ParentKey, Folder p_Folder, string p_FilePath)
        {
            // E.g. a top folder (null parent key) goes under its mailbox node, else under its file
            // node; null when neither is found.
            return (p_ParentKey == null ? null : FindNode(p_Tree, p_ParentKey))
                ?? FindNode(p_Tree, MailboxKey(p_Folder.m_objFolderID.m_objMailboxId))
                ?? FindNode(p_Tree, FILE_KEY_PREFIX + p_FilePath);
        }

        /// <summary>
        /// Finds a folder node by the folder id forms the ViewManager uses
        /// </summary>
        private static TreeNode FindFolderNode(TreeNodeCollection p_Nodes, string p_FolderId)
        {
            foreach (TreeNode l_Node in p_Nodes)
            {
                Common.NodeInfo l_Info = l_Node.Tag as Common.NodeInfo;
                if (l_Info != null && l_Info.Nodetype == Common.NodeType.Folder)
                {
                    FolderID l_Id = ((Folder)l_Info.Fldr).m_objFolderID;
                    string l_strUnique = l_Id.GetUniqueFolderID();
                    string l_strTableKey = ViewManager.GetUniqueFolderID(l_Id);
                    // Three id forms match: the unique id less its last "_" part (a_b_c gives
                    // a_b), the ViewManager's table key, and that key plus one "_" suffix
                    // containing no further "_".
                    if (p_FolderId == l_strUnique.Remove(l_strUnique.LastIndexOf('_')) || p_FolderId == l_strTableKey
                        || (p_FolderId.StartsWith(l_strTableKey + "_") && p_FolderId.IndexOf('_', l_strTableKey.Length + 1) < 0))
                        return l_Node;
                }
                // The search goes depth first through every node, file and mailbox nodes included,
                // and returns the first match.
                TreeNode l_Found = FindFolderNode(l_Node.Nodes, p_FolderId);
                if (l_Found != null)
                    return l_Found;
            }
            return null;
        }

        private static bool AnyChecked(TreeNodeCollection p_Nodes)
        {
            // Stops at the first checked node at any depth.
            foreach (TreeNode l_Node in p_Nodes)
                if (l_Node.Checked || AnyChecked(l_Node.Nodes))
                    return true;
            return false;
        }

        private static void SetChecked(TreeNodeCollection p_Nodes, bool p_Checked)
        {
            foreach (TreeNode l_Node in p_Nodes)
            {
                // Each assignment raises AfterCheck, which m_UpdatingChecks keeps from cascading
                // again.
                l_Node.Checked = p_Checked;
                SetChecked(l_Node.Nodes, p_Checked);
            }
        }

        #endregion
    }
}
