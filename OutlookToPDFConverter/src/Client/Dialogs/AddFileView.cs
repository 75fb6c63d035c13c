/*
 * Lets the user choose a mail file and a scan mode, and reports the choice through
 * AddFileCanceled, SelectedFilePath and SelectedScanMode, which the caller reads once the dialog
 * has closed. Browse and the Add File check both use the extension list from the ScanFileExt
 * setting, so the file picker only offers files that the check will accept. The dialog closes with
 * a path only after AddFileClicked finds that the file exists and has one of those extensions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using PrinoVex.Gadgets;
using TORTEZA.MailExaminerCommon;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Asks for the mail file to add and the scan mode
    /// </summary>
    public class AddFileView : SysDialog
    {
        #region Private Members

        private const string CLASS_NAME = "AddFileView";
        /// <summary>
        /// Starts true, so closing the dialog with Cancel, Esc or the window frame counts as
        /// canceled. Only a passed AddFileClicked clears it.
        /// </summary>
        private bool m_AddFileCanceled = true;
        /// <summary>
        /// Stays empty unless a file passes the checks.
        /// </summary>
        private string m_SelectedFilePath = string.Empty;
        private SysLabel sysLabel_SelectFile;
        private SysTextBox sysTextBox_FilePath;
        private SysButton sysButton_Browse;
        private SysGroupBox sysGroupBox_ScanMode;
        private SysRadioButton sysRadioBtn_Quick;
        private SysRadioButton sysRadioBtn_Advanced;
        private SysButton sysButton_AddFile;
        private SysButton sysButton_Cancel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the dialog with its labels from the string resources
        /// </summary>
        public AddFileView()
        {
            // Runs outside the try, so the controls exist before their texts are set. A failure
            // here reaches the code that creates the dialog.
            InitializeComponent();
            try
            {
                // The window caption and the title label show the same header string.
                this.Text = sysLabel_Title.Text = GetString(ResourceMapper.ADDFILEFORM_LABEL_HEADER);
                sysLabel_SelectFile.Text = GetString(ResourceMapper.ADDFILEFORM_LABEL_SELECT_FILE);
                sysButton_Browse.Text = GetString(ResourceMapper.COMMON_ACTION_BROWSE);
                sysGroupBox_ScanMode.Text = GetString(ResourceMapper.ADDFILEFORM_SCAN_MODE);
                sysRadioBtn_Quick.Text = GetString(ResourceMapper.ADDFILEFORM_RADIOBUTTON_QUICK);
                sysRadioBtn_Advanced.Text = GetString(ResourceMapper.ADDFILEFORM_RADIOBUTTON_ADVANCED);
                sysButton_AddFile.Text = GetString(ResourceMapper.ADDFILEFORM_BUTTON_ADDFILE);
                sysButton_Cancel.Text = GetString(ResourceMapper.COMMON_ACTION_CANCEL);
            }
            catch (Exception ex)
            {
                // Any label after the one that failed is left unset.
                m_objLogFile.LogError(CLASS_NAME, "AddFileView", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True unless the user added a file that can be scanned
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
        /// Quick, or Foreground for Advanced (the lists fill while scanning)
        /// </summary>
        internal ScanType SelectedScanMode
        {
            // Quick is checked in InitializeComponent, so the mode is Quick unless the user picks
            // Advanced.
            get { return sysRadioBtn_Advanced.Checked ? ScanType.Foreground : ScanType.Quick; }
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
                // Trimming lets a pasted path with spaces around it pass File.Exists.
                string _strPath = sysTextBox_FilePath.Text.Trim();
                if (_strPath.Length == 0)
                {
                    ShowAlert(Common.Message.SELECT_FILEPATH_EMPTY, Choice.OK, IconType.Warning);
                    return;
                }
                // Example: "C:\Mail\Box.PST" gives ".PST", then "pst", which is found in a setting
                // of "pst;ost". A file with no extension gives "", which never matches because
                // empty entries are removed.
                if (!File.Exists(_strPath) || !GetScanExtensions().Contains(Path.GetExtension(_strPath).TrimStart('.').ToLowerInvariant()))
                {
                    ShowAlert(Common.Message.SELECT_PROPER_FILE_SCAN, Choice.OK, IconType.Warning);
                    return;
                }
                // A relative path is stored as an absolute one.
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
        /// The extensions that can be scanned (setting ScanFileExt, e.g. "pst;ost"): lower case, without dot
        /// </summary>
        private static string[] GetScanExtensions()
        {
            // Example: " *.PST , ost" splits into "*.PST " and " ost", which become "pst" and
            // "ost". A null setting gives an empty array, so every file is rejected.
            return (Common.Strings.ScanFileExt ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p_Ext => p_Ext.Trim().TrimStart('*', '.').ToLowerInvariant()).ToArray();
        }

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog _FileDialog = new OpenFileDialog())
                {
                    // For "pst" and "ost" this builds "*.pst;*.ost". The same string is used as
                    // both the description and the pattern of the filter.
                    string _strPatterns = string.Join(";", GetScanExtensions().Select(p_Ext => "*." + p_Ext));
                    _FileDialog.Filter = _strPatterns + "|" + _strPatterns;
                    _FileDialog.Title = sysLabel_SelectFile.Text;
                    // Only fills the text box. The file is checked when Add File is clicked.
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
                // Leaves the result canceled, so the caller ignores any path in the text box.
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
        /// Sets the layout, with Quick checked by default. The last two assignments make Enter
        /// press Add File and Esc press Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(460, 195);
            this.Name = CLASS_NAME;
            this.sysLabel_SelectFile = Place(sysPanel_Body, new SysLabel(), "sysLabel_SelectFile", 10, 12, 430, 18);
            this.sysTextBox_FilePath = Place(sysPanel_Body, new SysTextBox(), "sysTextBox_FilePath", 12, 34, 340, 22);
            this.sysTextBox_FilePath.TabIndex = 0;
            this.sysButton_Browse = Place(sysPanel_Body, new SysButton(), "sysButton_Browse", 360, 33, 85, 24);
            this.sysButton_Browse.FlatStyle = FlatStyle.Flat;
            this.sysButton_Browse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Browse.TabIndex = 1;
            this.sysButton_Browse.Click += new EventHandler(this.sysButton_Browse_Click);
            this.sysGroupBox_ScanMode = Place(sysPanel_Body, new SysGroupBox(), "sysGroupBox_ScanMode", 12, 68, 433, 55);
            this.sysGroupBox_ScanMode.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_ScanMode.TabIndex = 2;
            this.sysRadioBtn_Quick = Place(sysGroupBox_ScanMode, new SysRadioButton(), "sysRadioBtn_Quick", 15, 20, 140, 24);
            this.sysRadioBtn_Quick.Checked = true;
            this.sysRadioBtn_Advanced = Place(sysGroupBox_ScanMode, new SysRadioButton(), "sysRadioBtn_Advanced", 160, 20, 160, 24);
            this.sysButton_AddFile = AddButton("sysButton_AddFile", 1, new EventHandler(this.sysButton_AddFile_Click));
            this.sysButton_Cancel = AddButton("sysButton_Cancel", 0, new EventHandler(this.sysButton_Cancel_Click));
            this.AcceptButton = this.sysButton_AddFile;
            this.CancelButton = this.sysButton_Cancel;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
