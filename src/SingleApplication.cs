/*
 * Detects an already running copy through a named mutex, named after the executable's file name,
 * and brings that copy's window to the front. The mutex is kept in a static field, and DevMode
 * reads a per-user registry value that lets a second copy start.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using System.Reflection;



namespace CyteVia
{
    /// <summary>
    /// https://stackoverflow.com/questions/1552321/how-do-i-correctly-check-if-another-instance-of-my-net-application-is-already-r
    /// </summary>
    public class SingleApplication
    {
        private delegate bool EnumWinCallBack(int hwnd, int lParam);

        private static Mutex mutex;
        private const int SW_RESTORE = 9;
        private static IntPtr windowHandle;


        [DllImport("user32.Dll")]
        private static extern int EnumWindows(EnumWinCallBack callBackFunc, int lParam);
        [DllImport("User32.Dll")]
        private static extern void GetWindowText(int hWnd, System.Text.StringBuilder s, int nMaxCount);

        /// <summary>
        /// Called by EnumWindows for each top-level window; the first whose title contains the
        /// program name is restored and brought forward, and returning false stops the walk.
        /// </summary>
        private static bool EnumWindowCallBack(int hwnd, int lParam)
        {
            windowHandle = (IntPtr)hwnd;
            System.Text.StringBuilder title = new System.Text.StringBuilder(256);
            GetWindowText((int)windowHandle, title, title.Capacity);
            if (title.ToString().IndexOf("CyteVia") != -1)
            {
                ShowWindow(windowHandle, SW_RESTORE);
                SetForegroundWindow(windowHandle);
                return false;
            }
            return true;
        }

        public static bool IsAlreadyRunning()
        {
            FileInfo mainFile = new FileInfo(Assembly.GetExecutingAssembly().Location);

            // Asks for ownership on creation; the first process gets it, so WaitOne(0) succeeds at
            // once, while a later one finds it held and returns false without waiting.
            mutex = new Mutex(true, mainFile.Name);

            if (mutex.WaitOne(0, false))
                return false;

            if (!DevMode())
            {
                 EnumWindows(new EnumWinCallBack(EnumWindowCallBack), 0);  
            }

            return true;
        }

        public static bool DevMode()
        {
            return ((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\CyteVia", "DevMode", "") == "b3Glp2a9");
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
