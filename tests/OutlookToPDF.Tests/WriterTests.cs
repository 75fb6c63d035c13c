/*
 * Loads the PDF writer plug-in through WriterManager and checks the PDF files it writes for
 * hand-built items. Each test instance gets its own destination folder under the temp directory,
 * and Dispose removes it after the test. Export adds the folder and then the item as the
 * ViewManager does. PdfText runs pdftotext on the result, so the tests can check the text, the
 * file name picked on a clash and the nested folders made from a backslash path.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// The PDF writer plug-in, loaded from the Plugins folder the way ViewManager.Export loads it
    /// </summary>
    public class WriterTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance, and xUnit makes one instance per test, so tests never share
        /// output.
        /// </summary>
        private readonly string m_strDest = Path.Combine(Path.GetTempPath(), "WriterTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Checked first because a test that fails before writing leaves no folder; the delete
            // is recursive.
            if (Directory.Exists(m_strDest))
                Directory.Delete(m_strDest, true);
        }

        private IWriter CreateWriter()
        {
            string l_strDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "SysPDFWriter.dll");
            CreateWriterParams l_objParams = new CreateWriterParams { objMode = TORTEZA.Writer.SysWriterCommon.Mode.Create, p_strPath = m_strDest, SizeLimit = 19 };
            // Loads SysPDFWriter.dll and calls its PDFWriterFactory with the params; a null writer
            // fails the test here instead of at first use.
            IWriter l_objWriter = (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(l_strDll, "PDFWriterFactory", new object[] { l_objParams });
            Assert.NotNull(l_objWriter);
            return l_objWriter;
        }

        /// <summary>
        /// Adds the folder and writes the item into it as the ViewManager does (its DestFolderPath joined with '\')
        /// </summary>
        private static void Export(IWriter p_objWriter, string p_strDest, Folder p_objFolder, GenericMessageItem p_objItem, string p_strName)
        {
            p_objWriter.AddFolder(p_objFolder);
            // Strips a trailing backslash from the destination and leading ones from the folder
            // path before joining, e.g. @"\Inbox" gives m_strDest + @"\Inbox"; the tests expect
            // the writer to make real folders from the '\' separators.
            string l_strDestFolder = p_strDest.TrimEnd('\\') + @"\" + p_objFolder.m_folderPath.TrimStart('\\');
            p_objWriter.AddItem(p_objFolder, new CreateParams
            {
                objGenericMsgItem = p_objItem,
                DestinationFolderPath = l_strDestFolder,
                ShortFolderPath = p_strDest,
                DestinationFileNameWithoutExtension = p_strName,
                TempStorageFolderPath = Path.GetTempPath()
            });
        }

        private static string PdfText(string p_strPdf)
        {
            // -layout keeps the page layout and '-' sends the text to standard output, which is
            // read to the end before WaitForExit so a full pipe cannot stall the process.
            ProcessStartInfo l_objStart = new ProcessStartInfo("pdftotext", "-layout \"" + p_strPdf + "\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process l_objProcess = Process.Start(l_objStart))
            {
                string l_strText = l_objProcess.StandardOutput.ReadToEnd();
                l_objProcess.WaitForExit();
                // A non-zero exit code means pdftotext reported an error, which fails the test.
                Assert.Equal(0, l_objProcess.ExitCode);
                return l_strText;
            }
        }

        private static Mail NewMail(string p_strSubject, string p_strBody)
        {
            // A mail with fixed sender, recipient and date, a null CC and one attachment that has
            // a name and no content.
            return new Mail
            {
                Subject = p_strSubject,
                SenderEmailAddress = "phillip.allen@enron.com",
                To = "tim.belden@enron.com",
                CC = null,
                SentOn = new DateTime(2001, 5, 14, 16, 39, 0),
                Body = p_strBody,
                Attachments = new ArrayList { new Attachment { FileName = "forecast.xls" } }
            };
        }

        [Fact]
        public void MailIsWrittenAsPdfWithItsSubjectBodyAndAttachmentNames()
        {
            IWriter l_objWriter = CreateWriter();
            Folder l_objFolder = new Folder { m_strFolderName = "Inbox", m_folderPath = @"\Inbox", m_FolderType = FolderType.Microsoft_Outlook_inbox };
            // 400 repeats of a 28-character sentence make 11200 characters, enough to run past one
            // page, so the first and last lines show nothing is lost across a page break.
            string l_strBody = "Here is our forecast.\r\n\r\n" + string.Concat(System.Linq.Enumerable.Repeat("Lorem ipsum dolor sit amet. ", 400)) + "\r\nLast line of the body.";
            Export(l_objWriter, m_strDest, l_objFolder, NewMail("Budget meeting", l_strBody), "Budget meeting");

            // The file is named DestinationFileNameWithoutExtension plus .pdf, inside the
            // subfolder made from the folder path.
            string l_strPdf = Path.Combine(m_strDest, "Inbox", "Budget meeting.pdf");
            Assert.True(File.Exists(l_strPdf), l_strPdf);
            string l_strText = PdfText(l_strPdf);
            Assert.Contains("Budget meeting", l_strText);
            Assert.Contains("Here is our forecast.", l_strText);
            Assert.Contains("Last line of the body.", l_strText);
            Assert.Contains("phillip.allen@enron.com", l_strText);
            Assert.Contains("forecast.xls", l_strText);
            Assert.Contains("\f", l_strText.TrimEnd('\f')); // pdftotext ends each page with a form feed: the body took more than one page
        }

        [Fact]
        public void SecondItemWithTheSameNameGetsANewFile()
        {
            IWriter l_objWriter = CreateWriter();
            Folder l_objFolder = new Folder { m_strFolderName = "Notes", m_folderPath = @"\Notes", m_FolderType = FolderType.Microsoft_Outlook_notes };
            // Two notes are exported under the same name: the first keeps Reminder.pdf and the
            // second must get Reminder(1).pdf rather than overwrite it.
            Export(l_objWriter, m_strDest, l_objFolder, new NoteItem { Subject = "Reminder", Body = "first" }, "Reminder");
            Export(l_objWriter, m_strDest, l_objFolder, new NoteItem { Subject = "Reminder", Body = "second" }, "Reminder");

            Assert.Contains("first", PdfText(Path.Combine(m_strDest, "Notes", "Reminder.pdf")));
            Assert.Contains("second", PdfText(Path.Combine(m_strDest, "Notes", "Reminder(1).pdf")));
        }

        [Fact]
        public void NestedFolderPathWithBackslashesLandsAsNestedFolders()
        {
            IWriter l_objWriter = CreateWriter();
            // The verbatim path starts with two backslashes and has a doubled one inside; Export's
            // TrimStart removes only the leading ones, so the writer must skip the empty segment
            // to give three nested folders.
            Folder l_objFolder = new Folder { m_strFolderName = "Projects", m_folderPath = @"\\Top of Personal Folders\\Inbox\Projects", m_FolderType = FolderType.Microsoft_Outlook_tasks };
            TaskItem l_objTask = new TaskItem { Subject = "Call Tim", Status = "Not Started", DueDate = new DateTime(2001, 6, 1), Body = "About the forecast" };
            // The trailing backslash added here is removed by Export's TrimEnd, so the join does
            // not double it.
            Export(l_objWriter, m_strDest + @"\", l_objFolder, l_objTask, "Call Tim");

            string l_strFolder = Path.Combine(m_strDest, "Top of Personal Folders", "Inbox", "Projects");
            Assert.True(Directory.Exists(l_strFolder), l_strFolder);
            string l_strText = PdfText(Path.Combine(l_strFolder, "Call Tim.pdf"));
            Assert.Contains("Not Started", l_strText);
            Assert.Contains("About the forecast", l_strText);
        }
    }
}
