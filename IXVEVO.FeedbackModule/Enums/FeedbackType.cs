namespace IXVEVO.FeedbackModule.Enums
{
    /// <summary>
    /// Order fixes the values: None is 0, so an unset field reads as None.
    /// </summary>
    public enum FeedbackType
    {
        /// <summary>
        /// Default (None)
        /// </summary>
        None,
        /// <summary>
        /// Report a problem
        /// </summary>
        Issue,
        Feedback,
        Report
    }
}
