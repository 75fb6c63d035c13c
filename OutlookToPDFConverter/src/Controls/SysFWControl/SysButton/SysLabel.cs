namespace GalneVan.Tools.SysButton
{
    #region namespace

    using System.Windows.Forms;
    using Logger;

    #endregion

    /// <summary>
    /// This class represents the SysLabel.
    /// </summary>
    public class SysLabel : System.Windows.Forms.Label
    {
        #region constructor

        /// <summary>
        /// To initialize the instances of this class.
        /// </summary>
        public SysLabel()
        {
            
        }

        #endregion
    }
}
