/*
 * Shows a borderless, centered, steel-blue window whose only control is a label filling it, then
 * closes the window on its own. The label text is the Company and Product app settings joined by a
 * space, or DEFAULT_PRODUCT when that is empty or reading the settings throws. The Load event
 * starts a timer, and its first tick stops the timer and closes the form. The constructor and both
 * handlers log exceptions through the class-tagged logger instead of throwing them.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Borderless start window showing the product name; it closes itself after a moment
    /// </summary>
    public class Splash : Form
    {
        #region Private Members

        private const string CLASS_NAME = "Splash";
        private const string DEFAULT_PRODUCT = "PrinoVex Outlook To PDF Converter";
        private const int SHOW_MILLISECONDS = 1500;

        private Logger.ExceptionLogger m_LogObj;
        private System.ComponentModel.IContainer components = null;
        private SysLabel sysLabel_Product;
        private Timer m_CloseTimer;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the splash window
        /// </summary>
        public Splash()
        {
            // Created before the try block so that its catch can log.
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            try
            {
                // Example: with neither key set, null + " " + null gives " ", which trims to an
                // empty string, so the default is shown.
                string l_strProduct = (ConfigurationManager.AppSettings["Company"] + " " + ConfigurationManager.AppSettings["Product"]).Trim();
                sysLabel_Product.Text = string.IsNullOrEmpty(l_strProduct) ? DEFAULT_PRODUCT : l_strProduct;
            }
            catch (Exception ex)
            {
                sysLabel_Product.Text = DEFAULT_PRODUCT;
                m_LogObj.LogError(CLASS_NAME, "Splash", ex);
            }
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created in components, so Dispose(true) disposes it along with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sysLabel_Product = new SysLabel();
            this.m_CloseTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // sysLabel_Product
            // 
            this.sysLabel_Product.Dock = DockStyle.Fill;
            this.sysLabel_Product.Font = new Font(this.Font.FontFamily, 16F, FontStyle.Bold);
            this.sysLabel_Product.ForeColor = Color.White;
            this.sysLabel_Product.Name = "sysLabel_Product";
            this.sysLabel_Product.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_CloseTimer
            // 
            this.m_CloseTimer.Interval = SHOW_MILLISECONDS;
            this.m_CloseTimer.Tick += new EventHandler(this.m_CloseTimer_Tick);
            // 
            // Splash
            // 
            this.BackColor = Color.SteelBlue;
            this.ClientSize = new Size(460, 180);
            this.Controls.Add(this.sysLabel_Product);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Splash_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers

        private void Splash_Load(object sender, EventArgs e)
        {
            try
            {
                m_CloseTimer.Start();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Splash_Load", ex);
            }
        }

        private void m_CloseTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping first makes the timer fire only once.
                m_CloseTimer.Stop();
                Close();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_CloseTimer_Tick", ex);
            }
        }

        #endregion
    }
}
