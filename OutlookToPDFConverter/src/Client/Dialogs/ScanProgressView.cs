using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysProgressBar;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shows the file being scanned and the scan's progress; Stop ends the scan. The presenter closes it.
    /// </summary>
    public class ScanProgressView : SysDialog
    {
        #region Private Members

        private const string CLASS_NAME = "ScanProgressView";
        private string m_FilePath;
        private bool m_ScanStopped;
        private SysLabel sysLabel_File;
        private SysLabel sysLabel_FileName;
        private SysLabel sysLabel_Size;
        private SysLabel sysLabel_SizeValue;
        private SysLabel sysLabel_Created;
        private SysLabel sysLabel_CreatedValue;
        private SysProgressBar sysProgressBar_Scan;
        private SysLabel sysLabel_Percent;
        private SysButton sysButton_Stop;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Handler of a confirmed Stop, given the path of the file being scanned
        /// </summary>
        public delegate void StopScanBtnClicked(string p_FilePath);

        /// <summary>
        /// Raised when the user confirms Stop
        /// </summary>
        public event StopScanBtnClicked eStopScanBtnClicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the progress dialog of the scan of a file
        /// </summary>
        /// <param name="p_FilePath">path of the file being scanned</param>
        public ScanProgressView(string p_FilePath)
        {
            // Stored before InitializeComponent and outside the try, so the Stop event carries the
            // path even if the label setup fails.
            m_FilePath = p_FilePath;
            InitializeComponent();
            try
            {
                sysLabel_Title.Text = GetString(ResourceMapper.SCANPROGRESS_LABEL_HEADER);
                sysLabel_File.Text = GetString(ResourceMapper.SCANPROGRESS_LABEL_FILE);
                sysLabel_Size.Text = GetString(ResourceMapper.SCANPROGRESS_LABEL_FILESIZE);
                sysLabel_Created.Text = GetString(ResourceMapper.SCANPROGRESS_LABEL_FILECREATEDON);
                sysButton_Stop.Text = GetString(ResourceMapper.SCANPROGRESS_BUTTON_STOP);
                // Only the name is shown; the full path stays in m_FilePath for the event.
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
        /// Creation date of the file (from any thread)
        /// </summary>
        internal string LabelFileCreated
        {
            set { SetText(sysLabel_CreatedValue, value); }
        }

        /// <summary>
        /// Size of the file in KB (from any thread)
        /// </summary>
        internal string LabelSize
        {
            // Callers pass only the number: "512" shows as "512 KB".
            set { SetText(sysLabel_SizeValue, value + " KB"); }
        }

        /// <summary>
        /// Progress as "NN%", which also moves the progress bar (from any thread)
        /// </summary>
        internal string LabelProgressPercent
        {
            set
            {
                try
                {
                    if (this.InvokeRequired)
                    {
                        // Queued to the UI thread without waiting; the re-entered setter then
                        // takes the direct path.
                        this.BeginInvoke(new Action(() => this.LabelProgressPercent = value));
                        return;
                    }
                    sysLabel_Percent.Text = value;
                    int _Percent;
                    // All digits are joined: "45%" gives 45, "12.5%" gives 125, which is clamped
                    // to 100, and "-5%" gives 5. Null, no digits or an int overflow leave the bar
                    // as it is, though the label still changes.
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
                // A click queued while the presenter closes the dialog (the work has ended) asks nothing
                if (IsClosing || ShowAlert(Common.Message.ASK_SCAN_STOP, Choice.YesNo, IconType.Question) != DialogResult.Yes || IsClosing)
                    return;
                // Set before the event so a handler that reads ScanStopped already sees true. The
                // disabled button prevents a second prompt.
                m_ScanStopped = true;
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
        /// There is no close box, so Stop is the user's only way to end the scan.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(420, 175);
            this.ControlBox = false;
            this.Name = CLASS_NAME;
            System.Drawing.Font _Bold = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabel_File = Place(sysPanel_Body, new SysLabel { Font = _Bold }, "sysLabel_File", 12, 12, 90, 18);
            this.sysLabel_FileName = Place(sysPanel_Body, new SysLabel { AutoEllipsis = true }, "sysLabel_FileName", 105, 12, 300, 18);
            this.sysLabel_Size = Place(sysPanel_Body, new SysLabel { Font = _Bold }, "sysLabel_Size", 12, 34, 90, 18);
            this.sysLabel_SizeValue = Place(sysPanel_Body, new SysLabel(), "sysLabel_SizeValue", 105, 34, 300, 18);
            this.sysLabel_Created = Place(sysPanel_Body, new SysLabel { Font = _Bold }, "sysLabel_Created", 12, 56, 90, 18);
            this.sysLabel_CreatedValue = Place(sysPanel_Body, new SysLabel(), "sysLabel_CreatedValue", 105, 56, 300, 18);
            this.sysProgressBar_Scan = Place(sysPanel_Body, new SysProgressBar(), "sysProgressBar_Scan", 12, 84, 345, 18);
            this.sysLabel_Percent = Place(sysPanel_Body, new SysLabel { Text = "0%" }, "sysLabel_Percent", 362, 85, 48, 18);
            this.sysButton_Stop = AddButton("sysButton_Stop", 0, new EventHandler(this.sysButton_Stop_Click));
            this.ResumeLayout(false);
        }

        #endregion
    }
}
