using System;
using System.Drawing;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Texts, alerts and colours shared by the program's dialogs
    /// </summary>
    internal static class DialogHelper
    {
        #region Constants

        /// <summary>
        /// Back colour of a dialog's title bar
        /// </summary>
        internal static readonly Color TitleBackColor = Color.FromArgb(31, 73, 125);

        /// <summary>
        /// Back colour of a dialog's body
        /// </summary>
        internal static readonly Color BodyBackColor = Color.FromArgb(228, 237, 254);

        /// <summary>
        /// Back colour of a dialog's button bar
        /// </summary>
        internal static readonly Color BottomBackColor = Color.FromArgb(200, 215, 240);

        #endregion

        #region Internal Methods

        /// <summary>
        /// The string of a resource key in the application language
        /// </summary>
        /// <param name="p_Key">key, one of the ResourceMapper constants</param>
        internal static string GetString(string p_Key)
        {
            if (Common.ClassObjects.ResourceStrManager == null)
                Common.ClassObjects.ResourceStrManager = new SYSLocalLibrary.ClassResourceManager(
                    typeof(DialogHelper).Namespace + ".OutlookComponent", typeof(DialogHelper).Assembly);
            return Common.ClassObjects.ResourceStrManager.GetString(p_Key, Common.Strings.AppLanguage);
        }

        /// <summary>
        /// Shows an alert titled with the company and product names and returns the answer
        /// </summary>
        /// <param name="p_Message">message to show</param>
        /// <param name="p_Choice">buttons to offer</param>
        /// <param name="p_Icon">icon to show</param>
        internal static DialogResult ShowAlert(string p_Message, Choice p_Choice, IconType p_Icon)
        {
            return Util.ShowAlert(Common.Strings.Company, Common.Strings.Company + " " + Common.Strings.Product,
                p_Message, p_Choice, p_Icon);
        }

        /// <summary>
        /// Sets the text of a control from any thread
        /// </summary>
        /// <param name="p_Control">control to change</param>
        /// <param name="p_Text">its new text</param>
        internal static void SetText(Control p_Control, string p_Text)
        {
            if (p_Control.InvokeRequired)
                p_Control.BeginInvoke(new Action<Control, string>(SetText), p_Control, p_Text);
            else if (!p_Control.IsDisposed)
                p_Control.Text = p_Text;
        }

        #endregion
    }
}
