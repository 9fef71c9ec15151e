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
        Visible,
        /// <summary>
        /// Names the friends view models publish: open and closed are the widget's visibility,
        /// pin and unpinned its pinned state, Expanded and Overlay the layout that follows from it.
        /// </summary>
        open = Visible,
        closed = Hidden,
        pin = Pinned,
        unpinned = Unpinned,
        Expanded = Visible + 1,
        Overlay
    }
}
