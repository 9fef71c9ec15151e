/*
 * Holds the settings for one HTTP request as public fields: endpoint, method, headers, content and
 * accept types, authorization, error handling, certificate validation, retries and logging. The
 * parameterless constructor supplies a DefaultRetryPolicy, and the other stores the given policy
 * as is.
 */
using IXVEVO.UnifiedLogin.Utilities;
using System;
using System.Net;


namespace IXVEVO.UnifiedLogin.Utilities
{
    public class HttpRequestBuilder
    {
        public String Endpoint;
        public String AcceptType = "application/json";
        public WebHeaderCollection Headers;
        public IAuthorizationProvider AuthProvider;
        public IHttpErrorResponseHandler ErrorHandler;
        public String ContentType;
        public System.Net.Security.RemoteCertificateValidationCallback CertvalidationCallback;
        public String Method;
        public IRetryPolicy RetryPolicy;
        public IHttpLogger Logger;

        public HttpRequestBuilder()
        {
            RetryPolicy = new DefaultRetryPolicy();
        }

        public HttpRequestBuilder(IRetryPolicy retryPolicy)
        {
            RetryPolicy = retryPolicy;
        }

    }
}
