/*
 * Shows one item as rows of a bold label beside a read-only value text, an optional attachment
 * list and a scrolling body text. ShowValues rebuilds the rows only when the labels change, then
 * fills the values, body and attachment list. ClearValues reuses it with no values. The attachment
 * list and m_Attachments are kept in the same order, so a list index picks the attachment to save.
 * Saving asks the owner for the data through evt_GetAttachmentData and uses the attachment's own
 * AsArray when that gives null.
 */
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
    /// The fields of one item (a label and a read-only text each), its attachments, which the user can
    /// save, and its body
    /// </summary>
    internal class ItemDetailPanel : UserControl
    {
        #region Constants
        private const string CLASS_NAME = "ItemDetailPanel";
        private const int ROW_HEIGHT = 22;
        private const int LABEL_WIDTH = 110;
        #endregion

        #region Delegates and Events
        /// <summary>The data of an attachment the user saves (null when it cannot be read)</summary>
        internal delegate byte[] GetAttachmentData(Attachment p_Attachment);

        /// <summary>Raised to fetch the data of the attachment the user saves</summary>
        internal event GetAttachmentData evt_GetAttachmentData;
        #endregion

        #region Member Variables
        private readonly ExceptionLogger m_LogObj = new ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Both start empty, so ClearValues before any ShowValues works on zero rows; after
        /// SetLabels both have one entry per row.
        /// </summary>
        private string[] m_Labels = new string[0];
        private TextBox[] m_Values = new TextBox[0];
        /// <summary>
        /// Holds the Attachment objects in the same order as the list box rows, so a list index
        /// also indexes here.
        /// </summary>
        private readonly ArrayList m_Attachments = new ArrayList();
        private Panel sysPanel_Fields;
        private Panel sysPanel_Attachments;
        private ListBox sysListBox_Attachments;
        private TextBox sysTextBox_Body;
        #endregion

        #region Constructor
        internal ItemDetailPanel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label l_Label = new Label { Dock = DockStyle.Left, Font = new Font(Font, FontStyle.Bold), Text = "Attachments:", Width = LABEL_WIDTH - 3 };
            Button l_Save = new Button { Dock = DockStyle.Right, Text = "Save As...", Width = 80 };
            this.sysPanel_Fields = new Panel();
            this.sysPanel_Attachments = new Panel();
            this.sysListBox_Attachments = new ListBox();
            this.sysTextBox_Body = new TextBox();
            this.SuspendLayout();
            // 
            // sysPanel_Fields
            // 
            this.sysPanel_Fields.Dock = DockStyle.Top;
            this.sysPanel_Fields.Height = 0;
            this.sysPanel_Fields.Resize += this.sysPanel_Fields_Resize;
            // 
            // sysPanel_Attachments: label, list and the Save As button (a double-click saves too)
            // 
            this.sysPanel_Attachments.Controls.Add(this.sysListBox_Attachments);
            this.sysPanel_Attachments.Controls.Add(l_Save);
            this.sysPanel_Attachments.Controls.Add(l_Label);
            this.sysPanel_Attachments.Dock = DockStyle.Top;
            this.sysPanel_Attachments.Height = 64;
            this.sysPanel_Attachments.Padding = new Padding(3);
            this.sysPanel_Attachments.Visible = false;
            this.sysListBox_Attachments.Dock = DockStyle.Fill;
            this.sysListBox_Attachments.IntegralHeight = false;
            this.sysListBox_Attachments.DoubleClick += this.SaveAttachment_Click;
            l_Save.Click += this.SaveAttachment_Click;
            // 
            // sysTextBox_Body
            // 
            this.sysTextBox_Body.BackColor = SystemColors.Window;
            this.sysTextBox_Body.Dock = DockStyle.Fill;
            this.sysTextBox_Body.Multiline = true;
            this.sysTextBox_Body.ReadOnly = true;
            this.sysTextBox_Body.ScrollBars = ScrollBars.Both;
            // 
            // ItemDetailPanel
            // 
            this.Controls.Add(this.sysTextBox_Body);
            this.Controls.Add(this.sysPanel_Attachments);
            this.Controls.Add(this.sysPanel_Fields);
            this.Dock = DockStyle.Fill;
            this.ResumeLayout(false);
        }
        #endregion

        #region Internal Members
        /// <summary>
        /// Shows the fields p_Labels with the texts of p_Values, the body and the attachments (the list
        /// shows when there are any)
        /// </summary>
        internal void ShowValues(string[] p_Labels, object[] p_Values, string p_Body, ArrayList p_Attachments)
        {
            SetLabels(p_Labels);
            // Runs over the rows, not the values: missing values show empty and extra values are
            // ignored, e.g. five rows and an empty array leave all five empty.
            for (int l_iField = 0; l_iField < m_Values.Length; l_iField++)
                m_Values[l_iField].Text = l_iField < p_Values.Length ? FormatValue(p_Values[l_iField]) : string.Empty;
            // "\r\n" becomes "\n" first so it is not doubled by the second replace: "a\r\nb" goes
            // to "a\nb", then to "a" + NewLine + "b".
            sysTextBox_Body.Text = (p_Body ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            sysTextBox_Body.Select(0, 0);
            m_Attachments.Clear();
            sysListBox_Attachments.Items.Clear();
            // A null list counts as empty, and entries that are not Attachment are skipped in both
            // lists, keeping their indexes aligned.
            foreach (object l_Item in p_Attachments ?? new ArrayList())
                if (l_Item is Attachment l_Attachment)
                {
                    m_Attachments.Add(l_Attachment);
                    sysListBox_Attachments.Items.Add(l_Attachment.FileName + "  (" + l_Attachment.Size + " bytes)");
                }
            sysPanel_Attachments.Visible = m_Attachments.Count > 0;
        }

        /// <summary>Empties the texts, the body and the attachment list</summary>
        internal void ClearValues()
        {
            // Passing the current labels makes SetLabels return at once, so the rows stay and only
            // their texts, the body and the attachments are emptied.
            ShowValues(m_Labels, new object[0], null, null);
        }

        /// <summary>Fetches the data of the listed attachment p_iIndex (null when it cannot be read)</summary>
        internal byte[] FetchAttachmentData(int p_iIndex)
        {
            Attachment l_Attachment = (Attachment)m_Attachments[p_iIndex];
            // A null result, or no handler at all, falls back to the attachment's own AsArray.
            return evt_GetAttachmentData?.Invoke(l_Attachment) ?? l_Attachment.AsArray;
        }
        #endregion

        #region Private Methods
        /// <summary>A row per label: the label in bold, the value as read-only text (the old rows and their fonts are disposed)</summary>
        private void SetLabels(string[] p_Labels)
        {
            // Labels equal element by element keep the existing rows and text boxes.
            if (((IStructuralEquatable)m_Labels).Equals(p_Labels, StructuralComparisons.StructuralEqualityComparer))
                return;
            // Copied first because disposing a control removes it from the collection being
            // walked.
            foreach (Control l_Old in new ArrayList(sysPanel_Fields.Controls))
            {
                // Each label gets its own bold font in this method, so that font is disposed with
                // it.
                if (l_Old is Label)
                    l_Old.Font.Dispose();
                l_Old.Dispose();
            }
            sysPanel_Fields.Controls.Clear();
            m_Labels = p_Labels;
            m_Values = new TextBox[p_Labels.Length];
            for (int l_iField = 0; l_iField < p_Labels.Length; l_iField++)
            {
                // Row tops start 6 below the panel top, 22 apart: the third row (index 2) is at
                // 50.
                int l_iTop = 6 + l_iField * ROW_HEIGHT;
                sysPanel_Fields.Controls.Add(new Label { Text = p_Labels[l_iField], Location = new Point(3, l_iTop), Size = new Size(LABEL_WIDTH, ROW_HEIGHT - 3), Font = new Font(Font, FontStyle.Bold) });
                m_Values[l_iField] = new TextBox { ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = SystemColors.Control, Location = new Point(LABEL_WIDTH + 6, l_iTop) };
                sysPanel_Fields.Controls.Add(m_Values[l_iField]);
            }
            // Five labels give 5 * 22 + 6 = 116; no labels give 0.
            sysPanel_Fields.Height = p_Labels.Length == 0 ? 0 : p_Labels.Length * ROW_HEIGHT + 6;
            // Called directly so the new text boxes get their width even when the panel's width
            // does not change.
            sysPanel_Fields_Resize(sysPanel_Fields, EventArgs.Empty);
        }

        /// <summary>Text of a value: dates never set show empty</summary>
        private static string FormatValue(object p_Value)
        {
            return p_Value is DateTime l_Date && l_Date == DateTime.MinValue ? string.Empty : Convert.ToString(p_Value);
        }
        #endregion

        #region Event Handlers
        /// <summary>The value texts take the width beside the labels</summary>
        private void sysPanel_Fields_Resize(object sender, EventArgs e)
        {
            foreach (TextBox l_Value in m_Values)
                l_Value.Width = Math.Max(50, sysPanel_Fields.ClientSize.Width - LABEL_WIDTH - 12);
        }

        /// <summary>Saves the chosen attachment (the only one when none is chosen) where the user says</summary>
        private void SaveAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // With exactly one attachment it is saved even when nothing is selected; otherwise
                // no selection (-1) does nothing.
                int l_iIndex = m_Attachments.Count == 1 ? 0 : sysListBox_Attachments.SelectedIndex;
                if (l_iIndex < 0)
                    return;
                using (SaveFileDialog l_Dialog = new SaveFileDialog { Filter = "All files (*.*)|*.*" })
                {
                    // Only the name part of the stored file name is offered.
                    l_Dialog.FileName = Path.GetFileName(((Attachment)m_Attachments[l_iIndex]).FileName ?? string.Empty);
                    if (l_Dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    // The data is fetched only after the user confirms, so a cancel fetches
                    // nothing.
                    byte[] l_Data = FetchAttachmentData(l_iIndex);
                    // A null result is turned into an exception so the catch below logs it and
                    // alerts the user, the same as a failed write.
                    if (l_Data == null)
                        throw new IOException("The attachment could not be read.");
                    File.WriteAllBytes(l_Dialog.FileName, l_Data);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SaveAttachment_Click", ex);
                Util.ShowAlert("Save As", null, ex.Message, Choice.OK, IconType.Error);
            }
        }
        #endregion
    }
}
