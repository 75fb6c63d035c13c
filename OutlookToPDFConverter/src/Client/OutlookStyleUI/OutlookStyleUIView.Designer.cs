using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.PrinoVextrip;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysTreeView;

namespace RalneLio.Tools.OutlookComponent
{
    public partial class OutlookStyleUIView
    {
        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip_Main;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem toolStrpMnuItem_Close;
        private ToolStripSeparator toolStripSeparator_File;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpContentsToolStripMenuItem;
        private ToolStripMenuItem aboutUsToolStripMenuItem;
        private ToolStripMenuItem toolStrpMnuItem_Buy;
        private ToolStripMenuItem activateToolStripMenuItem;
        private PrinoVextrip toolStrip_Main;
        private ToolStripButton toolStripBtn_AddFile;
        private ToolStripButton toolStripBtn_Export;
        private ToolStripButton toolStrpBtn_Close;
        private ToolStripSeparator toolStripSeparator_View;
        private ToolStripDropDownButton toolStripDropDownButton;
        private ToolStripMenuItem horizontalToolStripMenuItem;
        private ToolStripMenuItem verticalToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator_Help;
        private ToolStripButton toolStrpBtn_Buy;
        private ToolStripButton toolStripBtn_Activate;
        private ToolStripSeparator toolStripSeparator_Exit;
        private ToolStripButton toolStripBtn_Exit;
        private SplitContainer sysSplitContainer_Main;
        private SysPanel sysPanel_Navigation;
        private SysLabel sysLabel_NavHeader;
        private SysPanel sysPanel_NavTrees;
        private SysPanel sysPanel_NavButtons;
        private SysTreeView sysTreeView_Mails;
        private SysTreeView sysTreeView_Calendar;
        private SysTreeView sysTreeView_Contacts;
        private SysTreeView sysTreeView_Tasks;
        private SysTreeView sysTreeView_Notes;
        private SysTreeView sysTreeView_Journal;
        internal SysTreeView sysTreeView_FolderList;
        private SysButton sysBtn_NavMail;
        private SysButton sysBtn_NavCalendar;
        private SysButton sysBtn_NavContacts;
        private SysButton sysBtn_NavTasks;
        private SysButton sysBtn_NavNotes;
        private SysButton sysBtn_NavJournal;
        private SysButton sysBtn_NavFolderList;
        private SplitContainer nonFlickerSplitContainer;
        private ContextMenuStrip contextMenuStrip_Item;
        private ToolStripMenuItem toolStrpMnuItem_ExportItem;

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip_Main = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.addFileToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrpMnuItem_Close = new ToolStripMenuItem();
            this.toolStripSeparator_File = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrpMnuItem_Buy = new ToolStripMenuItem();
            this.activateToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip_Main = new PrinoVextrip();
            this.toolStripBtn_AddFile = new ToolStripButton();
            this.toolStripBtn_Export = new ToolStripButton();
            this.toolStrpBtn_Close = new ToolStripButton();
            this.toolStripSeparator_View = new ToolStripSeparator();
            this.toolStripDropDownButton = new ToolStripDropDownButton();
            this.horizontalToolStripMenuItem = new ToolStripMenuItem();
            this.verticalToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator_Help = new ToolStripSeparator();
            this.toolStrpBtn_Buy = new ToolStripButton();
            this.toolStripBtn_Activate = new ToolStripButton();
            this.toolStripSeparator_Exit = new ToolStripSeparator();
            this.toolStripBtn_Exit = new ToolStripButton();
            this.sysSplitContainer_Main = new SplitContainer();
            this.sysPanel_Navigation = new SysPanel();
            this.sysLabel_NavHeader = new SysLabel();
            this.sysPanel_NavTrees = new SysPanel();
            this.sysPanel_NavButtons = new SysPanel();
            this.sysTreeView_Mails = new SysTreeView();
            this.sysTreeView_Calendar = new SysTreeView();
            this.sysTreeView_Contacts = new SysTreeView();
            this.sysTreeView_Tasks = new SysTreeView();
            this.sysTreeView_Notes = new SysTreeView();
            this.sysTreeView_Journal = new SysTreeView();
            this.sysTreeView_FolderList = new SysTreeView();
            this.sysBtn_NavMail = new SysButton();
            this.sysBtn_NavCalendar = new SysButton();
            this.sysBtn_NavContacts = new SysButton();
            this.sysBtn_NavTasks = new SysButton();
            this.sysBtn_NavNotes = new SysButton();
            this.sysBtn_NavJournal = new SysButton();
            this.sysBtn_NavFolderList = new SysButton();
            this.nonFlickerSplitContainer = new SplitContainer();
            this.contextMenuStrip_Item = new ContextMenuStrip(this.components);
            this.toolStrpMnuItem_ExportItem = new ToolStripMenuItem();
            this.menuStrip_Main.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.sysSplitContainer_Main.Panel1.SuspendLayout();
            this.sysSplitContainer_Main.Panel2.SuspendLayout();
            this.sysSplitContainer_Main.SuspendLayout();
            this.sysPanel_Navigation.SuspendLayout();
            this.sysPanel_NavTrees.SuspendLayout();
            this.sysPanel_NavButtons.SuspendLayout();
            this.nonFlickerSplitContainer.SuspendLayout();
            this.contextMenuStrip_Item.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip_Main.Name = "menuStrip_Main";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addFileToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStrpMnuItem_Close,
            this.toolStripSeparator_File,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStrpMnuItem_Close
            // 
            this.toolStrpMnuItem_Close.Enabled = false;
            this.toolStrpMnuItem_Close.Name = "toolStrpMnuItem_Close";
            this.toolStrpMnuItem_Close.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.aboutUsToolStripMenuItem,
            this.toolStrpMnuItem_Buy,
            this.activateToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            // 
            // toolStrpMnuItem_Buy
            // 
            this.toolStrpMnuItem_Buy.Name = "toolStrpMnuItem_Buy";
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            // 
            // toolStrip_Main
            // 
            this.toolStrip_Main.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip_Main.Items.AddRange(new ToolStripItem[] {
            this.toolStripBtn_AddFile,
            this.toolStripBtn_Export,
            this.toolStrpBtn_Close,
            this.toolStripSeparator_View,
            this.toolStripDropDownButton,
            this.toolStripSeparator_Help,
            this.toolStrpBtn_Buy,
            this.toolStripBtn_Activate,
            this.toolStripSeparator_Exit,
            this.toolStripBtn_Exit});
            this.toolStrip_Main.Name = "toolStrip_Main";
            // 
            // toolStripBtn_AddFile
            // 
            this.toolStripBtn_AddFile.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_AddFile.Name = "toolStripBtn_AddFile";
            this.toolStripBtn_AddFile.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // toolStripBtn_Export
            // 
            this.toolStripBtn_Export.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Export.Enabled = false;
            this.toolStripBtn_Export.Name = "toolStripBtn_Export";
            this.toolStripBtn_Export.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStrpBtn_Close
            // 
            this.toolStrpBtn_Close.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStrpBtn_Close.Enabled = false;
            this.toolStrpBtn_Close.Name = "toolStrpBtn_Close";
            this.toolStrpBtn_Close.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.horizontalToolStripMenuItem,
            this.verticalToolStripMenuItem});
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            // 
            // horizontalToolStripMenuItem
            // 
            this.horizontalToolStripMenuItem.Checked = true;
            this.horizontalToolStripMenuItem.Name = "horizontalToolStripMenuItem";
            this.horizontalToolStripMenuItem.Click += new System.EventHandler(this.switchViewToolStripMenuItem_Click);
            // 
            // verticalToolStripMenuItem
            // 
            this.verticalToolStripMenuItem.Name = "verticalToolStripMenuItem";
            this.verticalToolStripMenuItem.Click += new System.EventHandler(this.switchViewToolStripMenuItem_Click);
            // 
            // toolStrpBtn_Buy
            // 
            this.toolStrpBtn_Buy.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStrpBtn_Buy.Name = "toolStrpBtn_Buy";
            // 
            // toolStripBtn_Activate
            // 
            this.toolStripBtn_Activate.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Activate.Name = "toolStripBtn_Activate";
            // 
            // toolStripBtn_Exit
            // 
            this.toolStripBtn_Exit.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Exit.Name = "toolStripBtn_Exit";
            this.toolStripBtn_Exit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // sysSplitContainer_Main
            // 
            this.sysSplitContainer_Main.Dock = DockStyle.Fill;
            this.sysSplitContainer_Main.FixedPanel = FixedPanel.Panel1;
            this.sysSplitContainer_Main.Name = "sysSplitContainer_Main";
            this.sysSplitContainer_Main.Panel1.Controls.Add(this.sysPanel_Navigation);
            this.sysSplitContainer_Main.Panel2.Controls.Add(this.nonFlickerSplitContainer);
            this.sysSplitContainer_Main.Size = new Size(1180, 711);
            this.sysSplitContainer_Main.SplitterDistance = 240;
            // 
            // sysPanel_Navigation
            // 
            this.sysPanel_Navigation.Controls.Add(this.sysPanel_NavTrees);
            this.sysPanel_Navigation.Controls.Add(this.sysPanel_NavButtons);
            this.sysPanel_Navigation.Controls.Add(this.sysLabel_NavHeader);
            this.sysPanel_Navigation.Dock = DockStyle.Fill;
            this.sysPanel_Navigation.Name = "sysPanel_Navigation";
            this.sysPanel_Navigation.PanelBorderColor = SysPanel.BorderColor.Default;
            // 
            // sysLabel_NavHeader
            // 
            this.sysLabel_NavHeader.BackColor = Color.SteelBlue;
            this.sysLabel_NavHeader.Dock = DockStyle.Top;
            this.sysLabel_NavHeader.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.sysLabel_NavHeader.ForeColor = Color.White;
            this.sysLabel_NavHeader.Name = "sysLabel_NavHeader";
            this.sysLabel_NavHeader.Size = new Size(240, 28);
            this.sysLabel_NavHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // sysPanel_NavTrees
            // 
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Mails);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Calendar);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Contacts);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Tasks);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Notes);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_Journal);
            this.sysPanel_NavTrees.Controls.Add(this.sysTreeView_FolderList);
            this.sysPanel_NavTrees.Dock = DockStyle.Fill;
            this.sysPanel_NavTrees.Name = "sysPanel_NavTrees";
            this.sysPanel_NavTrees.PanelBorderColor = SysPanel.BorderColor.Default;
            // 
            // sysPanel_NavButtons
            // 
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavFolderList);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavJournal);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavNotes);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavTasks);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavContacts);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavCalendar);
            this.sysPanel_NavButtons.Controls.Add(this.sysBtn_NavMail);
            this.sysPanel_NavButtons.Dock = DockStyle.Bottom;
            this.sysPanel_NavButtons.Name = "sysPanel_NavButtons";
            this.sysPanel_NavButtons.PanelBorderColor = SysPanel.BorderColor.Default;
            this.sysPanel_NavButtons.Size = new Size(240, 7 * 30);
            // 
            // sysTreeView_Mails … sysTreeView_FolderList
            // 
            foreach (SysTreeView l_Tree in new SysTreeView[] { this.sysTreeView_Mails, this.sysTreeView_Calendar,
                this.sysTreeView_Contacts, this.sysTreeView_Tasks, this.sysTreeView_Notes, this.sysTreeView_Journal,
                this.sysTreeView_FolderList })
            {
                l_Tree.CheckBoxes = true;
                l_Tree.Dock = DockStyle.Fill;
                l_Tree.HideSelection = false;
                l_Tree.Visible = false;
                l_Tree.AfterCheck += new TreeViewEventHandler(this.sysTreeView_AfterCheck);
                l_Tree.AfterSelect += new TreeViewEventHandler(this.sysTreeView_AfterSelect);
            }
            this.sysTreeView_Mails.Name = "sysTreeView_Mails";
            this.sysTreeView_Calendar.Name = "sysTreeView_Calendar";
            this.sysTreeView_Contacts.Name = "sysTreeView_Contacts";
            this.sysTreeView_Tasks.Name = "sysTreeView_Tasks";
            this.sysTreeView_Notes.Name = "sysTreeView_Notes";
            this.sysTreeView_Journal.Name = "sysTreeView_Journal";
            this.sysTreeView_FolderList.Name = "sysTreeView_FolderList";
            // 
            // sysBtn_NavMail … sysBtn_NavFolderList
            // 
            foreach (SysButton l_Button in new SysButton[] { this.sysBtn_NavMail, this.sysBtn_NavCalendar,
                this.sysBtn_NavContacts, this.sysBtn_NavTasks, this.sysBtn_NavNotes, this.sysBtn_NavJournal,
                this.sysBtn_NavFolderList })
            {
                l_Button.Dock = DockStyle.Top;
                l_Button.FlatStyle = FlatStyle.Flat;
                l_Button.Font = new Font(this.Font, FontStyle.Bold);
                l_Button.Size = new Size(240, 30);
                l_Button.TextAlign = ContentAlignment.MiddleLeft;
                l_Button.Click += new System.EventHandler(this.sysBtn_Nav_Click);
            }
            this.sysBtn_NavMail.Name = "sysBtn_NavMail";
            this.sysBtn_NavCalendar.Name = "sysBtn_NavCalendar";
            this.sysBtn_NavContacts.Name = "sysBtn_NavContacts";
            this.sysBtn_NavTasks.Name = "sysBtn_NavTasks";
            this.sysBtn_NavNotes.Name = "sysBtn_NavNotes";
            this.sysBtn_NavJournal.Name = "sysBtn_NavJournal";
            this.sysBtn_NavFolderList.Name = "sysBtn_NavFolderList";
            // 
            // nonFlickerSplitContainer
            // 
            this.nonFlickerSplitContainer.Dock = DockStyle.Fill;
            this.nonFlickerSplitContainer.Name = "nonFlickerSplitContainer";
            this.nonFlickerSplitContainer.Orientation = Orientation.Horizontal;
            this.nonFlickerSplitContainer.Size = new Size(936, 711);
            this.nonFlickerSplitContainer.SplitterDistance = 300;
            // 
            // contextMenuStrip_Item
            // 
            this.contextMenuStrip_Item.Items.AddRange(new ToolStripItem[] {
            this.toolStrpMnuItem_ExportItem});
            this.contextMenuStrip_Item.Name = "contextMenuStrip_Item";
            // 
            // toolStrpMnuItem_ExportItem
            // 
            this.toolStrpMnuItem_ExportItem.Name = "toolStrpMnuItem_ExportItem";
            this.toolStrpMnuItem_ExportItem.Click += new System.EventHandler(this.toolStrpMnuItem_ExportItem_Click);
            // 
            // OutlookStyleUIView
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1180, 760);
            this.Controls.Add(this.sysSplitContainer_Main);
            this.Controls.Add(this.toolStrip_Main);
            this.Controls.Add(this.menuStrip_Main);
            this.MainMenuStrip = this.menuStrip_Main;
            this.MinimumSize = new Size(800, 500);
            this.Name = "OutlookStyleUIView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Outlook To PDF Converter";
            this.Load += new System.EventHandler(this.OutlookStyleUIView_Load);
            this.FormClosing += new FormClosingEventHandler(this.OutlookStyleUIView_FormClosing);
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.sysSplitContainer_Main.Panel1.ResumeLayout(false);
            this.sysSplitContainer_Main.Panel2.ResumeLayout(false);
            this.sysSplitContainer_Main.ResumeLayout(false);
            this.sysPanel_Navigation.ResumeLayout(false);
            this.sysPanel_NavTrees.ResumeLayout(false);
            this.sysPanel_NavButtons.ResumeLayout(false);
            this.nonFlickerSplitContainer.ResumeLayout(false);
            this.contextMenuStrip_Item.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
