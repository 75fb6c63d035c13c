/*
 * A TextBox subclass whose empty constructor adds nothing.
 */
using System.Windows.Forms;
using System.Security.Permissions;

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTextBox : TextBox
    {
        public SysTextBox()
        {
            
        }
    }
}
