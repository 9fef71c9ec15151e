/*
 * Declares three initialization options: Default, LightStudio and Oasis.
 */
namespace IXVEVO.FeedbackModule.Enums
{
    public enum InitializeType
    {
        Default,
        LightStudio,
        Oasis
    }
}
