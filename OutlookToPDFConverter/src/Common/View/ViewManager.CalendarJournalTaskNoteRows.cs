/*
 * Turns one messaging item into one row of a DataTable, using a separate column layout for each of
 * four views named calendar, journal, task and note. Each method checks the item against seven
 * kinds in turn: mail, appointment, contact, distribution list, note, task and journal. It picks
 * that kind's icon from Common and, where the layout has room, an attachment icon, then passes the
 * values to Rows.Add in a fixed order that the caller's table must share. Every row also carries
 * the item's own ID and a text tag naming its kind. Exceptions are logged through LogObj under
 * CLASS_NAME and not rethrown, so a failed item leaves no row and the caller gets no signal.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;
using Logger;
using System.Data.Odbc;
using System.Data;
using TORTEZA.SysMessagingItems;
using System.Drawing;

namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        /// <summary>
        /// Adds one row for p_GenItem in an eleven-column layout: a false flag, kind icon,
        /// attachment icon, subject, location, start, end, an always-empty column, categories, item
        /// ID and kind tag. Only appointments fill start and end. Contacts and distribution lists
        /// fill location; mail, note, task and journal leave it empty. For example, an appointment
        /// with one attachment gives (false, calendar icon, attachment icon, subject, location,
        /// start text, end text, "", categories, Appointment_ID, "Calendar"). NoInlining keeps the
        /// method as its own frame, so it appears by name in exception stack traces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void AssignRowToCalendarDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Any exception raised inside, whether by a property read or by Rows.Add, is caught
            // below and only logged, so the caller gets no signal that the row is missing.
            try
            {
                // The kind tests are separate ifs rather than an else-if chain, so every test
                // runs. An item that passes more than one would add one row per match. A null item
                // or an item of none of the seven kinds fails every is test and adds nothing, with
                // no log entry.
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    // Both icons start as null. The attachment icon stays null, and a null value
                    // goes into that cell, unless the mail has at least one attachment.
                    Bitmap AttachBitMap = null ;
                    Bitmap MailIconBitMap = null;
                    // Attachments is null-checked before Count, so a missing collection is treated
                    // the same as an empty one. For example, a Count of 2 sets the icon, while a
                    // Count of 0 leaves it null.
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                        AttachBitMap = Common.BitMapAttachImg;

                    // Mail is the only kind whose icon depends on item state: UnRead true picks
                    // the unread image and false the read one. The row captures the state at the
                    // moment it is added, and nothing here updates it afterwards.
                    if (objMail.UnRead)
                        MailIconBitMap = Common.BitMapUnReadMailImg;
                    else
                        MailIconBitMap = Common.BitMapReadMailImg;

                    // Values are matched to columns by position only, so their order must follow
                    // the table's column order. Passing more values than the table has columns, or
                    // a value a column's type rejects, throws and is logged by the catch. A null
                    // p_DataTable fails here in the same way. Besides icons, ID and tag, mail
                    // fills only subject and categories.
                    p_DataTable.Rows.Add(
                                             false,
                                             MailIconBitMap ,
                                             AttachBitMap,
                                             objMail.Subject,
                                             "",
                                             "",
                                             "",
                                             "",
                                             objMail.Categories ,    
                                             objMail.m_objMail_ID,
                                             "Mail"
                                           );

                }

                // Appointments are the only kind in this layout that carry start and end times.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;

                    Bitmap ApptAttachBitMap = null;
                    // The else branch assigns null again, which gives the same result as the
                    // initial value: no attachment icon when the collection is null or empty.
                    if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
                        ApptAttachBitMap = Common.BitMapAttachImg;
                    else
                        ApptAttachBitMap = null;

                    // Start and End pass through Convert.ToString, so the table receives text
                    // rather than the source values. When the source is a date, the text is
                    // formatted with the current culture.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapCalendatImg,
                                             ApptAttachBitMap ,
                                             objAppt.Subject,
                                             objAppt.Location,
                                             Convert.ToString(objAppt.Start),
                                             Convert.ToString(objAppt.End),
                                             "",
                                             objAppt.Categories,
                                             objAppt.Appointment_ID,
                                             "Calendar"
                                           );

                }

                // Contacts fill the location column with their own Location value but leave both
                // time columns empty. The "" and string.Empty values used across these rows are
                // the same value.
                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    Bitmap ContactAttachBitMap = null;
                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                        ContactAttachBitMap = Common.BitMapAttachImg;
                    else
                        ContactAttachBitMap = null;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapContactImg,
                                             ContactAttachBitMap,
                                             objContact.Subject,
                                             objContact.Location,
                                             "",
                                             string.Empty,
                                             "",
                                             objContact.Categories,
                                             objContact.Contact_ID,
                                             "Contact"
                                           );

                }


                // Distribution lists follow the contact layout exactly, differing only in icon, ID
                // property and the "DistList" tag.
                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    Bitmap DistListAttachBitMap = null;
                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                        DistListAttachBitMap = Common.BitMapAttachImg;
                    else
                        DistListAttachBitMap = null;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapDistListImg,
                                             DistListAttachBitMap,
                                             objDistList.Subject,
                                             objDistList.Location,
                                             "",
                                             string.Empty,
                                             "",
                                             objDistList.Categories,
                                             objDistList.DistList_ID,
                                             "DistList"
                                           );

                }

                // Notes, tasks and journals share one shape in this table: icon, attachment icon,
                // subject, categories, ID and tag, with location and both times empty.
                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    Bitmap NoteAttachBitMap = null;
                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                        NoteAttachBitMap = Common.BitMapAttachImg;
                    else
                        NoteAttachBitMap = null;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapNoteImg,
                                             NoteAttachBitMap,
                                             objNote.Subject,
                                             string.Empty ,
                                             "",
                                             string.Empty,
                                             "",
                                             objNote.Categories,
                                             objNote.Note_ID,
                                             "Note"
                                           );

                }

                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    Bitmap TaskAttachBitMap = null;
                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                        TaskAttachBitMap = Common.BitMapAttachImg;
                    else
                        TaskAttachBitMap = null;

                    // The last value is a fixed kind tag. Any code that branches on it has to
                    // match the exact strings written in these methods, such as "Calendar" for
                    // appointments rather than the type name.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapTaskImg,
                                             TaskAttachBitMap,
                                             objTask.Subject,
                                             string.Empty,
                                             "",
                                             string.Empty,
                                             "",
                                             objTask.Categories,
                                             objTask.Task_ID,
                                             "Task"
                                           );
                }

 
                // Journal entries have Start and Duration, but this layout leaves them out; only
                // the journal layout below writes them.
                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    Bitmap JnlAttachBitMap = null;
                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                        JnlAttachBitMap = Common.BitMapAttachImg;
                    else
                        JnlAttachBitMap = null;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapJournalImg,
                                             JnlAttachBitMap,
                                             objJournal.Subject,
                                             string.Empty,
                                             "",
                                             string.Empty,
                                             "",
                                             objJournal.Categories,
                                             objJournal.Journal_ID,
                                             "Journal"
                                           );

                }



            }
            catch (Exception exp)
            {
                // The method name is passed as a literal, so the log keeps showing this text if
                // the method is renamed and the string is not.
                LogObj.LogError(CLASS_NAME, "AssignRowToCalendarDT", exp);
            }
        }

        /// <summary>
        /// Adds one row in the journal view's eleven-column layout: false flag, kind icon,
        /// attachment icon, an always-empty column, subject, start, duration, an always-empty
        /// column, categories, ID and kind tag. The subject sits one column later than in the
        /// calendar layout. Only journal entries fill start and duration; every other kind leaves
        /// them empty. For example, a journal entry whose Attachments is null gives (false, journal
        /// icon, null, "", subject, start text, duration text, "", categories, Journal_ID,
        /// "Journal").
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void AssignRowToJournalDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                // As in the calendar layout, each kind has its own if, so all seven checks run on
                // every call and an unmatched item adds no row.
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    Bitmap AttachBitMap = null;
                    Bitmap MailIconBitMap = null;
                    // No else branch resets the icon here; when the count is zero it simply keeps
                    // the null from its declaration.
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                       AttachBitMap = Common.BitMapAttachImg;

                    if (objMail.UnRead)
                        MailIconBitMap = Common.BitMapUnReadMailImg;
                    else
                        MailIconBitMap = Common.BitMapReadMailImg;

                    // Column four is empty and the subject goes in column five, unlike the
                    // calendar and task layouts, so the table passed in must have been built in
                    // this same order.
                    p_DataTable.Rows.Add(
                                             false,
                                             MailIconBitMap,
                                             AttachBitMap,
                                             "", 
                                             objMail.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objMail.Categories ,
                                             objMail.m_objMail_ID,
                                             "Mail"
                                           );

                }

                // Appointments show no start or end in this view, even though the calendar layout
                // uses them.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;

                    Bitmap ApptAttachBitMap = null;
                    if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
                        ApptAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapCalendatImg,
                                             ApptAttachBitMap ,
                                             "",
                                             objAppt.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objAppt.Categories,
                                             objAppt.Appointment_ID,
                                             "Calendar"
                                           );

                }

                // The contact, distribution list, note and task rows below all share the mail
                // shape: icon, attachment icon, empty, subject, empty times, empty, categories, ID
                // and tag.
                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    Bitmap ContactAttachBitMap = null;
                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                        ContactAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapContactImg,
                                             ContactAttachBitMap,
                                             "",
                                             objContact.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objContact.Categories,
                                             objContact.Contact_ID,
                                             "Contact"
                                           );

                }


                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    Bitmap DistListAttachBitMap = null;
                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                        DistListAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapDistListImg,
                                             DistListAttachBitMap,
                                             "",
                                             objDistList.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objDistList.Categories,
                                             objDistList.DistList_ID,
                                             "DistList"
                                           );

                }

                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    Bitmap NoteAttachBitMap = null;
                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                        NoteAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapNoteImg,
                                             NoteAttachBitMap,
                                             "",
                                             objNote.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objNote.Categories,
                                             objNote.Note_ID,
                                             "Note"
                                           );

                }

                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    Bitmap TaskAttachBitMap = null;
                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                        TaskAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapTaskImg,
                                             TaskAttachBitMap,
                                             "",
                                             objTask.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objTask.Categories,
                                             objTask.Task_ID,
                                             "Task"
                                           );
                }

                // Journal entries are the only kind here that fill the two time columns.
                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    Bitmap JnlAttachBitMap = null;
                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                        JnlAttachBitMap = Common.BitMapAttachImg;

                    // Start and Duration both pass through Convert.ToString, so the table gets
                    // text. Duration is written however its value prints, with no unit added here.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapJournalImg,
                                             JnlAttachBitMap,
                                             "",
                                             objJournal.Subject,
                                             Convert.ToString(objJournal.Start),
                                             Convert.ToString(objJournal.Duration),
                                             "",
                                             objJournal.Categories,
                                             objJournal.Journal_ID,
                                             "Journal"
                                           );

                }
               
                
                
            }
            catch (Exception exp)
            {
                // The literal name must be kept in step with the method name for the log to stay
                // accurate.
                LogObj.LogError(CLASS_NAME, "AssignRowToJournalDT", exp);
            }
        }

        /// <summary>
        /// Adds one row in the task view's eleven-column layout: false flag, kind icon, attachment
        /// icon, subject, status, due date, an always-empty column, categories, another
        /// always-empty column, ID and kind tag. Only task rows fill status and due date. For
        /// example, a task with three attachments gives (false, task icon, attachment icon,
        /// subject, Status, due date text, "", categories, "", Task_ID, "Task").
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void AssignRowToTaskDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            try
            {
                // The tests run in the same order as in the other layouts, each as an independent
                // if.
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    Bitmap AttachBitMap = null;
                    Bitmap MailIconBitMap = null;
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                        AttachBitMap = Common.BitMapAttachImg;

                    if (objMail.UnRead)
                        MailIconBitMap = Common.BitMapUnReadMailImg;
                    else
                        MailIconBitMap = Common.BitMapReadMailImg;

                    // Categories come eighth and an empty string ninth here, the reverse of the
                    // calendar and journal layouts. Any values copied between methods need their
                    // order checked against the target table.
                    p_DataTable.Rows.Add(
                                             false,
                                             MailIconBitMap,
                                             AttachBitMap,
                                             objMail.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objMail.Categories,
                                             "" ,
                                             objMail.m_objMail_ID,
                                             "Mail"
                                           );

                }

                // Appointments show only subject and categories in this view; their start and end
                // are not used.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;

                    Bitmap ApptAttachBitMap = null;
                    if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
                        ApptAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapCalendatImg,
                                             ApptAttachBitMap,
                                             objAppt.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objAppt.Categories,
                                             "" ,
                                             objAppt.Appointment_ID,
                                             "Calendar"
                                           );

                }

                // Contacts leave location out here, although the calendar layout writes it.
                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    Bitmap ContactAttachBitMap = null;
                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                        ContactAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapContactImg,
                                             ContactAttachBitMap,
                                             objContact.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objContact.Categories,
                                             "",
                                             objContact.Contact_ID,
                                             "Contact"
                                           );

                }


                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    Bitmap DistListAttachBitMap = null;
                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                        DistListAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapDistListImg,
                                             DistListAttachBitMap,
                                             objDistList.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objDistList.Categories,
                                             "" ,
                                             objDistList.DistList_ID,
                                             "DistList"
                                           );

                }

                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    Bitmap NoteAttachBitMap = null;
                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                        NoteAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapNoteImg,
                                             NoteAttachBitMap,
                                             objNote.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objNote.Categories,
                                             "" ,
                                             objNote.Note_ID,
                                             "Note"
                                           );

                }

                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    Bitmap TaskAttachBitMap = null;
                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                        TaskAttachBitMap = Common.BitMapAttachImg;

                    // Status is passed as it is, while DueDate is converted to text first. If
                    // Status is not a string, the column's type decides whether the value is
                    // accepted or Rows.Add throws.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapTaskImg,
                                             TaskAttachBitMap,
                                             objTask.Subject,
                                             objTask.Status ,
                                             Convert.ToString(objTask.DueDate),
                                             "",
                                             objTask.Categories,
                                             "",
                                             objTask.Task_ID,
                                             "Task"
                                           );
                }

                // Journal rows leave the status and due-date positions empty; only task rows fill
                // them.
                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    Bitmap JnlAttachBitMap = null;
                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                        JnlAttachBitMap = Common.BitMapAttachImg;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapJournalImg,
                                             JnlAttachBitMap,
                                             objJournal.Subject,
                                             string.Empty,
                                             string.Empty,
                                             "",
                                             objJournal.Categories,
                                             "",
                                             objJournal.Journal_ID,
                                             "Journal"
                                           );

                }


            }
            catch (Exception exp)
            {
                // The literal name has to match the method for log entries to point at the right
                // place.
                LogObj.LogError(CLASS_NAME, "AssignRowToTaskDT", exp);
            }
        }

        /// <summary>
        /// Adds one row in the note view's seven-column layout: false flag, kind icon, subject,
        /// creation time, categories, ID and kind tag. There is no attachment column, so no branch
        /// here reads Attachments. Every kind fills the same columns, so the branches differ only
        /// in icon, ID property and tag. For example, a read mail gives (false, read-mail icon,
        /// subject, creation time text, categories, m_objMail_ID, "Mail").
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void AssignRowToNoteDT(DataTable p_DataTable,GenericMessageItem p_GenItem)
        {
            try
            {
                // A null item or one of none of the seven kinds adds nothing; an item passing
                // several tests would add several rows.
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    Bitmap MailIconBitMap = null;

                    // Mail still picks between the unread and read icons here, the only item state
                    // this layout uses besides the text fields.
                    if (objMail.UnRead)
                        MailIconBitMap = Common.BitMapUnReadMailImg;
                    else
                        MailIconBitMap = Common.BitMapReadMailImg;

                    // Seven values in all, placed by position, so the table must have been built
                    // in this seven-column order rather than in one of the eleven-column layouts.
                    p_DataTable.Rows.Add(
                                             false,
                                             MailIconBitMap,
                                             objMail.Subject,
                                             Convert.ToString(objMail.CreationTime),
                                             objMail.Categories ,
                                             objMail.m_objMail_ID,
                                             "Mail"
                                           );

                }

                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;


                    // CreationTime is converted to text, as the dates are in the other layouts, so
                    // this column receives a string.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapCalendatImg,
                                             objAppt.Subject,
                                             Convert.ToString(objAppt.CreationTime),
                                             objAppt.Categories,
                                             objAppt.Appointment_ID,
                                             "Calendar"
                                           );

                }

                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapContactImg,
                                             objContact.Subject,
                                             Convert.ToString(objContact.CreationTime),
                                             objContact.Categories,
                                             objContact.Contact_ID,
                                             "Contact"
                                           );

                }
                                

                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapDistListImg,
                                             objDistList.Subject,
                                             Convert.ToString(objDistList.CreationTime),
                                             objDistList.Categories,
                                             objDistList.DistList_ID,
                                             "DistList"
                                           );

                }

                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapNoteImg,
                                             objNote.Subject,
                                             Convert.ToString(objNote.CreationTime),
                                             objNote.Categories,
                                             objNote.Note_ID,
                                             "Note"
                                           );

                }

                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapTaskImg,
                                             objTask.Subject,
                                             Convert.ToString(objTask.CreationTime),
                                             objTask.Categories,
                                             objTask.Task_ID,
                                             "Task"
                                           );
                }

                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    // Journal rows here show creation time instead of the Start and Duration that
                    // the journal layout writes.
                    p_DataTable.Rows.Add(
                                             false,
                                             Common.BitMapJournalImg,
                                             objJournal.Subject,
                                             Convert.ToString(objJournal.CreationTime),
                                             objJournal.Categories,
                                             objJournal.Journal_ID,
                                             "Journal"
                                           );

                }
                
                
            }
            catch (Exception exp)
            {
                // As in the other methods, the error is only logged, and the caller's table is
                // left without this item's row.
                LogObj.LogError(CLASS_NAME, "AssignRowToNoteDT", exp);
            }
        }
    }
}
