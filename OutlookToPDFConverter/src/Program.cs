/*
 * Entry point that refuses to start a second copy, then shows a splash form followed by the main
 * window. CheckIfAppRunning compares processes sharing this process's name. Under Mono it also
 * reads the command line of mono-sgen processes from /proc, because there the process name is the
 * runtime's. If another copy is found, a warning is shown and Main returns.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    static class Program
    {
        private static ExceptionLogger m_LogObj;

        [STAThread]
        static void Main()
        {
            // Must be set before CheckIfAppRunning, whose catch block logs through it.
            m_LogObj = new ExceptionLogger("Program");

            bool blnIsRunning = CheckIfAppRunning();
            if (blnIsRunning == true)
            {
                PrinoVex.Gadgets.Util.ShowAlert("PrinoVex", "PrinoVex Outlook To PDF Converter v2.0", "Another instance of the application is already running.", 
                    PrinoVex.Gadgets.Choice.OK , PrinoVex.Gadgets.IconType.Warning);
            }
            else 
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                
                try
                {
                    // Application.Run blocks until the splash form closes, and only then does the
                    // main window's loop start.
                    Application.Run(new Splash());
                    Application.Run(new OutlookStyleUIView());
                }
                catch (Exception ex)
                {
                    // An exception escaping either form is logged, and Main then returns, ending
                    // the process.
                    m_LogObj.LogError("Program","Main",ex);
                }            
            }
        }

        private static bool CheckIfAppRunning()
        {
            bool blnResult = false;

            try
            {
                string processName = Process.GetCurrentProcess().ProcessName;

                Process[] processList = Process.GetProcessesByName(processName);

                // GetProcessesByName includes this process, so a length of 2 means one other copy
                // is running.
                if (processList.Length > 1 || CountMonoInstances(processName) > 0)
                {
                    blnResult = true;
                }
                foreach (Process l_Process in processList)
                    l_Process.Dispose();
            }
            catch (Exception ex)
            {
                // On failure blnResult stays false, so the app starts as if no other copy were
                // running.
                m_LogObj.LogError("Program","CheckIfAppRunning",ex);
            }

            return blnResult;
        }

        /// <summary>
        /// Under Mono the other instances of the program are named after the runtime (mono-sgen):
        /// counts those whose command line names this program, leaving out this process
        /// </summary>
        private static int CountMonoInstances(string p_ProcessName)
        {
            int l_Count = 0, l_CurrentId;
            using (Process l_Current = Process.GetCurrentProcess())
                l_CurrentId = l_Current.Id;
            foreach (Process l_Process in Process.GetProcessesByName("mono-sgen"))
            {
                // The Exists check skips systems without /proc. The file holds the arguments
                // separated by NUL bytes, and Contains matches the ".exe" name anywhere in it.
                string l_CmdLineFile = "/proc/" + l_Process.Id + "/cmdline";
                if (l_Process.Id != l_CurrentId && System.IO.File.Exists(l_CmdLineFile)
                    && System.IO.File.ReadAllText(l_CmdLineFile).Contains(p_ProcessName + ".exe"))
                    l_Count++;
                l_Process.Dispose();
            }
            return l_Count;
        }
    }
}
