/*
 * Posts Win32 window messages through user32's PostMessage, either to a given window or to the
 * current process's main window, without waiting for them to be handled.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Commons
{
    public static class WindowsUtils
    {
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        static extern int PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static void PostWindowMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            PostMessage(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Targets the current process's main window handle, which is zero when the process has no
        /// main window.
        /// </summary>
        public static void PostWindowMessage(uint msg, IntPtr wParam, IntPtr lParam)
        {
            WindowsUtils.PostWindowMessage(Process.GetCurrentProcess().MainWindowHandle, msg, wParam, lParam);
        }

    }
}
