namespace IXVEVO.UnifiedLogin.Events
{
    /// <summary>
    /// This enum can be used to control whether the pinned/unpinned styles are active in the application.
    /// </summary>
    public enum FriendsState
    {
        /// <summary>
        /// Pinned is 0, the value of an unset FriendsState.
        /// </summary>
        Pinned,
        Unpinned,
        Hidden,
        Visible
    }
}
