using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The Help menu: About, a page that cannot open, and the licence activation dialog
    /// </summary>
    public class HelpMenuTests
    {
        [Fact]
        public void ActivateAsksForBothDetailsReportsARequestThatCouldNotBeSentAndRegistersNoFile()
        {
            UiTestHelper.RunSta(() =>
            {
                string l_LicFile = Path.Combine(DialogTests.NewFolder(), "full.lic");
                File.WriteAllText(l_LicFile, "not a licence");
                bool l_Demo = Common.IsDemoVersion;
                using (LicenseActivationView l_View = new LicenseActivationView())
                {
                    Text(l_View, "sysTextBox_OrderId", "PO-42");
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));
                    Text(l_View, "sysTextBox_OrderId", "");
                    Text(l_View, "sysTextBox_Email", "buyer@example.com");
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));

                    // the shipped setting points the mail server at this machine, where none runs
                    Text(l_View, "sysTextBox_OrderId", "PO-42");
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));

                    ((RadioButton)l_View.Controls.Find("sysRadioBtn_Register", true)[0]).Checked = true;
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                    Text(l_View, "sysTextBox_LicenseFile", l_LicFile);
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                }
                Assert.Equal(l_Demo, Common.IsDemoVersion);
            });
        }

        private static void Text(Form p_Form, string p_Name, string p_Text)
        {
            p_Form.Controls.Find(p_Name, true)[0].Text = p_Text;
        }

        [Fact]
        public void AboutShowsProductVersionAndCompanyAndAPageThatCannotOpenIsNoCrash()
        {
            UiTestHelper.RunSta(() =>
            {
                DialogTests.Init();
                Common.Strings.Company = "PrinoVex";
                Common.Strings.Product = "PrinoVex Outlook To PDF Converter";
                Common.Strings.Version = "2.0";
                using (OutlookStyleUIView l_View = new OutlookStyleUIView())
                {
                    ToolStripMenuItem l_About = (ToolStripMenuItem)typeof(OutlookStyleUIView)
                        .GetField("aboutUsToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_View);
                    Assert.Equal(new[] { string.Join(System.Environment.NewLine, "PrinoVex Outlook To PDF Converter", "Version 2.0", "PrinoVex") },
                        DialogTests.Alerts(l_About.PerformClick));
                    Assert.False(l_View.OpenWebsite(""));
                }
            });
        }
    }
}
