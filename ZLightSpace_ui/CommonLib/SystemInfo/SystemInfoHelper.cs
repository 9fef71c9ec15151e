using CommonLib.DataStorage;
using Omen.OmenFourZoneLighting;

namespace CommonLib.SystemInfo
{
    public static class SystemInfoHelper
    {
        /// <summary>
        /// The name the program stores the lighting helper's result under.
        /// </summary>
        private const string KeyboardTypeKey = "KbType";

        /// <summary>
        /// The keyboard type the lighting helper last reported, or null when it never has. A
        /// stored number that names no member is returned as it is.
        /// </summary>
        public static KeyboardType? GetKeyboardType()
        {
            int? stored = Storage.Read(KeyboardTypeKey);
            return stored.HasValue ? (KeyboardType)stored.Value : (KeyboardType?)null;
        }
    }
}
