/*
 * Turns reader items and events into rows, file names and UI updates for an Outlook-style viewer.
 * The two AssignRow methods append one grid row per item to a DataTable, and
 * GetAppropriateDataTable picks that table from the folder type. The p_IReaderObj_e* callbacks
 * receive progress, mailbox, folder and item-count events from a reader, wrap them where needed,
 * and pass them to OutlookStyleUIObj, switching to the UI thread through Invoke or BeginInvoke.
 * GetFileNameFromNamingConvention and RemoveInvalidCharsFromFileName build and clean export file
 * names, and GetUniqueFolderID builds a composite key from a FolderID. The code shares the static
 * state OutlookStyleUIObj, m_SelectedFilePath, m_ReaderId_FilePath and ExportFlag, and most
 * methods log failures through LogObj instead of throwing.
 */
#region "Namespaces..."
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;

using TORTEZA;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

using Logger;
#endregion

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Class is responsible to Manage Views.
    /// </summary>
    static partial class ViewManager
    {
    #region "Methods..."
        #region "AssignRowToMailDT..."
        /// <summary>
        /// method is responsible to Assign Row to Contact DT.
        /// </summary>
        /// <param name="p_DataTable">Dtataable pbject</param>
        /// <param name="p_GenItem">Generic message object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AssignRowToContactDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Builds one contact-grid row per item kind. Each kind is tested with its own if
            // rather than else-if, so an object matching several tested types would add one row
            // per match. Rows.Add takes 14 values by position, so they must follow the table's
            // column order and types. A count or type mismatch throws, the catch logs it, and no
            // row is added.
            try
            {//Assinging mails
                // A mail gets an unread or read icon from UnRead. Like every kind below, it shows
                // the attachment image only when Attachments is non-null and holds at least one
                // entry; otherwise the slot stays null.
                if (p_GenItem is Mail)
                {
                    Mail _objItem = (Mail)p_GenItem;
                    Image _imgAttach = null, _unReadIcon = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    if (_objItem.UnRead)
                        _unReadIcon = Common.BitMapUnReadMailImg;
                    else
                        _unReadIcon = Common.BitMapReadMailImg;
                    // Positions 3–9 are the contact text columns, blank for non-contacts, and
                    // position 10 is the journal flag, false here. Only Categories, the item ID
                    // and the type label carry data for this kind.
                    p_DataTable.Rows.Add(
                        false, _unReadIcon, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.m_objMail_ID, "Mail"
                        );
                }//Assinging calendars
                // Calendar, distribution-list, note, task and journal rows have the same blank
                // layout as mail rows. They differ only in their fixed icon, the ID property used
                // and the type label.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem _objItem = (AppointmentItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapCalendatImg, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.Appointment_ID, "Calendar"
                        );
                }//Assinging Contacts
                // Contacts are the only kind that fills positions 3–10, with full name, company,
                // FileAs, business phone, business fax, home phone, mobile phone and the Journal
                // flag, in that order.
                if (p_GenItem is ContactItem)
                {
                    ContactItem _objItem = (ContactItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapContactImg, _imgAttach, _objItem.FullName, _objItem.CompanyName
                        , _objItem.FileAs, _objItem.BusinessTelephoneNumber, _objItem.BusinessFaxNumber, _objItem.HomeTelephoneNumber
                        , _objItem.MobileTelephoneNumber, _objItem.Journal, _objItem.Categories, _objItem.Contact_ID, "Contact"
                        );
                }//Assinging DistList
                if (p_GenItem is DistListItem)
                {
                    DistListItem _objItem = (DistListItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapDistListImg, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.DistList_ID, "DistList"
                        );
                }//Assinging NOte
                if (p_GenItem is NoteItem)
                {
                    NoteItem _objItem = (NoteItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapNoteImg, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.Note_ID, "Note"
                        );
                }//Assinging Task
                if (p_GenItem is TaskItem)
                {
                    TaskItem _objItem = (TaskItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapTaskImg, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.Task_ID, "Task"
                        );
                }//Assinging Journal
                if (p_GenItem is JournalItem)
                {
                    JournalItem _objItem = (JournalItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapJournalImg, _imgAttach, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty,
                                string.Empty, false, _objItem.Categories, _objItem.Journal_ID, "Journal"
                        );
                }
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", _excGnl);
            }
        }

        /// <summary>
        /// method is responsible to Assign Row to Mail DT.
        /// </summary>
        /// <param name="p_DataTable">Dtataable pbject</param>
        /// <param name="p_GenItem">Generic message object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AssignRowToMailDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Builds one mail-grid row per item. Mail rows are filled by column name, while every
            // other kind passes 11 values by position. Those positions therefore depend on the
            // columns being ordered select flag, icon, attachment image, sender, subject, To,
            // sent, received, size, tag, type.
            try
            {//Assinging mails
                if (p_GenItem is Mail)
                {
                    Mail _objItem = (Mail)p_GenItem;
                    // NewRow creates a detached row with the table's schema. Columns not set below
                    // keep their defaults, and the row joins the table only at the Rows.Add call
                    // after the fields are set.
                    DataRow _Row = p_DataTable.NewRow();
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                    {
                        // The attachment image is set only when Attachments is non-null and holds
                        // at least one entry.
                        _Row["Image"] = Common.BitMapAttachImg;
                    }
                    else
                    {
                        _Row["Image"] = null;
                    }
                    if (_objItem.UnRead)
                    {
                        _Row["Icon"] = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        _Row["Icon"] = Common.BitMapReadMailImg;
                    }
                    _Row["Select All"] = false;
                    _Row["From"] = _objItem.SenderEmailAddress;
                    _Row["Subject"] = _objItem.Subject;
                    _Row["To"] = _objItem.To;
                    // Dates and size are turned into strings with Convert.ToString under the
                    // current culture before they are stored.
                    _Row["Sent"] = Convert.ToString(_objItem.SentOn);
                    _Row["Received"] = Convert.ToString(_objItem.ReceivedDateTime);
                    _Row["Size(Bytes)"] = Convert.ToString(_objItem.Size);
                    // Tag holds the mail's ID and Type holds the kind label, so a row can be
                    // traced back to its item and kind.
                    _Row["Tag"] = _objItem.m_objMail_ID;
                    _Row["Type"] = "Mail";
                    p_DataTable.Rows.Add(_Row);
                }//Assinging calendars
                // Non-mail kinds get a fixed per-kind icon and no received time. The explicit
                // else-null branches leave the same value the initializer already set.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem _objItem = (AppointmentItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;

                    // The eighth value, the received slot, is null for every non-mail kind.
                    // Sender, subject, To, sent time and size are read the same way as for mail.
                    p_DataTable.Rows.Add(
                        false, Common.BitMapCalendatImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.Appointment_ID, "Calendar"
                        );
                }//Assinging Contacts
                // Contact rows here use the same sender, subject and To fields as mail rather than
                // the contact fields used by AssignRowToContactDT.
                if (p_GenItem is ContactItem)
                {
                    ContactItem _objItem = (ContactItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;

                    p_DataTable.Rows.Add(
                        false, Common.BitMapContactImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.Contact_ID, "Contact"
                        );
                }//Assinging DistList
                if (p_GenItem is DistListItem)
                {
                    DistListItem _objItem = (DistListItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;
                    p_DataTable.Rows.Add(
                        false, Common.BitMapDistListImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.DistList_ID, "DistList"
                        );
                }//Assinging NOte
                if (p_GenItem is NoteItem)
                {
                    NoteItem _objItem = (NoteItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;

                    p_DataTable.Rows.Add(
                        false, Common.BitMapNoteImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.Note_ID, "Note"
                        );
                }//Assinging Task
                if (p_GenItem is TaskItem)
                {
                    TaskItem _objItem = (TaskItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;

                    p_DataTable.Rows.Add(
                        false, Common.BitMapTaskImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.Task_ID, "Task"
                        );
                }//Assinging Journal
                if (p_GenItem is JournalItem)
                {
                    JournalItem _objItem = (JournalItem)p_GenItem;
                    Image _imgAttach = null;
                    if (_objItem.Attachments != null && _objItem.Attachments.Count > 0)
                        _imgAttach = Common.BitMapAttachImg;
                    else
                        _imgAttach = null;

                    p_DataTable.Rows.Add(
                        false, Common.BitMapJournalImg, _imgAttach, _objItem.SenderEmailAddress, _objItem.Subject,
                            _objItem.To, Convert.ToString(_objItem.SentOn),
                                    null, Convert.ToString(_objItem.Size), _objItem.Journal_ID, "Journal"
                        );
                }
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", _excGnl);
            }
        }
        #endregion

        #region "GetAppropriateDataTable..."
        /// <summary>
        /// method is responsible to Get Appropriate Data Table.
        /// </summary>
        /// <param name="p_FoldType">FolderType enum</param>
        /// <returns>DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataTable GetAppropriateDataTable(FolderType p_FoldType)
        {
            DataTable _Dtble = null;
            try
            {
                // Maps a folder type to the DataTable of the view that shows it. Outbox and inbox
                // share the mails view table, and both contact and SMALLICONCONTACT use the
                // contacts view table. Any other folder type, or an exception from GetDataTable,
                // leaves the result null, so callers must handle null.
                switch (p_FoldType)
                {
                    case FolderType.Microsoft_Outlook_outbox:
                    case FolderType.Microsoft_Outlook_inbox:
                        _Dtble = UserInput.GetDataTable("MailsViewUserControl");
                        break;

                    case FolderType.Microsoft_Outlook_calendar:
                        _Dtble = UserInput.GetDataTable("CalendarsViewUserControl");
                        break;

                    case FolderType.Microsoft_Outlook_contact:
                        _Dtble = UserInput.GetDataTable("ContactsViewUserControl");
                        break;

                    case FolderType.SMALLICONCONTACT:
                        _Dtble = UserInput.GetDataTable("ContactsViewUserControl");
                        break;

                    case FolderType.Microsoft_Outlook_notes:
                        _Dtble = UserInput.GetDataTable("NotesViewUserControl");
                        break;

                    case FolderType.Microsoft_Outlook_tasks:
                        _Dtble = UserInput.GetDataTable("TasksViewUserControl");
                        break;

                    case FolderType.Microsoft_Outlook_journal:
                        _Dtble = UserInput.GetDataTable("JournalsViewUserControl");
                        break;
                }
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "GetAppropriateDataTable", _excGnl);
            }

            return _Dtble;
        }
        #endregion

        #region "RemoveInvalidCharsFromFileName..."
        /// <summary>
        /// method is responsible to Remove Invalid Chars From FileName.
        /// </summary>
        /// <param name="filename">FileName in string</param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string RemoveInvalidCharsFromFileName(string filename)
        {
            // Each character returned by Path.GetInvalidFileNameChars is replaced with '_'. On
            // Windows, for example, "Re: Q1/Q2?" becomes "Re_ Q1_Q2_". There is no try block here,
            // so a null filename throws to the caller.
            string _strFlNam = filename;
            foreach (char _Chr in Path.GetInvalidFileNameChars())
                _strFlNam = _strFlNam.Replace(_Chr, '_');
            // The name alone is capped at 250 characters. Any folder path the caller adds comes on
            // top of that.
            if (_strFlNam.Length > 250)
            {
                _strFlNam = _strFlNam.Substring(0, 250);
            }
            return _strFlNam;
        }
        #endregion

        #region "Call Back fro Reader Events..."
        /// <summary>
        /// method is responsible to Call Back for Get Percentage.
        /// </summary>
        /// <param name="p_iPercentatge">Get Percentage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eGetPercentage(int p_iPercentatge)
        {
            try
            {
                // Values above 100 are clamped to 100. Values below 0 pass through unchanged.
                if (p_iPercentatge > 100)
                    p_iPercentatge = 100;
                // From a worker thread the update is queued with BeginInvoke, so the reader does
                // not wait for the UI. On the UI thread SetScanProgress is called directly.
                if (OutlookStyleUIObj.InvokeRequired)
                    OutlookStyleUIObj.BeginInvoke(new m_SetProgressDel(OutlookStyleUIObj.SetScanProgress), new object[] { p_iPercentatge });
                else
                    OutlookStyleUIObj.SetScanProgress(p_iPercentatge);
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetPercentage", _excGnl);
            }
        }

        /// <summary>
        /// method is responsible to Convert imgae to ByteArray.
        /// </summary>
        /// <param name="imageIn">Image object</param>
        /// <returns>byte[]</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            try
            {
                // A null image gives null without logging. Any exception while encoding, for
                // example a format that GDI+ cannot save, is logged in the catch and also gives
                // null.
                if (imageIn != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        // Each recognised RawFormat is re-encoded in that same format. Anything
                        // unmatched, such as a bitmap created in memory whose RawFormat is
                        // MemoryBmp, falls through to the final PNG branch.
                        if (imageIn.RawFormat.Equals(ImageFormat.Png))
                        {
                            imageIn.Save(ms, imageIn.RawFormat);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Bmp))
                        {
                            imageIn.Save(ms, ImageFormat.Bmp);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Emf))
                        {
                            imageIn.Save(ms, ImageFormat.Emf);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Exif))
                        {
                            imageIn.Save(ms, ImageFormat.Exif);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Gif))
                        {
                            imageIn.Save(ms, ImageFormat.Gif);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Icon))
                        {
                            imageIn.Save(ms, ImageFormat.Icon);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Jpeg))
                        {
                            imageIn.Save(ms, ImageFormat.Jpeg);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Png))
                        {
                            imageIn.Save(ms, ImageFormat.Png);
                        }
                        else if (imageIn.RawFormat.Equals(ImageFormat.Tiff))
                        {
                            imageIn.Save(ms, ImageFormat.Tiff);
                        }
                        else
                        {
                            imageIn.Save(ms, ImageFormat.Png);
                        }

                        // ToArray copies the stream contents before the using block disposes the
                        // MemoryStream, so the returned array outlives the stream.
                        return ms.ToArray();
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "imageToByteArray", _excGnl);
                return null;
            }
        }

        /// <summary>
        /// method is responsible to Call Back for Get MailBox object.
        /// </summary>
        /// <param name="p_obj">Mailbox object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eGetMailbox(Object p_obj)
        {
            try
            {
                // A p_obj that is not a Mailbox throws InvalidCastException here, which is caught
                // and logged. The node records the currently selected file path so the tree entry
                // is tied to the file being read.
                Mailbox _objMailbox = (Mailbox)p_obj;

                Common.NodeInfo _Node = new Common.NodeInfo();

                _Node.FilePath = m_SelectedFilePath;
                _Node.Nodetype = Common.NodeType.Mailbox;
                _Node.Fldr = _objMailbox;
                // Invoke is synchronous, so the reader thread waits until the tree node exists.
                // When InvokeRequired is false, meaning the call is already on the UI thread, no
                // node is added.
                if (OutlookStyleUIObj.InvokeRequired)
                    OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), _Node);
                // Clearing _Node only drops the local reference. The tree was already handed the
                // node by the synchronous Invoke.
                _Node = null;
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMailbox", _excGnl);
            }
        }

        /// <summary>
        /// method is responsible to Call Back for Get Folder object.
        /// </summary>
        /// <param name="p_obj">Folder object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eGetFolder(Object p_obj)
        {
            try
            {
                // Same node construction as the mailbox callback, but typed as a Folder node. A
                // p_obj that is not a Folder fails the cast and is logged.
                Folder _objFolder = (Folder)p_obj;
                Common.NodeInfo _Node = new Common.NodeInfo();
                _Node.Fldr = _objFolder;
                _Node.Nodetype = Common.NodeType.Folder;
                _Node.FilePath = m_SelectedFilePath;

                // For adding nodes into treeview
                if (OutlookStyleUIObj.InvokeRequired)
                    OutlookStyleUIObj.BeginInvoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), _Node);

                _Node = null;
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", _excGnl);
            }
        }

        /// <summary>
        /// method is responsible to Call Back Folder Items Completion.
        /// </summary>
        /// <param name="p_ClsFolderCompletion">CLSFolderCompletion object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void p_IReaderObj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {
            try
            {
                // The completion carries the folder's ID and its final item count. The reader ID
                // inside the mailbox ID selects the source file path from m_ReaderId_FilePath.
                FolderID _objFolderID = (FolderID)p_ClsFolderCompletion.m_objFolderID;
                // Counts are not shown while ExportFlag is set. Otherwise the update runs on the
                // UI thread, through Invoke from a worker or directly when already there. A
                // missing reader ID or any other failure is caught and logged, and the count stays
                // unset.
                if (!ExportFlag)
                    if (OutlookStyleUIObj.InvokeRequired)
                    {
                        OutlookStyleUIObj.Invoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount),
                            new object[] { _objFolderID, m_ReaderId_FilePath[_objFolderID.m_objMailboxId.m_strReaderID], p_ClsFolderCompletion.m_uiFolderItemsCnt });
                    } 
                    else
                    {
                        OutlookStyleUIObj.SetFolderItemCount(_objFolderID, m_ReaderId_FilePath[_objFolderID.m_objMailboxId.m_strReaderID],
                                            p_ClsFolderCompletion.m_uiFolderItemsCnt);
                    }
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eFolderItemsCompletion", _excGnl);
            }
        }
        #endregion

        #region "GetFileNameFromNamingConvention..."
        /// <summary>
        /// method is responsible to Get File Name From Naming Convention.
        /// </summary>
        /// <param name="p_NamConv">Naming convention enum</param>
        /// <param name="p_objMail">Maila</param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetFileNameFromNamingConvention(Common.NamingConvention p_NamConv, Mail p_objMail)
        {
            // Builds a file name from the mail's subject, sender and SentOn, joined with '_'. An
            // empty subject becomes "no subject", an empty sender is left out, and day and month
            // are not zero-padded. An unlisted convention returns an empty string, and a failure
            // such as a null mail is logged and returns whatever was built so far.
            string _strReturnValue = string.Empty;
            string _strDate = string.Empty;
            try
            {
                switch (p_NamConv)
                {
                    // Subject only: a subject of "Budget" gives "Budget", and an empty subject
                    // gives "no subject".
                    case Common.NamingConvention.Subject:
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = p_objMail.Subject;
                        else
                            _strReturnValue = "no subject";
                        break;
                    // Subject, then day, month and year. A subject "Budget" sent on day 5 of month
                    // 3 gives "Budget_5_3_" followed by the year.
                    case Common.NamingConvention.Subject_Date_DD_MM_YYYY:
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = p_objMail.Subject;
                        else
                            _strReturnValue = "no subject";
                        _strReturnValue = _strReturnValue + "_" + p_objMail.SentOn.Day.ToString()
                                            + "_" + p_objMail.SentOn.Month.ToString()
                                            + "_" + p_objMail.SentOn.Year.ToString();
                        break;
                    // Sender, subject, then year, month and day. With an empty sender the value
                    // starts "_Subject…", and the final Trim('_') removes that leading underscore.
                    case Common.NamingConvention.From_Subject_Date_YYYY_MM_DD:
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                            _strReturnValue = p_objMail.SenderEmailAddress;
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.Subject;
                        else
                            _strReturnValue = _strReturnValue + "_no subject";
                        _strReturnValue = _strReturnValue + "_" + p_objMail.SentOn.Year.ToString()
                                            + "_" + p_objMail.SentOn.Month.ToString()
                                            + "_" + p_objMail.SentOn.Day.ToString();
                        break;
                    // Day, month and year come first, then the sender if it is non-empty, then the
                    // subject or "no subject".
                    case Common.NamingConvention.Date_DD_MM_YYYY_From_Subject:
                        _strReturnValue = p_objMail.SentOn.Day.ToString()
                                                + "_" + p_objMail.SentOn.Month.ToString()
                                                + "_" + p_objMail.SentOn.Year.ToString();
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.SenderEmailAddress;
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.Subject;
                        else
                            _strReturnValue = _strReturnValue + "_no subject";
                        break;
                    // Month, day and year, then the subject, with the sender last and only when it
                    // is non-empty.
                    case Common.NamingConvention.Date_MM_DD_YYYY_Subject_From:
                        _strReturnValue = p_objMail.SentOn.Month.ToString()
                                        + "_" + p_objMail.SentOn.Day.ToString()
                                        + "_" + p_objMail.SentOn.Year.ToString();
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.Subject;
                        else
                            _strReturnValue = _strReturnValue + "_no subject";
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.SenderEmailAddress;
                        break;
                    // Year, month and day, then the sender if it is non-empty, then the subject or
                    // "no subject".
                    case Common.NamingConvention.Date_YYYY_MM_DD_From_Subject:
                        _strReturnValue = p_objMail.SentOn.Year.ToString()
                                        + "_" + p_objMail.SentOn.Month.ToString()
                                        + "_" + p_objMail.SentOn.Day.ToString();
                        if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.SenderEmailAddress;
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.Subject;
                        else
                            _strReturnValue = _strReturnValue + "_no subject";
                        break;
                    // Year, month and day followed only by the subject. Day 5 of month 3 with
                    // subject "Hi" gives the year followed by "_3_5_Hi".
                    case Common.NamingConvention.Date_YYYY_MM_DD_Subject:
                        _strReturnValue = p_objMail.SentOn.Year.ToString()
                                        + "_" + p_objMail.SentOn.Month.ToString()
                                        + "_" + p_objMail.SentOn.Day.ToString();
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                            _strReturnValue = _strReturnValue + "_" + p_objMail.Subject;
                        else
                            _strReturnValue = _strReturnValue + "_no subject";
                        break;
                }
                // Only the local parameter is cleared. The caller's Mail object is unaffected.
                p_objMail = null;
            }
            catch (Exception _excGnl)
            {
                LogObj.LogError(CLASS_NAME, "GetFileNameFromNamingConvention", _excGnl);
            }

            // Trim('_') strips every leading and trailing underscore, including ones that belong
            // to the subject itself: "_draft_" as a whole name becomes "draft". The result is not
            // cleaned of characters that are invalid in file names, such as ':' from a subject.
            // RemoveInvalidCharsFromFileName handles that separately.
            return _strReturnValue.Trim('_');
        }
        #endregion

        #region "GetUniqueFolderID..."
        /// <summary>
        /// method is responsible to Get Unique FolderID.
        /// </summary>
        /// <param name="p_objFolderID">FolderID object</param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetUniqueFolderID(FolderID p_objFolderID)
        {
            string _strReturnValue = null;
            try
            {
                // Joins reader ID, mailbox ID and folder ID with '_'. For example "R1", "M2" and
                // "F3" give "R1_M2_F3", which combines the three levels of identity into one
                // string key.
                _strReturnValue = p_objFolderID.m_objMailboxId.m_strReaderID + "_" +
                    p_objFolderID.m_objMailboxId.m_strMailboxID + "_" + p_objFolderID.m_strFolderID;
            }
            catch (Exception _excGnl)
            {
                // A null FolderID or mailbox ID throws here, is logged, and the method returns
                // null instead of a key.
                LogObj.LogError(CLASS_NAME, "GetUniqueFolderID", _excGnl);
            }

            return _strReturnValue;
        }
        #endregion
    #endregion
    }
}
