/*
 * Checks the main window end to end: the splash, the single-instance guard using a second process,
 * the labels and settings at start, and, after a real scan of a sample mail file, the trees, a
 * folder's mail list, the selection for export, the export and closing the file. WithWindow resets
 * ViewManager's static state by calling its non-public Init, shows a fresh window and, when asked,
 * drives File > Add File with a 50 ms timer. That timer fills in the dialog and answers alerts
 * until the scan-complete message arrives, and the window is disposed afterwards. Menu items and
 * tree nodes are found by recursive depth-first walks. WaitFor pumps messages until a condition
 * holds or a minute has passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using PrinoVex.Gadgets;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The splash and the main window: labels, settings, the trees after a scan, a folder's list,
    /// the selection for export, closing the file and exiting
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void TheSplashClosesItself()
        {
            UiTestHelper.RunSta(() =>
            {
                Stopwatch l_Watch = Stopwatch.StartNew();
                // Application.Run returns only when the splash closes itself, which must take
                // between one and twenty seconds.
                Application.Run(new Splash());
                Assert.InRange(l_Watch.ElapsedMilliseconds, 1000, 20000);
            });
        }

        [Fact]
        public void ASecondStartIsRefusedWithAnAlert()
        {
            // Starts the built executable from the output folder under mono, with no shell, so
            // each start is a separate process.
            ProcessStartInfo l_Start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookToPDFConverter.exe") + "\"") { UseShellExecute = false };
            using (Process l_First = Process.Start(l_Start))
            {
                try
                {
                    // the main window's title names the version as "2.0", the alert's as "v2.0"
                    WaitForWindow(l_First, "Converter 2.0");
                    // The second instance is started only after the first one's window exists, so
                    // it always meets a running first instance.
                    using (Process l_Second = Process.Start(l_Start))
                    {
                        try
                        {
                            WaitForWindow(l_Second, "Converter v2.0");
                        }
                        finally
                        {
                            // Both processes are killed in finally blocks, so a wait that times
                            // out leaves no instance running.
                            l_Second.Kill();
                        }
                    }
                }
                finally
                {
                    l_First.Kill();
                }
            }
        }

        [Fact]
        public void TheWindowStartsWithTheSettingsReadAndItsLabelsFromTheResourcesAndExitAsks()
        {
            WithWindow(false, p_View =>
            {
                // The scannable extensions must already have been read from the settings when the
                // window starts.
                Assert.Equal("pst;ost", Common.Strings.ScanFileExt);
                // The window title is the full product name followed by version "2.0".
                Assert.Equal("PrinoVex Outlook To PDF Converter 2.0", p_View.Text);
                Assert.Equal("File", Item(p_View, "fileToolStripMenuItem").Text);
                // Each item's text must equal the resource string under its key; Item also
                // searches nested drop-down menus.
                foreach (KeyValuePair<string, string> l_Label in new Dictionary<string, string> {
                    { "exportToolStripMenuItem", "OUTLOOKSTYLEUIFORM_EXPORT" }, { "toolStrpBtn_Close", "OUTLOOKSTYLEUIFORM_CLOSE" },
                    { "toolStripDropDownButton", "OUTLOOKSTYLEUIFORM_SWITCH_VIEW" }, { "toolStrpMnuItem_Buy", "COMMON_ACTION_BUY" } })
                    Assert.Equal(Resource(l_Label.Value), Item(p_View, l_Label.Key).Text);
                Assert.Equal(Resource("OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST"), p_View.Controls.Find("sysBtn_NavFolderList", true)[0].Text);
                // The mail panel is the navigation context at start.
                Assert.Equal(Common.NavigationBarPanels.Mails, Common.CurrentContext);
                // Export and Close stay disabled until a file is scanned; the scan test asserts
                // the opposite.
                Assert.False(Item(p_View, "exportToolStripMenuItem").Enabled);
                Assert.False(Item(p_View, "toolStrpBtn_Close").Enabled);

                List<string> l_Titles = new List<string>();
                // AnswerAlerts also puts each alert's title into the list it is given; answering
                // No must keep the window open.
                Assert.Equal(new[] { Common.Message.ASK_EXIT }, UiTestHelper.AnswerAlerts(DialogResult.No, () => Item(p_View, "toolStripBtn_Exit").PerformClick(), l_Titles));
                Assert.Equal(new[] { "PrinoVex - PrinoVex Outlook To PDF Converter" }, l_Titles);
                Assert.False(p_View.IsDisposed);
                // Answering Yes closes the window, and disposal can finish after the click
                // returns, so WaitFor pumps messages until it does.
                UiTestHelper.AnswerAlerts(DialogResult.Yes, () => Item(p_View, "toolStripBtn_Exit").PerformClick());
                WaitFor(() => p_View.IsDisposed);
            });
        }

        [Fact]
        public void AScanPutsTheFileMailboxAndFoldersWithTheirCountsInTheTrees()
        {
            WithWindow(true, p_View =>
            {
                // Both trees must have the same shape: one file node, one mailbox node under it,
                // and folders whose text ends with their mail count in parentheses.
                foreach (string l_strTree in new[] { "sysTreeView_Mails", "sysTreeView_FolderList" })
                {
                    TreeNode l_File = Assert.Single(Tree(p_View, l_strTree).Nodes.Cast<TreeNode>());
                    Assert.Equal("enron.pst", l_File.Text);
                    // The mailbox node is recognised by the type in its NodeInfo tag, not by its
                    // text.
                    Assert.Equal(Common.NodeType.Mailbox, ((Common.NodeInfo)Assert.Single(l_File.Nodes.Cast<TreeNode>()).Tag).Nodetype);
                    List<TreeNode> l_Folders = Nodes(l_File.Nodes[0].Nodes).ToList();
                    // The sample file's Systems folder holds 7 mails; the export test expects 7
                    // PDFs from the same folder.
                    Assert.Contains(l_Folders, p_Node => p_Node.Text == "Systems (7)");
                    Assert.All(l_Folders, p_Node => Assert.Matches(@" \(\d+\)$", p_Node.Text));
                }
                Assert.True(Item(p_View, "exportToolStripMenuItem").Enabled);
                Assert.True(Item(p_View, "toolStrpBtn_Close").Enabled);
            });
        }

        [Fact]
        public void AFolderListsItsMailsWhenClickedIsSelectedForExportWhenCheckedAndClosingEmptiesTheTrees()
        {
            WithWindow(true, p_View =>
            {
                TreeView l_Mails = Tree(p_View, "sysTreeView_Mails");
                TreeView l_FolderList = Tree(p_View, "sysTreeView_FolderList");
                // The grid of the mails view, fetched through ViewManager.DisplayView, is where
                // the opened folder's mails show up.
                DataGridView l_Grid = UiTestHelper.Grid((MailsViewUserControl)ViewManager.DisplayView(new[] { "MailsViewUserControl" }, false)[0]);

                // a folder checked in the tree opens with its rows checked
                TreeNode l_Checked = FolderNode(l_Mails, "Systems");
                // Checking the node alone selects nothing yet; only opening the folder brings its
                // rows in checked and turns IsItemsSelected true.
                l_Checked.Checked = true;
                Assert.False(ViewManager.IsItemsSelected());
                l_Mails.SelectedNode = l_Checked;
                // Rows load asynchronously, so the count is polled: 7 for Systems here and 47 for
                // Personal below.
                WaitFor(() => l_Grid.RowCount == 7);
                Assert.All(l_Grid.Rows.Cast<DataGridViewRow>(), p_Row => Assert.Equal(true, p_Row.Cells["Select All"].Value));
                Assert.True(ViewManager.IsItemsSelected());
                // Unchecked so that the steps for Personal start from no checked folder.
                l_Checked.Checked = false;

                TreeNode l_Folder = FolderNode(l_Mails, "Personal");
                l_Mails.SelectedNode = l_Folder;
                WaitFor(() => l_Grid.RowCount == 47);

                // Checking Personal adds its FolderID to ViewManager's selected folders, keyed by
                // the reader id of its mailbox, and checks the same folder in the folder-list
                // tree.
                l_Folder.Checked = true;
                FolderID l_Id = ((Folder)((Common.NodeInfo)l_Folder.Tag).Fldr).m_objFolderID;
                Assert.Contains(l_Id, ViewManager.m_SelectedMailFolders[l_Id.m_objMailboxId.m_strReaderID].Cast<FolderID>());
                Assert.True(FolderNode(l_FolderList, "Personal").Checked);
                string l_strPath;
                // The unique folder id without its last underscore-separated part (e.g. "A_B_C"
                // becomes "A_B"), together with the file path, must find this same Folder object
                // in the folder-list tree.
                Assert.Same(((Common.NodeInfo)l_Folder.Tag).Fldr, p_View.GetFolderFromFolderListTreeView(
                    l_Id.GetUniqueFolderID().Remove(l_Id.GetUniqueFolderID().LastIndexOf('_')), TestFile(), out l_strPath));
                // The out path is built with backslashes and ends with the folder name.
                Assert.EndsWith("\\Personal", l_strPath);

                // The file node is selected before Close; confirming the close must empty both
                // trees and disable Export and Close again.
                l_Mails.SelectedNode = l_Mails.Nodes[0];
                Assert.Equal(new[] { Common.Message.CLOSE_FILE }, UiTestHelper.AnswerAlerts(DialogResult.Yes, () => Item(p_View, "toolStrpBtn_Close").PerformClick()));
                Assert.Empty(l_Mails.Nodes);
                Assert.Empty(l_FolderList.Nodes);
                Assert.False(Item(p_View, "exportToolStripMenuItem").Enabled);
                Assert.False(Item(p_View, "toolStrpBtn_Close").Enabled);
            });
        }

        [Fact]
        public void ACheckedFolderIsExportedAsPdfsAndADestinationThatCannotBeWrittenIsReportedAsAFailure()
        {
            WithWindow(true, p_View =>
            {
                // Only Systems is checked, so the export holds its 7 mails.
                FolderNode(Tree(p_View, "sysTreeView_Mails"), "Systems").Checked = true;
                // A separate destination under temp, deleted afterwards in the finally block.
                string l_strDest = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Export_" + Guid.NewGuid().ToString("N"))).FullName;
                try
                {
                    Assert.Equal(new[] { Common.Message.EXPORT_COMPLETE }, Export(p_View, l_strDest));
                    // The PDFs are placed under the mail file's folder path inside the
                    // destination, one per mail.
                    Assert.Equal(7, Directory.GetFiles(Path.Combine(l_strDest, "Top of Personal Folders", "lokay-m", "MLOKAY (Non-Privileged)", "Systems"), "*.pdf").Length);
                }
                finally
                {
                    Directory.Delete(l_strDest, true);
                }
                // a folder that takes no new files or folders, whoever asks
                Assert.Equal(new[] { Common.Message.EXPORT_FAILED }, Export(p_View, "/proc"));
            });
        }

        #region Private Methods
        /// <summary>
        /// Shows the main window on a fresh ViewManager, adds enron.pst through File > Add File as the user
        /// does when p_Scan is true, and runs p_Body on the window's thread
        /// </summary>
        private static void WithWindow(bool p_Scan, Action<OutlookStyleUIView> p_Body)
        {
            UiTestHelper.RunSta(() =>
            {
                // Init is static and non-public, so it is called through reflection with no target
                // and no arguments.
                typeof(ViewManager).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                OutlookStyleUIView l_View = new OutlookStyleUIView();
                try
                {
                    l_View.Show();
                    // The timer ticks on the UI thread while the modal Add File dialog and the
                    // later alerts run their own message loops; that is how they get filled in and
                    // answered.
                    if (p_Scan)
                        using (System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 })
                        {
                            // Fills in the Add File dialog and answers the scan's alert
                            List<string> l_Alerts = new List<string>();
                            l_Timer.Tick += (s, e) =>
                            {
                                // ToList copies the visible forms first, because answering an
                                // alert changes Application.OpenForms while the loop is running.
                                foreach (Form l_Form in Application.OpenForms.Cast<Form>().Where(p_Form => p_Form.Visible).ToList())
                                    if (l_Form is AddFileView l_Dialog)
                                    {
                                        l_Dialog.Controls.Find("sysTextBox_FilePath", true)[0].Text = TestFile();
                                        l_Dialog.AddFileClicked();
                                    }
                                    else if (l_Form is AlertForm l_Alert)
                                    {
                                        l_Alerts.Add(UiTestHelper.AlertMessage(l_Alert));
                                        // Setting DialogResult on a modal form closes it and
                                        // returns control to the code that showed it.
                                        l_Alert.DialogResult = DialogResult.OK;
                                    }
                            };
                            l_Timer.Start();
                            Item(l_View, "toolStripBtn_AddFile").PerformClick();
                            // Every alert is answered, but only the scan-complete message ends the
                            // wait.
                            WaitFor(() => l_Alerts.Contains(Common.Message.SCAN_COMPLETE));
                        }
                    p_Body(l_View);
                }
                finally
                {
                    // The window is disposed even when p_Body throws.
                    l_View.Dispose();
                }
            });
        }

        /// <summary>
        /// Clicks Export, gives the export options the destination and clicks their Export; returns the
        /// messages of the alerts shown until the export ended, each answered OK
        /// </summary>
        private static List<string> Export(OutlookStyleUIView p_View, string p_strDest)
        {
            // Holds the options dialog already handled, so later ticks, which fire while it is
            // still visible, do not click its Export again.
            Form l_Clicked = null;
            using (System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                l_Timer.Tick += (s, e) =>
                {
                    ExportOptionView l_Options = Application.OpenForms.OfType<ExportOptionView>().FirstOrDefault(p_Form => p_Form.Visible && p_Form != l_Clicked);
                    if (l_Options == null)
                        return;
                    l_Clicked = l_Options;
                    l_Options.Controls.Find("sysTextBox_DestPath", true)[0].Text = p_strDest;
                    // clicked after the tick: the alerts that Export may show must not block the timer
                    l_Options.BeginInvoke((Action)((Button)l_Options.Controls.Find("sysButton_Export", true)[0]).PerformClick);
                };
                l_Timer.Start();
                // The toolbar click opens the options dialog modally, and the timer fills it in
                // while AnswerAlerts collects the messages.
                return UiTestHelper.AnswerAlerts(DialogResult.OK, () => Item(p_View, "toolStripBtn_Export").PerformClick());
            }
        }

        internal static ToolStripItem Item(Form p_View, string p_strName)
        {
            // Searches only ToolStrips placed directly on the form, walking their drop-down items
            // recursively; First throws when no item has the name.
            return p_View.Controls.OfType<ToolStrip>().SelectMany(p_Strip => Items(p_Strip.Items)).First(p_Item => p_Item.Name == p_strName);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection p_Items)
        {
            // Yields each item and then, depth first, every item under it at any depth.
            foreach (ToolStripItem l_Item in p_Items)
                foreach (ToolStripItem l_Sub in new[] { l_Item }.Concat(l_Item is ToolStripDropDownItem l_Menu ? Items(l_Menu.DropDownItems) : Enumerable.Empty<ToolStripItem>()))
                    yield return l_Sub;
        }

        private static TreeView Tree(Form p_View, string p_strName)
        {
            return (TreeView)p_View.Controls.Find(p_strName, true)[0];
        }

        private static TreeNode FolderNode(TreeView p_Tree, string p_strName)
        {
            // Compares NodeInfo.NodeText, the folder name without the count, e.g. "Systems" for a
            // node shown as "Systems (7)".
            return Nodes(p_Tree.Nodes).First(p_Node => ((Common.NodeInfo)p_Node.Tag).NodeText == p_strName);
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection p_Nodes)
        {
            // Yields each node and then, depth first, every node under it.
            foreach (TreeNode l_Node in p_Nodes)
                foreach (TreeNode l_Sub in new[] { l_Node }.Concat(Nodes(l_Node.Nodes)))
                    yield return l_Sub;
        }

        /// <summary>Waits for a window of the process whose title holds p_strTitle</summary>
        private static void WaitForWindow(Process p_Process, string p_strTitle)
        {
            // Polls every 500 ms for up to 60 seconds; xdotool exits with 0 only when a window of
            // that process has a matching title.
            for (DateTime l_End = DateTime.Now.AddSeconds(60); ; Thread.Sleep(500))
                using (Process l_Search = Process.Start(new ProcessStartInfo("xdotool", "search --pid " + p_Process.Id + " --name \"" + p_strTitle + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    // Output is read before WaitForExit so that a full pipe cannot stall xdotool.
                    l_Search.StandardOutput.ReadToEnd();
                    l_Search.WaitForExit();
                    if (l_Search.ExitCode == 0)
                        return;
                    Assert.True(DateTime.Now < l_End, "no window \"" + p_strTitle + "\"");
                }
        }

        private static string Resource(string p_strKey)
        {
            // Looks the key up in the application's current language, so the expected text follows
            // the language setting.
            return Common.ClassObjects.ResourceStrManager.GetString(p_strKey, Common.Strings.AppLanguage);
        }

        private static void WaitFor(Func<bool> p_Condition)
        {
            // DoEvents runs on the calling thread, so UI work queued there can finish between
            // checks; the wait gives up after one minute.
            DateTime l_End = DateTime.Now.AddMinutes(1);
            while (!p_Condition())
            {
                Assert.True(DateTime.Now < l_End, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static string TestFile()
        {
            DirectoryInfo l_Dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder to the first ancestor that holds testdata; reaching
            // the root without finding it throws, because Parent is then null.
            while (!Directory.Exists(Path.Combine(l_Dir.FullName, "testdata")))
                l_Dir = l_Dir.Parent;
            // The sample mail file sits at a fixed path beneath that testdata folder.
            return Path.Combine(l_Dir.FullName, "testdata", "package", "example", "testdata", "enron.pst");
        }
        #endregion
    }
}
