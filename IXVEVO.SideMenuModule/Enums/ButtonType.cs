/*
 * Button kinds numbered upward from Home = 0, so Feedback is 8, plus two initialization modes.
 */
namespace IXVEVO.SideMenuModule.Enums
{
    public enum ButtonType : int
    {
        Home = 0,
        Rewards,
        Coaching,
        Mygame,
        Remoteplay,
        Privacy,
        Help,
        About,
        Feedback
    }
    public enum InitializeType
    {
        Default = 0,
        LightStudio = 1
    }
}
