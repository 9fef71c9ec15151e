using System.Net;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Handles an error response of an http call.
    /// </summary>
    public interface IHttpErrorResponseHandler
    {
        /// <summary>
        /// Handles the error response and tells whether the request should be retried.
        /// </summary>
        /// <param name="builder">The request builder that was used in the call.</param>
        /// <param name="response">The error response.</param>
        /// <param name="retry">Whether the request should be retried.</param>
        /// <returns></returns>
        bool HandleErrorResponse(HttpRequestBuilder builder, HttpWebResponse response, out bool retry);
    }
}
