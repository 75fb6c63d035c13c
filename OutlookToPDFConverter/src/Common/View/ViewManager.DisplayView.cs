using System;
using GalneVan.Tools.SysMVPCommon;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        #region DisplayView

        /// <summary>
        /// Returns the views of the given names, in that order, creating each once; when p_Display is true
        /// each is shown in its container of the main window (list views in the split container's first
        /// panel, previews in the second). Runs on the window's thread whatever thread calls it.
        /// </summary>
        /// <param name="p_ViewNames">Names of the views (Common.ViewsList)</param>
        /// <param name="p_Display">Whether the views are shown</param>
        /// <returns>The views; null for a name no view has</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IView[] DisplayView(string[] p_ViewNames, bool p_Display)
        {
            // Null names give an empty array.
            IView[] l_Views = new IView[p_ViewNames == null ? 0 : p_ViewNames.Length];
            try
            {
                // Off the window's thread, the call re-enters itself through Invoke and returns
                // the array built on the window's thread.
                if (OutlookStyleUIObj != null && OutlookStyleUIObj.InvokeRequired)
                    return (IView[])OutlookStyleUIObj.Invoke(new Func<string[], bool, IView[]>(DisplayView), p_ViewNames, p_Display);

                for (int l_Index = 0; l_Index < l_Views.Length; l_Index++)
                {
                    string l_strName = p_ViewNames[l_Index];
                    IView l_View;
                    // A null cached under the name counts as absent, so the view is made again and
                    // the entry is replaced.
                    if (!ViewDict.TryGetValue(l_strName, out l_View) || l_View == null)
                    {
                        l_View = GetViewObject(l_strName);
                        // A name with no view leaves its slot null and is not cached, so the next
                        // call tries to make it again.
                        if (l_View == null)
                            continue;
                        ViewDict[l_strName] = l_View;
                    }
                    l_Views[l_Index] = l_View;

                    if (p_Display)
                        AssignAttributesToView(l_View, GetViewAttributes(l_strName));
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "DisplayView", ex);
            }
            return l_Views;
        }

        /// <summary>
        /// The attributes a view is shown with, made once per view: the main window and its container
        /// </summary>
        /// <param name="p_ViewName">Name of the view</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ViewAttributes GetViewAttributes(string p_ViewName)
        {
            ViewAttributes l_Attributes = AttrManagerObj.GetAttributes(p_ViewName);
            // Without the main window no attributes are made and null is returned.
            if (l_Attributes == null && OutlookStyleUIObj != null)
            {
                // Only names ending in "sViewUserControl" go to Panel1; "MailViewUserControl" ends
                // in "lViewUserControl" and so goes to Panel2.
                string l_strContainer = p_ViewName.EndsWith("sViewUserControl")
                    ? Common.ContainerList.NonFlickerSplitContainerPanel1
                    : Common.ContainerList.NonFlickerSplitContainerPanel2;
                l_Attributes = new UserControlViewAttributes
                {
                    ViewParent = OutlookStyleUIObj,
                    ViewContainer = OutlookStyleUIObj.GetViewContainer(l_strContainer)
                };
                AttrManagerObj.SetAttributes(p_ViewName, l_Attributes);
            }
            return l_Attributes;
        }

        #endregion
    }
}
