using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookToPDF.Tests
{
    /// <summary>
    /// Runs window tests on an STA thread and answers the alerts they raise
    /// </summary>
    internal static class UiTestHelper
    {
        /// <summary>
        /// Runs p_Body on a new STA thread and rethrows what it threw
        /// </summary>
        internal static void RunSta(Action p_Body)
        {
            Exception l_Error = null;
            Thread l_Thread = new Thread(() =>
            {
                try { p_Body(); }
                catch (Exception ex) { l_Error = ex; }
            });
            l_Thread.SetApartmentState(ApartmentState.STA);
            l_Thread.Start();
            if (!l_Thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("UI test did not end");
            if (l_Error != null)
                throw new Exception("UI test failed", l_Error);
        }

        /// <summary>
        /// While p_Body runs, answers every alert with p_Answer; returns the alerts' messages
        /// </summary>
        internal static List<string> AnswerAlerts(DialogResult p_Answer, Action p_Body)
        {
            List<string> l_Messages = new List<string>();
            using (System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                l_Timer.Tick += (s, e) =>
                {
                    foreach (Form l_Form in Application.OpenForms)
                        if (l_Form is AlertForm l_Alert && l_Alert.Visible)
                        {
                            l_Messages.Add(l_Alert.Message);
                            l_Alert.DialogResult = p_Answer;
                            break;
                        }
                };
                l_Timer.Start();
                p_Body();
            }
            return l_Messages;
        }
    }
}
