/*
 * Drives the Help menu: the licence activation dialog through its click handler, and About, Help
 * Contents and Buy through the main window's items, which MainWindowTests.Item finds. Activation
 * is judged only by the alert messages it shows. The page links are checked by putting a recording
 * xdg-open script first on PATH, clicking the items, and reading back the URLs the script wrote.
 * PATH is restored in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The Help menu: About, the product's and the buying pages, and the licence activation dialog
    /// </summary>
    public class HelpMenuTests
    {
        [Fact]
        public void ActivateAsksForBothDetailsReportsARequestThatCouldNotBeSentAndRegistersNoFile()
        {
            UiTestHelper.RunSta(() =>
            {
                // The licence file holds plain text, so selecting it later still fails the
                // register check.
                string l_LicFile = Path.Combine(DialogTests.NewFolder(), "full.lic");
                File.WriteAllText(l_LicFile, "not a licence");
                using (LicenseActivationView l_View = new LicenseActivationView())
                {
                    // Only the order id is filled, which asks for all details; the next step fills
                    // only the e-mail and gets the same message.
                    Text(l_View, "sysTextBox_OrderId", "PO-42");
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));
                    Text(l_View, "sysTextBox_OrderId", "");
                    Text(l_View, "sysTextBox_Email", "buyer@example.com");
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));

                    // the shipped setting points the mail server at this machine, where none runs
                    Text(l_View, "sysTextBox_OrderId", "PO-42");
                    // Once both fields are filled the request is attempted, and its failure comes
                    // back as this alert.
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));

                    ((RadioButton)l_View.Controls.Find("sysRadioBtn_Register", true)[0]).Checked = true;
                    // In register mode, an empty licence path and a file that is not a licence
                    // give the same message, so no file gets registered.
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                    Text(l_View, "sysTextBox_LicenseFile", l_LicFile);
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                }
            });
        }

        private static void Text(Form p_Form, string p_Name, string p_Text)
        {
            // Sets the text of the first control with this name anywhere in the form's nested
            // controls.
            p_Form.Controls.Find(p_Name, true)[0].Text = p_Text;
        }

        [Fact]
        public void AboutShowsProductVersionAndCompanyAndHelpAndBuyHandTheirPagesToTheDesktopsOpener()
        {
            // a recording xdg-open first on PATH
            string l_Folder = DialogTests.NewFolder(), l_Opened = Path.Combine(l_Folder, "opened.txt"), l_Path = Environment.GetEnvironmentVariable("PATH");
            // The script appends its first argument as one line to opened.txt; the single quotes
            // keep the path literal for the shell.
            File.WriteAllText(Path.Combine(l_Folder, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + l_Opened + "'\n");
            // The test waits for chmod so the script is executable before any click can call it.
            Process.Start("chmod", "+x \"" + Path.Combine(l_Folder, "xdg-open") + "\"").WaitForExit();
            // PATH entries are separated by colons, and this folder comes first, so lookups find
            // the recording script before any system xdg-open.
            Environment.SetEnvironmentVariable("PATH", l_Folder + ":" + l_Path);
            try
            {
                UiTestHelper.RunSta(() =>
                {
                    using (OutlookStyleUIView l_View = new OutlookStyleUIView())
                    {
                        l_View.Show();
                        // About shows a single alert whose lines are product name, version and
                        // company, joined with the platform newline.
                        Assert.Equal(new[] { string.Join(Environment.NewLine, "Outlook To PDF Converter", "Version 2.0", "PrinoVex") },
                            DialogTests.Alerts(MainWindowTests.Item(l_View, "aboutUsToolStripMenuItem").PerformClick));
                        // These two clicks show no alert, and their pages open in the background,
                        // so the loop below polls the file after the window is gone.
                        MainWindowTests.Item(l_View, "helpContentsToolStripMenuItem").PerformClick();
                        MainWindowTests.Item(l_View, "toolStrpBtn_Buy").PerformClick();
                    }
                });
                // Polls every 100 ms for at most 20 seconds until the script has written at least
                // two lines.
                for (DateTime l_End = DateTime.Now.AddSeconds(20); !File.Exists(l_Opened) || File.ReadAllLines(l_Opened).Length < 2; Thread.Sleep(100))
                    Assert.True(DateTime.Now < l_End, "nothing opened");
                // The lines are sorted because the two openings can finish in either order; the
                // expected array is written in sorted order.
                Assert.Equal(new[] { Common.Strings.BuyWebsite, Common.Strings.ProductWebsite }, File.ReadAllLines(l_Opened).OrderBy(p_Url => p_Url));
            }
            finally
            {
                // PATH is restored even when an assertion fails, so later code in the same process
                // does not pick up the recording script.
                Environment.SetEnvironmentVariable("PATH", l_Path);
            }
        }
    }
}
