using System.Windows.Forms;

namespace GalneVan.Tools.SysForm
{
    /// <summary>
    /// Base form of the program's dialogs
    /// </summary>
    public class SysForm : Form
    {
        public SysForm()
        {
            // The color is the field after the first '|' of the constant; a value without '|'
            // throws IndexOutOfRangeException whenever a form is built.
            this.BackColor = SysControlLibrary.ClassHelpers.GetColor(SysControlLibrary.ClassUIConstants.FormBackColor.Split('|')[1]);
        }
    }
}

namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// Panel of the program's forms
    /// </summary>
    public class SysPanel : Panel
    {
        public enum BorderColor
        {
            Default
        }

        /// <summary>
        /// Makes the protected DoubleBuffered settable from outside the panel.
        /// </summary>
        public bool DoubleBuffer
        {
            get { return this.DoubleBuffered; }
            set { this.DoubleBuffered = value; }
        }

        public bool IsCurledEdge { get; set; }

        public BorderColor PanelBorderColor { get; set; }
    }
}

namespace GalneVan.Tools.SysTreeView
{
    /// <summary>
    /// Tree view of the program's forms
    /// </summary>
    public class SysTreeView : TreeView
    {
    }
}
