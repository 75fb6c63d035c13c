using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using Logger;
using SysPreviewControls.UserControls;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// Base of the preview tab controls: the settings the program gives the previews and the delegates
    /// of their events
    /// </summary>
    public class SysPreviewTabControl : MVPUserControlView
    {
        #region Delegates
        /// <summary>Asks the program for an item by its id (an attachment by its AttachmentID)</summary>
        public delegate object RequestItem(object p_ItemId);

        /// <summary>A preview starts its work on an item of the kind p_strItemType</summary>
        public delegate void ShowProcessing(string p_strItemType);

        /// <summary>A preview ended its work on an item of the kind p_strItemType</summary>
        public delegate void HideProcessing(string p_strItemType);
        #endregion

        #region Settings
        /// <summary>Image shown before the first item is previewed (the file may be missing)</summary>
        public static string Image_HomePageFilePath;
        /// <summary>True until an item is previewed</summary>
        public static bool IsFirstImage;
        /// <summary>The program's data folder</summary>
        public static string AppDestinationPath;
        /// <summary>Folder for preview files</summary>
        public static string PreviewFolderPath;
        /// <summary>Image shown when nothing is previewed any more (the file may be missing)</summary>
        public static string Image_NoPreviewAvailableFilePath;
        /// <summary>Path of the Office document viewer; only kept, no viewer is loaded</summary>
        public static string DSOFramerDllPath;
        #endregion

        #region Protected Methods
        /// <summary>The image in the file p_strPath, or null when the file is missing or no image</summary>
        protected static Image LoadImage(string p_strPath)
        {
            // Any failure reading the file gives null, so the caller shows no image instead of
            // failing.
            try
            {
                if (!File.Exists(p_strPath))
                    return null;
                // Image.FromFile keeps the file locked while the image lives, so a copy is
                // returned and the loaded image is disposed at once; the caller owns and disposes
                // the copy.
                using (Image l_Image = Image.FromFile(p_strPath))
                    return new Bitmap(l_Image);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>The mail preview: sender, recipients, date, subject, body and attachments of a mail</summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        #region Constants
        private const string CLASS_NAME = "SysMailPreviewTabControl";
        private const string ITEM_TYPE = "Mail";
        /// <summary>
        /// The order must match the values passed at the ShowValues call: sender, To, CC, SentOn,
        /// Subject.
        /// </summary>
        private static readonly string[] LABELS = { "From:", "To:", "Cc:", "Date:", "Subject:" };
        #endregion

        #region Events
        /// <summary>Raised to get an attachment (returned as Attachment with AsArray, or byte[]) by its AttachmentID</summary>
        public event RequestItem OnRequestItem;
        /// <summary>Raised before the preview works on a mail</summary>
        public event ShowProcessing OnShowProcessing;
        /// <summary>Raised after the preview worked on a mail</summary>
        public event HideProcessing OnHideProcessing;
        #endregion

        #region Member Variables
        /// <summary>Path of the attachment icon list; only kept</summary>
        public static string AttachmentIconPathXML;

        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        private TabControl sysTabControl_Preview;
        private TabPage sysTabPage_Message;
        private ItemDetailPanel sysItemDetailPanel;
        private PictureBox sysPictureBox_Image;
        #endregion

        #region Constructor
        public SysMailPreviewTabControl()
        {
            InitializeComponent();
            // A new preview starts empty, with the home image or the no-preview image as
            // IsFirstImage says.
            SetObjectToView(null);
        }

        private void InitializeComponent()
        {
            this.sysTabControl_Preview = new TabControl();
            this.sysTabPage_Message = new TabPage();
            this.sysItemDetailPanel = new ItemDetailPanel();
            this.sysPictureBox_Image = new PictureBox();
            this.SuspendLayout();
            // 
            // sysTabControl_Preview
            // 
            this.sysTabControl_Preview.Controls.Add(this.sysTabPage_Message);
            this.sysTabControl_Preview.Dock = DockStyle.Fill;
            // 
            // sysTabPage_Message
            // 
            this.sysTabPage_Message.Controls.Add(this.sysItemDetailPanel);
            this.sysTabPage_Message.Controls.Add(this.sysPictureBox_Image);
            this.sysTabPage_Message.Text = "Message";
            this.sysItemDetailPanel.evt_GetAttachmentData += this.sysItemDetailPanel_evt_GetAttachmentData;
            // 
            // sysPictureBox_Image
            // 
            this.sysPictureBox_Image.BackColor = SystemColors.Window;
            this.sysPictureBox_Image.Dock = DockStyle.Fill;
            this.sysPictureBox_Image.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // SysMailPreviewTabControl
            // 
            this.Controls.Add(this.sysTabControl_Preview);
            this.Name = "SysMailPreviewTabControl";
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the mail p_Item; anything else (null) empties the preview and shows the home image (before
        /// the first mail) or the no-preview image, where that file exists
        /// </summary>
        public void SetObjectToView(object p_Item) => UiCall.Run(this, m_LogObj, CLASS_NAME, "SetObjectToView", () =>
        {
            // This is paired with the Hide call in finally, so listeners always see the end, also
            // on the early return for a non-mail or on an exception.
            OnShowProcessing?.Invoke(ITEM_TYPE);
            try
            {
                Mail l_Mail = p_Item as Mail;
                // Each LoadImage call returns a new bitmap owned here, so the old one is disposed
                // before it is replaced.
                sysPictureBox_Image.Image?.Dispose();
                sysPictureBox_Image.Image = l_Mail != null ? null : LoadImage(IsFirstImage ? Image_HomePageFilePath : Image_NoPreviewAvailableFilePath);
                // Exactly one of the picture and the detail panel is visible; when the image file
                // is missing, the empty detail panel shows instead.
                sysPictureBox_Image.Visible = sysPictureBox_Image.Image != null;
                sysItemDetailPanel.Visible = !sysPictureBox_Image.Visible;
                if (l_Mail == null)
                {
                    sysItemDetailPanel.ClearValues();
                    return;
                }
                // IsFirstImage is static, so after the first mail every preview that is emptied
                // shows the no-preview image, not the home image.
                IsFirstImage = false;
                sysItemDetailPanel.ShowValues(LABELS, new object[] { l_Mail.SenderEmailAddress, l_Mail.To, l_Mail.CC, l_Mail.SentOn, l_Mail.Subject },
                    l_Mail.Body, l_Mail.Attachments);
            }
            finally
            {
                OnHideProcessing?.Invoke(ITEM_TYPE);
            }
        });
        #endregion

        #region Event Handlers
        /// <summary>Requests an attachment's data by its AttachmentID</summary>
        private byte[] sysItemDetailPanel_evt_GetAttachmentData(Attachment p_Attachment)
        {
            try
            {
                OnShowProcessing?.Invoke(ITEM_TYPE);
                // With no handler the result is null, and the panel then falls back on the
                // attachment's own AsArray.
                object l_Result = OnRequestItem?.Invoke(p_Attachment.m_objAttachmentID);
                // The owner may answer with an Attachment or with raw bytes; anything else counts
                // as no data.
                return l_Result is Attachment l_Attachment ? l_Attachment.AsArray : l_Result as byte[];
            }
            catch (Exception ex)
            {
                // Returning null makes the panel fall back on the attachment's own data instead of
                // failing the save.
                m_LogObj.LogError(CLASS_NAME, "sysItemDetailPanel_evt_GetAttachmentData", ex);
                return null;
            }
            finally
            {
                OnHideProcessing?.Invoke(ITEM_TYPE);
            }
        }
        #endregion
    }
}
