using System;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysProgressBar;
using Logger;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shows the folder being exported and the count of exported items; Stop ends the export
    /// </summary>
    public class ExportProgressView : SysForm
    {
        #region Private Members

        private const string CLASS_NAME = "ExportProgressView";
        private ExceptionLogger m_objLogFile;

        /// <summary>
        /// Whether the user stopped the export
        /// </summary>
        internal bool m_ExportStopped;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Called when the user confirms Stop
        /// </summary>
        public delegate void ExportStopBtnClicked();

        /// <summary>
        /// Raised when the user confirms Stop
        /// </summary>
        public event ExportStopBtnClicked eExportStopBtnClicked;

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private SysPanel sysPanel_Title;
        private SysLabel sysLabel_Title;
        private SysPanel sysPanel_Body;
        private SysLabel sysLabel_Folder;
        private SysLabel sysLabel_FolderName;
        private SysLabel sysLabel_ItemCount;
        private SysLabel sysLabel_ItemCountValue;
        private SysProgressBar sysProgressBar_Export;
        private SysPanel sysPanel_Bottom;
        private SysButton sysButton_Stop;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the progress dialog of an export
        /// </summary>
        public ExportProgressView()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            try
            {
                sysLabel_Title.Text = DialogHelper.GetString(ResourceMapper.EXPORTPROGRESS_LABEL_HEADER);
                sysLabel_Folder.Text = DialogHelper.GetString(ResourceMapper.EXPORTPROGRESS_LABEL_FOLDER);
                sysLabel_ItemCount.Text = DialogHelper.GetString(ResourceMapper.EXPORTPROGRESS_LABEL_ITMCNT);
                sysButton_Stop.Text = DialogHelper.GetString(ResourceMapper.EXPORTPROGRESS_LABEL_STOP);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportProgressView", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the folder being exported
        /// </summary>
        internal string sysLabel_FolderNameText
        {
            set { DialogHelper.SetText(sysLabel_FolderName, value); }
        }

        /// <summary>
        /// Count of the items exported so far
        /// </summary>
        internal string sysLabel_ItemCountText
        {
            set { DialogHelper.SetText(sysLabel_ItemCountValue, value); }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Asks whether to stop; on Yes raises eExportStopBtnClicked
        /// </summary>
        internal void StopClicked()
        {
            try
            {
                if (DialogHelper.ShowAlert(Common.Message.ASK_EXPORT_STOP, Choice.YesNo, IconType.Question) != DialogResult.Yes)
                    return;
                m_ExportStopped = true;
                if (!this.IsDisposed)
                    sysButton_Stop.Enabled = false;
                eExportStopBtnClicked?.Invoke();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopClicked", ex);
            }
        }

        #endregion

        #region Event Handlers

        private void sysButton_Stop_Click(object sender, EventArgs e)
        {
            try
            {
                StopClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Stop_Click", ex);
            }
        }

        #endregion

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Folder = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_FolderName = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_ItemCount = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_ItemCountValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysProgressBar_Export = new GalneVan.Tools.SysProgressBar.SysProgressBar();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Stop = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackColor = DialogHelper.TitleBackColor;
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.Size = new System.Drawing.Size(420, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = DialogHelper.BodyBackColor;
            this.sysPanel_Body.Controls.Add(this.sysLabel_Folder);
            this.sysPanel_Body.Controls.Add(this.sysLabel_FolderName);
            this.sysPanel_Body.Controls.Add(this.sysLabel_ItemCount);
            this.sysPanel_Body.Controls.Add(this.sysLabel_ItemCountValue);
            this.sysPanel_Body.Controls.Add(this.sysProgressBar_Export);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.TabIndex = 1;
            // 
            // sysLabel_Folder, sysLabel_ItemCount and their values
            // 
            this.sysLabel_Folder.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Folder.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_Folder.Name = "sysLabel_Folder";
            this.sysLabel_Folder.Size = new System.Drawing.Size(110, 18);
            this.sysLabel_FolderName.AutoEllipsis = true;
            this.sysLabel_FolderName.Location = new System.Drawing.Point(125, 12);
            this.sysLabel_FolderName.Name = "sysLabel_FolderName";
            this.sysLabel_FolderName.Size = new System.Drawing.Size(285, 18);
            this.sysLabel_ItemCount.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_ItemCount.Location = new System.Drawing.Point(12, 34);
            this.sysLabel_ItemCount.Name = "sysLabel_ItemCount";
            this.sysLabel_ItemCount.Size = new System.Drawing.Size(110, 18);
            this.sysLabel_ItemCountValue.Location = new System.Drawing.Point(125, 34);
            this.sysLabel_ItemCountValue.Name = "sysLabel_ItemCountValue";
            this.sysLabel_ItemCountValue.Size = new System.Drawing.Size(285, 18);
            this.sysLabel_ItemCountValue.Text = "0";
            // 
            // sysProgressBar_Export
            // 
            this.sysProgressBar_Export.Location = new System.Drawing.Point(12, 62);
            this.sysProgressBar_Export.MarqueeAnimationSpeed = 40;
            this.sysProgressBar_Export.Name = "sysProgressBar_Export";
            this.sysProgressBar_Export.Size = new System.Drawing.Size(396, 18);
            this.sysProgressBar_Export.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackColor = DialogHelper.BottomBackColor;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Stop);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.Size = new System.Drawing.Size(420, 34);
            this.sysPanel_Bottom.TabIndex = 2;
            // 
            // sysButton_Stop
            // 
            this.sysButton_Stop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Stop.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Stop.Location = new System.Drawing.Point(325, 5);
            this.sysButton_Stop.Name = "sysButton_Stop";
            this.sysButton_Stop.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Stop.TabIndex = 0;
            this.sysButton_Stop.Click += new System.EventHandler(this.sysButton_Stop_Click);
            // 
            // ExportProgressView
            // 
            this.ClientSize = new System.Drawing.Size(420, 153);
            this.ControlBox = false;
            this.Controls.Add(this.sysPanel_Body);
            this.Controls.Add(this.sysPanel_Bottom);
            this.Controls.Add(this.sysPanel_Title);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = CLASS_NAME;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Body.ResumeLayout(false);
            this.sysPanel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
