using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysPanel;
using Logger;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Base of the program's small dialogs: a title bar, a body and a button bar, with their texts from the string resources
    /// </summary>
    public class SysDialog : SysForm
    {
        #region Protected Members

        protected ExceptionLogger m_objLogFile;
        protected System.ComponentModel.IContainer components = null;
        protected SysPanel sysPanel_Title;
        protected SysLabel sysLabel_Title;
        protected SysPanel sysPanel_Body;
        protected SysPanel sysPanel_Bottom;
        /// <summary>
        /// Set once a modal dialog's Dispose has been postponed. IsClosing reads it, and it stops
        /// the postponement being queued a second time.
        /// </summary>
        private bool m_DisposeDeferred;
        /// <summary>
        /// Set when WM_CLOSE arrives while the dialog is disabled. It is cleared when that close is
        /// carried out in OnEnabledChanged.
        /// </summary>
        private bool m_CloseRequested;
        private const int WM_CLOSE = 0x0010;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the dialog's frame; the derived dialog fills its body and button bar
        /// </summary>
        public SysDialog()
        {
            // The log is named after the runtime type, so a derived dialog logs under its own
            // class name.
            m_objLogFile = new ExceptionLogger(GetType().Name);
            // The frame is built in the base constructor, before any derived constructor runs.
            // Derived dialogs can therefore use the panels and AddButton at once.
            InitializeFrame();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The string of a resource key (a ResourceMapper constant) in the application language
        /// </summary>
        /// <param name="p_Key">resource key</param>
        internal static string GetString(string p_Key)
        {
            return Common.ClassObjects.ResourceStrManager.GetString(p_Key, Common.Strings.AppLanguage);
        }

        /// <summary>
        /// Shows an alert titled with the company and product names and returns the answer
        /// </summary>
        /// <param name="p_Message">message</param>
        /// <param name="p_Choice">buttons offered</param>
        /// <param name="p_Icon">icon shown</param>
        internal static DialogResult ShowAlert(string p_Message, Choice p_Choice, IconType p_Icon)
        {
            return Util.ShowAlert(Common.Strings.Company, Common.Strings.Company + " " + Common.Strings.Product, p_Message, p_Choice, p_Icon);
        }

        /// <summary>
        /// Sets a control's text from any thread
        /// </summary>
        /// <param name="p_Control">control</param>
        /// <param name="p_Text">new text</param>
        internal static void SetText(Control p_Control, string p_Text)
        {
            // Off the UI thread, the call is posted and re-enters SetText on the UI thread, where
            // the disposal check then applies. The caller does not wait for the text to change.
            if (p_Control.InvokeRequired)
                p_Control.BeginInvoke(new Action<Control, string>(SetText), p_Control, p_Text);
            else if (!p_Control.IsDisposed)
                p_Control.Text = p_Text;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Whether the dialog is closed or being closed (a modal dialog's result is set by Close)
        /// </summary>
        protected bool IsClosing
        {
            // A modal dialog whose DialogResult is set is leaving its ShowDialog loop even though
            // it is not yet disposed.
            get { return this.IsDisposed || m_DisposeDeferred || m_CloseRequested || (this.Modal && this.DialogResult != DialogResult.None); }
        }

        /// <summary>
        /// Names, places and adds a control (designer helper)
        /// </summary>
        protected static T Place<T>(Control p_Parent, T p_Control, string p_Name, int p_X, int p_Y, int p_Width, int p_Height) where T : Control
        {
            p_Control.Name = p_Name;
            p_Control.Location = new Point(p_X, p_Y);
            p_Control.Size = new Size(p_Width, p_Height);
            p_Parent.Controls.Add(p_Control);
            return p_Control;
        }

        /// <summary>
        /// Adds a button to the button bar; slot 0 is the rightmost
        /// </summary>
        protected SysButton AddButton(string p_Name, int p_Slot, EventHandler p_Click)
        {
            // The bar's width is taken from the client width before positions are computed. With a
            // client width of 400, slot 0 sits at x=305 and slot 1 at x=210: 85-pixel buttons with
            // 10-pixel gaps and a 10-pixel right margin.
            sysPanel_Bottom.Width = this.ClientSize.Width;
            SysButton _Button = Place(sysPanel_Bottom, new SysButton(), p_Name, sysPanel_Bottom.Width - 95 * (p_Slot + 1), 5, 85, 24);
            _Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _Button.FlatStyle = FlatStyle.Flat;
            _Button.ForeColor = Color.MidnightBlue;
            // Slot 0 gets TabIndex 10 and slot 1 gets 9, so tabbing runs left to right. Slots
            // above 10 would give a negative index.
            _Button.TabIndex = 10 - p_Slot;
            _Button.Click += p_Click;
            return _Button;
        }

        /// <summary>
        /// Mono ignores the closing of a disabled form, and an alert shown over a modal dialog disables it:
        /// a close requested meanwhile is carried out once the dialog is enabled again
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The request is only recorded. base.WndProc still gets the message, so an enabled
            // dialog closes as usual.
            if (m.Msg == WM_CLOSE && !this.Enabled)
                m_CloseRequested = true;
            base.WndProc(ref m);
        }

        /// <summary>
        /// Carries out a close that came while the dialog was disabled
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Enabled && m_CloseRequested && !this.IsDisposed)
            {
                // The flag is cleared before posting, so one request produces one close.
                m_CloseRequested = false;
                // The close is posted, not called, so it runs after the enable change has been
                // fully handled.
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
        }

        /// <summary>
        /// Under Mono a modal dialog disposed inside its own message loop (Close then Dispose, as the presenter does)
        /// leaves that loop waiting for good and closes alerts shown meanwhile at once: such a dialog is disposed
        /// once its ShowDialog has returned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The close is postponed only once and only while Modal. The later call from the idle
            // handler runs while m_DisposeDeferred is set, so it falls through to the real
            // disposal.
            if (disposing && this.Modal && !m_DisposeDeferred)
            {
                m_DisposeDeferred = true;
                // The handler is declared null first so the lambda can refer to itself and
                // unsubscribe.
                EventHandler _IdleHandler = null;
                _IdleHandler = (p_Sender, p_Args) =>
                {
                    // Application.Idle fires repeatedly. Each firing is ignored until ShowDialog
                    // has returned and Modal is false.
                    if (this.Modal)
                        return;
                    Application.Idle -= _IdleHandler;
                    this.Dispose();
                };
                Application.Idle += _IdleHandler;
                // Returning here leaves components and the base form alive until the idle handler
                // disposes them.
                return;
            }
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The frame: title bar, body and button bar
        /// </summary>
        private void InitializeFrame()
        {
            this.sysPanel_Title = new SysPanel();
            this.sysLabel_Title = new SysLabel();
            this.sysPanel_Body = new SysPanel();
            this.sysPanel_Bottom = new SysPanel();
            this.SuspendLayout();
            this.sysPanel_Title.BackColor = Color.FromArgb(31, 73, 125);
            this.sysPanel_Title.Dock = DockStyle.Top;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.Height = 25;
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.sysLabel_Title.ForeColor = Color.White;
            this.sysLabel_Title.Location = new Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Body.BackColor = Color.FromArgb(228, 237, 254);
            this.sysPanel_Body.Dock = DockStyle.Fill;
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Bottom.BackColor = Color.FromArgb(200, 215, 240);
            this.sysPanel_Bottom.Dock = DockStyle.Bottom;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.Height = 34;
            // Docking is laid out from the last added control to the first. The Fill body is added
            // first, so it is laid out last and takes only the space the title and button bars
            // leave.
            this.Controls.Add(this.sysPanel_Body);
            this.Controls.Add(this.sysPanel_Bottom);
            this.Controls.Add(this.sysPanel_Title);
            this.Font = new Font("Segoe UI", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
