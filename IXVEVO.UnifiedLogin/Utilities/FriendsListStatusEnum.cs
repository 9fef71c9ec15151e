namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Used to track users status
    /// </summary>
    public enum FriendsListStatusEnum
    {
        /// <summary>
        /// Online is 0, the value of an unset status.
        /// </summary>
        Online,
        PlayingGame,
        InOasisParty,
        Away,
        Offline,
        NotAFriend
    }
}
