using System;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysProgressBar;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shows the folder being exported and the count of exported items; Stop ends the export. The presenter closes it.
    /// </summary>
    public class ExportProgressView : SysDialog
    {
        #region Private Members

        /// <summary>
        /// Serves both as the form's Name and as the class name in every log entry.
        /// </summary>
        private const string CLASS_NAME = "ExportProgressView";
        private SysLabel sysLabel_Folder;
        private SysLabel sysLabel_FolderName;
        private SysLabel sysLabel_ItemCount;
        private SysLabel sysLabel_ItemCountValue;
        private SysProgressBar sysProgressBar_Export;
        private SysButton sysButton_Stop;

        /// <summary>
        /// Whether the user stopped the export
        /// </summary>
        internal bool m_ExportStopped;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Handler of a confirmed Stop
        /// </summary>
        public delegate void ExportStopBtnClicked();

        /// <summary>
        /// Raised when the user confirms Stop
        /// </summary>
        public event ExportStopBtnClicked eExportStopBtnClicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the progress dialog of an export
        /// </summary>
        public ExportProgressView()
        {
            // The controls are built before the try, so a failed text lookup still leaves the
            // layout whole. The texts after the failing one keep their defaults.
            InitializeComponent();
            try
            {
                sysLabel_Title.Text = GetString(ResourceMapper.EXPORTPROGRESS_LABEL_HEADER);
                sysLabel_Folder.Text = GetString(ResourceMapper.EXPORTPROGRESS_LABEL_FOLDER);
                sysLabel_ItemCount.Text = GetString(ResourceMapper.EXPORTPROGRESS_LABEL_ITMCNT);
                sysButton_Stop.Text = GetString(ResourceMapper.EXPORTPROGRESS_LABEL_STOP);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportProgressView", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the folder being exported (from any thread)
        /// </summary>
        internal string sysLabel_FolderNameText
        {
            set { SetText(sysLabel_FolderName, value); }
        }

        /// <summary>
        /// Count of the items exported so far (from any thread)
        /// </summary>
        internal string sysLabel_ItemCountText
        {
            set { SetText(sysLabel_ItemCountValue, value); }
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
                // A click queued while the presenter closes the dialog (the work has ended) asks nothing
                if (IsClosing || ShowAlert(Common.Message.ASK_EXPORT_STOP, Choice.YesNo, IconType.Question) != DialogResult.Yes || IsClosing)
                    return;
                // Set before the event is raised, so a handler that reads m_ExportStopped already
                // sees true.
                m_ExportStopped = true;
                // Disabled so that a second click cannot ask again once the stop is confirmed.
                sysButton_Stop.Enabled = false;
                // With no subscriber nothing is raised, but the flag stays set and the button
                // stays disabled.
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
        /// There is no close box, so Stop is the user's only way to end the export. The bar is a
        /// marquee because only a running count is shown, never a total.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(420, 153);
            this.ControlBox = false;
            this.Name = CLASS_NAME;
            System.Drawing.Font _Bold = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Folder = Place(sysPanel_Body, new SysLabel { Font = _Bold }, "sysLabel_Folder", 12, 12, 110, 18);
            this.sysLabel_FolderName = Place(sysPanel_Body, new SysLabel { AutoEllipsis = true }, "sysLabel_FolderName", 125, 12, 285, 18);
            this.sysLabel_ItemCount = Place(sysPanel_Body, new SysLabel { Font = _Bold }, "sysLabel_ItemCount", 12, 34, 110, 18);
            this.sysLabel_ItemCountValue = Place(sysPanel_Body, new SysLabel { Text = "0" }, "sysLabel_ItemCountValue", 125, 34, 285, 18);
            this.sysProgressBar_Export = Place(sysPanel_Body, new SysProgressBar(), "sysProgressBar_Export", 12, 62, 396, 18);
            this.sysProgressBar_Export.Style = ProgressBarStyle.Marquee;
            this.sysButton_Stop = AddButton("sysButton_Stop", 0, new EventHandler(this.sysButton_Stop_Click));
            this.ResumeLayout(false);
        }

        #endregion
    }
}
