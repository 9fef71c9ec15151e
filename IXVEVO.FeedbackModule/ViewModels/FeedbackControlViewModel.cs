using IXVEVO.FeedbackModule.Enums;

namespace IXVEVO.FeedbackModule.ViewModels
{
    /// <summary>
    /// View model of FeedbackControl; the control passes its InitType on to it.
    /// </summary>
    public class FeedbackControlViewModel
    {
        public InitializeType InitType { get; set; }
    }
}
