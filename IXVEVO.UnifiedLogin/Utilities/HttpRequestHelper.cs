/*
 * Sends and fetches data over HTTP for the unified login, renewing the bearer token before most
 * requests. The verb helpers (GET, POST, PUT, PATCH, DELETE, HEAD) set the builder's method and
 * route into SendDataToServer. That method calls validateTokenAndRenew, builds the request with
 * GetHttpWebRequest, writes any body with MakeHttpRequest, and reads the reply through
 * HandleHttpResponse or, on a WebException, through HandleWebException. Token renewal posts the
 * refresh token and client id fetched from the app service, and keeps the new pair in the static
 * cachedAuthProvider, guarded by the _sem semaphore. The static TokenClientID is shared by every
 * path. The file upload and download helpers build their own requests and skip token renewal.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXVEVO.UnifiedLogin.Services;
using IXVEVO.UnifiedLogin.OAuth;
using HttpMultipartParser;
using Newtonsoft.Json;
using IXVEVO.UnifiedLogin;
using System.Diagnostics;
using IXVEVO.UnifiedLogin.Events.Internal;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class HttpRequestHelper
    {
        static bool LOG_HEADERS = false;

        /// <summary>
        /// Decodes the JWT without checking its signature and copies the iss and exp claim values
        /// into the ref arguments. A claim the token lacks leaves the caller's value as it was, and
        /// so does a token that JwtSecurityTokenHandler cannot read. A parse failure is logged, not
        /// thrown. exp arrives as a string of Unix seconds, e.g. "1000", which isTokenExpired later
        /// parses.
        /// </summary>
        public static void IdentifyIssuerAndExpiry(string jwt, ref string issuer, ref string expiry)
        {
            var handler = new JwtSecurityTokenHandler();
            // A fresh builder is made here only so the catch block has a Logger to call; the ?.
            // skips logging when that Logger is null.
            HttpRequestBuilder requestBuilder = new HttpRequestBuilder();
            try
            {
                if (handler.CanReadToken(jwt))
                {
                    var token = handler.ReadJwtToken(jwt);
                    // If a claim type appears more than once, the last value read wins.
                    foreach (var c in token.Claims)
                    {
                        if (c.Type == "iss")
                        {
                            issuer = c.Value;
                        }

                        if (c.Type == "exp")
                        {
                            expiry = c.Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "While processing the JWT token", HttpLogLevel.Error);
            }
        }

        /// <summary>
        /// Holds the token pair from the last successful refresh. checkTokenAndRenew and
        /// validateTokenAndRenew read and replace it under _sem, so a caller that waited while
        /// another thread refreshed can reuse the fresh token instead of sending a second request.
        /// </summary>
        static AuthProvider cachedAuthProvider = null;
        /// <summary>
        /// Initial count of one, so only one refresh or cache check runs at a time across both
        /// renewal methods.
        /// </summary>
        static SemaphoreSlim _sem = new SemaphoreSlim(1);
        /// <summary>
        /// Serializes whole checkTokenAndRenew calls while auto renew is enabled; it is taken
        /// through AutoRenewLock and given back through AutoRenewRelease.
        /// </summary>
        static SemaphoreSlim autoRenewSem = new SemaphoreSlim(1);

        /// <summary>
        /// An empty string means the client id is not yet known. The renewal paths ask the app
        /// service for it only in that case, and IdentifyClientId overwrites it from a token's
        /// client_id claim.
        /// </summary>
        static string TokenClientID = "";

        /// <summary>
        /// Reads client_id from the JWT into the shared TokenClientID, hands that value to the app
        /// service, and returns it. If the token lacks the claim or cannot be read, the earlier
        /// TokenClientID is kept, sent and returned.
        /// </summary>
        public static string IdentifyClientId(string jwt)
        {
            var handler = new JwtSecurityTokenHandler();
            HttpRequestBuilder requestBuilder = new HttpRequestBuilder();
            try
            {
                if (handler.CanReadToken(jwt))
                {
                    var token = handler.ReadJwtToken(jwt);
                    foreach (var c in token.Claims)
                    {
                        if (c.Type == "client_id")
                        {
                            TokenClientID = c.Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "While processing the JWT token for ClientID", HttpLogLevel.Error);
            }
            // The task is started but not awaited, so this method returns the id before the app
            // service has finished storing it.
            Task.Run(async () => { return await AppServiceHelper.SetClientId(TokenClientID).ConfigureAwait(false); });

            return TokenClientID;
        }

        /// <summary>
        /// Runs a refresh_token grant against the session management token URL and deserializes the
        /// reply into T. It first opens the app service connection, then fetches the refresh token,
        /// and the client id when TokenClientID is empty, in parallel and blocking. A 403 with a
        /// real refresh token publishes MenuSignOutEvent. requestBuilder is used only for its retry
        /// policy and logger; the callers in this class pass null, so they never retry.
        /// </summary>
        public static T tokenRefreshWithHPBP<T>(HttpRequestBuilder requestBuilder, out HttpStatusCode statusCode)
        {
            byte[] body = null;
            HttpStatusCode responseCode = HttpStatusCode.Unused;

            SettingsManager settingsManager = new SettingsManager();
            String Url = settingsManager.SessionManagementTokenUrl.URL;
            HttpRequestBuilder builder;

            StringBuilder bodyBuilder = new StringBuilder();
            HPIDClientConfig clientConfig = new HPIDClientConfig(new CommonStore().CurrentServerStack, "us", "en", false);

            // StackFrame(1) gives the calling method's name, so the log shows which path triggered
            // the refresh.
            UNIFIEDEventSource.Log.Info("tokenRefreshWithHPBP: get refresh token  stack: " + (new System.Diagnostics.StackFrame(1, true)).GetMethod().Name);
            var response = default(T);
            string refTok = string.Empty;


            // Wait() blocks this thread until the app service connection is set up, because the
            // token reads below go through it.
            Task.Run(async () => { return await AppServiceHelper.InitAppServiceConnection(true); }).Wait();

            //Parallelized 
            var tasks = new List<Task>();
            var refreshTokenTask = AppServiceHelper.GetRefreshToken();
            tasks.Add(refreshTokenTask);

            Task<string> clientIDTask = null;
            // The app service is asked for the client id only while the shared value is empty;
            // once filled, every later refresh reuses it.
            if (TokenClientID == "")
            {
                UNIFIEDEventSource.Log.Info("tokenRefreshWithHPBP: get client ID");
                clientIDTask = AppServiceHelper.GetClientIDFromAppService();
                tasks.Add(clientIDTask);
            }
            // Blocks until both reads finish. A failure in either surfaces here as an
            // AggregateException, outside the try below, so it reaches the caller.
            Task.WhenAll(tasks).Wait();

            refTok = refreshTokenTask.Result;
            if (clientIDTask != null)
            {
                TokenClientID = clientIDTask.Result;
            }

            UNIFIEDEventSource.Log.Info("tokenRefreshWithHPBP. Client:" + TokenClientID);

            try
            {
                builder = new HttpRequestBuilder();
                builder.Endpoint = Url;
                builder.ContentType = "application/x-www-form-urlencoded";
                builder.Method = "POST";

                // Builds a form body of three pairs, e.g.
                // grant_type=refresh_token&refresh_token=abc&client_id=xyz, with the values
                // appended exactly as fetched.
                bodyBuilder.Append("grant_type").Append("=").Append("refresh_token").Append("&");
                bodyBuilder.Append("refresh_token").Append("=").Append(refTok).Append("&");
                bodyBuilder.Append("client_id").Append("=").Append(TokenClientID);
                // MakeHttpRequest later takes ContentLength from the length of this UTF-8 byte
                // array.
                body = Encoding.UTF8.GetBytes(bodyBuilder.ToString());
                try
                {
                    // This builder has no AuthProvider, so GetHttpWebRequest adds no Authorization
                    // header; the refresh token in the body is the credential sent.
                    var httpRequest = GetHttpWebRequest(builder);
                    try
                    {
                        MakeHttpRequest(ref httpRequest, ref builder, ref body);
                    }
                    catch (WebException e)
                    {
                        var resp = (HttpWebResponse)(e.Response);
                        // Only a 403 can trigger sign-out here. Other error statuses fall straight
                        // through to HandleWebException.
                        if (resp.StatusCode == HttpStatusCode.Forbidden)
                        {
                            // A refresh token equal to the literal "false" is treated like an
                            // empty one, so no sign-out is published when there was no real token
                            // to reject.
                            if (refTok != "false" && refTok != "")
                            {
                                UNIFIEDEventSource.Log.Error(string.Format("tokenRefreshWithHPBP Triggering Auto Logout. status:{0}", resp.StatusCode));
                                MenuSignOutEvent.Instance.Publish();
                            }
                            
                        }
                        // HandleWebException still runs after a sign-out, so the status code and
                        // any parsed error body reach the caller.
                        bool retry = false;
                        response = HandleWebException<T>(e, builder, out statusCode, out retry);
                        // A retry restarts the whole refresh, re-reading the refresh token, and is
                        // bounded by the caller's RetryPolicy. With a null requestBuilder, the
                        // error result is returned at once.
                        if (retry && requestBuilder != null && requestBuilder.RetryPolicy.ShouldRetry())
                        {
                            return tokenRefreshWithHPBP<T>(requestBuilder, out statusCode);
                        }

                        return response;
                    }
                    // Reached once the body has been written. GetResponse inside
                    // HandleHttpResponse then sends the request, and an HTTP error it throws skips
                    // HandleWebException and lands in the catch below.
                    return HandleHttpResponse<T>(builder, httpRequest, out statusCode);
                }
                catch (Exception ex)
                {
                    statusCode = HttpStatusCode.Unused;
                    UNIFIEDEventSource.Log.Error("tokenRefreshWithHPBP Exception While processing the web response for GetHttpWebRequest. Message:" + ex.Message);
                    // The text test catches a 403 raised by GetResponse, whose WebException
                    // message names the status as Forbidden.
                    if(ex.Message.Contains("Forbidden"))
                    {
                        UNIFIEDEventSource.Log.Error("tokenRefreshWithHPBP Forbidden response recieved.");
                        // Sign-out on this path also requires a non-empty TokenClientID, a
                        // stricter test than the WebException path above.
                        if(refTok!="false" && !(string.IsNullOrEmpty(refTok)) && !(string.IsNullOrEmpty(TokenClientID)))
                        {
                            UNIFIEDEventSource.Log.Error("tokenRefreshWithHPBP Triggering Auto Logout. Cid:"+TokenClientID);
                            MenuSignOutEvent.Instance.Publish();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                statusCode = HttpStatusCode.Unused;
                UNIFIEDEventSource.Log.Error("tokenRefreshWithHPBP Exception While processing the web response");
                if (requestBuilder != null)
                {
                    // Nothing is logged through a builder when requestBuilder is null, which is
                    // the case for every caller in this class; only the event source line above
                    // records the failure.
                    requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "While processing the web response", HttpLogLevel.Error);
                }
            }
            // Each failure path that falls through ends here with Unused and default(T), which the
            // renewal callers treat as not OK.
            statusCode = responseCode;
            return default(T);
        }

        /// <summary>
        /// Exchanges a token at the session management exchange endpoint. It overwrites the
        /// builder's endpoint, content type and method, so the builder cannot be reused for the
        /// original call. The token travels in the builder's authorization header; the body is
        /// empty.
        /// </summary>
        private static T ExchangeIsenTokenWithHPBP<T>(HttpRequestBuilder requestBuilder, out HttpStatusCode statusCode)
        {
            // An empty array rather than null, because MakeHttpRequest reads body.Length before
            // writing.
            byte[] body = new byte[0];
            statusCode = HttpStatusCode.Unused;

            SettingsManager settingsManager = new SettingsManager();
            requestBuilder.Endpoint = settingsManager.SessionManagementTokenExchangeUrl.URL;
            requestBuilder.ContentType = "application/x-www-form-urlencoded";
            requestBuilder.Method = "POST";

            try
            {
                // As in tokenRefreshWithHPBP, a WebException from GetResponse inside
                // HandleHttpResponse goes to the outer catch. Only errors thrown while writing the
                // body reach HandleWebException and its retry.
                var httpRequest = GetHttpWebRequest(requestBuilder);
                try
                {
                    MakeHttpRequest(ref httpRequest, ref requestBuilder, ref body);
                }
                catch (WebException e)
                {

                    bool retry = false;
                    var response = HandleWebException<T>(e, requestBuilder, out statusCode, out retry);
                    // The retry reuses this builder, whose endpoint already points at the exchange
                    // URL, so the recursion repeats the exchange itself.
                    if (retry && requestBuilder.RetryPolicy.ShouldRetry())
                    {
                        return ExchangeIsenTokenWithHPBP<T>(requestBuilder, out statusCode);
                    }

                    return response;
                }
                return HandleHttpResponse<T>(requestBuilder, httpRequest, out statusCode);
            }
            catch (Exception e)
            {
                statusCode = HttpStatusCode.Unused;
                requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "While processing the web response", HttpLogLevel.Error);
            }
            return default(T);
        }

        /// <summary>
        /// Adds the seconds to the Unix epoch. The result has an unspecified Kind, and
        /// DateTime.Compare looks only at ticks, so it compares directly with a UTC time. Example:
        /// 86400 gives one day after the epoch.
        /// </summary>
        public static DateTime FromUnixTimestamp(Int64 unixTime)
        {
            var epoch = new DateTime(1970, 1, 1);
            return epoch.AddSeconds(unixTime);
        }

        /// <summary>
        /// Parses exp as Unix seconds and reports expiry when that moment is at or before the
        /// current UTC time. With exp 1000, a clock at second 999 returns false and one at second
        /// 1000 returns true. An empty or non-numeric expiry makes Int64.Parse throw
        /// FormatException.
        /// </summary>
        public static bool isTokenExpired(string expiry)
        {
            DateTime dt = FromUnixTimestamp(Int64.Parse(expiry));
            DateTime curDt = DateTime.UtcNow;

            if (DateTime.Compare(dt, curDt) <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the access token stored in the app service, refreshes it when needed, and returns
        /// true when a usable token exists afterwards. With auto renew on, the whole call runs
        /// under autoRenewSem, and a token from HPBP_ISSUER is refreshed once refreshTimeRemaining
        /// is at most 60000, even before exp. Otherwise an expired HPBP_ISSUER token is refreshed,
        /// unless cachedAuthProvider holds an unexpired token, whose pair is then written back to
        /// the app service. Any other issuer counts as valid.
        /// </summary>
        public static async Task<bool> checkTokenAndRenew()
        {
            UNIFIEDEventSource.Log.Info("-->checkTokenAndRenew: entry");
            bool result = false;
            string issuer = "";
            string expiry = "";
            string newAccessToken = "";
            string newRefreshToken = "";
            CommonStore store = new CommonStore();
            Double refreshTimeRemaining = 0.0;
            // These flags record which semaphores this call holds, so finally releases exactly
            // those and no others.
            bool semTaken = false;
            bool autoRenewTaken = false;
            UNIFIEDEventSource.Log.Info("checkTokenAndRenew stack: " + (new System.Diagnostics.StackFrame(1, true)).GetMethod().Name);

            // autoRenewTaken pairs the release in finally with this lock, even if the auto renew
            // setting changes during the call.
            if (store.IsAutoRenewEnabled)
            {
                AutoRenewLock();
                autoRenewTaken = true;
            }
            try
            {
                // Both app service requests start together. The client id task is awaited only
                // when TokenClientID is empty, though the request is made either way.
                var accessTokenTask = AppServiceHelper.GetLoginStatus();

                Task<string> clientIDTask = AppServiceHelper.GetClientIDFromAppService();
                HttpStatusCode responseCode;
                ConstantsUnifiedLogin.SessionMagrOAthResponse sessionMagrResponse;

                List<Task> tasks = new List<Task>();
                tasks.Add(accessTokenTask);
                if (TokenClientID == "")
                {
                    tasks.Add(clientIDTask);
                }
                // ConfigureAwait(false) lets the rest of the method run on a pool thread, where
                // the blocking _sem.Wait and the synchronous refresh below occupy that thread.
                await Task.WhenAll(tasks).ConfigureAwait(false);

                string accessToken = accessTokenTask.Result;
                if (store.IsAutoRenewEnabled)
                {
                    string renewalExpiry;
                    // Only refreshTimeRemaining is used from this call; renewalExpiry is
                    // discarded.
                    RefreshTokenRenewalService.Instance.CalculateTimeRemaining(accessToken, out renewalExpiry, out refreshTimeRemaining);
                }

                if (TokenClientID == "")
                {
                    TokenClientID = clientIDTask.Result;
                }
                // Fills issuer and expiry from the stored token. A token that cannot be read
                // leaves both as empty strings.
                IdentifyIssuerAndExpiry(accessToken, ref issuer, ref expiry);
                UNIFIEDEventSource.Log.Info("checkTokenAndRenew: issuer: " + issuer);
                // Example: with auto renew on and refreshTimeRemaining at 45000, a token from
                // HPBP_ISSUER is refreshed here even though its exp is still ahead. At 90000,
                // control falls to the expiry test below.
                if (store.IsAutoRenewEnabled && issuer == ConstantsUnifiedLogin.HPBP_ISSUER && refreshTimeRemaining <= 60000)
                {
                    // semTaken is set right after Wait, so finally releases the semaphore once,
                    // even if the refresh throws.
                    _sem.Wait();
                    semTaken = true;
                    sessionMagrResponse = tokenRefreshWithHPBP<ConstantsUnifiedLogin.SessionMagrOAthResponse>(null, out responseCode);
                    if (responseCode == HttpStatusCode.OK)
                    {
                        // In this branch the new pair is cached for later callers but not written
                        // to the app service.
                        cachedAuthProvider = new AuthProvider(sessionMagrResponse.access_token, "Bearer", sessionMagrResponse.refresh_token, true);
                        result = true;
                        UNIFIEDEventSource.Log.Info(string.Format("checkTokenAndRenew Refresh token status:{0}", responseCode));
                    }
                    else
                        UNIFIEDEventSource.Log.Info(string.Format("checkTokenAndRenew Refresh token status:{0}", responseCode));
                }
                else if (issuer == ConstantsUnifiedLogin.HPBP_ISSUER && isTokenExpired(expiry))
                {
                    _sem.Wait();
                    semTaken = true;
                    UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Semaphore Taken");
                    if (cachedAuthProvider != null)
                    {
                        UNIFIEDEventSource.Log.Info("validateTokenAndRenew:Cached refresh AuthProvider not null, check expiry. !!");
                        // Overwrites issuer and expiry with the cached token's values, so the test
                        // below judges the cached token. A caller that waited on _sem while
                        // another thread refreshed finds the fresh token here and skips a second
                        // request.
                        IdentifyIssuerAndExpiry(cachedAuthProvider.GetToken(), ref issuer, ref expiry);
                    }
                    else
                    {
                        UNIFIEDEventSource.Log.Info("validateTokenAndRenew:Cached refresh AuthProvider  null, Trigger refresh. !!");
                    }
                    // With no cached provider, expiry still belongs to the stored token, which was
                    // expired on entry, so a refresh follows.
                    if (isTokenExpired(expiry))
                    {
                        sessionMagrResponse = tokenRefreshWithHPBP<ConstantsUnifiedLogin.SessionMagrOAthResponse>(null, out responseCode);
                        if (responseCode == HttpStatusCode.OK)
                        {
                            cachedAuthProvider = new AuthProvider(sessionMagrResponse.access_token, "Bearer", sessionMagrResponse.refresh_token, true);
                            result = true;
                            UNIFIEDEventSource.Log.Info(string.Format("checkTokenAndRenew Refresh token status:{0}", responseCode));
                        }
                        else
                            UNIFIEDEventSource.Log.Info(string.Format("checkTokenAndRenew Refresh token status:{0}", responseCode));
                    }
                    else
                    {
                        UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Cached token not expired");
                        // Writes the cached pair back to the app service in parallel, replacing
                        // the expired token stored there.
                        if (cachedAuthProvider != null)
                        {
                            newAccessToken = cachedAuthProvider.GetToken();
                            newRefreshToken = cachedAuthProvider.GetRefreshToken();
                            tasks = new List<Task>();
                            tasks.Add(AppServiceHelper.SetLoginStatus(true, newAccessToken));
                            tasks.Add(AppServiceHelper.SetRefreshToken(newRefreshToken));
                            await Task.WhenAll(tasks).ConfigureAwait(false);
                            UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Cached token not expired !!");
                            UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Cached Refreshtoken not expired !!");
                        }
                        result = true;
                    }
                }
                else
                {
                    // Covers tokens from other issuers and unexpired HPBP_ISSUER tokens when auto
                    // renew did not trigger.
                    UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Passed Token is not expired.");
                    result = true;
                }
            }
            finally
            {
                if (semTaken)
                {
                    _sem.Release();
                }
                UNIFIEDEventSource.Log.Info("checkTokenAndRenew: Semaphore Release");
                // Released here, on every exit, exactly when it was taken above.
                if (autoRenewTaken)
                {
                    AutoRenewRelease();
                }
            }


            UNIFIEDEventSource.Log.Info("<--checkTokenAndRenew: exit");
            return result;
        }

        /// <summary>
        /// Decides whether the JWT needs renewing, returns one of the result strings described
        /// below, and puts any new or cached token pair in the out arguments, which are otherwise
        /// empty strings. forceRenew refreshes an HPBP_ISSUER token whatever its expiry. Without
        /// it, an expired one is refreshed unless cachedAuthProvider holds an unexpired token. A
        /// null jwt returns "failed" at once, and any other issuer returns "notExpired".
        /// </summary>
        public static string validateTokenAndRenew(string jwt, out string newAccessToken, out string newRefreshToken, bool forceRenew = false)
        {
            string jwtResult = "failed";
            HttpStatusCode responseCode;
            ConstantsUnifiedLogin.SessionMagrOAthResponse sessionMagrResponse;
            string issuer = "";
            string expiry = "";
            newAccessToken = "";
            newRefreshToken = "";           

            if (jwt != null)
            {
                UNIFIEDEventSource.Log.Info("validateTokenAndRenew stack: " + (new System.Diagnostics.StackFrame(1, true)).GetMethod().Name);
                IdentifyIssuerAndExpiry(jwt, ref issuer, ref expiry);
                UNIFIEDEventSource.Log.Info("validateTokenAndRenew , issuer:" + issuer + ", exp:" + expiry);
                // The non-short-circuit & evaluates both bool operands; on bools the result
                // matches &&.
                if (issuer == ConstantsUnifiedLogin.HPBP_ISSUER & forceRenew)
                {
                    try
                    {
                        // Shares _sem with checkTokenAndRenew, so only one refresh request is in
                        // flight across both methods.
                        _sem.Wait();
                        sessionMagrResponse = tokenRefreshWithHPBP<ConstantsUnifiedLogin.SessionMagrOAthResponse>(null, out responseCode);
                        // On a status other than OK, the out values stay empty and the result
                        // stays "failed".
                        if (responseCode == HttpStatusCode.OK)
                        {
                            cachedAuthProvider = new AuthProvider(sessionMagrResponse.access_token, "Bearer", sessionMagrResponse.refresh_token, true);
                            newAccessToken = sessionMagrResponse.access_token;
                            newRefreshToken = sessionMagrResponse.refresh_token;
                            jwtResult = "success";
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew: refresh token renewed.");
                        }
                        UNIFIEDEventSource.Log.Info(string.Format("validateTokenAndRenew: Refresh token status:{0}", responseCode));
                    }
                    finally
                    {
                        _sem.Release();
                        UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Semaphore Released.");
                    }
                }
                else if (issuer == ConstantsUnifiedLogin.HPBP_ISSUER && isTokenExpired(expiry))
                {
                    //Renew
                    try
                    {
                        _sem.Wait();
                        UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Semaphore Taken.");
                        if (cachedAuthProvider != null)
                        {
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew:Cached refresh AuthProvider not null, check expiry. !!");
                            // Re-reads issuer and expiry from the cached token, so the expiry test
                            // below judges that token rather than the one passed in.
                            IdentifyIssuerAndExpiry(cachedAuthProvider.GetToken(), ref issuer, ref expiry);
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew , issuer:" + issuer + ", exp:" + expiry);
                        }
                        else
                        {
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew:Cached refresh AuthProvider  null, Trigger refresh. !!");
                        }
                        // With no cached provider, expiry still comes from the passed jwt, which
                        // was expired on entry, so the refresh runs.
                        if (isTokenExpired(expiry))
                        {
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Both Cached and provided token expired.");
                            sessionMagrResponse = tokenRefreshWithHPBP<ConstantsUnifiedLogin.SessionMagrOAthResponse>(null, out responseCode);
                            if (responseCode == HttpStatusCode.OK)
                            {
                                cachedAuthProvider = new AuthProvider(sessionMagrResponse.access_token, "Bearer", sessionMagrResponse.refresh_token, true);
                                newAccessToken = sessionMagrResponse.access_token;
                                newRefreshToken = sessionMagrResponse.refresh_token;
                                jwtResult = "success";
                                UNIFIEDEventSource.Log.Info("validateTokenAndRenew: refresh token renewed.");

                            }
                            UNIFIEDEventSource.Log.Info(string.Format("validateTokenAndRenew: Refresh token status:{0}", responseCode));

                        }
                        else
                        {
                            // If cached token is not expired, skipping web request here. 
                            //This should the last if in the list to ensure that refresh web request is given highest priority.
                            if (cachedAuthProvider != null)
                            {
                                newAccessToken = cachedAuthProvider.GetToken();
                                newRefreshToken = cachedAuthProvider.GetRefreshToken();
                            }                            
                            // Result strings are "failed", "success", "cachedTokenNotExpired" and
                            // "notExpired". SendDataToServer replaces the builder's AuthProvider
                            // on "success" and "cachedTokenNotExpired". For the other results the
                            // request goes out with the token it already carried.
                            jwtResult = "cachedTokenNotExpired";
                            UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Cached token not expired !!");
                        }
                    }
                    finally
                    {
                        _sem.Release();
                        UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Semaphore Released.");
                    }
                }
                else
                {
                    UNIFIEDEventSource.Log.Info("validateTokenAndRenew: Token Not expired.");
                    jwtResult = "notExpired";
                }                
            }
            return jwtResult;
        }

        /// <summary>
        /// Common path for the verb helpers. It renews or reuses the token through
        /// validateTokenAndRenew, builds the request, writes the body for PUT, POST and PATCH (and
        /// for DELETE only when a body is given), then reads the reply. A WebException from the
        /// write or from GetResponse goes to HandleWebException. A retry flagged there calls this
        /// method again, which checks the token again first.
        /// </summary>
        private static T SendDataToServer<T>(HttpRequestBuilder requestBuilder, out HttpStatusCode statusCode, byte[] body = null)
        {
            string accessToken = "";
            string refreshToken = "";
            AuthProvider authP = null;
            UNIFIEDEventSource.Log.Info("SendDataToServer stack: " + (new System.Diagnostics.StackFrame(1, true)).GetMethod().Name);
            UNIFIEDEventSource.Log.Info("SendDataToServer Recieved HTTP request from : " + requestBuilder.Endpoint);

            try
            {
                // A null AuthProvider makes this line throw. The catch below logs it, and the
                // request then goes out without an Authorization header.
                var renewResult = validateTokenAndRenew(requestBuilder.AuthProvider.GetToken(), out accessToken, out refreshToken);
                if (renewResult == "success" || renewResult == "cachedTokenNotExpired")
                {
                    UNIFIEDEventSource.Log.Info("Unified: Token Refresh Successful.");
                    authP = new AuthProvider(accessToken, "Bearer", refreshToken, false);
                    // With the builder's provider replaced, GetHttpWebRequest below puts the
                    // renewed or cached token into the Authorization header, and any retry keeps
                    // it.
                    requestBuilder.AuthProvider = authP;
                }
                else if (renewResult == "notExpired")
                {
                    UNIFIEDEventSource.Log.Info("Unified:SendDataToServer: Token Not Expired.");
                }
                else if (renewResult == "failed")
                {
                    UNIFIEDEventSource.Log.Error("Unified:SendDataToServer: Token Refresh Failed.");
                }
            }
            catch (Exception e)
            {
                requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "While trying to get the response", HttpLogLevel.Error);
            }

            var httpRequest = GetHttpWebRequest(requestBuilder);
            try
            {
                // GET and HEAD match no case and write nothing; for them, GetResponse alone sends
                // the request.
                switch (requestBuilder.Method.ToLower())
                {
                    case "put":
                    case "post":
                    case "patch":
                        MakeHttpRequest(ref httpRequest, ref requestBuilder, ref body);
                        break;
                    case "delete":
                        // DeleteData turns an empty body into null, so a DELETE without a body
                        // opens no request stream here.
                        if (body != null)
                        {
                            MakeHttpRequest(ref httpRequest, ref requestBuilder, ref body);
                        }
                        break;
                }
                // Unlike the token paths, GetResponse here runs inside this try, so HTTP error
                // statuses reach the WebException handler below.
                return HandleHttpResponse<T>(requestBuilder, httpRequest, out statusCode);
            }
            catch (WebException e)
            {
                bool retry = false;
                var response = HandleWebException<T>(e, requestBuilder, out statusCode, out retry);
                if (retry && requestBuilder.RetryPolicy.ShouldRetry())
                {
                    // The retry passes the same builder and body array, and the body is written
                    // again in full.
                    return SendDataToServer<T>(requestBuilder, out statusCode, body);
                }

                return response;
            }
        }


        /// <summary>
        /// Makes the actual request and handles the response.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="builder"></param>
        /// <param name="httpRequest"></param>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        private static T HandleHttpResponse<T>(HttpRequestBuilder builder, HttpWebRequest httpRequest, out HttpStatusCode responseCode)
        {
            SettingsManager settingsManager = new SettingsManager(new CommonStore().CurrentServerStack);
            // GetResponse sends the request and throws WebException for most error statuses, so
            // the else branch below runs only when a status of 400 or more comes back without
            // throwing.
            HttpWebResponse response = httpRequest.GetResponse() as HttpWebResponse;
            // A response returned to the caller stays open; the caller disposes it.
            using (typeof(T) == typeof(HttpWebResponse) ? null : response)
            {
                responseCode = response.StatusCode;

                var returnType = typeof(T);
                if (returnType == typeof(HttpWebResponse))
                {
                    // Return the actual response object
                    return (T)Convert.ChangeType(response, returnType);
                }

                // Below 400 the body is read. A ContentLength of -1 means the length is unknown,
                // for example with chunked encoding, so it is read too. A length of 0 returns
                // default(T) without reading.
                if (responseCode < HttpStatusCode.BadRequest)
                {
                    if (response.ContentLength > 0 || response.ContentLength == -1)
                    {
                        //try to serialize to json
                        var data = new StreamReader(response.GetResponseStream()).ReadToEnd();
                        // An empty body returns default(T), so an empty 200 or a 204 gives null
                        // for reference types.
                        if (data.Length > 0)
                        {
                            builder.Logger?.LogReponse(builder, response.Headers, responseCode, "Response: " + data, HttpLogLevel.Info);
                            if (returnType == typeof(string))
                            {
                                // String callers get the raw text. Every other T is parsed as
                                // JSON, and a parse failure throws to the caller.
                                return (T)Convert.ChangeType(data, returnType);
                            }
                            var value = JsonConvert.DeserializeObject<T>(data);

                            UNIFIEDEventSource.Log.Info(string.Format("Unified:HandleHttpResponse: {0}", value));

                            return value;
                        }
                    }
                }
                else
                {
                    builder.Logger?.LogReponse(builder, response.Headers, responseCode, "Reason: " + response.StatusDescription, HttpLogLevel.Info);
                }
                return default(T);
            }
        }


        /// <summary>
        /// Handles the webException from the HTTP Request 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="e"></param>
        /// <param name="requestBuilder"></param>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        private static T HandleWebException<T>(WebException e, HttpRequestBuilder requestBuilder, out HttpStatusCode responseCode, out bool retry)
        {
            // Logs every WebException before looking at its response, including ones that are
            // later handled as success.
            requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "", HttpLogLevel.Error);
            // Disposing here closes e.Response, so no caller can read it after this method
            // returns.
            using (WebResponse response = e.Response)
            using (HttpWebResponse httpResponse = (HttpWebResponse)response)
            {
                // retry starts false, and only the builder's ErrorHandler can set it to true.
                retry = false;
                if (httpResponse != null)
                {
                    responseCode = httpResponse.StatusCode;
                    // A status below 400 inside a WebException is parsed like a normal success
                    // body. An empty body makes JsonConvert return default(T).
                    if (responseCode < HttpStatusCode.BadRequest)
                    {
                        string responseString = new StreamReader(httpResponse.GetResponseStream()).ReadToEnd();
                        var returnType = typeof(T);
                        if (returnType == typeof(string))
                        {
                            //if generic type to return is string, no json parsing is required.
                            return (T)Convert.ChangeType(responseString, returnType);
                        }
                        else
                        {
                            return JsonConvert.DeserializeObject<T>(responseString);
                        }

                    }
                    else
                    {
                        // A 400 from these endpoints (for /users/me, only on PATCH) returns its
                        // error body to the caller, parsed like a success, and the ErrorHandler is
                        // never asked about them.
                        if(responseCode == HttpStatusCode.BadRequest &&
                            (requestBuilder.Endpoint.Contains("/updateUserInfo") 
                            || requestBuilder.Endpoint.Contains("/validateGamerHandle")
                            || (requestBuilder.Endpoint.Contains("/users/me") && requestBuilder.Method.ToLower() == "patch" )))
                        {
                            //1.	Create Gamertag may need special handling to display proper error messages to user
                            //2.  erroer code 118 return for 400 while OC Update Full name  
                            string errorResponseString = new StreamReader(httpResponse.GetResponseStream()).ReadToEnd();
                            requestBuilder.Logger?.LogReponse(requestBuilder, httpResponse.Headers, responseCode, "Response: " + errorResponseString, HttpLogLevel.Info);
                            var returnType = typeof(T);
                            if (returnType == typeof(string))
                            {
                                //if generic type to return is string, no json parsing is required.
                                return (T)Convert.ChangeType(errorResponseString, returnType);
                            }
                            else
                            {
                                return JsonConvert.DeserializeObject<T>(errorResponseString);
                            }
                        }
                        
                        // When the builder's ErrorHandler claims the response, default(T) is
                        // returned with whatever retry value it chose. Otherwise the body is only
                        // logged.
                        if (requestBuilder.ErrorHandler != null && requestBuilder.ErrorHandler.HandleErrorResponse(requestBuilder, httpResponse, out retry))
                        {
                            return default(T);
                        }
                        // The error body is logged and then dropped; the caller gets default(T)
                        // along with the status code.
                        string responseString = new StreamReader(httpResponse.GetResponseStream()).ReadToEnd();

                        requestBuilder.Logger?.LogReponse(requestBuilder, httpResponse.Headers, responseCode, "Response: " + responseString, HttpLogLevel.Info);
                    }
                }
                else
                {
                    // A failure with no response at all, such as a connection error, reports
                    // Unused, which callers treat as not OK.
                    responseCode = HttpStatusCode.Unused;
                    requestBuilder.Logger?.LogHttpExcepton(requestBuilder, e, "response is null", HttpLogLevel.Error);
                }
                return default(T);
            }
        }



        /// <summary>
        /// Prepares the <see cref="HttpWebRequest"/> object from the request builder.
        /// </summary>
        /// <param name="requestBuilder">The request builder.</param>
        /// <returns></returns>
        private static HttpWebRequest GetHttpWebRequest(HttpRequestBuilder requestBuilder)
        {
            // WebRequest.Create throws UriFormatException for a malformed Endpoint, which the
            // WebException handlers in the callers do not catch.
            var httpRequest = (HttpWebRequest)HttpWebRequest.Create(requestBuilder.Endpoint);
            httpRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)";
            httpRequest.ContentType = requestBuilder.ContentType;
            httpRequest.Accept = "application/json";
            // Uses the process-wide default cache policy; DownloadIconsFromServer replaces it with
            // no-cache, no-store after this returns.
            httpRequest.CachePolicy = WebRequest.DefaultCachePolicy;
            httpRequest.Proxy = WebRequest.GetSystemWebProxy();
            httpRequest.Method = requestBuilder.Method;
            // The builder's callback is attached to this request only, not to every connection in
            // the process.
            httpRequest.ServerCertificateValidationCallback += requestBuilder.CertvalidationCallback;


            if (requestBuilder.AuthProvider != null)
            {
                // BuildAuthorizationHeader returns an empty collection when the token is null, so
                // nothing is added in that case.
                httpRequest.Headers.Add(BuildAuthorizationHeader(requestBuilder.AuthProvider));
            }

            if (requestBuilder.Headers != null)
            {
                // Builder headers are merged in after Authorization, name by name, from the
                // builder's collection.
                httpRequest.Headers.Add(requestBuilder.Headers);
            }

            return httpRequest;
        }

        /// <summary>
        /// Builds the authorization header from the auth provider.
        /// </summary>
        /// <param name="authProvider">The auth provider.</param>
        /// <returns>The header collection holding the authorization header.</returns>
        private static WebHeaderCollection BuildAuthorizationHeader(IAuthorizationProvider authProvider)
        {
            WebHeaderCollection headers = new WebHeaderCollection();
            string token = authProvider.GetToken();
            // The header value comes from GetAuthHeader; the token itself only decides whether the
            // header is added.
            if (token != null)
            {
                headers.Add("Authorization", authProvider.GetAuthHeader());
            }
            return headers;
        }

        /// <summary>
        /// Makes an http Request built from the passed in request builder.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="httpRequest"></param>
        /// <param name="requestBuilder"></param>
        /// <param name="body"></param>
        private static void MakeHttpRequest(ref HttpWebRequest httpRequest, ref HttpRequestBuilder requestBuilder, ref byte[] body)
        {
            // body must not be null, since its Length is read first. HttpWebRequest needs
            // ContentLength set before GetRequestStream is opened.
            httpRequest.ContentLength = body.Length;
            httpRequest.ContentType = requestBuilder.ContentType;
            // Replaces the application/json Accept value set in GetHttpWebRequest with the
            // builder's AcceptType for every request that carries a body.
            httpRequest.Accept = requestBuilder.AcceptType;
            //Create Stream and Complete Request
            using Stream write = httpRequest.GetRequestStream();
            write.Write(body, 0, body.Length);
            write.Close();
        }

        // Summary:
        //     Deletes the resource identified by the request.
        //
        // Parameters:
        //   requestBuilder:
        //     The request builder
        //
        // Returns:
        //     The HttpStatusCode of the operation
        public static HttpStatusCode DeleteData(HttpRequestBuilder requestBuilder)
        {
            // The empty array is turned into null by the overload below, so this sends a DELETE
            // with no body.
            return DeleteData(requestBuilder, new byte[0]);
        }

        /// <summary>
        /// Performs a DELETE with the provided HttpRequestBuilder with a body.
        /// </summary>
        /// <param name="requestBuiler">The HttpRequestBuilder.</param>
        /// <param name="body">The body to send</param>
        /// <returns>The HttpStatusCode of the operation.</returns>
        public static HttpStatusCode DeleteData(HttpRequestBuilder requestBuiler, string body)
        {
            return DeleteData(requestBuiler, Encoding.UTF8.GetBytes(body));
        }

        /// <summary>
        /// Performs a DELETE with the provided HttpRequestBuilder with a body.
        /// </summary>
        /// <param name="requestBuiler">The HttpRequestBuilder.</param>
        /// <param name="body">The body to send</param>
        /// <returns>The HttpStatusCode of the operation.</returns>
        public static HttpStatusCode DeleteData(HttpRequestBuilder requestBuiler, byte[] body)
        {
            // Overwrites the builder's method, so the same builder cannot be reused for another
            // verb without setting it again.
            requestBuiler.Method = "DELETE";
            // An empty body becomes null, so SendDataToServer skips the request stream.
            if (body.Length == 0)
            {
                body = null;
            }
            HttpStatusCode statusCode;
            // The reply text is read and discarded; only the status code is returned.
            string result = HttpRequestHelper.SendDataToServer<string>(requestBuiler, out statusCode, body);
            return statusCode;
        }

        // Summary:
        //     Performs a HEAD request for the specified HttpRequestBuilder.
        //
        // Parameters:
        //   requestBuilder:
        //     The request builder
        //
        // Returns:
        //     The response, or null if the request generated an error.
        public static HttpWebResponse HeadRequest(HttpRequestBuilder requestBuilder)
        {
            HttpStatusCode statusCode;
            return HeadRequest(requestBuilder, out statusCode);
        }

        // Summary:
        //     Performs a HEAD request for the specified HttpRequestBuilder.
        //
        // Parameters:
        //   requestBuilder:
        //     The request builder
        //
        //   statusCode:
        //     The response status code
        //
        // Returns:
        //     The response, or null if the request generated an error.
        public static HttpWebResponse HeadRequest(HttpRequestBuilder requestBuilder, out HttpStatusCode statusCode)
        {
            // The HttpWebResponse comes back open, because HandleHttpResponse does not dispose a
            // returned response; the caller must dispose it. It is null after a WebException.
            requestBuilder.Method = "HEAD";
            return SendDataToServer<HttpWebResponse>(requestBuilder, out statusCode);
        }

        // Summary:
        //     Gets a new instance of the model.
        //
        // Parameters:
        //   endpoint:
        //     The endpoint URI.
        //
        //   authProvider:
        //     The auth provider.
        //
        // Returns:
        //     The data as an instance of the type given.
        public static T DownloadType<T>(string endpoint, IAuthorizationProvider authProvider = null)
        {
            // The new builder carries only Endpoint and AuthProvider. With a null provider,
            // SendDataToServer logs the renewal failure and sends the GET without Authorization.
            return DownloadType<T>(new HttpRequestBuilder { Endpoint = endpoint, AuthProvider = authProvider });
        }

        // Summary:
        //     Performs a GET request for the specified HttpRequestBuilder.
        //
        // Parameters:
        //   requestBuilder:
        //     The request builder
        //
        // Returns:
        //     The requested type.
        public static T DownloadType<T>(HttpRequestBuilder requestBuilder)
        {
            HttpStatusCode statusCode;
            return DownloadType<T>(requestBuilder, out statusCode);
        }

        /// <summary>
        /// Gets a type of the given name from a provided http request builders.
        /// </summary>
        /// <typeparam name="T">The type to return</typeparam>
        /// <param name="requestBuilders">The list of request builders.</param>
        /// <param name="responseCode">The last response code recorded</param> 
        /// <returns>The data as an instance of the type given.</returns>
        public static T DownloadType<T>(HttpRequestBuilder requestBuilders, out HttpStatusCode responseCode)
        {
            // Same path as GetData: sets GET and sends through SendDataToServer with no body.
            requestBuilders.Method = "GET";
            return SendDataToServer<T>(requestBuilders, out responseCode);
        }

        // Summary:
        //     Performs a GET request for the specified HttpRequestBuilder.
        //
        // Parameters:
        //   requestBuilder:
        //     The request builder
        //
        // Returns:
        //     The requested type.
        public static T GetData<T>(HttpRequestBuilder requestBuilders, out HttpStatusCode responseCode)
        {
            requestBuilders.Method = "GET";
            return SendDataToServer<T>(requestBuilders, out responseCode);
        }


        /// <summary>
        /// Posts the data provided in the body to the endpoint provided using the request builder.
        /// </summary>
        /// <param name="requestBuilder">The request builder.</param>
        /// <param name="body">The body.</param>
        /// <returns></returns>
        public static HttpStatusCode PostData(HttpRequestBuilder requestBuilder, string body)
        {
            // Encodes the string as UTF-8 before sending.
            return HttpRequestHelper.PostData(requestBuilder, Encoding.UTF8.GetBytes(body));
        }

        /// <summary>
        /// Posts the data provided in the body to the endpoint provided using the request builder.
        /// </summary>
        /// <param name="requestBuilder">The request builder.</param>
        /// <param name="body">The body.</param>
        /// <returns></returns>
        public static HttpStatusCode PostData(HttpRequestBuilder requestBuilder, byte[] body)
        {
            HttpStatusCode responseCode;
            // The reply is read as a string and dropped; only the status code comes back.
            PostData<string>(requestBuilder, body, out responseCode);
            return responseCode;
        }

        // Summary:
        //     Posts an object as json data to the HttpRequestBuilder endpoint.
        public static HttpStatusCode PostObjectAsJson<T>(HttpRequestBuilder requestBuilder, T objectToPost)
        {
            // Serialized with Newtonsoft's default settings. ContentType is not set here, so the
            // builder's existing value is sent.
            string bodyString = JsonConvert.SerializeObject(objectToPost);
            return PostData(requestBuilder, bodyString);
        }

        /// <summary>
        /// Makes a POST request with the provided request builder using the provided body as the body of the request.
        /// </summary>
        /// <typeparam name="T">The return type for this request.</typeparam>
        /// <param name="requestBuiler">The request builder to use for this request.</param>
        /// <param name="body">The body of the request.</param>
        /// <param name="statusCode">The status code of the request.</param>
        /// <returns>The T value of the body response.</returns>
        public static T PostData<T>(HttpRequestBuilder requestBuiler, byte[] body, out HttpStatusCode statusCode)
        {
            // Overwrites the builder's method before sending, so a builder set up for another verb
            // is switched to POST.
            requestBuiler.Method = "POST";
            return SendDataToServer<T>(requestBuiler, out statusCode, body);
        }

        /// <summary>
        /// Makes a POST request with the provided request builder using the provided body as the body of the request.
        /// </summary>
        /// <typeparam name="T">The return type for this request.</typeparam>
        /// <param name="requestBuiler">The request builder to use for this request.</param>
        /// <param name="body">The body of the request.</param>
        /// <param name="statusCode">The status code of the request.</param>
        /// <returns>The T value of the body response.</returns>
        public static T PostData<T>(HttpRequestBuilder requestBuiler, string body, out HttpStatusCode statusCode)
        {
            // UTF-8 bytes of the string go through the byte-array overload.
            return HttpRequestHelper.PostData<T>(requestBuiler, Encoding.UTF8.GetBytes(body), out statusCode);
        }

        public static HttpStatusCode PutData(HttpRequestBuilder requestBuilder, string body)
        {
            HttpStatusCode statusCode;
            // The reply is parsed as a string and discarded, leaving only the status.
            PutData<string>(requestBuilder, Encoding.UTF8.GetBytes(body), out statusCode);
            return statusCode;
        }

        public static T PutData<T>(HttpRequestBuilder requestBuiler, string body, out HttpStatusCode statusCode)
        {
            return HttpRequestHelper.PutData<T>(requestBuiler, Encoding.UTF8.GetBytes(body), out statusCode);
        }

        public static T PutData<T>(HttpRequestBuilder requestBuilder, byte[] body, out HttpStatusCode statusCode)
        {
            // Overwrites the builder's method; SendDataToServer writes the body because the method
            // is PUT.
            requestBuilder.Method = "PUT";
            return HttpRequestHelper.SendDataToServer<T>(requestBuilder, out statusCode, body);
        }

        public static T PatchData<T>(HttpRequestBuilder requestBuiler, string body, out HttpStatusCode statusCode)
        {
            // UTF-8 bytes of the string go through the byte-array overload.
            return HttpRequestHelper.PatchData<T>(requestBuiler, Encoding.UTF8.GetBytes(body), out statusCode);
        }

        public static T PatchData<T>(HttpRequestBuilder requestBuilder, byte[] body, out HttpStatusCode statusCode)
        {
            // Overwrites the builder's method; a PATCH to /users/me that returns 400 gets its
            // error body parsed by HandleWebException.
            requestBuilder.Method = "PATCH";
            return HttpRequestHelper.SendDataToServer<T>(requestBuilder, out statusCode, body);
        }

        /// <summary>
        /// Posts every file in filePaths as a part named "file" in one multipart request sent with
        /// HttpClient, and returns true only for a 200. Builder headers go on the request and the
        /// bearer token on the client defaults; no renewal or retry happens here. fileNamehandler,
        /// when given, maps each path to the name sent for that part; otherwise the bare file name
        /// is used.
        /// </summary>
        public static async Task<bool> UploadFilesToServer(HttpRequestBuilder requestBuilder, List<string> filePaths, Func<string, string> fileNamehandler = null)
        {
            // The boundary is "------" followed by the current time as a file time, so it differs
            // from call to call.
            MultipartFormDataContent content = new MultipartFormDataContent($"------{DateTime.Now.ToFileTimeUtc()}");

            HttpStatusCode responseCode;

            try
            {
                requestBuilder.Logger?.Info("Uploading file to url: " + requestBuilder.Endpoint);
                using var httpClient = new HttpClient();

                using HttpRequestMessage request = new HttpRequestMessage
                {
                    RequestUri = new Uri(requestBuilder.Endpoint),
                    Method = HttpMethod.Post,
                };
                // Walks the builder's headers by index, so Headers must not be null. Get(name)
                // joins repeated values with commas, and a content header such as Content-Type
                // throws when added here, which the generic catch logs.
                for (int j = 0; j < requestBuilder.Headers.Count; j++)
                {
                    string name = requestBuilder.Headers.GetKey(j);
                    string value = requestBuilder.Headers.Get(name);

                    request.Headers.Add(name, value);
                }


                var token = requestBuilder.AuthProvider?.GetToken();
                // Authorization goes on the client's default headers, which HttpClient adds to
                // each request it sends.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                foreach (var filePath in filePaths)
                {
                    // Each file stream is opened now and closed in finally when its content part
                    // is disposed.
                    var fileContent = new StreamContent(File.OpenRead(filePath));
                    if (fileNamehandler != null)
                    {
                        content.Add(fileContent, "file", fileNamehandler(filePath));
                    }
                    else
                    {
                        content.Add(fileContent, "file", Path.GetFileName(filePath));
                    }
                   
                    // Every part is labeled image/png, whatever the file's real type.
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue("image/png");

                    // The same content object is assigned on every pass, so the request carries
                    // all parts once the loop ends. With an empty filePaths, Content stays null
                    // and the POST has no body.
                    request.Content = content;

                }
                // The long timeout allows slow uploads of large files before HttpClient cancels
                // the request.
                httpClient.Timeout = TimeSpan.FromMinutes(48);
                using var response = await httpClient.SendAsync(request);
                responseCode = response.StatusCode;
                requestBuilder.Logger?.Info("DONE uploading file to url:  " + requestBuilder.Endpoint);

                if (responseCode != System.Net.HttpStatusCode.OK)
                {
                    requestBuilder.Logger?.Info($"Failed to upload file: httpstatus code: {responseCode}");
                }

                return responseCode == HttpStatusCode.OK;


            }
            catch (WebException e)
            {
                bool retry = false;
                // HandleWebException only logs here; its retry flag is ignored and false is
                // returned.
                var response = HandleWebException<string>(e, requestBuilder, out responseCode, out retry);
            }
            catch (Exception ex)
            {
                requestBuilder.Logger?.Info($"Get error while uploading file {requestBuilder.Endpoint} and Exception  {ex}");
            }
            finally
            {
                // Disposing each part closes the file streams opened above, on every exit path.
                foreach (HttpContent value in content)
                {
                    value.Dispose();

                }
            }

            return false;
        }

        public static async Task<bool> DownloadIconFromServer(HttpRequestBuilder requestBuilder, string pathToFile, string fileId)
        {
            // Appends "/" and the id to the builder's endpoint, so calling this twice with one
            // builder stacks both ids.
            requestBuilder.Endpoint = requestBuilder.Endpoint + "/" + fileId;
            return await DownloadIconsFromServer(requestBuilder, pathToFile);
        }

        /// <summary>
        /// Fetches a multipart response and writes each file part under pathToFile, returning
        /// whether the status was in the 2xx range. GetResponse blocks, so the request runs
        /// synchronously on the calling thread. The builder's Logger must be non-null, because the
        /// first log line has no ?. and runs outside the try.
        /// </summary>
        public static async Task<bool> DownloadIconsFromServer(HttpRequestBuilder requestBuilder, string pathToFile)
        {
            HttpStatusCode responseCode = HttpStatusCode.ExpectationFailed;
            requestBuilder.Logger.Info("Downloading file from url: " + requestBuilder.Endpoint);

            try
            {
                requestBuilder.Method = "GET";
                var httpRequest = GetHttpWebRequest(requestBuilder);
                // Overrides the Accept value and the cache policy from GetHttpWebRequest, so each
                // download is fetched fresh from the server.
                httpRequest.Accept = "application/json;";
                httpRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                using HttpWebResponse response = httpRequest.GetResponse() as HttpWebResponse;

                // The status is wrapped in HttpResponseMessage only to reuse IsSuccessStatusCode,
                // which accepts 200 through 299.
                var httpResponse = new HttpResponseMessage(response.StatusCode);
                bool success = httpResponse.IsSuccessStatusCode;
                if (success)
                {
                    var parser = new MultipartFormDataParser(response.GetResponseStream());

                    // Holds one entry per part, with duplicate names kept, to track which names
                    // still need their old file removed.
                    var fileNames = new List<string>(parser.Files.Select(x => x.FileName).ToList());

                    foreach (FilePart part in parser.Files)
                    {
                        string fileName = part.FileName;
                        string filePath = pathToFile + "\\" + fileName;
                        // Rejects names such as ..\x, which resolve outside the folder after
                        // normalization, and logs them instead of writing.
                        if (!IsPathInsideFolder(pathToFile, filePath))
                        {
                            requestBuilder.Logger?.Info("Skipping file with invalid name: " + fileName);
                            continue;
                        }
                        // The first part with a given file name deletes any existing file before
                        // writing, so stale content is not appended to.
                        if (fileNames.Contains(fileName))
                        {
                            File.Delete(filePath);
                            // RemoveAll drops every entry with this name, so later parts with the
                            // same name skip the delete and append to the file just written.
                            fileNames.RemoveAll(x => x == fileName);
                        }
                        // Append mode creates the file if it is missing, and keeps earlier bytes
                        // when the name repeats.
                        using (FileStream fs = File.Open(filePath, FileMode.Append, FileAccess.Write))
                        {
                            Stream dataStream = part.Data;
                            dataStream.CopyTo(fs);
                            dataStream.Flush();

                            fs.Dispose();
                        }
                    }
                }

                return success;
            }

            catch (WebException e)
            {
                bool retry = false;
                var response = HandleWebException<string>(e, requestBuilder, out responseCode, out retry);

                if (retry && requestBuilder.RetryPolicy.ShouldRetry())
                {
                    requestBuilder.Logger?.Info("retrying the request");
                    // The retry calls this method directly, so an id appended by
                    // DownloadIconFromServer is not appended a second time.
                    return await DownloadIconsFromServer(requestBuilder, pathToFile);
                }
                return false;
            }
            catch (Exception ex)
            {
                requestBuilder.Logger?.Info($"Get error while downloading file {requestBuilder.Endpoint} and Exception  {ex}");
            }
            return false;
        }

        /// <summary>
        /// Normalizes both paths and tests for a case-insensitive prefix. The trailing backslash
        /// keeps folder C:\a from matching C:\ab\f. Example: folder C:\icons and path C:\icons\..\x
        /// resolve to C:\icons\ and C:\x, so the path is rejected.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            string folderFull = Path.GetFullPath(folder + "\\");
            string pathFull = Path.GetFullPath(path);
            return pathFull.StartsWith(folderFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs the GET on a pool thread and returns the multipart parts keyed by part name, each
        /// with its file name and data stream. Every failure returns the dictionary as filled so
        /// far, usually empty, and the retry flag is ignored. The builder's Logger must be
        /// non-null, since it is called before the try.
        /// </summary>
        public static async Task<Dictionary<string, MultiPart>> DownloadContentFromServer(HttpRequestBuilder requestBuilder)
        {
            return await Task.Run(async () =>
            {
                var content = new Dictionary<string, MultiPart>();
                requestBuilder.Logger.Info("Downloading file from url: " + requestBuilder.Endpoint);
                try
                {
                    requestBuilder.Method = "GET";
                    using HttpWebResponse webResponse = GetHttpWebRequest(requestBuilder).GetResponse() as HttpWebResponse;

                    var httpResponse = new HttpResponseMessage(webResponse.StatusCode);
                    bool success = httpResponse.IsSuccessStatusCode;
                    if (success)
                    {
                        var parser = await MultipartFormDataParser.ParseAsync(webResponse.GetResponseStream());

                        var fileNames = new List<string>(parser.Files.Select(x => x.FileName).ToList());

                        foreach (FilePart part in parser.Files)
                        {
                            // Dictionary.Add throws on a repeated part name; the generic catch
                            // logs it and the parts added before it are returned.
                            content.Add(part.Name,
                                        new MultiPart()
                                        {
                                            FileName = part.FileName,
                                            Name = part.Name,
                                            Data = part.Data
                                        });
                        }
                    }

                    return content;
                }

                catch (WebException e)
                {
                    bool retry;
                    // The status HandleWebException reports is not returned to the caller; an
                    // error looks like an empty result.
                    var response = HandleWebException<string>(e, requestBuilder, out HttpStatusCode responseCode, out retry);
                    return content;
                }
                catch (Exception ex)
                {
                    requestBuilder.Logger?.Info($"Get error while downloading file {requestBuilder.Endpoint} and Exception  {ex}");
                }
                return content;
            });
        }

        /// <summary>
        /// GETs the endpoint and streams a 200 body into filePath, returning the status. After a
        /// WebException, it returns the status HandleWebException reports, or Unused when there was
        /// no response. After any other exception, it returns the last status recorded, which is
        /// Unused if none was read.
        /// </summary>
        public static async Task<HttpStatusCode> DownloadSingleFileToDisk(HttpRequestBuilder requestBuilder, string filePath)
        {
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            requestBuilder.Logger.Info("DownloadSingleFileToDisk url: " + requestBuilder.Endpoint);

            try
            {
                requestBuilder.Method = "GET";
                using HttpWebResponse webResponse = GetHttpWebRequest(requestBuilder).GetResponse() as HttpWebResponse;
                statusCode = webResponse.StatusCode;
                // Only 200 writes to disk, replacing any earlier file. Any other status is returned
                // without touching the file.
                if (statusCode == HttpStatusCode.OK)
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    using (FileStream fs = File.Open(filePath, FileMode.Create, FileAccess.Write))
                    {
                        // The response body streams straight to disk without being held in memory;
                        // FileMode.Create truncates any earlier file first.
                        await responseStream.CopyToAsync(fs);
                        fs.Flush();
                    }
                }
                return statusCode;
            }

            catch (WebException e)
            {
                bool retry = false;
                var response = HandleWebException<string>(e, requestBuilder, out statusCode, out retry);
                return statusCode;
            }
            catch (Exception ex)
            {
                requestBuilder.Logger?.Info($"Get error while downloading file {requestBuilder.Endpoint} and Exception  {ex}");
            }

            return statusCode;
        }

        /// <summary>
        /// Blocks until autoRenewSem is free. Any exception from Wait is discarded, and the caller
        /// still treats the lock as taken.
        /// </summary>
        public static void AutoRenewLock()
        {
            try
            {
                autoRenewSem.Wait();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Any exception from Release is discarded, so a failed release goes unreported.
        /// </summary>
        public static void AutoRenewRelease()
        {
            try
            {
                autoRenewSem.Release();
            }
            catch (Exception)
            {
            }

        }
    }
}
