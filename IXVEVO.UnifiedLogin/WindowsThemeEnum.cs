namespace IXVEVO.UnifiedLogin
{
    /// <summary>
    /// This enum can be used to control whether the default or a high contrast style is active in the application. This
    /// enum is typically passed to the individual views via view-model.
    /// </summary>
    public enum WindowsThemeEnum
    {
        /// <summary>
        /// DefaultTheme is 0, so an unset value means the default theme.
        /// </summary>
        DefaultTheme,
        HighContrastDarkTheme,
        HighContrastLightTheme
    }
}
