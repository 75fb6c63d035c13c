/*
 * Exercises the Add File, scan progress, export progress and export option dialogs by putting text
 * straight into their controls, calling their click handlers and comparing the alert messages each
 * click raises, as collected by UiTestHelper.AnswerAlerts. Init must run before any dialog is
 * built, because it sets the resource manager and the list of scannable extensions that the
 * dialogs read. NewFolder calls Init and gives each test its own empty folder under the system
 * temp path. Each test body runs inside UiTestHelper.RunSta. MainWindowTests and HelpMenuTests
 * reuse NewFolder and Alerts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The Add File, scan progress, export progress and export option dialogs: their checks and their Stop buttons
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void AddFileRefusesAnEmptyPathAndFilesItCannotScan()
        {
            UiTestHelper.RunSta(() =>
            {
                // The file has an upper-case extension and no content; the dialog accepts this
                // path further down, so neither the case of the extension nor the file's content
                // is checked here.
                string l_Folder = NewFolder(), l_Ost = Path.Combine(l_Folder, "mail.OST");
                File.WriteAllText(l_Ost, "");
                // notes.txt exists but has an extension outside Init's list, while missing.pst has
                // a listed extension but no file; both give the same message.
                File.WriteAllText(Path.Combine(l_Folder, "notes.txt"), "");
                using (AddFileView l_View = new AddFileView())
                {
                    // With the path box still empty, the click raises only the empty-path message.
                    Assert.Equal(new[] { Common.Message.SELECT_FILEPATH_EMPTY }, Alerts(l_View.AddFileClicked));
                    foreach (string l_Bad in new[] { "notes.txt", "missing.pst" })
                        Assert.Equal(new[] { Common.Message.SELECT_PROPER_FILE_SCAN }, Alerts(() => { l_View.Controls.Find("sysTextBox_FilePath", true)[0].Text = Path.Combine(l_Folder, l_Bad); l_View.AddFileClicked(); }));
                    // After the refused clicks the dialog still reports itself canceled; the flag
                    // turns false only once a click passes every check.
                    Assert.True(l_View.AddFileCanceled);
                    l_View.Controls.Find("sysTextBox_FilePath", true)[0].Text = l_Ost;
                    ((RadioButton)l_View.Controls.Find("sysRadioBtn_Advanced", true)[0]).Checked = true;
                    // With an existing .OST path and the Advanced option checked, the click shows
                    // no alert at all.
                    Assert.Empty(Alerts(l_View.AddFileClicked));
                    Assert.False(l_View.AddFileCanceled);
                    Assert.Equal(l_Ost, l_View.SelectedFilePath);
                    // Checking the Advanced radio button gives ScanType.Foreground.
                    Assert.Equal(ScanType.Foreground, l_View.SelectedScanMode);
                }
            });
        }

        [Fact]
        public void ScanAndExportStopAskThenRaiseTheirEventsAndTheScanLabelsTakeValuesFromAWorker()
        {
            UiTestHelper.RunSta(() =>
            {
                // Init is called directly because this test needs no folder, only the resources
                // the views read.
                Init();
                // The scan view is built with a full path; the last assertion shows that its
                // file-name label keeps only the last part.
                using (ScanProgressView l_Scan = new ScanProgressView("/data/enron.pst"))
                using (ExportProgressView l_Export = new ExportProgressView())
                {
                    List<string> l_Stopped = new List<string>();
                    l_Scan.eStopScanBtnClicked += p_File => l_Stopped.Add(p_File);
                    l_Export.eExportStopBtnClicked += () => l_Stopped.Add("export");
                    // Each Stop asks first, and the two confirmations come in click order;
                    // answering No must leave both events unraised and both stopped flags false.
                    Assert.Equal(new[] { Common.Message.ASK_SCAN_STOP, Common.Message.ASK_EXPORT_STOP },
                        UiTestHelper.AnswerAlerts(DialogResult.No, () => { l_Scan.StopClicked(); l_Export.StopClicked(); }));
                    Assert.Empty(l_Stopped);
                    Assert.False(l_Scan.ScanStopped || l_Export.m_ExportStopped);
                    // Answering Yes raises the scan event with the path the view was built with
                    // and the export event with no argument, and it sets both flags.
                    UiTestHelper.AnswerAlerts(DialogResult.Yes, () => { l_Scan.StopClicked(); l_Export.StopClicked(); });
                    Assert.Equal(new[] { "/data/enron.pst", "export" }, l_Stopped);
                    Assert.True(l_Scan.ScanStopped && l_Export.m_ExportStopped);

                    // The view is shown before the labels are set from another thread, so that the
                    // loop below can read the updated texts.
                    l_Scan.Show();
                    // LabelSize takes a bare number, and the label shows it with " KB" added, e.g.
                    // "12" becomes "12 KB", as the loop's condition expects.
                    Thread l_Worker = new Thread(() => { l_Scan.LabelSize = "12"; l_Scan.LabelProgressPercent = "42%"; });
                    l_Worker.Start();
                    l_Worker.Join();
                    // The values are not checked right after Join; instead DoEvents is pumped
                    // until both labels match, for at most 20 seconds.
                    for (DateTime l_End = DateTime.Now.AddSeconds(20); Label(l_Scan, "sysLabel_SizeValue") != "12 KB" || Label(l_Scan, "sysLabel_Percent") != "42%"; )
                    {
                        Assert.True(DateTime.Now < l_End, "timed out");
                        Application.DoEvents();
                    }
                    Assert.Equal("enron.pst", Label(l_Scan, "sysLabel_FileName"));
                }
            });
        }

        [Fact]
        public void ExportOptionsCheckTheDestinationAndTheFolders()
        {
            UiTestHelper.RunSta(() =>
            {
                string l_Folder = NewFolder();
                using (ExportOptionView l_View = new ExportOptionView())
                {
                    // ExportClicked on the presenter runs the checks and sets the view's state;
                    // the view is only read afterwards.
                    ExportOptionPresenter l_Presenter = new ExportOptionPresenter(l_View);
                    // Canceled until the checks pass (set on the field: the property's setter closes the dialog)
                    FieldInfo l_Canceled = typeof(ExportOptionView).GetField("expCanceled", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The flag is set again before every click, so each ExportCanceled assertion
                    // sees only the result of the last click.
                    Action l_Export = () => { l_Canceled.SetValue(l_View, true); l_Presenter.ExportClicked(); };

                    // The checks run in a fixed order: a missing destination, then a destination
                    // that does not exist, then folder export with no folder chosen. Each stage
                    // shows one message.
                    Assert.Equal(new[] { Common.Message.SELECT_DESTINATION_EXPORT }, Alerts(l_Export));
                    l_View.DestPath = Path.Combine(l_Folder, "missing", "pdf");
                    Assert.Equal(new[] { Common.Message.DEST_DIR_DOES_NOT_EXITS }, Alerts(l_Export));
                    // The temp folder exists, so the destination check passes and the ExpFolders
                    // mode moves the failure on to the folder selection.
                    l_View.DestPath = l_Folder;
                    l_View.ExpType = Common.ExportType.ExpFolders;
                    Assert.Equal(new[] { Common.Message.SELECT_FOLDERS_TO_EXPORT }, Alerts(l_Export));
                    Assert.True(l_View.ExportCanceled);

                    // A separate tree with one checked folder under a file node; handing its nodes
                    // to the view is enough for the folder check to pass.
                    TreeView l_Tree = new TreeView();
                    l_Tree.Nodes.Add("enron.pst").Nodes.Add("Inbox").Checked = true;
                    l_View.ShowFolderSelTreeView(l_Tree.Nodes, null);
                    Assert.Empty(Alerts(l_Export));
                    Assert.False(l_View.ExportCanceled);
                }
            });
        }

        /// <summary>Sets what the dialogs read: the string resources and the file kinds that can be scanned</summary>
        internal static void Init()
        {
            // The resource base name, together with the assembly of OutlookStyleUIView, finds the
            // string table the dialogs use for their labels and messages.
            Common.ClassObjects.ResourceStrManager = new SYSLocalLibrary.ClassResourceManager(
                "RalneLio.Tools.OutlookComponent.OutlookComponent", typeof(OutlookStyleUIView).Assembly);
            // Extensions are separated by semicolons and written without dots; AddFileView refuses
            // paths whose extension is not in this list.
            Common.Strings.ScanFileExt = "pst;ost";
        }

        internal static string NewFolder()
        {
            Init();
            // A GUID without hyphens makes each folder name distinct, so no two tests share files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DialogTests_" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>The messages of the alerts p_Body shows, each answered OK</summary>
        internal static List<string> Alerts(Action p_Body)
        {
            return UiTestHelper.AnswerAlerts(DialogResult.OK, p_Body);
        }

        private static string Label(Form p_Form, string p_Name)
        {
            // Searches every nested control of the form by name and uses the first match; indexing
            // the empty result throws when nothing matches.
            return p_Form.Controls.Find(p_Name, true)[0].Text;
        }
    }
}
