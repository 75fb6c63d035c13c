using System;
using System.Windows.Forms;
using Logger;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>Runs the work of a view's method or event handler on the view's thread, logging what it throws</summary>
    internal static class UiCall
    {
        /// <summary>
        /// Runs p_Action on p_Control's thread (waiting for it when called from another thread); an
        /// exception is logged as one of p_strClassName.p_strMethodName
        /// </summary>
        internal static void Run(Control p_Control, ExceptionLogger p_LogObj, string p_strClassName, string p_strMethodName, MethodInvoker p_Action)
        {
            try
            {
                // Control.Invoke waits for the action and rethrows what it throws on this thread,
                // so the catch below covers both paths.
                if (p_Control.InvokeRequired)
                    p_Control.Invoke(p_Action);
                else
                    p_Action();
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller never sees it.
                p_LogObj.LogError(p_strClassName, p_strMethodName, ex);
            }
        }
    }
}
