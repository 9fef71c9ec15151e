/*
 * Two tab values; Friends is zero, so default(FriendsTabEnums) selects it.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum FriendsTabEnums
    {
        Friends,
        Request
    }
}
