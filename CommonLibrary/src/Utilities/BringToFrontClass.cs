// Stand-in for the hotel client bridge (see README): the hotel front-end programs ("Cashier",
// "Reception") are not part of this project. This brings a running one's main window to the
// front on Windows; where none runs, or it has no window, nothing happens.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CommonLibrary.Utilities
{
    public static class BringToFrontClass
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the main window of the running program with this process name to the front.
        /// Returns false when no such program runs.
        /// </summary>
        public static bool BringProcessToFront(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process process in processes)
            {
                if (process.MainWindowHandle != IntPtr.Zero)
                    SetForegroundWindow(process.MainWindowHandle);
            }
            return processes.Length > 0;
        }
    }
}
