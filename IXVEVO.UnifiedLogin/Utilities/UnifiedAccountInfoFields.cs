/*
 * Names four account fields; FirstName is zero, the default value.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum UnifiedAccountInfoFields
    {
        FirstName,
        LastName,
        Email,
        GamerHandle
    }
}
