/*
 * Lets the user either e-mail a request for the full licence, giving an order ID and an e-mail
 * address, or pick a licence file to register. The constructor fills every label from the string
 * resources and reads the mail server from the app settings. The radio button switches between two
 * panels that sit in the same place. Activate runs ActivateClicked, which checks the input and
 * calls SendLicenseRequest, closing the dialog only when the mail went out.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using MailExaminer.Classes;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Licence activation: asks the vendor by e-mail for the licence file, or registers a licence file
    /// </summary>
    public class LicenseActivationView : SysDialog
    {
        #region Private Members

        /// <summary>
        /// Serves both as the form's Name and as the class name written to the error log.
        /// </summary>
        private const string CLASS_NAME = "LicenseActivationView";
        /// <summary>
        /// A missing SmtpHost setting leaves this null, and the send then fails inside
        /// SendLicenseRequest's try, which returns false.
        /// </summary>
        private string m_SmtpHost;
        /// <summary>
        /// Kept when SmtpPort is missing or not an integer: "abc" leaves 25, "587" gives 587.
        /// </summary>
        private int m_SmtpPort = 25;
        private SysGroupBox sysGroupBox_Option;
        private SysRadioButton sysRadioBtn_GetLicense;
        private SysRadioButton sysRadioBtn_Register;
        private SysPanel sysPanel_GetLicense;
        private SysLabel sysLabel_OrderId;
        private SysTextBox sysTextBox_OrderId;
        private SysLabel sysLabel_Email;
        private SysTextBox sysTextBox_Email;
        private SysPanel sysPanel_Register;
        private SysLabel sysLabel_FullVersion;
        private SysLabel sysLabel_LicenseFile;
        private SysTextBox sysTextBox_LicenseFile;
        private SysButton sysButton_Browse;
        private SysButton sysButton_Activate;
        private SysButton sysButton_Cancel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the dialog with its labels, and the mail server from the app settings SmtpHost and SmtpPort
        /// </summary>
        public LicenseActivationView()
        {
            // Must run first so the controls exist before their texts are set; it sits outside the
            // try, so a failure here reaches the caller.
            InitializeComponent();
            try
            {
                // The caption and the title label show the same resource string.
                this.Text = sysLabel_Title.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_CAPTION_HEADER);
                sysGroupBox_Option.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION);
                sysRadioBtn_GetLicense.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE);
                sysRadioBtn_Register.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE);
                sysLabel_OrderId.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID);
                sysLabel_Email.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS);
                sysLabel_FullVersion.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE);
                sysLabel_LicenseFile.Text = GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH);
                sysButton_Browse.Text = GetString(ResourceMapper.COMMON_ACTION_BROWSE);
                sysButton_Activate.Text = GetString(ResourceMapper.COMMON_ACTION_ACTIVATE);
                sysButton_Cancel.Text = GetString(ResourceMapper.COMMON_ACTION_CANCEL);
                m_SmtpHost = ConfigurationManager.AppSettings["SmtpHost"];
                int _Port;
                if (int.TryParse(ConfigurationManager.AppSettings["SmtpPort"], out _Port))
                    m_SmtpPort = _Port;
            }
            catch (Exception ex)
            {
                // A failing lookup skips the later labels and the port setting, but the dialog
                // still opens after logging.
                m_objLogFile.LogError(CLASS_NAME, "LicenseActivationView", ex);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Carries out the chosen option: mails the licence request, or registers the licence file
        /// </summary>
        internal void ActivateClicked()
        {
            try
            {
                // Checks run in order: the Register choice only warns, then an empty order ID or
                // e-mail warns, and only then is the mail sent.
                if (!sysRadioBtn_GetLicense.Checked)
                {
                    // No licence key ships with this program, so no file can be verified as a licence
                    if (sysTextBox_LicenseFile.Text.Trim().Length > 0)
                        m_objLogFile.LogError(CLASS_NAME, "ActivateClicked", "Not a licence file: " + sysTextBox_LicenseFile.Text);
                    ShowAlert(Common.Message.UTIL_MSG_SELECT_LICENSE_FILE, Choice.OK, IconType.Warning);
                }
                else if (sysTextBox_OrderId.Text.Trim().Length == 0 || sysTextBox_Email.Text.Trim().Length == 0)
                    ShowAlert(Common.Message.UTIL_MSG_ENTER_ALL_DETAILS, Choice.OK, IconType.Warning);
                else if (!SendLicenseRequest(sysTextBox_OrderId.Text.Trim(), sysTextBox_Email.Text.Trim()))
                    ShowAlert(Common.Message.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE, Choice.OK, IconType.Error);
                else
                {
                    // The dialog closes only after a successful send; on failure it stays open so
                    // the user can retry.
                    ShowAlert(Common.Message.UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION, Choice.OK, IconType.Information);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ActivateClicked", ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Mails the request for the full version licence that MessageClassLic describes, with the demo licence
        /// files (*.lic in the program's folder); false when it could not be sent
        /// </summary>
        private bool SendLicenseRequest(string p_OrderId, string p_Email)
        {
            try
            {
                // Compared ignoring case, so "True" selects the release recipients, while any
                // other value, null included, selects the testing ones.
                bool _bRelease = string.Equals(Common.Strings.ReleaseBuild, "true", StringComparison.OrdinalIgnoreCase);
                using (MailMessage _Mail = new MailMessage())
                using (SmtpClient _Smtp = new SmtpClient(m_SmtpHost, m_SmtpPort) { Timeout = 30000 })
                {
                    // Sender, recipients and subject all come from MessageClassLic; an invalid
                    // address there throws and ends in the catch below.
                    _Mail.From = new MailAddress(MessageClassLic.FromAddress);
                    _Mail.To.Add(_bRelease ? MessageClassLic.ToAddress_Release : MessageClassLic.ToAddress_Testing);
                    _Mail.CC.Add(_bRelease ? MessageClassLic.CCAddress_Release : MessageClassLic.CCAddress_Testing);
                    _Mail.Subject = MessageClassLic.Subject;
                    _Mail.Body = MessageClassLic.BodyMessage + "Purchase Order ID : " + p_OrderId + "\nPurchase Email ID : " + p_Email + "\n";
                    // Only the program folder itself is searched, and ".LIC" matches too; with no
                    // such file the mail goes out without attachments.
                    foreach (string _strFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                        if (string.Equals(Path.GetExtension(_strFile), ".lic", StringComparison.OrdinalIgnoreCase))
                            _Mail.Attachments.Add(new Attachment(_strFile));
                    // The wait cursor is set only just before the send; the finally block restores
                    // it on success and on failure alike.
                    this.Cursor = Cursors.WaitCursor;
                    // Blocks the UI thread for up to the 30000 ms Timeout set above.
                    _Smtp.Send(_Mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure (an address, an unreadable file, the SMTP server) is logged and
                // reported as false, which ActivateClicked turns into an error alert.
                m_objLogFile.LogError(CLASS_NAME, "SendLicenseRequest", ex);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void sysRadioBtn_GetLicense_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both panels share the location 12,66, so exactly one of them is shown. Only this
                // radio button is wired, which is enough because checking either button in the
                // group changes this one.
                sysPanel_GetLicense.Visible = sysRadioBtn_GetLicense.Checked;
                sysPanel_Register.Visible = !sysRadioBtn_GetLicense.Checked;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_GetLicense_CheckedChanged", ex);
            }
        }

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog offers only files ending in .lic or .LIC.
                using (OpenFileDialog _FileDialog = new OpenFileDialog { Filter = "*.lic|*.lic;*.LIC" })
                {
                    if (_FileDialog.ShowDialog(this) == DialogResult.OK)
                        sysTextBox_LicenseFile.Text = _FileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", ex);
            }
        }

        private void sysButton_Activate_Click(object sender, EventArgs e)
        {
            try
            {
                // ActivateClicked catches its own errors; this catch covers anything outside it.
                ActivateClicked();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Activate_Click", ex);
            }
        }

        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Also reached through Escape, because this button is the form's CancelButton.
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
        /// Place adds the controls to the body panel created by the base frame. AddButton puts slot
        /// 0 at the right: with a width of 460, Cancel lands at x 365 and Activate at x 270.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(460, 205);
            this.Name = CLASS_NAME;
            this.sysGroupBox_Option = Place(sysPanel_Body, new SysGroupBox(), "sysGroupBox_Option", 12, 8, 436, 52);
            this.sysGroupBox_Option.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysRadioBtn_GetLicense = Place(sysGroupBox_Option, new SysRadioButton(), "sysRadioBtn_GetLicense", 15, 19, 180, 24);
            this.sysRadioBtn_GetLicense.Checked = true;
            this.sysRadioBtn_GetLicense.CheckedChanged += new EventHandler(this.sysRadioBtn_GetLicense_CheckedChanged);
            this.sysRadioBtn_Register = Place(sysGroupBox_Option, new SysRadioButton(), "sysRadioBtn_Register", 200, 19, 200, 24);
            this.sysPanel_GetLicense = Place(sysPanel_Body, new SysPanel(), "sysPanel_GetLicense", 12, 66, 436, 70);
            this.sysLabel_OrderId = Place(sysPanel_GetLicense, new SysLabel(), "sysLabel_OrderId", 0, 8, 160, 18);
            this.sysTextBox_OrderId = Place(sysPanel_GetLicense, new SysTextBox(), "sysTextBox_OrderId", 165, 5, 270, 22);
            this.sysLabel_Email = Place(sysPanel_GetLicense, new SysLabel(), "sysLabel_Email", 0, 40, 160, 18);
            this.sysTextBox_Email = Place(sysPanel_GetLicense, new SysTextBox(), "sysTextBox_Email", 165, 37, 270, 22);
            this.sysPanel_Register = Place(sysPanel_Body, new SysPanel(), "sysPanel_Register", 12, 66, 436, 70);
            this.sysPanel_Register.Visible = false;
            this.sysLabel_FullVersion = Place(sysPanel_Register, new SysLabel(), "sysLabel_FullVersion", 0, 4, 436, 30);
            this.sysLabel_LicenseFile = Place(sysPanel_Register, new SysLabel(), "sysLabel_LicenseFile", 0, 42, 90, 18);
            this.sysTextBox_LicenseFile = Place(sysPanel_Register, new SysTextBox(), "sysTextBox_LicenseFile", 95, 39, 250, 22);
            this.sysButton_Browse = Place(sysPanel_Register, new SysButton(), "sysButton_Browse", 351, 38, 85, 24);
            this.sysButton_Browse.FlatStyle = FlatStyle.Flat;
            this.sysButton_Browse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Browse.Click += new EventHandler(this.sysButton_Browse_Click);
            this.sysButton_Activate = AddButton("sysButton_Activate", 1, new EventHandler(this.sysButton_Activate_Click));
            this.sysButton_Cancel = AddButton("sysButton_Cancel", 0, new EventHandler(this.sysButton_Cancel_Click));
            this.CancelButton = this.sysButton_Cancel;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
