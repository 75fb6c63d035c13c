namespace RalneLio.Tools.OutlookComponent
{
    using System;
    using Logger;

    class NavigatorPresenter
    {
        #region Varribles
        private const string CLASS_NAME = "NavigationPanelPresenter";
        private static Logger.ExceptionLogger m_LogObj;
        private OutlookStyleUIView m_OutlookStyleUIObj;
        #endregion

        #region Constructor
        /// <summary>
        /// This is the constructor for the class NavigatorPresenter.
        /// </summary>
        /// <param name="p_OutlookStyleUIObj">OutlookStyleUIView class instance.</param>
        public NavigatorPresenter(OutlookStyleUIView p_OutlookStyleUIObj)
        {
            // The logger is static, so each new presenter replaces the one shared by all
            // instances. It is created before init runs so that init's catch block has a logger to
            // write to.
            m_LogObj = new ExceptionLogger(CLASS_NAME);

            this.m_OutlookStyleUIObj = p_OutlookStyleUIObj;

            init();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This method initializes the presenter.
        /// </summary>
        private void init()
        {
            try
            {
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "init", err);
            }
        }
        #endregion

        #region Event Raised Methods
        /// <summary>
        /// This method invokes when Navigation Panel Item is clicked.
        /// </summary>
        /// <param name="ViewNames">Names of the views.</param>
        /// <param name="p_DisplayView">Whether the views are displayed.</param>
        internal void OutlookStyleUIObj_NavigationPanelClicked(string[] ViewNames, bool p_DisplayView)
        {
            try
            {
                // Any exception from switching views is logged and swallowed here, so a failed
                // switch never propagates back to the UI event that raised it.
                ViewManager.DisplayView(ViewNames, p_DisplayView);
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "OutlookStyleUIObj_MailNavigationPanelClicked", err);
            }
        }
        #endregion
    }
}
