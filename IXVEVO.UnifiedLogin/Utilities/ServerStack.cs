/*
 * Numbered from 1, so default(ServerStack), which is 0, matches no member.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum ServerStack
    {
        Dev = 1,
        Staging = 2,
        Production = 3
    }
}
