using System.IO;
using System.Net;
using System.Net.Sockets;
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
                    l_View.PurchaseOrderId = "PO-42";
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));
                    l_View.PurchaseOrderId = "";
                    l_View.PurchaseEmail = "buyer@example.com";
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_ENTER_ALL_DETAILS }, DialogTests.Alerts(l_View.ActivateClicked));

                    // A local port nothing listens on: the mail server refuses the request
                    TcpListener l_Listener = new TcpListener(IPAddress.Loopback, 0);
                    l_Listener.Start();
                    l_View.SmtpPort = ((IPEndPoint)l_Listener.LocalEndpoint).Port;
                    l_Listener.Stop();
                    l_View.SmtpHost = "127.0.0.1";
                    l_View.PurchaseOrderId = "PO-42";
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));

                    l_View.GetLicenseFileMode = false;
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                    l_View.LicenseFilePath = l_LicFile;
                    Assert.Equal(new[] { Common.Message.UTIL_MSG_SELECT_LICENSE_FILE }, DialogTests.Alerts(l_View.ActivateClicked));
                }
                Assert.Equal(l_Demo, Common.IsDemoVersion);
            });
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
