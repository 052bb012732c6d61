using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Commons.PInvoke
{
    public static class PInvokeWrapper
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends a window message and returns after the window has handled it. user32 exists only
        /// on Windows; elsewhere nothing is sent and zero is returned.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return IntPtr.Zero;
            }
            return SendMessage(hWnd, (uint)msg, wParam, lParam);
        }

        /// <summary>
        /// Sends a window message to this process's main window.
        /// </summary>
        public static IntPtr SendMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            return SendMessage(Process.GetCurrentProcess().MainWindowHandle, msg, wParam, lParam);
        }
    }
}
