namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Simple interface for creating a policy that is used within the http client handler.
    /// </summary>
    public interface IRetryPolicy
    {
        /// <summary>
        /// In the event of an http non-success return code, this method is often invoked to determine
        /// if the request should be retried.
        /// </summary>
        /// <returns></returns>
        bool ShouldRetry();
    }
}
