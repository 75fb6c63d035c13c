using System;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using Logger;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// The detail view of one item: its fields, its body and, where the item kind has them,
    /// its attachments, fetched on request when the user saves one
    /// </summary>
    public abstract class DetailItemView : MVPUserControlView
    {
        #region Constants
        private const string CLASS_NAME = "DetailItemView";
        #endregion

        #region Member Variables
        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        private ItemDetailPanel sysItemDetailPanel;
        #endregion

        #region Constructor
        protected DetailItemView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.sysItemDetailPanel = new ItemDetailPanel();
            this.SuspendLayout();
            this.sysItemDetailPanel.evt_GetAttachmentData += this.sysItemDetailPanel_evt_GetAttachmentData;
            this.Controls.Add(this.sysItemDetailPanel);
            this.Name = "DetailItemView";
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods
        /// <summary>Empties the view</summary>
        public void ClearValues() => UiCall.Run(this, m_LogObj, CLASS_NAME, "ClearValues", sysItemDetailPanel.ClearValues);
        #endregion

        #region Protected Methods
        /// <summary>
        /// Shows p_Item's fields p_Labels with p_Values, its body and (p_WithAttachments) its attachments;
        /// a null item empties the view
        /// </summary>
        protected void ShowValues(GenericMessageItem p_Item, bool p_WithAttachments, string[] p_Labels, params object[] p_Values)
        {
            // Errors are logged under "AssignValues", the name the subclasses expose.
            UiCall.Run(this, m_LogObj, CLASS_NAME, "AssignValues", () =>
            {
                // ClearValues keeps the label rows already shown, not p_Labels, so an emptied view
                // keeps the previous layout with blank texts.
                if (p_Item == null)
                    sysItemDetailPanel.ClearValues();
                else
                    sysItemDetailPanel.ShowValues(p_Labels, p_Values, p_Item.Body, p_WithAttachments ? p_Item.Attachments : null);
            });
        }

        /// <summary>The data of the attachment p_AttachmentId, from the view's owner (null when unknown)</summary>
        protected virtual byte[] RequestAttachmentData(AttachmentID p_AttachmentId)
        {
            // Null makes the panel fall back on the attachment's own AsArray.
            return null;
        }
        #endregion

        #region Event Handlers
        private byte[] sysItemDetailPanel_evt_GetAttachmentData(Attachment p_Attachment)
        {
            try
            {
                return RequestAttachmentData(p_Attachment.m_objAttachmentID);
            }
            catch (Exception ex)
            {
                // After logging, null is returned, which also leads to the AsArray fallback.
                m_LogObj.LogError(CLASS_NAME, "sysItemDetailPanel_evt_GetAttachmentData", ex);
            }
            return null;
        }
        #endregion
    }

    /// <summary>The detail view of a note</summary>
    public class DetailNoteView : DetailItemView
    {
        /// <summary>
        /// The order must match the values passed in AssignValues.
        /// </summary>
        private static readonly string[] LABELS = { "Subject:", "Created:", "Categories:" };

        /// <summary>Shows the note (null empties the view)</summary>
        public void AssignValues(NoteItem p_Note) => ShowValues(p_Note, false, LABELS, p_Note?.Subject, p_Note?.CreationTime, p_Note?.Categories);
    }
}

namespace SysPreviewControls.UserControls.Task
{
    /// <summary>The detail view of a calendar item</summary>
    public class DetailCalendarView : DetailItemView
    {
        /// <summary>
        /// The order must match the values passed in AssignValues; Organizer shows the
        /// SenderEmailAddress.
        /// </summary>
        private static readonly string[] LABELS = { "Subject:", "Location:", "Start:", "End:", "Organizer:", "Categories:" };

        /// <summary>The data of an attachment, by its id</summary>
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentId);
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        /// <summary>Shows the calendar item (null empties the view)</summary>
        public void AssignValues(AppointmentItem p_Appointment) => ShowValues(p_Appointment, true, LABELS, p_Appointment?.Subject,
            p_Appointment?.Location, p_Appointment?.Start, p_Appointment?.End, p_Appointment?.SenderEmailAddress, p_Appointment?.Categories);

        /// <summary>
        /// With no handler, null is returned and the panel uses the attachment's own data.
        /// </summary>
        protected override byte[] RequestAttachmentData(AttachmentID p_AttachmentId) => EventGetSelectedAttachmentData?.Invoke(p_AttachmentId);
    }

    /// <summary>The detail view of a task</summary>
    public class DetailTaskView : DetailItemView
    {
        private static readonly string[] LABELS = { "Subject:", "Status:", "Due Date:", "Categories:" };

        /// <summary>The data of an attachment, by its id</summary>
        public delegate byte[] GetSelectedAttachmentData(object p_AttachmentId);
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        /// <summary>Shows the task (null empties the view)</summary>
        public void AssignValues(TaskItem p_Task) => ShowValues(p_Task, true, LABELS, p_Task?.Subject, p_Task?.Status, p_Task?.DueDate, p_Task?.Categories);

        protected override byte[] RequestAttachmentData(AttachmentID p_AttachmentId) => EventGetSelectedAttachmentData?.Invoke(p_AttachmentId);
    }
}

namespace SysPreviewControls.UserControls.Contacts
{
    /// <summary>The detail view of a contact or a distribution list</summary>
    public class DetailContactView : DetailItemView
    {
        /// <summary>
        /// The order must match the values passed to the contact overload.
        /// </summary>
        private static readonly string[] CONTACT_LABELS = { "Full Name:", "File As:", "Company:", "E-mail:", "Business Phone:",
            "Business Fax:", "Home Phone:", "Mobile Phone:", "Categories:" };
        private static readonly string[] DISTLIST_LABELS = { "Name:", "Subject:", "Categories:" };

        /// <summary>Shows the contact (null empties the view); p_Owner is not used</summary>
        public void AssignValues(ContactItem p_Contact, object p_Owner) => ShowValues(p_Contact, false, CONTACT_LABELS, p_Contact?.FullName,
            p_Contact?.FileAs, p_Contact?.CompanyName, p_Contact?.Email1Address, p_Contact?.BusinessTelephoneNumber,
            p_Contact?.BusinessFaxNumber, p_Contact?.HomeTelephoneNumber, p_Contact?.MobileTelephoneNumber, p_Contact?.Categories);

        /// <summary>Shows the distribution list (null empties the view); p_Owner is not used</summary>
        public void AssignValues(DistListItem p_DistList, object p_Owner) => ShowValues(p_DistList, false, DISTLIST_LABELS,
            p_DistList?.DLName, p_DistList?.Subject, p_DistList?.Categories);
    }
}

namespace SysPreviewControls.UserControls.Journal
{
    /// <summary>The detail view of a journal entry</summary>
    public class DetailJournalView : DetailItemView
    {
        private static readonly string[] LABELS = { "Subject:", "Start:", "Duration:", "Categories:" };

        /// <summary>The data of an attachment, by its id</summary>
        public delegate byte[] GetAttachmentData(object p_AttachmentId);
        public event GetAttachmentData EventGetSelectedAttachmentData;

        /// <summary>Shows the journal entry (null empties the view)</summary>
        public void AssignValues(JournalItem p_Journal) => ShowValues(p_Journal, true, LABELS, p_Journal?.Subject, p_Journal?.Start,
            p_Journal == null ? null : p_Journal.Duration + " minutes", p_Journal?.Categories);

        protected override byte[] RequestAttachmentData(AttachmentID p_AttachmentId) => EventGetSelectedAttachmentData?.Invoke(p_AttachmentId);
    }
}
