namespace Aurora.Profiles
{
    /// <summary>
    /// Holds the profiles the engine lights the devices from.
    /// </summary>
    public class LightingStateManager
    {
        private const string DesktopProfileId = "desktop";

        public LightingStateManager()
        {
            DesktopProfile = new Application(new ApplicationConfig(DesktopProfileId, "Desktop"));
        }

        /// <summary>
        /// The profile in force when no other one is.
        /// </summary>
        public Application DesktopProfile { get; }

        /// <summary>
        /// The ID of the profile the UI shows, which the engine previews in place of the one in
        /// force; empty when none.
        /// </summary>
        public string PreviewProfileKey { get; set; } = string.Empty;
    }
}
