using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using Logger;
using PrinoVex.Gadgets;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Asks for the mail file to add and the scan mode
    /// </summary>
    public class AddFileView : SysForm
    {
        #region Private Members

        private const string CLASS_NAME = "AddFileView";
        private ExceptionLogger m_objLogFile;
        private bool m_AddFileCanceled = true;
        private string m_SelectedFilePath = string.Empty;

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private SysPanel sysPanel_Title;
        private SysLabel sysLabel_Title;
        private SysPanel sysPanel_Body;
        private SysLabel sysLabel_SelectFile;
        private SysTextBox sysTextBox_FilePath;
        private SysButton sysButton_Browse;
        private SysGroupBox sysGroupBox_ScanMode;
        private SysRadioButton sysRadioBtn_Quick;
        private SysRadioButton sysRadioBtn_Advanced;
        private SysPanel sysPanel_Bottom;
        private SysButton sysButton_AddFile;
        private SysButton sysButton_Cancel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the dialog with its labels from the string resources
        /// </summary>
        public AddFileView()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            InitializeControlLabels();
        }

        #endregion

        #region Properties

        /// <summary>
        /// True unless the user added a valid file
        /// </summary>
        internal bool AddFileCanceled
        {
            get { return m_AddFileCanceled; }
        }

        /// <summary>
        /// Full path of the chosen file
        /// </summary>
        internal string SelectedFilePath
        {
            get { return m_SelectedFilePath; }
        }

        /// <summary>
        /// Quick scan, or Foreground (Advanced: the lists fill while scanning)
        /// </summary>
        internal ScanType SelectedScanMode
        {
            get { return sysRadioBtn_Advanced.Checked ? ScanType.Foreground : ScanType.Quick; }
        }

        /// <summary>
        /// Text of the file path box
        /// </summary>
        internal string FilePathText
        {
            get { return sysTextBox_FilePath.Text; }
            set { sysTextBox_FilePath.Text = value; }
        }

        /// <summary>
        /// Whether the Advanced scan mode is chosen
        /// </summary>
        internal bool AdvancedScan
        {
            set { sysRadioBtn_Advanced.Checked = value; sysRadioBtn_Quick.Checked = !value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Checks the file path; closes the dialog when the file can be scanned
        /// </summary>
        internal void AddFileClicked()
        {
            try
            {
                string _strPath = sysTextBox_FilePath.Text.Trim();
                if (_strPath.Length == 0)
                {
                    DialogHelper.ShowAlert(Common.Message.SELECT_FILEPATH_EMPTY, Choice.OK, IconType.Warning);
                    return;
                }
                if (!File.Exists(_strPath) || !GetScanExtensions().Contains(Path.GetExtension(_strPath).TrimStart('.').ToLowerInvariant()))
                {
                    DialogHelper.ShowAlert(Common.Message.SELECT_PROPER_FILE_SCAN, Choice.OK, IconType.Warning);
                    return;
                }
                m_SelectedFilePath = Path.GetFullPath(_strPath);
                m_AddFileCanceled = false;
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFileClicked", ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The extensions that can be scanned (ScanFileExt setting, e.g. "pst;ost"), lower case, without dot
        /// </summary>
        private static string[] GetScanExtensions()
        {
            return (Common.Strings.ScanFileExt ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p_Ext => p_Ext.Trim().TrimStart('*', '.').ToLowerInvariant()).ToArray();
        }

        /// <summary>
        /// Sets the labels from the string resources
        /// </summary>
        private void InitializeControlLabels()
        {
            try
            {
                this.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_LABEL_HEADER);
                sysLabel_Title.Text = this.Text;
                sysLabel_SelectFile.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_LABEL_SELECT_FILE);
                sysButton_Browse.Text = DialogHelper.GetString(ResourceMapper.COMMON_ACTION_BROWSE);
                sysGroupBox_ScanMode.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_SCAN_MODE);
                sysRadioBtn_Quick.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_RADIOBUTTON_QUICK);
                sysRadioBtn_Advanced.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_RADIOBUTTON_ADVANCED);
                sysButton_AddFile.Text = DialogHelper.GetString(ResourceMapper.ADDFILEFORM_BUTTON_ADDFILE);
                sysButton_Cancel.Text = DialogHelper.GetString(ResourceMapper.COMMON_ACTION_CANCEL);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InitializeControlLabels", ex);
            }
        }

        #endregion

        #region Event Handlers

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog _FileDialog = new OpenFileDialog())
                {
                    string _strPatterns = string.Join(";", GetScanExtensions().Select(p_Ext => "*." + p_Ext));
                    _FileDialog.Filter = _strPatterns + "|" + _strPatterns;
                    _FileDialog.Title = sysLabel_SelectFile.Text;
                    _FileDialog.CheckFileExists = true;
                    if (_FileDialog.ShowDialog(this) == DialogResult.OK)
                        sysTextBox_FilePath.Text = _FileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        private void sysButton_AddFile_Click(object sender, EventArgs e)
        {
            try
            {
                AddFileClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_AddFile_Click", ex);
            }
        }

        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_AddFileCanceled = true;
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", ex);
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
            this.sysLabel_SelectFile = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_FilePath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysGroupBox_ScanMode = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysRadioBtn_Quick = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_Advanced = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_AddFile = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysGroupBox_ScanMode.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackColor = DialogHelper.TitleBackColor;
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.Size = new System.Drawing.Size(460, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.TabIndex = 0;
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = DialogHelper.BodyBackColor;
            this.sysPanel_Body.Controls.Add(this.sysLabel_SelectFile);
            this.sysPanel_Body.Controls.Add(this.sysTextBox_FilePath);
            this.sysPanel_Body.Controls.Add(this.sysButton_Browse);
            this.sysPanel_Body.Controls.Add(this.sysGroupBox_ScanMode);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.TabIndex = 1;
            // 
            // sysLabel_SelectFile
            // 
            this.sysLabel_SelectFile.AutoSize = true;
            this.sysLabel_SelectFile.Location = new System.Drawing.Point(10, 12);
            this.sysLabel_SelectFile.Name = "sysLabel_SelectFile";
            this.sysLabel_SelectFile.TabIndex = 0;
            // 
            // sysTextBox_FilePath
            // 
            this.sysTextBox_FilePath.Location = new System.Drawing.Point(12, 34);
            this.sysTextBox_FilePath.Name = "sysTextBox_FilePath";
            this.sysTextBox_FilePath.Size = new System.Drawing.Size(340, 22);
            this.sysTextBox_FilePath.TabIndex = 1;
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Browse.Location = new System.Drawing.Point(360, 33);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Browse.TabIndex = 2;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // sysGroupBox_ScanMode
            // 
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioBtn_Quick);
            this.sysGroupBox_ScanMode.Controls.Add(this.sysRadioBtn_Advanced);
            this.sysGroupBox_ScanMode.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_ScanMode.Location = new System.Drawing.Point(12, 68);
            this.sysGroupBox_ScanMode.Name = "sysGroupBox_ScanMode";
            this.sysGroupBox_ScanMode.Size = new System.Drawing.Size(433, 55);
            this.sysGroupBox_ScanMode.TabIndex = 3;
            this.sysGroupBox_ScanMode.TabStop = false;
            // 
            // sysRadioBtn_Quick
            // 
            this.sysRadioBtn_Quick.AutoSize = true;
            this.sysRadioBtn_Quick.Checked = true;
            this.sysRadioBtn_Quick.Location = new System.Drawing.Point(15, 22);
            this.sysRadioBtn_Quick.Name = "sysRadioBtn_Quick";
            this.sysRadioBtn_Quick.TabIndex = 0;
            this.sysRadioBtn_Quick.TabStop = true;
            // 
            // sysRadioBtn_Advanced
            // 
            this.sysRadioBtn_Advanced.AutoSize = true;
            this.sysRadioBtn_Advanced.Location = new System.Drawing.Point(160, 22);
            this.sysRadioBtn_Advanced.Name = "sysRadioBtn_Advanced";
            this.sysRadioBtn_Advanced.TabIndex = 1;
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackColor = DialogHelper.BottomBackColor;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_AddFile);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.Size = new System.Drawing.Size(460, 34);
            this.sysPanel_Bottom.TabIndex = 2;
            // 
            // sysButton_AddFile
            // 
            this.sysButton_AddFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_AddFile.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_AddFile.Location = new System.Drawing.Point(274, 5);
            this.sysButton_AddFile.Name = "sysButton_AddFile";
            this.sysButton_AddFile.Size = new System.Drawing.Size(85, 24);
            this.sysButton_AddFile.TabIndex = 0;
            this.sysButton_AddFile.Click += new System.EventHandler(this.sysButton_AddFile_Click);
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(365, 5);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // AddFileView
            // 
            this.AcceptButton = this.sysButton_AddFile;
            this.CancelButton = this.sysButton_Cancel;
            this.ClientSize = new System.Drawing.Size(460, 195);
            this.Controls.Add(this.sysPanel_Body);
            this.Controls.Add(this.sysPanel_Bottom);
            this.Controls.Add(this.sysPanel_Title);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CLASS_NAME;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Body.ResumeLayout(false);
            this.sysPanel_Body.PerformLayout();
            this.sysGroupBox_ScanMode.ResumeLayout(false);
            this.sysGroupBox_ScanMode.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
