namespace GalneVan.Tools.SysRadioButton
{
    #region namespace

    using System.Windows.Forms;
    using Logger;

    #endregion

    /// <summary>
    /// This class represents the SysRadioButton.
    /// </summary>
    public class SysRadioButton : System.Windows.Forms.RadioButton
    {
        #region constructor

        /// <summary>
        /// This initializes the instances of this class.
        /// </summary>
        public SysRadioButton()
        {
        }
        #endregion
    }
}
