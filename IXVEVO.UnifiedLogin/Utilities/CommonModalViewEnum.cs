/*
 * Names the common modal views; ErrorModal is the default value, zero.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum CommonModalViewEnum
    {
        ErrorModal,
        SignOutModal,
        UnavailableNetworkModal,
        FriendsWidgetDevModal
    }
}
