/*
 * Wires the Help menu and the Buy and Activate items to handlers. Help and Buy open a product page
 * in a browser through OpenWebsite, which tries the shell first and falls back to starting
 * xdg-open with the address. About shows the product text in an alert, and Activate shows the
 * license activation window modally over the main window. Each handler catches and logs its own
 * exceptions through the window's logger instead of throwing them. InitializeHelpMenu is called by
 * the constructor right after InitializeComponent, once the items exist.
 */
using System;
using System.Diagnostics;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// The main window's Help menu and tool strip buttons: Help, About, Buy and Activate
    /// </summary>
    public partial class OutlookStyleUIView
    {
        #region Help Menu

        /// <summary>
        /// Wires the Help menu items and tool strip buttons
        /// </summary>
        partial void InitializeHelpMenu()
        {
            // Calling this a second time would subscribe each handler again, and every click would
            // then run it twice.
            try
            {
                helpContentsToolStripMenuItem.Click += new EventHandler(this.helpContentsToolStripMenuItem_Click);
                aboutUsToolStripMenuItem.Click += new EventHandler(this.aboutUsToolStripMenuItem_Click);
                // The Buy menu item and the Buy tool strip button share one handler, as do the two
                // Activate items below, so either entry point behaves the same.
                toolStrpMnuItem_Buy.Click += new EventHandler(this.buyToolStripItem_Click);
                toolStrpBtn_Buy.Click += new EventHandler(this.buyToolStripItem_Click);
                activateToolStripMenuItem.Click += new EventHandler(this.activateToolStripItem_Click);
                toolStripBtn_Activate.Click += new EventHandler(this.activateToolStripItem_Click);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeHelpMenu", ex);
            }
        }

        /// <summary>
        /// Opens a web page in the default browser, through the desktop's opener xdg-open where the shell
        /// cannot open it; logged when none could
        /// </summary>
        /// <param name="p_Url">address of the page</param>
        internal void OpenWebsite(string p_Url)
        {
            try
            {
                // A null or empty address is logged and nothing is started.
                if (string.IsNullOrEmpty(p_Url))
                {
                    m_LogObj.LogError(CLASS_NAME, "OpenWebsite", "No address to open");
                    return;
                }
                try
                {
                    // With UseShellExecute the operating system picks the program registered for
                    // the address; using disposes the returned Process at once (and accepts the
                    // null Process.Start can return), since the browser is not waited on.
                    using (Process.Start(new ProcessStartInfo(p_Url) { UseShellExecute = true }))
                    {
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // When the shell cannot open the address and throws a Win32Exception, xdg-open
                    // is started directly with the address as its argument; if that fails too, the
                    // outer catch logs it.
                    using (Process.Start(new ProcessStartInfo("xdg-open", p_Url) { UseShellExecute = false }))
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "OpenWebsite", ex);
            }
        }

        /// <summary>
        /// The About text: product, version and company
        /// </summary>
        internal static string AboutText
        {
            get
            {
                // Three lines: product name, then "Version " followed by the version, then
                // company.
                return Common.Strings.Product + Environment.NewLine + "Version " + Common.Strings.Version
                    + Environment.NewLine + Common.Strings.Company;
            }
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenWebsite(Common.Strings.ProductWebsite);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "helpContentsToolStripMenuItem_Click", ex);
            }
        }

        private void buyToolStripItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenWebsite(Common.Strings.BuyWebsite);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "buyToolStripItem_Click", ex);
            }
        }

        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The alert offers only OK, and its result is not used.
                SysDialog.ShowAlert(AboutText, Choice.OK, IconType.Information);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "aboutUsToolStripMenuItem_Click", ex);
            }
        }

        private void activateToolStripItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A modal form is only hidden when it closes, so using disposes the activation
                // window once ShowDialog returns; passing this makes the main window its owner.
                using (LicenseActivationView _ActivationView = new LicenseActivationView())
                {
                    _ActivationView.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "activateToolStripItem_Click", ex);
            }
        }

        #endregion
    }
}
