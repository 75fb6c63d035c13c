using System;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Export options dialog: the part that holds its logger (the rest is in ExportOptionView.cs)
    /// </summary>
    public partial class ExportOptionView
    {
        #region Private Members

        /// <summary>
        /// Logs the errors of the dialog
        /// </summary>
        private ExceptionLogger m_objLogFile;

        #endregion

        #region Overrides

        /// <summary>
        /// Counts the dialog as canceled until Export succeeds, so that closing it any other way exports nothing
        /// </summary>
        /// <param name="e">event data</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // Set on every load, before base.OnLoad runs the Load handlers. A dialog shown
                // again after an earlier export therefore also starts as canceled.
                expCanceled = true;
                base.OnLoad(e);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnLoad", ex);
            }
        }

        #endregion
    }
}
