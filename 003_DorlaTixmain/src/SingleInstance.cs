// One running help-desk console (missing in the first commit; FormHDClient.WndProc answers
// SingleInstance.WM_SHOWFIRSTINSTANCE and ShowWindow calls WinApi.ShowToFront). A named mutex marks the first
// instance; a second one broadcasts the message so the first comes to the front. The broadcast and the
// bring-to-front are user32 calls and run on Windows only.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace HelpDeskClient
{
    static class SingleInstance
    {
        const string InstanceId = "HelpDeskClient-{6C1D0F3E-6B43-4E59-9D1A-3F1C2C8E7A15}";

        public static readonly int WM_SHOWFIRSTINSTANCE = WinApi.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|" + InstanceId);

        static Mutex mutex;

        public static bool Start()
        {
            bool onlyInstance;
            mutex = new Mutex(true, "Local\\" + InstanceId, out onlyInstance);
            return onlyInstance;
        }

        public static void ShowFirstInstance()
        {
            if (WinApi.IsWindows)
            {
                WinApi.PostMessage((IntPtr)WinApi.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static void Stop()
        {
            mutex.ReleaseMutex();
        }
    }

    static class WinApi
    {
        public const int HWND_BROADCAST = 0xffff;
        const int SW_SHOWNORMAL = 1;
        const int WM_APP = 0x8000;

        public static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        static extern int RegisterWindowMessageNative(string message);

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>A window message id unique to the given text (Windows); elsewhere a private WM_APP id.</summary>
        public static int RegisterWindowMessage(string message)
        {
            return IsWindows ? RegisterWindowMessageNative(message) : WM_APP + 1;
        }

        public static void ShowToFront(IntPtr window)
        {
            if (!IsWindows)
            {
                return;
            }
            ShowWindow(window, SW_SHOWNORMAL);
            SetForegroundWindow(window);
        }
    }
}
