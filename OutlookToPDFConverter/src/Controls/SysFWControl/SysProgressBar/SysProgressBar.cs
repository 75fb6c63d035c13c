/*
 * Progress bar that sets its background from the theme's FormBackColor string when that string
 * yields a usable color; otherwise it keeps the default.
 */
namespace GalneVan.Tools.SysProgressBar
{
    #region Namespaces

    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SysControlLibrary;
    using Logger;

    #endregion

    /// <summary>
    /// This class represents the SysProgressBar.
    /// </summary>
    public class SysProgressBar : System.Windows.Forms.ProgressBar
    {
        /// <summary>
        /// To initialize the instances of this class.
        /// </summary>
        public SysProgressBar()
        {
            string BackColor = SysControlLibrary.ClassUIConstants.FormBackColor;
            string ColorName = string.Empty;

            // Only the part after the first '|' is used as the color name. For example, "x|y"
            // gives "y". A null or unsplit value leaves ColorName empty.
            if (null != BackColor && BackColor.Contains("|"))
            {
                ColorName = BackColor.Split('|')[1];
            }

            Color setColor = ClassHelpers.GetColor(ColorName);

            // The back color is overridden only when GetColor returns a non-empty color; otherwise
            // the control keeps its default background.
            if (null != setColor && setColor.IsEmpty == false)
            {
                base.BackColor = setColor;
            }
        }
    }
}
