using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTableLayout;
using Logger;
using MailExaminer.Classes;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Licence activation: asks the vendor for a licence file by e-mail, or registers a licence file
    /// </summary>
    public class LicenseActivationView : SysForm
    {
        #region Private Members

        private const string CLASS_NAME = "LicenseActivationView";
        private const int DEFAULT_SMTP_PORT = 25;
        private ExceptionLogger m_objLogFile;
        private string m_SmtpHost;
        private int m_SmtpPort = DEFAULT_SMTP_PORT;

        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private SysPanel sysPanel_Title;
        private SysLabel sysLabel_Title;
        private SysPanel sysPanel_Body;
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
        private SysPanel sysPanel_Bottom;
        private SysButton sysButton_Activate;
        private SysButton sysButton_Cancel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the dialog with its labels and the mail server from the app settings (SmtpHost, SmtpPort)
        /// </summary>
        public LicenseActivationView()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            try
            {
                this.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_CAPTION_HEADER);
                sysLabel_Title.Text = this.Text;
                sysGroupBox_Option.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION);
                sysRadioBtn_GetLicense.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE);
                sysRadioBtn_Register.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE);
                sysLabel_OrderId.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID);
                sysLabel_Email.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS);
                sysLabel_FullVersion.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE);
                sysLabel_LicenseFile.Text = DialogHelper.GetString(ResourceMapper.LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH);
                sysButton_Browse.Text = DialogHelper.GetString(ResourceMapper.COMMON_ACTION_BROWSE);
                sysButton_Activate.Text = DialogHelper.GetString(ResourceMapper.COMMON_ACTION_ACTIVATE);
                sysButton_Cancel.Text = DialogHelper.GetString(ResourceMapper.COMMON_ACTION_CANCEL);

                m_SmtpHost = ConfigurationManager.AppSettings["SmtpHost"];
                int _Port;
                if (int.TryParse(ConfigurationManager.AppSettings["SmtpPort"], out _Port))
                    m_SmtpPort = _Port;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LicenseActivationView", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether "Get licence file" is chosen (else "Register licence")
        /// </summary>
        internal bool GetLicenseFileMode
        {
            get { return sysRadioBtn_GetLicense.Checked; }
            set { sysRadioBtn_GetLicense.Checked = value; sysRadioBtn_Register.Checked = !value; }
        }

        /// <summary>
        /// Purchase order ID
        /// </summary>
        internal string PurchaseOrderId
        {
            set { sysTextBox_OrderId.Text = value; }
        }

        /// <summary>
        /// Purchase e-mail address
        /// </summary>
        internal string PurchaseEmail
        {
            set { sysTextBox_Email.Text = value; }
        }

        /// <summary>
        /// Path of the licence file to register
        /// </summary>
        internal string LicenseFilePath
        {
            set { sysTextBox_LicenseFile.Text = value; }
        }

        /// <summary>
        /// Mail server the licence request goes to
        /// </summary>
        internal string SmtpHost
        {
            get { return m_SmtpHost; }
            set { m_SmtpHost = value; }
        }

        /// <summary>
        /// Port of the mail server
        /// </summary>
        internal int SmtpPort
        {
            get { return m_SmtpPort; }
            set { m_SmtpPort = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Carries out the chosen option: sends the licence request, or registers the licence file
        /// </summary>
        internal void ActivateClicked()
        {
            try
            {
                if (GetLicenseFileMode)
                {
                    string _strOrderId = sysTextBox_OrderId.Text.Trim(), _strEmail = sysTextBox_Email.Text.Trim();
                    if (_strOrderId.Length == 0 || _strEmail.Length == 0)
                    {
                        DialogHelper.ShowAlert(Common.Message.UTIL_MSG_ENTER_ALL_DETAILS, Choice.OK, IconType.Warning);
                        return;
                    }
                    if (!SendLicenseRequest(_strOrderId, _strEmail))
                    {
                        DialogHelper.ShowAlert(Common.Message.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE, Choice.OK, IconType.Error);
                        return;
                    }
                    DialogHelper.ShowAlert(Common.Message.UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION, Choice.OK, IconType.Information);
                    this.Close();
                }
                else
                {
                    // No licence key ships with this build, so no file can be verified as a licence
                    if (sysTextBox_LicenseFile.Text.Trim().Length > 0)
                        m_objLogFile.LogError(CLASS_NAME, "ActivateClicked", "Licence file not accepted: " + sysTextBox_LicenseFile.Text);
                    DialogHelper.ShowAlert(Common.Message.UTIL_MSG_SELECT_LICENSE_FILE, Choice.OK, IconType.Warning);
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
        /// Mails the request for the full version licence (MessageClassLic) with the demo licence files; false when it could not be sent
        /// </summary>
        /// <param name="p_OrderId">purchase order ID</param>
        /// <param name="p_Email">purchase e-mail address</param>
        private bool SendLicenseRequest(string p_OrderId, string p_Email)
        {
            try
            {
                bool _bRelease = string.Equals(Common.Strings.ReleaseBuild, "true", StringComparison.OrdinalIgnoreCase);
                using (MailMessage _Mail = new MailMessage())
                {
                    _Mail.From = new MailAddress(MessageClassLic.FromAddress);
                    _Mail.To.Add(_bRelease ? MessageClassLic.ToAddress_Release : MessageClassLic.ToAddress_Testing);
                    _Mail.CC.Add(_bRelease ? MessageClassLic.CCAddress_Release : MessageClassLic.CCAddress_Testing);
                    _Mail.Subject = MessageClassLic.Subject;
                    _Mail.Body = MessageClassLic.BodyMessage + "Purchase Order ID : " + p_OrderId + "\nPurchase Email ID : " + p_Email + "\n";
                    foreach (string _strLicFile in GetDemoLicenseFiles())
                        _Mail.Attachments.Add(new Attachment(_strLicFile));

                    using (SmtpClient _Smtp = new SmtpClient(m_SmtpHost, m_SmtpPort))
                    {
                        _Smtp.Timeout = 30000;
                        this.Cursor = Cursors.WaitCursor;
                        _Smtp.Send(_Mail);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SendLicenseRequest", ex);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The demo licence files (*.lic) in the program's folder
        /// </summary>
        private static List<string> GetDemoLicenseFiles()
        {
            return Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory)
                .Where(p_File => string.Equals(Path.GetExtension(p_File), ".lic", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        #endregion

        #region Event Handlers

        private void sysRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                sysPanel_GetLicense.Visible = sysRadioBtn_GetLicense.Checked;
                sysPanel_Register.Visible = !sysRadioBtn_GetLicense.Checked;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_CheckedChanged", ex);
            }
        }

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog _FileDialog = new OpenFileDialog())
                {
                    _FileDialog.Filter = "*.lic|*.lic;*.LIC";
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
            this.sysGroupBox_Option = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysRadioBtn_GetLicense = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_Register = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysPanel_GetLicense = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_OrderId = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_OrderId = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysLabel_Email = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_Email = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysPanel_Register = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_FullVersion = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabel_LicenseFile = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_LicenseFile = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Activate = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysGroupBox_Option.SuspendLayout();
            this.sysPanel_GetLicense.SuspendLayout();
            this.sysPanel_Register.SuspendLayout();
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
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = DialogHelper.BodyBackColor;
            this.sysPanel_Body.Controls.Add(this.sysGroupBox_Option);
            this.sysPanel_Body.Controls.Add(this.sysPanel_GetLicense);
            this.sysPanel_Body.Controls.Add(this.sysPanel_Register);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.TabIndex = 1;
            // 
            // sysGroupBox_Option
            // 
            this.sysGroupBox_Option.Controls.Add(this.sysRadioBtn_GetLicense);
            this.sysGroupBox_Option.Controls.Add(this.sysRadioBtn_Register);
            this.sysGroupBox_Option.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_Option.Location = new System.Drawing.Point(12, 8);
            this.sysGroupBox_Option.Name = "sysGroupBox_Option";
            this.sysGroupBox_Option.Size = new System.Drawing.Size(436, 52);
            this.sysGroupBox_Option.TabIndex = 0;
            this.sysGroupBox_Option.TabStop = false;
            this.sysRadioBtn_GetLicense.AutoSize = true;
            this.sysRadioBtn_GetLicense.Checked = true;
            this.sysRadioBtn_GetLicense.Location = new System.Drawing.Point(15, 21);
            this.sysRadioBtn_GetLicense.Name = "sysRadioBtn_GetLicense";
            this.sysRadioBtn_GetLicense.TabIndex = 0;
            this.sysRadioBtn_GetLicense.TabStop = true;
            this.sysRadioBtn_GetLicense.CheckedChanged += new System.EventHandler(this.sysRadioBtn_CheckedChanged);
            this.sysRadioBtn_Register.AutoSize = true;
            this.sysRadioBtn_Register.Location = new System.Drawing.Point(200, 21);
            this.sysRadioBtn_Register.Name = "sysRadioBtn_Register";
            this.sysRadioBtn_Register.TabIndex = 1;
            // 
            // sysPanel_GetLicense
            // 
            this.sysPanel_GetLicense.Controls.Add(this.sysLabel_OrderId);
            this.sysPanel_GetLicense.Controls.Add(this.sysTextBox_OrderId);
            this.sysPanel_GetLicense.Controls.Add(this.sysLabel_Email);
            this.sysPanel_GetLicense.Controls.Add(this.sysTextBox_Email);
            this.sysPanel_GetLicense.Location = new System.Drawing.Point(12, 66);
            this.sysPanel_GetLicense.Name = "sysPanel_GetLicense";
            this.sysPanel_GetLicense.Size = new System.Drawing.Size(436, 70);
            this.sysPanel_GetLicense.TabIndex = 1;
            this.sysLabel_OrderId.Location = new System.Drawing.Point(0, 8);
            this.sysLabel_OrderId.Name = "sysLabel_OrderId";
            this.sysLabel_OrderId.Size = new System.Drawing.Size(160, 18);
            this.sysTextBox_OrderId.Location = new System.Drawing.Point(165, 5);
            this.sysTextBox_OrderId.Name = "sysTextBox_OrderId";
            this.sysTextBox_OrderId.Size = new System.Drawing.Size(270, 22);
            this.sysTextBox_OrderId.TabIndex = 0;
            this.sysLabel_Email.Location = new System.Drawing.Point(0, 40);
            this.sysLabel_Email.Name = "sysLabel_Email";
            this.sysLabel_Email.Size = new System.Drawing.Size(160, 18);
            this.sysTextBox_Email.Location = new System.Drawing.Point(165, 37);
            this.sysTextBox_Email.Name = "sysTextBox_Email";
            this.sysTextBox_Email.Size = new System.Drawing.Size(270, 22);
            this.sysTextBox_Email.TabIndex = 1;
            // 
            // sysPanel_Register
            // 
            this.sysPanel_Register.Controls.Add(this.sysLabel_FullVersion);
            this.sysPanel_Register.Controls.Add(this.sysLabel_LicenseFile);
            this.sysPanel_Register.Controls.Add(this.sysTextBox_LicenseFile);
            this.sysPanel_Register.Controls.Add(this.sysButton_Browse);
            this.sysPanel_Register.Location = new System.Drawing.Point(12, 66);
            this.sysPanel_Register.Name = "sysPanel_Register";
            this.sysPanel_Register.Size = new System.Drawing.Size(436, 70);
            this.sysPanel_Register.TabIndex = 2;
            this.sysPanel_Register.Visible = false;
            this.sysLabel_FullVersion.Location = new System.Drawing.Point(0, 4);
            this.sysLabel_FullVersion.Name = "sysLabel_FullVersion";
            this.sysLabel_FullVersion.Size = new System.Drawing.Size(436, 30);
            this.sysLabel_LicenseFile.Location = new System.Drawing.Point(0, 42);
            this.sysLabel_LicenseFile.Name = "sysLabel_LicenseFile";
            this.sysLabel_LicenseFile.Size = new System.Drawing.Size(90, 18);
            this.sysTextBox_LicenseFile.Location = new System.Drawing.Point(95, 39);
            this.sysTextBox_LicenseFile.Name = "sysTextBox_LicenseFile";
            this.sysTextBox_LicenseFile.Size = new System.Drawing.Size(250, 22);
            this.sysTextBox_LicenseFile.TabIndex = 0;
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Browse.Location = new System.Drawing.Point(351, 38);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Browse.TabIndex = 1;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackColor = DialogHelper.BottomBackColor;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Activate);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.Size = new System.Drawing.Size(460, 34);
            this.sysPanel_Bottom.TabIndex = 2;
            this.sysButton_Activate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Activate.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Activate.Location = new System.Drawing.Point(274, 5);
            this.sysButton_Activate.Name = "sysButton_Activate";
            this.sysButton_Activate.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Activate.TabIndex = 0;
            this.sysButton_Activate.Click += new System.EventHandler(this.sysButton_Activate_Click);
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(365, 5);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(85, 24);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // LicenseActivationView
            // 
            this.CancelButton = this.sysButton_Cancel;
            this.ClientSize = new System.Drawing.Size(460, 205);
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
            this.sysGroupBox_Option.ResumeLayout(false);
            this.sysGroupBox_Option.PerformLayout();
            this.sysPanel_GetLicense.ResumeLayout(false);
            this.sysPanel_GetLicense.PerformLayout();
            this.sysPanel_Register.ResumeLayout(false);
            this.sysPanel_Register.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
