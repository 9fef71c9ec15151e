using System;

namespace Aurora.Omen.DeviceChange
{
    public static class DeviceChangeHelper
    {
        /// <summary>
        /// Raised on the UI thread when a device was added to or removed from the system.
        /// </summary>
        public static event Action UpdatedDevice;

        internal static void RaiseUpdatedDevice()
        {
            UpdatedDevice?.Invoke();
        }
    }
}
