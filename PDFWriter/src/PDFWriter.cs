using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Logger;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.PDFWriter
{
    /// <summary>
    /// Writes one PDF per item (header lines, a rule, the body text) into folders
    /// that follow the mailbox's folder path under the destination folder
    /// </summary>
    public class PDFWriter : IWriter
    {
        #region Constant Definitions
        private const string CLASS_NAME = "PDFWriter";
        /// <summary>
        /// Longest output path before falling back to ShortFolderPath (as the ViewManager's EML export)
        /// </summary>
        private const int MAX_PATH_LENGTH = 250;
        /// <summary>
        /// Subfolder of ShortFolderPath used for paths that are too long (as the ViewManager's EML export)
        /// </summary>
        private const string SHORT_FOLDER_NAME = "CDTPL";
        private const string FONT_NAME = "Arial";
        private const double FONT_SIZE = 10;
        private const double MARGIN = 50;
        private const double LABEL_WIDTH = 90;
        #endregion

        #region Member Variables
        private static readonly object m_objFontLock = new object();
        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        private readonly string m_strDestPath;
        private readonly XFont m_objFont;
        private readonly XFont m_objBoldFont;
        private PdfDocument m_objDocument;
        private PdfPage m_objPage;
        private XGraphics m_objGraphics;
        private XImage m_objWatermark;
        private PdfImage m_objWatermarkImage;
        private double m_dblWatermarkOpacity;
        private bool m_bScaleToFit;
        private double m_dblY;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a writer for the destination folder p_objParams.p_strPath
        /// </summary>
        /// <param name="p_objParams">Parameters the ViewManager creates the writer with</param>
        public PDFWriter(CreateWriterParams p_objParams)
        {
            // GlobalFontSettings.FontResolver is process-wide, so it is set only when none is
            // configured yet, under a static lock so writers built on several threads do not race
            // on it.
            lock (m_objFontLock)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            }
            // A null parameter object gives an empty destination path.
            m_strDestPath = ToLocalPath(p_objParams == null ? null : p_objParams.p_strPath);
            // The fonts are created after the resolver is in place, because XFont looks its face
            // up through the resolver.
            m_objFont = new XFont(FONT_NAME, FONT_SIZE, XFontStyleEx.Regular);
            m_objBoldFont = new XFont(FONT_NAME, FONT_SIZE, XFontStyleEx.Bold);
        }
        #endregion

        #region IWriter Members
        /// <summary>
        /// Creates the folder's subfolder (its m_folderPath) under the destination folder
        /// </summary>
        /// <param name="p_objFolder">Folder to create</param>
        public void AddFolder(Folder p_objFolder)
        {
            try
            {
                // Errors, including a null folder, are logged and not thrown; CreateDirectory on
                // an existing folder does nothing.
                Directory.CreateDirectory(CombinePath(m_strDestPath, p_objFolder.m_folderPath));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFolder", ex);
            }
        }

        /// <summary>
        /// Writes the item as DestinationFileNameWithoutExtension.pdf into DestinationFolderPath,
        /// adding (1), (2)... rather than overwriting an earlier file; a file that cannot be written
        /// is logged and its error thrown on to the caller
        /// </summary>
        /// <param name="p_objFolder">Folder of the item</param>
        /// <param name="p_objParams">Item, destination and watermark</param>
        public void AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            try
            {
                // A missing item is logged and skipped without an exception, unlike a failed
                // write, which is rethrown below.
                if (p_objParams == null || p_objParams.objGenericMsgItem == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddItem", "no item to write");
                    return;
                }
                WritePdf(p_objParams.objGenericMsgItem, p_objParams.watermarkDetails, GetOutputFilePath(p_objFolder, p_objParams));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddItem", ex);
                throw;
            }
        }
        #endregion

        #region Paths
        /// <summary>
        /// Makes '\' a folder separator on this machine and drops doubled separators
        /// </summary>
        private static string ToLocalPath(string p_strPath)
        {
            // On Windows the path is returned unchanged (null becomes empty). Elsewhere '\'
            // becomes '/' and runs of separators collapse, e.g. "Inbox\\Sub" becomes "Inbox/Sub".
            if (string.IsNullOrEmpty(p_strPath) || Path.DirectorySeparatorChar == '\\')
                return p_strPath ?? string.Empty;
            string l_strPath = p_strPath.Replace('\\', '/');
            // A loop is needed because one Replace turns "a///b" only into "a//b".
            while (l_strPath.Contains("//"))
                l_strPath = l_strPath.Replace("//", "/");
            return l_strPath;
        }

        /// <summary>
        /// Joins a folder path and a relative path, both possibly with '\' separators
        /// </summary>
        private static string CombinePath(string p_strFolder, string p_strRelative)
        {
            // Separators are trimmed at both ends so the join never doubles one and the relative
            // part never turns absolute, e.g. ("/out/", "\Inbox\") gives "/out/Inbox" on Linux.
            string l_strRelative = ToLocalPath(p_strRelative).Trim(Path.DirectorySeparatorChar);
            if (l_strRelative.Length == 0)
                return ToLocalPath(p_strFolder);
            return ToLocalPath(p_strFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + l_strRelative;
        }

        /// <summary>
        /// Removes characters that a file name cannot hold
        /// </summary>
        private static string CleanFileName(string p_strName)
        {
            StringBuilder l_objName = new StringBuilder();
            foreach (char l_chr in p_strName ?? string.Empty)
            {
                // '\' and '/' are dropped explicitly because on Linux the invalid-character set
                // holds only '/' and '\0', so a '\' would become a folder separator after
                // ToLocalPath.
                if (!char.IsControl(l_chr) && l_chr != '\\' && l_chr != '/'
                    && Array.IndexOf(Path.GetInvalidFileNameChars(), l_chr) < 0)
                    l_objName.Append(l_chr);
            }
            string l_strName = l_objName.ToString().Trim();
            // A name that is empty, or made only of removed characters, becomes "Untitled".
            return l_strName.Length == 0 ? "Untitled" : l_strName;
        }

        /// <summary>
        /// Path of a new PDF file for the item: ShortFolderPath\CDTPL where the path would be
        /// too long, name(1).pdf, name(2).pdf... where the file exists; creates the folder
        /// </summary>
        private string GetOutputFilePath(Folder p_objFolder, CreateParams p_objParams)
        {
            // DestinationFolderPath wins when set; otherwise the folder's path under the
            // destination, or the destination itself for a null folder.
            string l_strFolder = string.IsNullOrEmpty(p_objParams.DestinationFolderPath)
                ? CombinePath(m_strDestPath, p_objFolder == null ? null : p_objFolder.m_folderPath)
                : ToLocalPath(p_objParams.DestinationFolderPath);
            string l_strName = CleanFileName(p_objParams.DestinationFileNameWithoutExtension);
            string l_strBase = CombinePath(l_strFolder, l_strName);
            // The limit counts the whole path with ".pdf", e.g. a 247-character base gives 251 >
            // 250. Without a ShortFolderPath the long path is kept; the "(n)" suffix added below
            // is not counted.
            if ((l_strBase + ".pdf").Length > MAX_PATH_LENGTH && !string.IsNullOrEmpty(p_objParams.ShortFolderPath))
            {
                l_strFolder = CombinePath(p_objParams.ShortFolderPath, SHORT_FOLDER_NAME);
                l_strBase = CombinePath(l_strFolder, l_strName);
            }
            // The folder must exist before the name probe below and before Save.
            Directory.CreateDirectory(l_strFolder);

            string l_strFile = l_strBase + ".pdf";
            // Takes the first free name: name.pdf, then name(1).pdf, name(2).pdf and so on.
            for (int l_iIndex = 1; File.Exists(l_strFile); l_iIndex++)
                l_strFile = l_strBase + "(" + l_iIndex + ").pdf";
            return l_strFile;
        }
        #endregion

        #region Item Content
        /// <summary>
        /// The "Label: value" lines of the header block, per item kind; empty values are left out
        /// </summary>
        private static List<KeyValuePair<string, string>> GetHeaderLines(GenericMessageItem p_objItem)
        {
            List<KeyValuePair<string, string>> l_lstLines = new List<KeyValuePair<string, string>>();
            // Empty values are dropped here, so a label never appears on its own.
            Action<string, string> l_fnAdd = (p_strLabel, p_strValue) =>
            {
                if (!string.IsNullOrEmpty(p_strValue))
                    l_lstLines.Add(new KeyValuePair<string, string>(p_strLabel, p_strValue));
            };

            if (p_objItem is Mail l_objMail)
            {
                l_fnAdd("From:", l_objMail.SenderEmailAddress);
                l_fnAdd("To:", l_objMail.To);
                l_fnAdd("Cc:", l_objMail.CC);
                l_fnAdd("Sent:", FormatDate(l_objMail.SentOn));
                l_fnAdd("Subject:", l_objMail.Subject);
            }
            else if (p_objItem is AppointmentItem l_objAppointment)
            {
                l_fnAdd("Subject:", l_objAppointment.Subject);
                l_fnAdd("Location:", l_objAppointment.Location);
                l_fnAdd("Start:", FormatDate(l_objAppointment.Start));
                l_fnAdd("End:", FormatDate(l_objAppointment.End));
            }
            else if (p_objItem is ContactItem l_objContact)
            {
                l_fnAdd("Full Name:", l_objContact.FullName);
                l_fnAdd("File As:", l_objContact.FileAs);
                l_fnAdd("Company:", l_objContact.CompanyName);
                l_fnAdd("E-mail:", l_objContact.Email1Address);
                l_fnAdd("Business Phone:", l_objContact.BusinessTelephoneNumber);
                l_fnAdd("Business Fax:", l_objContact.BusinessFaxNumber);
                l_fnAdd("Home Phone:", l_objContact.HomeTelephoneNumber);
                l_fnAdd("Mobile Phone:", l_objContact.MobileTelephoneNumber);
            }
            else if (p_objItem is DistListItem l_objDistList)
            {
                l_fnAdd("Name:", l_objDistList.DLName);
            }
            else if (p_objItem is TaskItem l_objTask)
            {
                l_fnAdd("Subject:", l_objTask.Subject);
                l_fnAdd("Status:", l_objTask.Status);
                l_fnAdd("Due Date:", FormatDate(l_objTask.DueDate));
            }
            else if (p_objItem is JournalItem l_objJournal)
            {
                l_fnAdd("Subject:", l_objJournal.Subject);
                l_fnAdd("Start:", FormatDate(l_objJournal.Start));
                // This line always appears, even for 0 minutes, because the appended text is never
                // empty.
                l_fnAdd("Duration:", l_objJournal.Duration + " minutes");
            }
            else
            {
                l_fnAdd("Subject:", p_objItem.Subject);
            }

            List<string> l_lstNames = new List<string>();
            if (p_objItem.Attachments != null)
            {
                foreach (object l_objAttachment in p_objItem.Attachments)
                {
                    // Entries that are not Attachment or have no file name are skipped; with no
                    // names the joined text is empty and the line is left out.
                    if (l_objAttachment is Attachment l_objAtt && !string.IsNullOrEmpty(l_objAtt.FileName))
                        l_lstNames.Add(l_objAtt.FileName);
                }
            }
            l_fnAdd("Attachments:", string.Join("; ", l_lstNames));
            return l_lstLines;
        }

        /// <summary>
        /// A date as text, empty where it is not set
        /// </summary>
        private static string FormatDate(DateTime p_dtValue)
        {
            // DateTime.MinValue marks a date that is not set; "f" is the long date with short time
            // in the current culture.
            return p_dtValue == DateTime.MinValue ? string.Empty : p_dtValue.ToString("f");
        }
        #endregion

        #region PDF Layout
        /// <summary>
        /// Writes the item's PDF: header lines, a rule, then the body over as many A4 pages as needed
        /// </summary>
        private void WritePdf(GenericMessageItem p_objItem, WatermarkDetails p_objWatermark, string p_strFile)
        {
            // A new document per item; the finally block clears every per-document field so
            // nothing carries over to the next item.
            m_objDocument = new PdfDocument();
            try
            {
                m_objDocument.Info.Title = p_objItem.Subject ?? string.Empty;
                // The watermark must be loaded after the document exists, because its PdfImage
                // belongs to that document, and before the first page, because NewPage draws it.
                LoadWatermark(p_objWatermark);
                NewPage();

                // A4 is about 595 × 842 points, so text is 595 - 2 × 50 = 495 points wide and
                // header values get 495 - 90 = 405.
                double l_dblWidth = m_objPage.Width.Point - 2 * MARGIN;
                foreach (KeyValuePair<string, string> l_objLine in GetHeaderLines(p_objItem))
                {
                    string l_strLabel = l_objLine.Key;
                    foreach (string l_strText in WrapText(l_objLine.Value, l_dblWidth - LABEL_WIDTH))
                    {
                        DrawLine(l_strLabel, LABEL_WIDTH, l_strText);
                        // Only the first wrapped line of a header value carries the label.
                        l_strLabel = null;
                    }
                }
                m_dblY += 4;
                m_objGraphics.DrawLine(XPens.Gray, MARGIN, m_dblY, MARGIN + l_dblWidth, m_dblY);
                m_dblY += 10;

                foreach (string l_strText in WrapText(p_objItem.Body, l_dblWidth))
                    DrawLine(null, 0, l_strText);

                // Disposed and cleared before Save so the finally block does not dispose it a
                // second time.
                m_objGraphics.Dispose();
                m_objGraphics = null;
                m_objDocument.Save(p_strFile);
            }
            finally
            {
                // On an exception before Save no file is written; whatever is still open is
                // disposed here.
                if (m_objGraphics != null)
                    m_objGraphics.Dispose();
                if (m_objWatermark != null)
                    m_objWatermark.Dispose();
                m_objDocument.Dispose();
                m_objGraphics = null;
                m_objWatermark = null;
                m_objWatermarkImage = null;
                m_objPage = null;
                m_objDocument = null;
            }
        }

        /// <summary>
        /// Draws one line indented by p_dblIndent (with a bold label in front when given),
        /// starting a new page when full
        /// </summary>
        private void DrawLine(string p_strLabel, double p_dblIndent, string p_strText)
        {
            double l_dblHeight = m_objFont.GetHeight();
            // Lines are drawn from their top edge, so a line must end by the bottom margin, 842 -
            // 50 = 792 on A4, or it moves to a new page.
            if (m_dblY + l_dblHeight > m_objPage.Height.Point - MARGIN)
                NewPage();
            if (!string.IsNullOrEmpty(p_strLabel))
                m_objGraphics.DrawString(p_strLabel, m_objBoldFont, XBrushes.Black, MARGIN, m_dblY, XStringFormats.TopLeft);
            // An empty line still advances m_dblY, which keeps blank paragraphs as blank lines.
            if (p_strText.Length > 0)
                m_objGraphics.DrawString(p_strText, m_objFont, XBrushes.Black, MARGIN + p_dblIndent, m_dblY, XStringFormats.TopLeft);
            m_dblY += l_dblHeight;
        }

        /// <summary>
        /// Adds an A4 page, draws the watermark on it and starts at its top margin
        /// </summary>
        private void NewPage()
        {
            // Only one XGraphics is open at a time: the previous page's is disposed first.
            if (m_objGraphics != null)
                m_objGraphics.Dispose();
            m_objPage = m_objDocument.AddPage();
            m_objPage.Size = PageSize.A4;
            m_objGraphics = XGraphics.FromPdfPage(m_objPage);
            // The watermark is drawn before any text so the text lies over it.
            DrawWatermark();
            m_dblY = MARGIN;
        }

        /// <summary>
        /// Splits text into lines that fit the width: at spaces, or inside words longer than a line
        /// </summary>
        private List<string> WrapText(string p_strText, double p_dblWidth)
        {
            List<string> l_lstLines = new List<string>();
            // CleanText runs first so '\n' is the only paragraph break; every paragraph gives at
            // least one line, even when empty.
            foreach (string l_strParagraph in CleanText(p_strText).Split('\n'))
            {
                string l_strLine = string.Empty;
                // Split(' ') keeps empty entries, so runs of spaces survive inside a line.
                foreach (string l_strWord in l_strParagraph.Split(' '))
                {
                    string l_strCandidate = l_strLine.Length == 0 ? l_strWord : l_strLine + " " + l_strWord;
                    if (Measure(l_strCandidate) <= p_dblWidth)
                    {
                        l_strLine = l_strCandidate;
                        continue;
                    }
                    // The line built so far is flushed; a word wider than a whole line is then cut
                    // into FitLength pieces.
                    if (l_strLine.Length > 0)
                        l_lstLines.Add(l_strLine);
                    l_strLine = l_strWord;
                    int l_iFit;
                    // Each pass takes at least one character, so the loop ends.
                    while ((l_iFit = FitLength(l_strLine, p_dblWidth)) < l_strLine.Length)
                    {
                        l_lstLines.Add(l_strLine.Substring(0, l_iFit));
                        l_strLine = l_strLine.Substring(l_iFit);
                    }
                }
                // The rest, possibly empty, is the paragraph's last line.
                l_lstLines.Add(l_strLine);
            }
            return l_lstLines;
        }

        /// <summary>
        /// Number of leading characters of the text that fit the width (at least one character)
        /// </summary>
        private int FitLength(string p_strText, double p_dblWidth)
        {
            // Starts at one so a character wider than the line still advances the wrap.
            int l_iLength = 1;
            while (l_iLength < p_strText.Length && Measure(p_strText.Substring(0, l_iLength + 1)) <= p_dblWidth)
                l_iLength++;
            // A surrogate pair is never split: a trailing high surrogate is put back, or both
            // halves are taken when it is the only character.
            if (l_iLength < p_strText.Length && char.IsHighSurrogate(p_strText[l_iLength - 1]))
                l_iLength = l_iLength > 1 ? l_iLength - 1 : 2;
            return l_iLength;
        }

        /// <summary>
        /// Width of a text in the body font
        /// </summary>
        private double Measure(string p_strText)
        {
            // Measuring needs m_objGraphics, so WrapText works only while a page is open.
            return m_objGraphics.MeasureString(p_strText, m_objFont).Width;
        }

        /// <summary>
        /// Text with '\n' line ends, tabs as spaces and no other control characters
        /// </summary>
        private static string CleanText(string p_strText)
        {
            StringBuilder l_objText = new StringBuilder();
            // "\r\n" is replaced before '\r' so it becomes one '\n', not two; a tab becomes four
            // spaces.
            string l_strText = (p_strText ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Replace("\t", "    ");
            foreach (char l_chr in l_strText)
            {
                // Every other control character is dropped.
                if (l_chr == '\n' || !char.IsControl(l_chr))
                    l_objText.Append(l_chr);
            }
            return l_objText.ToString();
        }
        #endregion

        #region Watermark
        /// <summary>
        /// Loads the watermark image when one is set and exists
        /// </summary>
        private void LoadWatermark(WatermarkDetails p_objWatermark)
        {
            // Cleared first so an earlier item's watermark is never reused; a missing or
            // unreadable image leaves the item without a watermark and does not stop it.
            m_objWatermark = null;
            m_objWatermarkImage = null;
            if (p_objWatermark == null || string.IsNullOrEmpty(p_objWatermark.ImagePath))
                return;
            string l_strImagePath = ToLocalPath(p_objWatermark.ImagePath);
            if (!File.Exists(l_strImagePath))
                return;
            try
            {
                m_objWatermark = XImage.FromFile(l_strImagePath);
                m_objWatermarkImage = new PdfImage(m_objDocument, m_objWatermark);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadWatermark", ex);
                m_objWatermarkImage = null;
                return;
            }
            // Values above 1 are read as percent and values up to 1 as a fraction, then clamped:
            // 50 gives 0.5, 150 gives 1, 1 means fully opaque.
            double l_dblOpacity = p_objWatermark.imageOpacity > 1 ? p_objWatermark.imageOpacity / 100.0 : p_objWatermark.imageOpacity;
            m_dblWatermarkOpacity = Math.Max(0, Math.Min(1, l_dblOpacity));
            m_bScaleToFit = p_objWatermark.scaleTofit;
        }

        /// <summary>
        /// Draws the watermark image centred on the current page at its opacity
        /// </summary>
        private void DrawWatermark()
        {
            if (m_objWatermarkImage == null)
                return;
            double l_dblPageWidth = m_objPage.Width.Point;
            double l_dblPageHeight = m_objPage.Height.Point;
            double l_dblWidth = m_objWatermark.PointWidth;
            double l_dblHeight = m_objWatermark.PointHeight;
            if (m_bScaleToFit)
            {
                // Scaling keeps the aspect ratio, e.g. a 1190 × 421 image on A4 gets min(0.5, 2) =
                // 0.5 and becomes 595 × 210.5; without it the natural size is centred and may
                // extend past the page.
                double l_dblScale = Math.Min(l_dblPageWidth / l_dblWidth, l_dblPageHeight / l_dblHeight);
                l_dblWidth *= l_dblScale;
                l_dblHeight *= l_dblScale;
            }

            // XGraphics draws images opaque: write the image with an alpha graphics state directly
            PdfExtGState l_objState = m_objDocument.Internals.ExtGStateTable.GetExtGStateNonStroke(m_dblWatermarkOpacity, false);
            // The state and image are registered in this page's resources so the gs and Do
            // operators below resolve on it.
            string l_strStateName = m_objPage.Resources.AddExtGState(l_objState);
            string l_strImageName = m_objPage.Resources.AddImage(m_objWatermarkImage);
            // q/Q wrap the image so opacity and the cm transform do not reach later text; cm maps
            // the image's unit square to its size and offset, e.g. 595 × 210.5 at (0, 315.75).
            // InvariantCulture keeps '.' as the decimal separator in the content stream.
            m_objGraphics.Internals.ContentStringBuilder.Append(string.Format(CultureInfo.InvariantCulture,
                "q\n{0:0.###} 0 0 {1:0.###} {2:0.###} {3:0.###} cm\n{4} gs\n{5} Do\nQ\n",
                l_dblWidth, l_dblHeight, (l_dblPageWidth - l_dblWidth) / 2, (l_dblPageHeight - l_dblHeight) / 2,
                l_strStateName, l_strImageName));
        }
        #endregion
    }
}
