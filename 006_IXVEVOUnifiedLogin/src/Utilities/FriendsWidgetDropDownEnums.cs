namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum FriendsWidgetDropDownEnums
    {
        /// <summary>
        /// Online is 0, the value of an unset selection.
        /// </summary>
        Online,
        Offline,
        Sent,
        Received,
        FriendsSearch,
        EveryoneOnOmen,
        Blocked
    }
}
