using System;
using System.Data;
using System.Drawing;
using System.IO;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Paths, file names and table layouts the program works with
    /// </summary>
    internal static class UserInput
    {
        #region Paths
        /// <summary>
        /// Folder of the program
        /// </summary>
        private static readonly string StartupPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// This folder name sits under the per-user roaming application data folder. Renaming it
        /// moves the temp folder, and files in the old one stay behind.
        /// </summary>
        internal static readonly string AppDirname = "PrinoVex Outlook To PDF Converter";
        internal static readonly string TempFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDirname, "Temp");
        /// <summary>
        /// These paths hang off the program's own folder, not the working directory, so they hold
        /// wherever the program is started from.
        /// </summary>
        internal static readonly string DynamicDllPath = Path.Combine(StartupPath, "Plugins");
        internal static readonly string ReaderXmlFilePath = Path.Combine(StartupPath, "Config", "Readers.xml");
        internal static readonly string WriterXmlFilePath = Path.Combine(StartupPath, "Config", "Writers.xml");
        internal static readonly string NamingConvXMLFilePath = Path.Combine(StartupPath, "Config", "NamingConventions.xml");
        internal static readonly string AttachmentIconXMLFIlePath = Path.Combine(StartupPath, "Config", "AttachmentIcons.xml");
        internal static readonly string HomeImage = Path.Combine(StartupPath, "Images", "Home.png");
        internal static readonly string NoPreviewAvailableFilePath = Path.Combine(StartupPath, "Images", "NoPreview.png");
        internal static readonly string WatermarkImagePath = Path.Combine(StartupPath, "Images", "Watermark.png");
        internal static readonly string DSOFramerDllPath = Path.Combine(StartupPath, "dsoframer.ocx");
        #endregion

        #region Reader and writer XML
        /// <summary>
        /// These must match the element names in the reader and writer files exactly, since XML
        /// names are case-sensitive.
        /// </summary>
        internal const string ReaderXMLTagName = "Reader";
        internal const string WriterXMLTagName = "Writer";

        /// <summary>
        /// Attribute names of the reader and writer elements
        /// </summary>
        internal static class RdrWriXMlAttributes
        {
            /// <summary>
            /// These must match the attribute names in the reader and writer files exactly.
            /// </summary>
            internal const string Name = "Name";
            internal const string ClassName = "ClassName";
            internal const string Dll = "Dll";
            internal const string Extensions = "Extensions";
        }
        #endregion

        #region GetDataTable
        /// <summary>
        /// An empty table with the columns of a list view: "Select All" first, item id ("Tag") and kind ("Type") last
        /// </summary>
        internal static DataTable GetDataTable(string p_strViewName)
        {
            // Row writers add values by position. Changing a column's order or count here means
            // changing every row writer for that view, or values land in the wrong cells.
            string[] l_Columns;
            switch (p_strViewName)
            {
                case "MailsViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "!Image", "From", "Subject", "To", "Sent", "Received", "Size(Bytes)" };
                    break;
                case "CalendarsViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "!Image", "Subject", "Location", "Start", "End", "Recurrence Pattern", "Categories" };
                    break;
                case "ContactsViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "!Image", "Full Name", "Company", "File As", "Business Phone", "Business Fax", "Home Phone", "Mobile Phone", "Journal", "Categories" };
                    break;
                case "TasksViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "!Image", "Subject", "Status", "Due Date", "% Complete", "Categories", "Owner" };
                    break;
                case "NotesViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "Subject", "Created", "Categories" };
                    break;
                case "JournalsViewUserControl":
                    l_Columns = new[] { "Select All", "!Icon", "!Image", "Entry Type", "Subject", "Start", "Duration", "Contact", "Categories" };
                    break;
                // An unknown view name gives null, not an empty table.
                default:
                    return null;
            }

            DataTable l_Table = new DataTable(p_strViewName);
            foreach (string l_strColumn in l_Columns)
            {
                // Only these two columns are bool. A leading "!" marks an image column and is
                // dropped from the name, so "!Icon" becomes "Icon". All other columns are strings,
                // so dates, sizes and percentages sort as text.
                if (l_strColumn == "Select All" || l_strColumn == "Journal")
                    l_Table.Columns.Add(l_strColumn, typeof(bool));
                else if (l_strColumn.StartsWith("!"))
                    l_Table.Columns.Add(l_strColumn.Substring(1), typeof(Image));
                else
                    l_Table.Columns.Add(l_strColumn, typeof(string));
            }
            // These are added after the view's own columns, so every row ends with the item id and
            // then its kind.
            l_Table.Columns.Add("Tag", typeof(object));
            l_Table.Columns.Add("Type", typeof(string));
            return l_Table;
        }
        #endregion
    }
}
