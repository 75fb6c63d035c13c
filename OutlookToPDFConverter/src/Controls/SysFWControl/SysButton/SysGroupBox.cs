/*
 * A GroupBox subclass that adds no members or behavior.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    public class SysGroupBox : GroupBox
    {
        
        public SysGroupBox()
        {
        }

    }
}
