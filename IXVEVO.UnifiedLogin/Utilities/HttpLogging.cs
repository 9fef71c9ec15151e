using System.Net;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// In declaration order Info is 0, Debug 1 and Error 2, so a numeric threshold ranks Debug
    /// above Info.
    /// </summary>
    public enum HttpLogLevel
    {
        Info,
        Debug,
        /// <summary>
        /// LogHttpExcepton defaults to Error and LogReponse to Info. Optional defaults are compiled
        /// into each call site, so changing them affects a caller only after it is rebuilt.
        /// </summary>
        Error
    }

    /// <summary>
    /// This interface defines the functions that each platform should define.
    /// </summary>
    public interface IHttpLogger
    {
        /// <summary>
        /// This is invoked at the successful completion of a call.
        /// </summary>
        /// <param name="builder">The request builder that was used in the call.</param>
        /// <param name="headers">The response headers, if any.</param>
        /// <param name="httpStatusCode">The response status code, if any.</param>
        /// <param name="msg">The message text, if any.</param>
        /// <param name="httpLogLevel">The log level.</param>
        void LogReponse(HttpRequestBuilder builder, WebHeaderCollection headers, HttpStatusCode httpStatusCode, string msg = "", HttpLogLevel httpLogLevel = HttpLogLevel.Info);

        /// <summary>
        /// This is invoked when the call completes via an exception.
        /// </summary>
        /// <param name="builder">The request builder that was used in the call.</param>
        /// <param name="exception">The request exception.</param>
        /// <param name="msg">The message text, if any</param>
        /// <param name="httpLogLevel">The log level.</param>
        void LogHttpExcepton(HttpRequestBuilder builder, System.Exception exception, string msg = "", HttpLogLevel httpLogLevel = HttpLogLevel.Error);

        /// <summary>
        /// This logs a simple or complex message string.
        /// </summary>
        /// <param name="msg">The message text to log.</param>
        void Info(string msg);
    }
}
