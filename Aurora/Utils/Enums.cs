/*
 * Win32 window message numbers, compared against the msg argument of window hooks such as
 * OmenHwndSourceHook.WndProc.
 */
namespace Aurora.Utils
{
    public static class Enums
    {
        /// <summary>
        /// Window message numbers.
        /// </summary>
        public enum WindowsMessage
        {
            WM_SIZE = 0x0005,
            WM_SETTINGCHANGE = 0x001A,
            WM_DEVICECHANGE = 0x0219,
            WM_ENTERSIZEMOVE = 0x0231,
            WM_EXITSIZEMOVE = 0x0232
        }
    }
}
