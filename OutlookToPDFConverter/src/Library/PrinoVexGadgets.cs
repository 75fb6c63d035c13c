/*
 * Shows a modal alert window with an icon, a message and one or two buttons, and returns the
 * button the user pressed. Util.ShowAlert builds the title, creates an AlertForm, shows it modally
 * and disposes of it once it closes. AlertForm lays out everything in its constructor: the icon
 * picked from the IconType, the message label, and one right-aligned button per result of the
 * Choice.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Buttons an alert offers
    /// </summary>
    public enum Choice
    {
        OK,
        OKCancel,
        YesNo
    }

    /// <summary>
    /// Icon an alert shows
    /// </summary>
    public enum IconType
    {
        Information,
        Warning,
        Error,
        Question
    }

    /// <summary>
    /// Alerts shown to the user
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Shows an alert titled "p_strTitle - p_strCaption" and returns the button the user chose
        /// </summary>
        public static DialogResult ShowAlert(string p_strTitle, string p_strCaption, string p_strMessage, Choice p_Choice, IconType p_IconType)
        {
            // A null or empty caption leaves the bare title: "Export" and "" give "Export", while
            // "Export" and "Mail" give "Export - Mail".
            using (AlertForm l_objAlert = new AlertForm(string.IsNullOrEmpty(p_strCaption) ? p_strTitle : p_strTitle + " - " + p_strCaption, p_strMessage, p_Choice, p_IconType))
            {
                // ShowDialog returns when a button closes the form through its DialogResult, and
                // that result is passed back.
                return l_objAlert.ShowDialog();
            }
        }
    }

    /// <summary>
    /// The alert window: an icon, the message and the buttons of the choice
    /// </summary>
    public class AlertForm : Form
    {
        private readonly Label m_lblMessage = new Label();

        public AlertForm(string p_strTitle, string p_strMessage, Choice p_Choice, IconType p_IconType)
        {
            this.Text = p_strTitle;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(380, 130);

            PictureBox l_picIcon = new PictureBox { Location = new Point(15, 20), Size = new Size(32, 32) };
            // Any icon type other than Warning, Error or Question shows the Information icon.
            l_picIcon.Image = (p_IconType == IconType.Warning ? SystemIcons.Warning : p_IconType == IconType.Error ? SystemIcons.Error
                : p_IconType == IconType.Question ? SystemIcons.Question : SystemIcons.Information).ToBitmap();
            m_lblMessage.Text = p_strMessage;
            m_lblMessage.Location = new Point(60, 20);
            m_lblMessage.Size = new Size(305, 60);
            this.Controls.Add(l_picIcon);
            this.Controls.Add(m_lblMessage);

            // Any choice other than YesNo or OKCancel gets a single OK button.
            DialogResult[] l_Results = p_Choice == Choice.YesNo ? new[] { DialogResult.Yes, DialogResult.No }
                : p_Choice == Choice.OKCancel ? new[] { DialogResult.OK, DialogResult.Cancel } : new[] { DialogResult.OK };
            for (int i = 0; i < l_Results.Length; i++)
            {
                Button l_btnChoice = new Button { Text = l_Results[i].ToString(), DialogResult = l_Results[i], Size = new Size(80, 26) };
                // Buttons sit on 90-pixel steps from the right edge: with two buttons and width
                // 380, i=0 lands at x=200 and i=1 at x=290, each 80 wide, leaving 10 pixels
                // between them and at the edge.
                l_btnChoice.Location = new Point(this.ClientSize.Width - 90 * (l_Results.Length - i), 92);
                this.Controls.Add(l_btnChoice);
                // The first button (OK or Yes) becomes the accept button, so Enter picks it.
                if (i == 0)
                    this.AcceptButton = l_btnChoice;
            }
        }
    }
}
