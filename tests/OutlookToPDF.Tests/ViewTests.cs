/*
 * Drives the real main window, its item lists and its previews against the test files on
 * UiTestHelper's shared STA thread. WithFolder resets the ViewManager, scans the file on a
 * separate thread while this thread pumps window messages, opens the Folder List, selects the
 * named folder's node and then runs the test body, with any alert answered Yes. The tests fetch
 * the list and preview controls by name through ViewManager.DisplayView. They wait for grid rows
 * with WaitFor or ChooseRow, then compare what the grid and the preview show with the reader's
 * known values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using RalneLio.Tools.OutlookComponent;
using SysPreviewControls.UserControls.Task;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The item lists and previews, as the main window and the ViewManager use them after a scan
    /// </summary>
    public class ViewTests
    {
        private const string ENRON = "enron.pst";
        private const string OST = "pstextractortest@outlook.com.ost";

        [Fact]
        public void ShowingAMailFillsThePreviewWithItsSubjectAndBody()
        {
            // The test relies on the current row to fill the mail preview; the body is read from
            // the preview's only multi-line TextBox.
            WithFolder(ENRON, "Systems", (p_View, p_Node) =>
            {
                ChooseRow(UiTestHelper.Grid(View<MailsViewUserControl>("MailsViewUserControl")), "Subject", "eRequest");
                SysMailPreviewTabControl l_Preview = View<SysMailPreviewTabControl>("MailViewUserControl");
                Assert.Equal("eRequest", UiTestHelper.Field(l_Preview, "Subject:"));
                Assert.Equal("Carl Carter/NA/Enron@Enron", UiTestHelper.Field(l_Preview, "From:"));
                Assert.Contains("the eRequests that you filled out never made it to EnronOnline",
                    UiTestHelper.Descendants(l_Preview).OfType<TextBox>().Single(p_Box => p_Box.Multiline).Text);
            });
        }

        [Fact]
        public void ACheckedRowIsFoundByIsItemsSelected()
        {
            WithFolder(ENRON, "Systems", (p_View, p_Node) =>
            {
                DataGridView l_Grid = UiTestHelper.Grid(View<MailsViewUserControl>("MailsViewUserControl"));
                // Rows arrive while messages are pumped, so the test waits for all 7 before
                // touching them.
                WaitFor(() => l_Grid.RowCount == 7);
                Assert.False(ViewManager.IsItemsSelected());
                l_Grid.Rows[3].Cells["Select All"].Value = true;
                Assert.True(ViewManager.IsItemsSelected());
                l_Grid.Rows[3].Cells["Select All"].Value = false;
                Assert.False(ViewManager.IsItemsSelected());
            });
        }

        [Fact]
        public void TheTopCheckBoxChecksEveryRow()
        {
            WithFolder(ENRON, "Personal", (p_View, p_Node) =>
            {
                MailsViewUserControl l_List = View<MailsViewUserControl>("MailsViewUserControl");
                DataGridView l_Grid = UiTestHelper.Grid(l_List);
                CheckBox l_TopCkBox = (CheckBox)l_List.Controls.Find("sysCheckBox_Top", true)[0];
                WaitFor(() => l_Grid.RowCount == 47);
                // Checking the top box must set every row's 'Select All' cell and also check the
                // folder's tree node; clearing one row must then uncheck the top box and leave 46
                // of the 47 rows checked.
                l_TopCkBox.Checked = true;
                Assert.All(l_Grid.Rows.Cast<DataGridViewRow>(), p_Row => Assert.Equal(true, p_Row.Cells["Select All"].Value));
                Assert.True(p_Node.Checked);

                l_Grid.Rows[5].Cells["Select All"].Value = false;
                Assert.False(l_TopCkBox.Checked);
                // true.Equals copes with cells whose Value is null or not a bool, where a cast
                // would throw.
                Assert.Equal(46, l_Grid.Rows.Cast<DataGridViewRow>().Count(p_Row => true.Equals(p_Row.Cells["Select All"].Value)));
            });
        }

        [Fact]
        public void AnAttachmentRequestedThroughThePreviewComesBackWithItsBytes()
        {
            WithFolder(ENRON, "Systems", (p_View, p_Node) =>
            {
                ChooseRow(UiTestHelper.Grid(View<MailsViewUserControl>("MailsViewUserControl")), "Subject", "eRequest");
                SysMailPreviewTabControl l_Preview = View<SysMailPreviewTabControl>("MailViewUserControl");
                // The preview lists one attachment, and FetchAttachmentData(0) asks for the first
                // one's bytes, which must match the 93696 the reader listed and start with the
                // four bytes below.
                Assert.Single(UiTestHelper.Descendants(l_Preview).OfType<ListBox>().Single().Items);
                byte[] l_Data = UiTestHelper.Descendants(l_Preview).OfType<SysPreviewControls.UserControls.ItemDetailPanel>().Single().FetchAttachmentData(0);
                Assert.Equal(93696, l_Data.Length);
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, l_Data.Take(4));
            });
        }

        [Fact]
        public void AnAppointmentFromTheOstShowsItsSubjectAndStart()
        {
            WithFolder(OST, "Calendar", (p_View, p_Node) =>
            {
                const string SUBJECT = "repeats every monday for 10 weeks";
                DataGridView l_Grid = UiTestHelper.Grid(View<CalendarsViewUserControl>("CalendarsViewUserControl"));
                int l_iRow = ChooseRow(l_Grid, "Subject", SUBJECT);
                DetailCalendarView l_Detail = View<DetailCalendarView>("CalendarViewUserControl");
                Assert.Equal(SUBJECT, UiTestHelper.Field(l_Detail, "Subject:"));
                string l_strStart = UiTestHelper.Field(l_Detail, "Start:");
                // The preview's Start text must equal the grid's Start cell, and, parsed with the
                // local culture and time zone, the UTC start the reader reports.
                Assert.Equal(l_Grid.Rows[l_iRow].Cells["Start"].Value, l_strStart);
                Assert.Equal(new DateTime(2021, 8, 9, 17, 0, 0, DateTimeKind.Utc), DateTime.Parse(l_strStart).ToUniversalTime());
            });
        }

        #region Scan and Views
        /// <summary>
        /// Opens the main window on a fresh ViewManager, scans the test file as the program does (in the
        /// foreground mode, which fills the lists from the scan's thread), shows the Folder List panel,
        /// selects the folder's node and runs p_Body on the window's thread
        /// </summary>
        private static void WithFolder(string p_strFile, string p_strFolder, Action<OutlookStyleUIView, TreeNode> p_Body)
        {
            // AnswerAlerts's 50 ms timer answers Yes to any alert, but it only fires while
            // messages are pumped, as WaitFor does during the scan and the body.
            UiTestHelper.RunSta(() => UiTestHelper.AnswerAlerts(DialogResult.Yes, () =>
            {
                // Init is static and non-public, so it is called by reflection to give each test
                // fresh ViewManager state before the window is made.
                typeof(ViewManager).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Common.Scantype = ScanType.Foreground;
                OutlookStyleUIView l_View = new OutlookStyleUIView();
                try
                {
                    l_View.Show();
                    string l_strPath = TestFile(p_strFile);
                    // The scan runs on its own thread while this thread keeps pumping messages in
                    // WaitFor, so calls the scan posts to the window thread get handled while it
                    // runs.
                    Thread l_Scan = new Thread(() => ViewManager.Scan(l_strPath));
                    l_Scan.Start();
                    WaitFor(() => !l_Scan.IsAlive);
                    ((Button)l_View.Controls.Find("sysBtn_NavFolderList", true)[0]).PerformClick();
                    // Searches the whole tree, parents before children, and takes the first folder
                    // node with that name, so a name used twice picks the one listed first.
                    TreeNode l_Node = Nodes(l_View.sysTreeView_FolderList.Nodes).First(p_Node => p_Node.Tag is Common.NodeInfo l_Info
                        && l_Info.Nodetype == Common.NodeType.Folder && ((Folder)l_Info.Fldr).m_strFolderName == p_strFolder);
                    l_View.sysTreeView_FolderList.SelectedNode = l_Node;
                    p_Body(l_View, l_Node);
                }
                finally
                {
                    // Disposed even when the body fails, so the next test on the shared STA thread
                    // starts without this window.
                    l_View.Dispose();
                }
            }));
        }

        /// <summary>
        /// Yields each node and then, recursively, all of its descendants, so order is depth-first
        /// with parents first.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection p_Nodes)
        {
            foreach (TreeNode l_Node in p_Nodes)
                foreach (TreeNode l_Sub in new[] { l_Node }.Concat(Nodes(l_Node.Nodes)))
                    yield return l_Sub;
        }

        private static T View<T>(string p_strName)
        {
            // DisplayView takes an array of view names; element 0 is the one named here, cast
            // through object to the requested control type.
            return (T)(object)ViewManager.DisplayView(new[] { p_strName }, false)[0];
        }

        /// <summary>
        /// Waits, handling window messages, for the row whose column has the text, and makes it current
        /// </summary>
        private static int ChooseRow(DataGridView p_Grid, string p_strColumn, string p_strText)
        {
            // Index of the first row whose cell text equals p_strText, or -1 through
            // DefaultIfEmpty; Convert.ToString turns a null cell into an empty string.
            Func<int> l_Find = () => Enumerable.Range(0, p_Grid.RowCount).Where(p_iRow =>
                Convert.ToString(p_Grid.Rows[p_iRow].Cells[p_strColumn].Value) == p_strText).DefaultIfEmpty(-1).First();
            WaitFor(() => l_Find() >= 0);
            int l_iRow = l_Find();
            // The preview tests rely on the current cell to show this row's item.
            p_Grid.CurrentCell = p_Grid.Rows[l_iRow].Cells[p_strColumn];
            return l_iRow;
        }

        private static void WaitFor(Func<bool> p_Condition)
        {
            // Gives up after one minute with a 'timed out' failure instead of looping forever;
            // between checks, 20 ms apart, DoEvents handles pending messages.
            DateTime l_End = DateTime.Now.AddMinutes(1);
            while (!p_Condition())
            {
                Assert.True(DateTime.Now < l_End, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static string TestFile(string p_strName)
        {
            // Same lookup as in ReaderTests: climb to the first ancestor holding a testdata
            // folder.
            DirectoryInfo l_Dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(l_Dir.FullName, "testdata")))
                l_Dir = l_Dir.Parent;
            return Path.Combine(l_Dir.FullName, "testdata", "package", "example", "testdata", p_strName);
        }
        #endregion
    }
}
