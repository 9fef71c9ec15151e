/*
 * Hooks the main window's message loop through one shared instance and turns device-change
 * messages into the DeviceChangeHelper.UpdatedDevice event. Init needs a main window: a call
 * before one exists does nothing and a later call tries again, while a call after a hook is in
 * place returns early. WndProc never sets handled and returns zero, so the window's own handling
 * still sees every message.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Aurora.Omen.DeviceChange;
using static Aurora.Utils.Enums;

namespace Aurora.Omen
{
    /// <summary>
    /// Listens to the main window's messages for device arrivals and removals.
    /// </summary>
    public sealed class OmenHwndSourceHook
    {
        private const int DBT_DEVNODES_CHANGED = 0x0007;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        private HwndSource _source;

        private OmenHwndSourceHook()
        {
        }

        public static OmenHwndSourceHook Instance { get; } = new OmenHwndSourceHook();

        /// <summary>
        /// Hooks the application's main window once; does nothing while there is none.
        /// </summary>
        public void Init()
        {
            Window mainWindow = System.Windows.Application.Current?.MainWindow;
            if (mainWindow == null || _source != null)
            {
                return;
            }
            // EnsureHandle creates the native handle if the window has not been shown yet, so the
            // hook can be added before Show.
            _source = HwndSource.FromHwnd(new WindowInteropHelper(mainWindow).EnsureHandle());
            _source?.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)WindowsMessage.WM_DEVICECHANGE)
            {
                // wParam carries the device event code; codes other than these three pass through
                // without raising the event.
                switch (wParam.ToInt32())
                {
                    case DBT_DEVNODES_CHANGED:
                    case DBT_DEVICEARRIVAL:
                    case DBT_DEVICEREMOVECOMPLETE:
                        DeviceChangeHelper.RaiseUpdatedDevice();
                        break;
                }
            }
            return IntPtr.Zero;
        }
    }
}
