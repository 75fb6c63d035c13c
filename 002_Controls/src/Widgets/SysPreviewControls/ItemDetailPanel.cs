using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Logger;
using PrinoVex.Gadgets;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// The fields of one item (a label and a read-only text per field), its attachments, which
    /// the user can save, and its body
    /// </summary>
    internal class ItemDetailPanel : UserControl
    {
        #region Constants
        private const string CLASS_NAME = "ItemDetailPanel";
        private const int ROW_HEIGHT = 22;
        private const int LABEL_WIDTH = 110;
        #endregion

        #region Delegates and Events
        /// <summary>
        /// The data of an attachment the user saves
        /// </summary>
        internal delegate byte[] GetAttachmentData(Attachment p_Attachment);
        internal event GetAttachmentData evt_GetAttachmentData;
        #endregion

        #region Member Variables
        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        private string[] m_Labels = new string[0];
        private TextBox[] m_Values = new TextBox[0];
        private ArrayList m_Attachments = new ArrayList();
        private Panel sysPanel_Fields;
        private Panel sysPanel_Attachments;
        private Label sysLabel_Attachments;
        private ListBox sysListBox_Attachments;
        private Button sysButton_Save;
        private TextBox sysTextBox_Body;
        #endregion

        #region Constructor
        internal ItemDetailPanel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.sysPanel_Fields = new Panel();
            this.sysPanel_Attachments = new Panel();
            this.sysLabel_Attachments = new Label();
            this.sysListBox_Attachments = new ListBox();
            this.sysButton_Save = new Button();
            this.sysTextBox_Body = new TextBox();
            this.sysPanel_Attachments.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysPanel_Fields
            // 
            this.sysPanel_Fields.Dock = DockStyle.Top;
            this.sysPanel_Fields.Height = 0;
            this.sysPanel_Fields.Name = "sysPanel_Fields";
            this.sysPanel_Fields.Resize += new EventHandler(this.sysPanel_Fields_Resize);
            // 
            // sysPanel_Attachments
            // 
            this.sysPanel_Attachments.Controls.Add(this.sysListBox_Attachments);
            this.sysPanel_Attachments.Controls.Add(this.sysButton_Save);
            this.sysPanel_Attachments.Controls.Add(this.sysLabel_Attachments);
            this.sysPanel_Attachments.Dock = DockStyle.Top;
            this.sysPanel_Attachments.Height = 64;
            this.sysPanel_Attachments.Name = "sysPanel_Attachments";
            this.sysPanel_Attachments.Padding = new Padding(3);
            this.sysPanel_Attachments.Visible = false;
            // 
            // sysLabel_Attachments
            // 
            this.sysLabel_Attachments.Dock = DockStyle.Left;
            this.sysLabel_Attachments.Font = new Font(this.Font, FontStyle.Bold);
            this.sysLabel_Attachments.Name = "sysLabel_Attachments";
            this.sysLabel_Attachments.Text = "Attachments:";
            this.sysLabel_Attachments.Width = LABEL_WIDTH - 3;
            // 
            // sysListBox_Attachments
            // 
            this.sysListBox_Attachments.Dock = DockStyle.Fill;
            this.sysListBox_Attachments.IntegralHeight = false;
            this.sysListBox_Attachments.Name = "sysListBox_Attachments";
            this.sysListBox_Attachments.DoubleClick += new EventHandler(this.sysButton_Save_Click);
            // 
            // sysButton_Save
            // 
            this.sysButton_Save.Dock = DockStyle.Right;
            this.sysButton_Save.Name = "sysButton_Save";
            this.sysButton_Save.Text = "Save As...";
            this.sysButton_Save.Width = 80;
            this.sysButton_Save.Click += new EventHandler(this.sysButton_Save_Click);
            // 
            // sysTextBox_Body
            // 
            this.sysTextBox_Body.BackColor = SystemColors.Window;
            this.sysTextBox_Body.Dock = DockStyle.Fill;
            this.sysTextBox_Body.Multiline = true;
            this.sysTextBox_Body.Name = "sysTextBox_Body";
            this.sysTextBox_Body.ReadOnly = true;
            this.sysTextBox_Body.ScrollBars = ScrollBars.Both;
            this.sysTextBox_Body.WordWrap = true;
            // 
            // ItemDetailPanel
            // 
            this.Controls.Add(this.sysTextBox_Body);
            this.Controls.Add(this.sysPanel_Attachments);
            this.Controls.Add(this.sysPanel_Fields);
            this.Dock = DockStyle.Fill;
            this.Name = "ItemDetailPanel";
            this.sysPanel_Attachments.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Shows the fields p_Labels with the texts of p_Values, the body and the attachments
        /// (null for none; the list shows only when p_Attachments is given)
        /// </summary>
        internal void ShowValues(string[] p_Labels, object[] p_Values, string p_Body, ArrayList p_Attachments)
        {
            SetLabels(p_Labels);
            for (int l_iField = 0; l_iField < m_Values.Length; l_iField++)
                m_Values[l_iField].Text = l_iField < p_Values.Length ? FormatValue(p_Values[l_iField]) : string.Empty;
            sysTextBox_Body.Text = (p_Body ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            sysTextBox_Body.Select(0, 0);
            m_Attachments = new ArrayList();
            sysListBox_Attachments.Items.Clear();
            if (p_Attachments != null)
                foreach (object l_Item in p_Attachments)
                {
                    Attachment l_Attachment = l_Item as Attachment;
                    if (l_Attachment == null)
                        continue;
                    m_Attachments.Add(l_Attachment);
                    sysListBox_Attachments.Items.Add(l_Attachment.FileName + "  (" + l_Attachment.Size + " bytes)");
                }
            sysPanel_Attachments.Visible = m_Attachments.Count > 0;
        }

        /// <summary>
        /// Empties the texts, the body and the attachment list
        /// </summary>
        internal void ClearValues()
        {
            ShowValues(m_Labels, new object[0], null, null);
        }

        /// <summary>
        /// The text shown for the field labelled p_Label (null when there is no such field)
        /// </summary>
        internal string GetText(string p_Label)
        {
            int l_iField = Array.IndexOf(m_Labels, p_Label);
            return l_iField < 0 ? null : m_Values[l_iField].Text;
        }

        /// <summary>
        /// The body shown
        /// </summary>
        internal string BodyText
        {
            get { return sysTextBox_Body.Text; }
        }

        /// <summary>
        /// Number of attachments listed
        /// </summary>
        internal int AttachmentCount
        {
            get { return m_Attachments.Count; }
        }

        /// <summary>
        /// Fetches the data of the listed attachment p_iIndex (null when it cannot be read)
        /// </summary>
        internal byte[] FetchAttachmentData(int p_iIndex)
        {
            Attachment l_Attachment = (Attachment)m_Attachments[p_iIndex];
            byte[] l_Data = evt_GetAttachmentData == null ? null : evt_GetAttachmentData(l_Attachment);
            return l_Data ?? l_Attachment.AsArray;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A row per label: the label in bold, the value as read-only text
        /// </summary>
        private void SetLabels(string[] p_Labels)
        {
            if (((IStructuralEquatable)m_Labels).Equals(p_Labels, StructuralComparisons.StructuralEqualityComparer))
                return;
            sysPanel_Fields.SuspendLayout();
            sysPanel_Fields.Controls.Clear();
            m_Labels = p_Labels;
            m_Values = new TextBox[p_Labels.Length];
            for (int l_iField = 0; l_iField < p_Labels.Length; l_iField++)
            {
                int l_iTop = 3 + l_iField * ROW_HEIGHT;
                Label l_Label = new Label { Text = p_Labels[l_iField], Location = new Point(3, l_iTop + 3), Size = new Size(LABEL_WIDTH, ROW_HEIGHT - 3) };
                l_Label.Font = new Font(this.Font, FontStyle.Bold);
                m_Values[l_iField] = new TextBox
                {
                    ReadOnly = true,
                    BorderStyle = BorderStyle.None,
                    BackColor = SystemColors.Control,
                    Location = new Point(LABEL_WIDTH + 6, l_iTop + 3),
                };
                sysPanel_Fields.Controls.Add(l_Label);
                sysPanel_Fields.Controls.Add(m_Values[l_iField]);
            }
            sysPanel_Fields.Height = p_Labels.Length == 0 ? 0 : p_Labels.Length * ROW_HEIGHT + 6;
            sysPanel_Fields_Resize(sysPanel_Fields, EventArgs.Empty);
            sysPanel_Fields.ResumeLayout(true);
        }

        /// <summary>
        /// Text of a value: dates never set and nulls show empty
        /// </summary>
        private static string FormatValue(object p_Value)
        {
            if (p_Value is DateTime && (DateTime)p_Value == DateTime.MinValue)
                return string.Empty;
            return Convert.ToString(p_Value);
        }

        /// <summary>
        /// A file name without characters a file system refuses
        /// </summary>
        private static string SafeFileName(string p_strName)
        {
            foreach (char l_Char in Path.GetInvalidFileNameChars())
                p_strName = p_strName.Replace(l_Char, '_');
            return p_strName.Replace('\\', '_');
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The value texts take the width left of the labels
        /// </summary>
        private void sysPanel_Fields_Resize(object sender, EventArgs e)
        {
            try
            {
                foreach (TextBox l_Value in m_Values)
                    l_Value.Width = Math.Max(50, sysPanel_Fields.ClientSize.Width - LABEL_WIDTH - 12);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysPanel_Fields_Resize", ex);
            }
        }

        /// <summary>
        /// Saves the chosen attachment where the user says
        /// </summary>
        private void sysButton_Save_Click(object sender, EventArgs e)
        {
            try
            {
                int l_iIndex = sysListBox_Attachments.SelectedIndex;
                if (l_iIndex < 0 && m_Attachments.Count == 1)
                    l_iIndex = 0;
                if (l_iIndex < 0)
                    return;
                Attachment l_Attachment = (Attachment)m_Attachments[l_iIndex];
                using (SaveFileDialog l_Dialog = new SaveFileDialog())
                {
                    l_Dialog.FileName = SafeFileName(l_Attachment.FileName ?? string.Empty);
                    l_Dialog.Filter = "All files (*.*)|*.*";
                    if (l_Dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    byte[] l_Data = FetchAttachmentData(l_iIndex);
                    if (l_Data == null)
                    {
                        Util.ShowAlert("Save As", null, "The attachment could not be read.", Choice.OK, IconType.Error);
                        return;
                    }
                    File.WriteAllBytes(l_Dialog.FileName, l_Data);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "sysButton_Save_Click", ex);
                Util.ShowAlert("Save As", null, ex.Message, Choice.OK, IconType.Error);
            }
        }
        #endregion
    }
}
