/*
 * A ToolStrip subclass that adds no members or behavior.
 */
using System.Windows.Forms;

namespace GalneVan.Tools.PrinoVextrip
{
    public class PrinoVextrip : ToolStrip
    {
        public PrinoVextrip()
        {

        }
    }
}
