/*
 * Two tabs; PrivacySettings is zero, the default value.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public enum PrivacySettingTabEnums
    {
        PrivacySettings,
        NotificationSettings
    }
}
