using System.Collections.Generic;
using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// A view the ViewManager creates, keeps and places
    /// </summary>
    public interface IView
    {
    }

    /// <summary>
    /// Where a view is shown
    /// </summary>
    public class ViewAttributes
    {
        public object ViewParent;
    }

    /// <summary>
    /// Where a form view is shown: its owner and how (modal or not)
    /// </summary>
    public class FormViewAttributes : ViewAttributes
    {
        public object ViewDisplatype;
    }

    /// <summary>
    /// Where a user control view is shown: the form and the container control in it
    /// </summary>
    public class UserControlViewAttributes : ViewAttributes
    {
        public object ViewContainer;
    }

    /// <summary>
    /// A form that is a view
    /// </summary>
    public class MVPWinFormView : Form, IView
    {
        public object ViewParent { get; set; }
        public object DisplayType { get; set; }
    }

    /// <summary>
    /// A user control that is a view; setting its container shows it there, filling it,
    /// in front of the other views of that container
    /// </summary>
    public class MVPUserControlView : UserControl, IView
    {
        private object m_ViewContainer;

        public object ViewParent { get; set; }

        public object ViewContainer
        {
            get { return m_ViewContainer; }
            // The value is stored before the checks. A value that is not a Control is kept, but
            // nothing is shown.
            set
            {
                m_ViewContainer = value;
                Control l_Container = value as Control;
                if (l_Container == null)
                    return;
                // Controls may only be changed on the thread that created them. Invoke reruns this
                // setter there and waits for it.
                if (l_Container.InvokeRequired)
                {
                    l_Container.Invoke(new MethodInvoker(delegate { ViewContainer = value; }));
                    return;
                }
                // The view is added to the container only once; later sets just show it again.
                if (this.Parent != l_Container)
                {
                    this.Dock = DockStyle.Fill;
                    l_Container.Controls.Add(this);
                }
                // Every other control in the container is hidden, so only this view shows.
                foreach (Control l_Sibling in l_Container.Controls)
                    l_Sibling.Visible = l_Sibling == this;
                this.BringToFront();
            }
        }
    }

    /// <summary>
    /// Keeps the attributes each view is shown with, by view name
    /// </summary>
    public class AttributeManager
    {
        private readonly Dictionary<string, ViewAttributes> m_ViewAttributes = new Dictionary<string, ViewAttributes>();

        public void SetAttributes(string p_strViewName, ViewAttributes p_Attributes)
        {
            // This overwrites any attributes already kept for the same name.
            m_ViewAttributes[p_strViewName] = p_Attributes;
        }

        public ViewAttributes GetAttributes(string p_strViewName)
        {
            ViewAttributes l_Attributes;
            // An unknown name gives null; a null name throws.
            return m_ViewAttributes.TryGetValue(p_strViewName, out l_Attributes) ? l_Attributes : null;
        }
    }
}
