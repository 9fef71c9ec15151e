namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum FriendsWidgetDropDownEnums
    {
        /// <summary>
        /// Online is 0, the value of an unset selection.
        /// </summary>
        Online,
        /// <summary>
        /// The list view models' name for the online friends list.
        /// </summary>
        MyFriends = Online,
        Offline,
        Sent,
        Received,
        FriendsSearch,
        EveryoneOnOmen,
        Blocked
    }
}
