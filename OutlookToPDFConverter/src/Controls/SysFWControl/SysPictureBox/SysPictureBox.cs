namespace GalneVan.Tools.SysPictureBox
{
    /// <summary>
    /// Custom Control to Display Picture be inside a Panel
    /// </summary>
    public class SysPictureBox : System.Windows.Forms.PictureBox
    {
        /// <summary>
        /// Adds no setup of its own, so all PictureBox defaults apply.
        /// </summary>
        public SysPictureBox()
            : base()
        {
        }
    }
}
