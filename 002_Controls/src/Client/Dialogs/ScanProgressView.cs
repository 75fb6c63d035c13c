using System;
using System.IO;
using System.Linq;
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
    /// Shows the file being scanned and the scan's progress; Stop ends the scan
    /// </summary>
    public class ScanProgressView : SysForm
    {
        #region Private Members

        private const string CLASS_NAME = "ScanProgressView";
        private ExceptionLogger m_objLogFile;
        private string m_FilePath;
        private bool m_ScanStopped;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Called when the user confirms Stop, with the path of the file being scanned
        /// </summary>
        public delegate void StopScanBtnClicked(string p_FilePath);

        /// <summary>
        /// Raised when the user confirms Stop
        /// </summary>
        public event StopScanBtnClicked eStopScanBtnClicked;

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private SysPanel sysPanel_Title;
        private SysLabel sysLabel_Title;
        private SysPanel sysPanel_Body;
        private SysLabel sysLabel_File;
        private SysLabel sysLabel_FileName;
        private SysLabel sysLabel_Size;
        private SysLabel sysLabel_SizeValue;
        private SysLabel sysLabel_Created;
        private SysLabel sysLabel_CreatedValue;
        private SysProgressBar sysProgressBar_Scan;
        private SysLabel sysLabel_Percent;
        private SysPanel sysPanel_Bottom;
        private SysButton sysButton_Stop;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the progress dialog of the scan of a file
        /// </summary>
        /// <param name="p_FilePath">path of the file being scanned</param>
        public ScanProgressView(string p_FilePath)
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            m_FilePath = p_FilePath;
            InitializeComponent();
            try
            {
                sysLabel_Title.Text = DialogHelper.GetString(ResourceMapper.SCANPROGRESS_LABEL_HEADER);
                sysLabel_File.Text = DialogHelper.GetString(ResourceMapper.SCANPROGRESS_LABEL_FILE);
                sysLabel_Size.Text = DialogHelper.GetString(ResourceMapper.SCANPROGRESS_LABEL_FILESIZE);
                sysLabel_Created.Text = DialogHelper.GetString(ResourceMapper.SCANPROGRESS_LABEL_FILECREATEDON);
                sysButton_Stop.Text = DialogHelper.GetString(ResourceMapper.SCANPROGRESS_BUTTON_STOP);
                sysLabel_FileName.Text = Path.GetFileName(p_FilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ScanProgressView", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Creation date of the file
        /// </summary>
        internal string LabelFileCreated
        {
            set { DialogHelper.SetText(sysLabel_CreatedValue, value); }
        }

        /// <summary>
        /// Size of the file in KB
        /// </summary>
        internal string LabelSize
        {
            set { DialogHelper.SetText(sysLabel_SizeValue, value + " KB"); }
        }

        /// <summary>
        /// Progress as "NN%"; moves the progress bar too
        /// </summary>
        internal string LabelProgressPercent
        {
            set
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => this.LabelProgressPercent = value));
                    return;
                }
                try
                {
                    sysLabel_Percent.Text = value;
                    int _Percent;
                    if (int.TryParse(new string((value ?? string.Empty).Where(char.IsDigit).ToArray()), out _Percent))
                        sysProgressBar_Scan.Value = Math.Max(0, Math.Min(100, _Percent));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "LabelProgressPercent", ex);
                }
            }
        }

        /// <summary>
        /// Whether the user stopped the scan
        /// </summary>
        internal bool ScanStopped
        {
            get { return m_ScanStopped; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Asks whether to stop; on Yes raises eStopScanBtnClicked with the file's path
        /// </summary>
        internal void StopClicked()
        {
            try
            {
                if (DialogHelper.ShowAlert(Common.Message.ASK_SCAN_STOP, Choice.YesNo, IconType.Question) != DialogResult.Yes)
                    return;
                m_ScanStopped = true;
                if (!this.IsDisposed)
                    sysButton_Stop.Enabled = false;
                eStopScanBtnClicked?.Invoke(m_FilePath);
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
            this.sysLabel_File = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_FileName = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_Size = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_SizeValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_Created = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_CreatedValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysProgressBar_Scan = new GalneVan.Tools.SysProgressBar.SysProgressBar();
            this.sysLabel_Percent = new GalneVan.Tools.SysButton.SysLabel();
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
            this.sysPanel_Body.Controls.Add(this.sysLabel_File);
            this.sysPanel_Body.Controls.Add(this.sysLabel_FileName);
            this.sysPanel_Body.Controls.Add(this.sysLabel_Size);
            this.sysPanel_Body.Controls.Add(this.sysLabel_SizeValue);
            this.sysPanel_Body.Controls.Add(this.sysLabel_Created);
            this.sysPanel_Body.Controls.Add(this.sysLabel_CreatedValue);
            this.sysPanel_Body.Controls.Add(this.sysProgressBar_Scan);
            this.sysPanel_Body.Controls.Add(this.sysLabel_Percent);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.TabIndex = 1;
            // 
            // sysLabel_File, sysLabel_Size, sysLabel_Created and their values
            // 
            this.sysLabel_File.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_File.Location = new System.Drawing.Point(12, 12);
            this.sysLabel_File.Name = "sysLabel_File";
            this.sysLabel_File.Size = new System.Drawing.Size(90, 18);
            this.sysLabel_FileName.AutoEllipsis = true;
            this.sysLabel_FileName.Location = new System.Drawing.Point(105, 12);
            this.sysLabel_FileName.Name = "sysLabel_FileName";
            this.sysLabel_FileName.Size = new System.Drawing.Size(300, 18);
            this.sysLabel_Size.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Size.Location = new System.Drawing.Point(12, 34);
            this.sysLabel_Size.Name = "sysLabel_Size";
            this.sysLabel_Size.Size = new System.Drawing.Size(90, 18);
            this.sysLabel_SizeValue.Location = new System.Drawing.Point(105, 34);
            this.sysLabel_SizeValue.Name = "sysLabel_SizeValue";
            this.sysLabel_SizeValue.Size = new System.Drawing.Size(300, 18);
            this.sysLabel_Created.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Created.Location = new System.Drawing.Point(12, 56);
            this.sysLabel_Created.Name = "sysLabel_Created";
            this.sysLabel_Created.Size = new System.Drawing.Size(90, 18);
            this.sysLabel_CreatedValue.Location = new System.Drawing.Point(105, 56);
            this.sysLabel_CreatedValue.Name = "sysLabel_CreatedValue";
            this.sysLabel_CreatedValue.Size = new System.Drawing.Size(300, 18);
            // 
            // sysProgressBar_Scan
            // 
            this.sysProgressBar_Scan.Location = new System.Drawing.Point(12, 84);
            this.sysProgressBar_Scan.Name = "sysProgressBar_Scan";
            this.sysProgressBar_Scan.Size = new System.Drawing.Size(345, 18);
            // 
            // sysLabel_Percent
            // 
            this.sysLabel_Percent.Location = new System.Drawing.Point(362, 85);
            this.sysLabel_Percent.Name = "sysLabel_Percent";
            this.sysLabel_Percent.Size = new System.Drawing.Size(48, 18);
            this.sysLabel_Percent.Text = "0%";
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
            // ScanProgressView
            // 
            this.ClientSize = new System.Drawing.Size(420, 175);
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
