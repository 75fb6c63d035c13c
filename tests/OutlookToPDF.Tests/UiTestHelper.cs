using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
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
        /// The one STA thread every window test runs on: Mono's WinForms posts asynchronous calls
        /// (BackgroundWorker completions, WindowsFormsSynchronizationContext) to the first thread that
        /// made a control, so windows on a later thread would never get them
        /// </summary>
        private static readonly BlockingCollection<Action> s_UiQueue = new BlockingCollection<Action>();
        /// <summary>
        /// Created on first use, under the lock on s_UiQueue.
        /// </summary>
        private static Thread s_UiThread;

        /// <summary>
        /// Runs p_Body on the window tests' STA thread and rethrows what it threw
        /// </summary>
        internal static void RunSta(Action p_Body)
        {
            Exception l_Error = null;
            ManualResetEventSlim l_Done = new ManualResetEventSlim();
            // The lock keeps two callers from each starting a thread.
            lock (s_UiQueue)
                if (s_UiThread == null)
                {
                    // A background thread, so the endless queue loop does not keep the test
                    // process alive.
                    s_UiThread = new Thread(() =>
                    {
                        foreach (Action l_Action in s_UiQueue.GetConsumingEnumerable())
                            l_Action();
                    }) { IsBackground = true };
                    s_UiThread.SetApartmentState(ApartmentState.STA);
                    s_UiThread.Start();
                }
            // l_Error is captured by the closure, and the exception is rethrown on the caller's
            // thread. A body that never returns blocks every later test queued behind it.
            s_UiQueue.Add(() =>
            {
                try { p_Body(); }
                catch (Exception ex) { l_Error = ex; }
                finally { l_Done.Set(); }
            });
            // If the wait times out, the UI thread is still busy, and later RunSta calls will also
            // time out.
            if (!l_Done.Wait(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("UI test did not end");
            if (l_Error != null)
                throw new Exception("UI test failed", l_Error);
        }

        /// <summary>
        /// While p_Body runs, answers every alert with p_Answer; returns the alerts' messages (their titles
        /// go to p_Titles)
        /// </summary>
        internal static List<string> AnswerAlerts(DialogResult p_Answer, Action p_Body, List<string> p_Titles = null)
        {
            List<string> l_Messages = new List<string>();
            // A Windows Forms timer ticks through the thread's message loop. Alerts are only
            // answered while p_Body pumps messages, for example inside a modal dialog or DoEvents.
            using (System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                l_Timer.Tick += (s, e) =>
                {
                    foreach (Form l_Form in Application.OpenForms)
                        if (l_Form is AlertForm l_Alert && l_Alert.Visible)
                        {
                            l_Messages.Add(AlertMessage(l_Alert));
                            p_Titles?.Add(l_Alert.Text);
                            // Setting DialogResult closes a modal alert.
                            l_Alert.DialogResult = p_Answer;
                            // At most one alert is answered per tick.
                            break;
                        }
                };
                l_Timer.Start();
                p_Body();
            }
            return l_Messages;
        }

        /// <summary>The message an alert shows</summary>
        internal static string AlertMessage(AlertForm p_Alert)
        {
            // Throws unless the alert holds exactly one Label.
            return p_Alert.Controls.OfType<Label>().Single().Text;
        }

        /// <summary>The grid of an item list</summary>
        internal static DataGridView Grid(Control p_List)
        {
            // Searches every level. [0] throws when no grid has that name.
            return (DataGridView)p_List.Controls.Find("sysDataGridView_Items", true)[0];
        }

        /// <summary>The control and every control inside it</summary>
        internal static IEnumerable<Control> Descendants(Control p_Control)
        {
            return new[] { p_Control }.Concat(p_Control.Controls.Cast<Control>().SelectMany(Descendants));
        }

        /// <summary>The text a preview shows beside the field label p_Label</summary>
        internal static string Field(Control p_Preview, string p_Label)
        {
            Control l_Label = Descendants(p_Preview).First(p_Control => p_Control is Label && p_Control.Text == p_Label);
            // The value control must follow the label directly in its parent's Controls order.
            return l_Label.Parent.Controls[l_Label.Parent.Controls.GetChildIndex(l_Label) + 1].Text;
        }
    }
}
