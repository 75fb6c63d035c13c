/*
 * Button that takes its theme from SysControlLibrary. Its border and background color both come
 * from the ButtonBackColor constant, resolved through ClassHelpers.GetColor, and its background
 * image is centered.
 */
namespace GalneVan.Tools.SysButton
{
    #region namespace
    using System.Drawing;
    using System.Windows.Forms;
    using SysControlLibrary;

    #endregion

    /// <summary>
    /// This class represents the SysButton.
    /// </summary>
    public class SysButton : System.Windows.Forms.Button
    {
        #region constructor
        /// <summary>
        /// This initializes the instances of this class.
        /// </summary>
        public SysButton()
        {
            this.FlatAppearance.BorderColor = ClassHelpers.GetColor
                                            (SysControlLibrary.ClassUIConstants.ButtonBackColor);
            // The hover color is a fixed RGB value and does not follow the theme constants.
            base.FlatAppearance.MouseOverBackColor = Color.FromArgb(199, 243, 213);
            
            base.BackColor = ClassHelpers.GetColor
                            (SysControlLibrary.ClassUIConstants.ButtonBackColor);
            base.BackgroundImageLayout = ImageLayout.Center;
        }
        #endregion
    }
}
