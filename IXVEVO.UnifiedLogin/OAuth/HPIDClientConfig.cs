/*
 * Configures an OAuth client for the HPID login service and carries a signed-in user through its
 * account calls. The constructor reads host URLs and scope from a SettingsManager.
 * SetLoginVariables then picks a client ID, by server stack, country and the store's
 * IsWeChatEnabled flag, and a redirect URI. GetToken trades the authorization code, sent in the
 * body built by GetBodyString, for tokens. It then fetches user info and gamer-handle/avatar data
 * and merges them into the cached AccountInfo. The user-management methods read the token and
 * refresh token from AppServiceHelper and build each request through HPIDRequestBuidler, which
 * sets content type and headers per endpoint, before sending PATCH or POST calls.
 */
using CommonServiceLocator;
using IXVEVO.UnifiedLogin.Utilities;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using static IXVEVO.UnifiedLogin.Utilities.AvatarImageMetadataListUnifiedLogin;
using static IXVEVO.UnifiedLogin.Utilities.ConstantsUnifiedLogin;

namespace IXVEVO.UnifiedLogin.OAuth
{
    /// <summary>
    /// Overrides the BaseOAuthClient URL and token hooks. HostUrl, HPBPBaseUrl, Scope, ClientID,
    /// RedirectUri, Code and Port are inherited members that this class fills or reads.
    /// </summary>
    public class HPIDClientConfig : BaseOAuthClient
    {
        /// <summary>
        /// Shared by every instance. GetClientId reads this one and GetAvatarImageMetadata writes
        /// to it, while the constructor and HPIDRequestBuidler each create their own CommonStore.
        /// </summary>
        private static readonly CommonStore store = new CommonStore();
        #region Variable initialization

        private const string AUTHORIZE_VERSION = "v1";
        /// <summary>
        /// Appended to HostUrl by GetAuthorizeUrl; the logout and auth paths below pair with
        /// GetLogoutUrl and HPBPAuthUrl in the same way.
        /// </summary>
        private readonly string AUTHORIZE_REST_PATH = "/directory/v1/oauth/authorize";
        private readonly string LOGOUT_REST_PATH = "/directory/v1/oauth/logout";
        private readonly string HPBP_AUTH_REST_PATH = "/auth";
        internal const string SocialLoginDevClientId = "<SOCIAL_LOGIN_DEV_CLIENT_ID>";
        internal const string SocialLoginStagingClientId = "<SOCIAL_LOGIN_STAGING_CLIENT_ID>";
        internal const string SocialLoginProdClientId = "<SOCIAL_LOGIN_PROD_CLIENT_ID>";

        internal const string NoSocialLoginDevStagingClientId = "<NO_SOCIAL_LOGIN_DEV_STAGING_CLIENT_ID>";
        internal const string NoSocialLoginProdClientId = "<NO_SOCIAL_LOGIN_PROD_CLIENT_ID>";

        internal const string ChinaSocialLoginDevStagingClientId = "<CHINA_SOCIAL_LOGIN_DEV_STAGING_CLIENT_ID>";
        internal const string ChinaSocialLoginProdClientId = "<CHINA_SOCIAL_LOGIN_PROD_CLIENT_ID>";

        /// <summary>
        /// GetClientId picks among the HPBP-prefixed constants, split by stack, by a "cn" country
        /// and by the IsWeChatEnabled flag.
        /// </summary>
        internal const string HPBPSocialLoginDevClientId = "<BP_SOCIAL_LOGIN_DEV_CLIENT_ID>";
        internal const string HPBPSocialLoginStagingClientId = "<BP_SOCIAL_LOGIN_STAGING_CLIENT_ID>";
        internal const string HPBPSocialLoginProdClientId = "<BP_SOCIAL_LOGIN_PROD_CLIENT_ID>";

        internal const string HPBPNoSocialLoginDevStagingClientId = "<BP_NO_SOCIAL_LOGIN_DEV_STAGING_CLIENT_ID>";
        internal const string HPBPNoSocialLoginProdClientId = "<BP_NO_SOCIAL_LOGIN_PROD_CLIENT_ID>";

        internal const string HPBPChinaSocialLoginDevStagingClientId = "<BP_CHINA_SOCIAL_LOGIN_DEV_STAGING_CLIENT_ID>";
        internal const string HPBPChinaSocialLoginProdClientId = "<BP_CHINA_SOCIAL_LOGIN_PROD_CLIENT_ID>";

        private readonly SecureString _sessionMgrSecret;
        /// <summary>
        /// Taken from the store's CountryCode in the constructor; GetClientId compares it with
        /// "cn".
        /// </summary>
        private readonly string country;
        /// <summary>
        /// Supplies every endpoint used here and the values the constructor copies; it is built for
        /// the store's current stack.
        /// </summary>
        private readonly SettingsManager settingsManager;

        /// <summary>
        /// Cleared at the start of GetToken and set only when user info arrives. RefreshToken
        /// updates its tokens in place, and GetAccountInfo returns it, so it stays null until a
        /// login completes.
        /// </summary>
        private AccountInfo _accountInfo;
        #endregion

        #region Constructor

        /// <summary>
        /// isTest skips SetLoginVariables and leaves ClientID and RedirectUri unset. Settings come
        /// from the store's CurrentServerStack and the country from the store's CountryCode, not
        /// from the stack and country arguments; stack feeds only the login variables.
        /// </summary>
        public HPIDClientConfig(ServerStack stack, string country = "us", string langCode = "en", bool isTest = false) : base()
        {
            // This local instance hides the static store field for the rest of the constructor.
            CommonStore store = new CommonStore();
            settingsManager = new SettingsManager(store.CurrentServerStack);
            HostUrl = settingsManager.LoginHostUrl;
            HPBPBaseUrl = settingsManager.HPBPBaseUrl;
            Scope = settingsManager.Scope;
            LanguageCode = langCode;
            this.country = store.CountryCode;
            _accountInfo = null;
            if (!isTest) SetLoginVariables(stack);
        }
        #endregion

        #region Variable initialization
        /// <summary>
        /// Every stack other than Production, including values outside the three named ones, gets
        /// the localhost redirect. GetBodyString later rebuilds RedirectUri from Port before the
        /// token exchange.
        /// </summary>
        internal void SetLoginVariables(ServerStack stack)
        {
            ClientID = GetClientId(country, stack);
            if (stack == ServerStack.Dev || stack == ServerStack.Staging)
                RedirectUri = "http://localhost:9080/login";
            else if (stack == ServerStack.Production)
                RedirectUri = "https://www.callback-portal.example/users/auth/hpid/callback";
            else
                RedirectUri = "http://localhost:9080/login";
        }

        /// <summary>
        /// Example: country "cn" on Staging with the flag off returns
        /// HPBPNoSocialLoginDevStagingClientId, and with the flag on it returns
        /// HPBPChinaSocialLoginDevStagingClientId. For any other country, the flag does not change
        /// the result on any stack.
        /// </summary>
        private string GetClientId(string countryCode, ServerStack stack)
        {
            // The match ignores case, so "CN" also counts. A null countryCode throws here.
            bool ischinaproduct = countryCode.Equals("cn", StringComparison.OrdinalIgnoreCase);

            switch (stack)
            {
                // Production and any unnamed stack land here. The default label comes first, but
                // C# matches case labels regardless of their order.
                default:
                    if (store.IsWeChatEnabled)
                        return ischinaproduct ? HPBPChinaSocialLoginProdClientId : HPBPSocialLoginProdClientId;
                    else
                        return ischinaproduct ? HPBPNoSocialLoginProdClientId : HPBPSocialLoginProdClientId;
                case ServerStack.Staging:
                    if (store.IsWeChatEnabled)
                        return ischinaproduct ? HPBPChinaSocialLoginDevStagingClientId : HPBPSocialLoginStagingClientId;
                    else
                        return ischinaproduct ? HPBPNoSocialLoginDevStagingClientId : HPBPSocialLoginStagingClientId;
                // Dev ignores IsWeChatEnabled, so a "cn" country always gets the China dev/staging
                // ID.
                case ServerStack.Dev:
                    /*Since OCS-88829, all requests will redirect to http://localhost. 
                        * That means we will have same redirect Url no matter what is the client id used in the request.*/
                    return ischinaproduct ? HPBPChinaSocialLoginDevStagingClientId : HPBPSocialLoginDevClientId;
            }
        }
        #endregion

        #region BaseOAuthClient methods
        /// <summary>
        /// This is plain concatenation, so a trailing slash on HostUrl would produce a double
        /// slash.
        /// </summary>
        public override string GetAuthorizeUrl() => $"{HostUrl}{AUTHORIZE_REST_PATH}";
        public override string GetLogoutUrl() => $"{HostUrl}{LOGOUT_REST_PATH}";
        public override string HPBPAuthUrl() => $"{HPBPBaseUrl}{HPBP_AUTH_REST_PATH}";
        #endregion

        #region BaseOAuthClient Overrides
        /// <summary>
        /// The added text starts with "&amp;", so it relies on the base code URL already carrying a
        /// query string.
        /// </summary>
        public override string GetCodeUrl() => base.GetCodeUrl() + "&prompt=consent&theme_id=omen&remember_me=false";
        #endregion

        #region BaseOAuthClient Overrides
        public override AccountInfo GetAccountInfo() => _accountInfo;
        /// <summary>
        /// Exchanges a refresh token for a new token pair at the token endpoint. On success the
        /// current account, if any, takes the new tokens.
        /// </summary>
        public override bool RefreshToken(string rtoken)
        {
            HttpRequestBuilder sessionManagementTokenUrl = HPIDRequestBuidler(settingsManager.SessionManagementTokenUrl);
            // Both values are escaped, and a null becomes an empty string, so a missing token
            // still sends a request instead of throwing here.
            string body = "grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(rtoken ?? "") + "&client_id=" + Uri.EscapeDataString(ClientID ?? "");
            SessionMagrOAthResponse tokenResponse = HttpRequestHelper.PostData<SessionMagrOAthResponse>(sessionManagementTokenUrl, body, out HttpStatusCode responseCode);
            // A non-OK status, a missing body or an empty access_token all count as failure, and
            // each leaves the stored account untouched.
            if (responseCode != HttpStatusCode.OK || tokenResponse == null || string.IsNullOrEmpty(tokenResponse.access_token))
            {
                UNIFIEDEventSource.Log.Info($"HPID: Failed to refresh token. StatusCode: {responseCode}");
                return false;
            }
            // With no cached account, the new tokens are dropped, yet the method still reports
            // success.
            if (_accountInfo != null)
            {
                _accountInfo.Token = tokenResponse.access_token;
                _accountInfo.RefreshToken = tokenResponse.refresh_token;
            }
            return true;
        }
        public override bool GetToken()
        {
            // These are cleared first so that any early return leaves no stale account or
            // authenticated flag from an earlier login.
            IsAuthenticated = false;
            _accountInfo = null;
            HttpRequestBuilder sessionManagementTokenUrl = HPIDRequestBuidler(settingsManager.SessionManagementTokenUrl);
            // GetBodyString also resets RedirectUri from Port as a side effect.
            SessionMagrOAthResponse tokenResponse = HttpRequestHelper.PostData<SessionMagrOAthResponse>(sessionManagementTokenUrl, GetBodyString(), out HttpStatusCode responseCode);
            string errMsg = $"Failed to exchange AuthCode to get HPID Token. Error code: {responseCode}";
            // Only the status is checked. On failure, errMsg goes to the SetErrorToDefualtEvent
            // subscribers; the apiError text is built but not sent.
            if (responseCode != HttpStatusCode.OK)
            {
                string apiError = $"HPID: Failed to get token from code: {Code} StatusCode: {responseCode}";
                if (!string.IsNullOrEmpty(apiError)) ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>().GetEvent<Events.Internal.SetErrorToDefualtEvent>().Publish(errMsg);
                return false;
            }
            // One provider carries the new access and refresh tokens to both downloads below, and
            // it also supplies the tokens stored in AccountInfo.
            AuthProvider authProvider = new AuthProvider(tokenResponse.access_token, "Bearer", tokenResponse.refresh_token, true);
            HttpRequestBuilder sessionManagementUserInfoUrl = HPIDRequestBuidler(settingsManager.SessionManagementUserInfoUrl);
            sessionManagementUserInfoUrl.AuthProvider = authProvider;
            SessionMagrUserInfoResponse sessionMagrResponse = HttpRequestHelper.DownloadType<SessionMagrUserInfoResponse>(sessionManagementUserInfoUrl, out responseCode);
            // This message is built from the user-info status before the gamer-handle download
            // overwrites responseCode.
            errMsg = $"Failed to get user info after exchanging auth code. Error code: {responseCode}";
            HttpRequestHelper.IdentifyClientId(tokenResponse.access_token);
            HttpRequestBuilder gamerhandleAndAvatarUrl = HPIDRequestBuidler(settingsManager.GamerHandleAvatarInfoUrl);
            gamerhandleAndAvatarUrl.AuthProvider = authProvider;
            SessionMagrUserInfoResponse gamerHandleAndAvatarResponse = HttpRequestHelper.DownloadType<SessionMagrUserInfoResponse>(gamerhandleAndAvatarUrl, out responseCode);

            // Gamer handle and avatar fields come from a second endpoint. They replace the
            // user-info values only when both calls returned a body, so if the second call fails,
            // the user-info values stay.
            if (gamerHandleAndAvatarResponse != null&&sessionMagrResponse!=null)
            {
                sessionMagrResponse.GamerHandle = gamerHandleAndAvatarResponse.GamerHandle;
                sessionMagrResponse.GamerHandleUpdateCount = gamerHandleAndAvatarResponse.GamerHandleUpdateCount;
                sessionMagrResponse.AvatarId = gamerHandleAndAvatarResponse.AvatarId;
                sessionMagrResponse.AvatarName = gamerHandleAndAvatarResponse.AvatarName;
            }


            if (sessionMagrResponse != null)
            {

                // An empty UserId leaves IsAuthenticated false, yet the method still builds the
                // account and returns true.
                IsAuthenticated = !string.IsNullOrEmpty(sessionMagrResponse.UserId);
                // Nulls become empty strings, so the cached AccountInfo never holds null for these
                // four fields.
                if (sessionMagrResponse.GamerHandle == null)
                    sessionMagrResponse.GamerHandle = "";
                if (sessionMagrResponse.AvatarId == null)
                    sessionMagrResponse.AvatarId = "";
                if (sessionMagrResponse.AvatarName == null)
                    sessionMagrResponse.AvatarName = "";
                if (sessionMagrResponse.GamerHandleUpdateCount == null)
                    sessionMagrResponse.GamerHandleUpdateCount = "";

                _accountInfo = new AccountInfo(authProvider.GetToken(), authProvider.GetRefreshToken(), sessionMagrResponse.UserId,
                    sessionMagrResponse.Email, sessionMagrResponse.givenName, sessionMagrResponse.familyName, sessionMagrResponse.GamerHandle, sessionMagrResponse.GamerHandleUpdateCount, sessionMagrResponse.AvatarId, sessionMagrResponse.AvatarName, sessionMagrResponse.IdentityProvider);
                return true;

            }
            else
            {
                // This branch runs when the user-info download returned no body; the published
                // text is errMsg.
                string apiError = $"HPID: Failed to get UserInfo: {responseCode}";

                if (!string.IsNullOrEmpty(apiError)) ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>().GetEvent<Events.Internal.SetErrorToDefualtEvent>().Publish(errMsg);

                return false;
            }
        }
        /// <summary>
        /// Unlike GetToken, this method leaves _accountInfo and IsAuthenticated alone. It builds a
        /// fresh AccountInfo, saves it through AppServiceHelper unless enableAppServiceSave is
        /// false, and returns null when user info is unavailable. The null-to-empty cleanup done in
        /// GetToken is not done here.
        /// </summary>
        public override async Task<AccountInfo> GetUserManagementInfo(string token, bool enableAppServiceSave = true)
        {
            string apiError = string.Empty;

            // The access token comes from the caller, while the refresh token is read from the app
            // service.
            string refreshToken= await AppServiceHelper.GetRefreshToken();
            AuthProvider authProvider = new AuthProvider(token, "Bearer", refreshToken, false);
            HttpRequestBuilder sessionManagementUserInfoUrl = HPIDRequestBuidler(settingsManager.SessionManagementUserInfoUrl);
            sessionManagementUserInfoUrl.AuthProvider = authProvider;
            SessionMagrUserInfoResponse sessionMagrResponse = HttpRequestHelper.DownloadType<SessionMagrUserInfoResponse>(sessionManagementUserInfoUrl, out HttpStatusCode responseCode);

            HttpRequestBuilder gamerhandleAndAvatarUrl = HPIDRequestBuidler(settingsManager.GamerHandleAvatarInfoUrl);
            gamerhandleAndAvatarUrl.AuthProvider = authProvider;
            SessionMagrUserInfoResponse gamerHandleAndAvatarResponse = HttpRequestHelper.DownloadType<SessionMagrUserInfoResponse>(gamerhandleAndAvatarUrl, out responseCode);

            // This is the same merge as in GetToken: gamer-handle fields override only when both
            // replies exist.
            if (gamerHandleAndAvatarResponse != null && sessionMagrResponse != null)
            {
                sessionMagrResponse.GamerHandle = gamerHandleAndAvatarResponse.GamerHandle;
                sessionMagrResponse.GamerHandleUpdateCount = gamerHandleAndAvatarResponse.GamerHandleUpdateCount;
                sessionMagrResponse.AvatarId = gamerHandleAndAvatarResponse.AvatarId;
                sessionMagrResponse.AvatarName = gamerHandleAndAvatarResponse.AvatarName;
            }


            if (sessionMagrResponse != null)
            {
                AccountInfo accountInfo = new AccountInfo(token, authProvider.GetRefreshToken(), sessionMagrResponse.UserId,
                   sessionMagrResponse.Email, sessionMagrResponse.givenName, sessionMagrResponse.familyName, sessionMagrResponse.GamerHandle, sessionMagrResponse.GamerHandleUpdateCount, sessionMagrResponse.AvatarId, sessionMagrResponse.AvatarName, sessionMagrResponse.IdentityProvider);
                // Callers that only compare current values pass false, so the stored account is
                // written only by reads made after a successful update.
                if (enableAppServiceSave)
                    await AppServiceHelper.SetAccountInfo(accountInfo);
                return accountInfo;
            }
            else
            {
                apiError = $"HPID: Failed to get UserInfo: {responseCode}";
                return null;
            }
        }

        /// <summary>
        /// Sends only the gamer handle and UI language, without comparing them with the current
        /// value as SetUserManagementInfo does. It returns an empty SetUserInfoResponse when the
        /// user cannot be read, and it sets sessionMgrResult and AccountData only on an OK reply.
        /// </summary>
        public async Task<SetUserInfoResponse> SetUserGamerHandle(String gamerHandle)
        {
            // Both reads start before the await, so they run concurrently. Result is read only
            // after WhenAll finishes, so it does not block.
            var tokenTask = AppServiceHelper.GetLoginStatus();
            var refreshTokenTask = AppServiceHelper.GetRefreshToken();
            var tasks = new[] { tokenTask, refreshTokenTask };
            await Task.Run(async () => await Task.WhenAll(tasks).ConfigureAwait(false));
            var token = tokenTask.Result;
            var refreshToken = refreshTokenTask.Result;
            // Serializes to JSON such as {"gamerHandle":"name","language":"en-US"}, where the
            // language is the current UI culture name.
            dynamic ghAvatarpayload = new {
                gamerHandle = gamerHandle,
                language = CultureInfo.CurrentUICulture.Name
            };

            AuthProvider authProvider = new AuthProvider(token, "Bearer", refreshToken, false);
            HttpStatusCode responseCode;
            string body = "";
            SetUserInfoResponse setUserInfoResponse = new SetUserInfoResponse();

            // This read does not save; a null result ends the call before any PATCH is sent.
            var user = await GetUserManagementInfo(token, false);
            if (user == null)
            {
                return setUserInfoResponse;
            }

            body = Newtonsoft.Json.JsonConvert.SerializeObject(ghAvatarpayload);
            HttpRequestBuilder sessionManagementGhAvatarInfoUpdateUrl = HPIDRequestBuidler(settingsManager.GamerHandleAvatarUpdateInfoUrl);
            sessionManagementGhAvatarInfoUpdateUrl.AuthProvider = authProvider;
            object sessionManagementGhAvatarInfoUpdateResponse = HttpRequestHelper.PatchData<object>(sessionManagementGhAvatarInfoUpdateUrl, body, out responseCode);
            // The reply body is recorded whatever the status turns out to be.
            setUserInfoResponse.sessionMgrResponseBody = Newtonsoft.Json.JsonConvert.SerializeObject(sessionManagementGhAvatarInfoUpdateResponse);

            if (responseCode == HttpStatusCode.OK)
            {
                setUserInfoResponse.sessionMgrResult = true;
                // This read saves, so the stored account reflects the new handle.
                user = await GetUserManagementInfo(token);
                setUserInfoResponse.AccountData = user;
                // The notification is not awaited; it runs in the background, and its failure does
                // not reach this method's caller.
                Task.Run(async () => await AppServiceHelper.AccountUpdateNotification().ConfigureAwait(false));
            }
            else
            {
                UNIFIEDEventSource.Log.Error(string.Format("SetUserGamerHandle: Token Refresh Failed. Status:{0}", responseCode));
            }


            return setUserInfoResponse;
        }
        /// <summary>
        /// Compares each argument with the current account and sends at most two PATCH requests:
        /// name and email to the user-info update endpoint, and gamer handle and avatar to the
        /// gamer-handle endpoint. Result/ResponseBody and sessionMgrResult/sessionMgrResponseBody
        /// record the two requests separately. AccountData holds the account read after the last
        /// successful one.
        /// </summary>
        public override async Task<SetUserInfoResponse> SetUserManagementInfo(string token, string givenName, string familyName, string emailAddress,string gamerHandle,string avatarId)
        {
            bool accountUpdate = false;
            string body = "";
            bool ghAvatarUpdate = false, fnLnEmailUpdate = false;
            SetUserInfoResponse setUserInfoResponse = new SetUserInfoResponse();
            string apiError = string.Empty;
            // ExpandoObject lets only the changed fields be added, so the JSON carries just those
            // keys. For example, changing only the last name to "B" sends {"last_name":"B"}.
            dynamic payload = new ExpandoObject();
            dynamic ghAvatarpayload = new ExpandoObject();
            HttpStatusCode responseCode;
            var refreshToken = await AppServiceHelper.GetRefreshToken();
            AuthProvider authProvider = new AuthProvider(token, "Bearer", refreshToken, false);
            // This read does not save. A null user returns an empty response before any request is
            // made.
            var user = await GetUserManagementInfo(token,false);
            if (user == null)
            {
                return setUserInfoResponse;
            }
            #region Compare and set variables
            if (user.FirstName != givenName)
            {
                payload.first_name = givenName;
                fnLnEmailUpdate = true;
            }
            if (user.LastName != familyName)
            {
                payload.last_name = familyName;
                fnLnEmailUpdate = true;
            }
            // The email argument is compared with the account's UserName.
            if (user.UserName != emailAddress)
            {
                payload.email = emailAddress;
                fnLnEmailUpdate = true;
            }
            // A null stored handle counts as "", so passing "" for an account with no handle sends
            // no update.
            if (user.GamerHandle == null)
                user.GamerHandle = "";
            if (user.GamerHandle != gamerHandle)
            {
                ghAvatarpayload.gamerHandle = gamerHandle;
                // The language is sent only with a gamer-handle change; an avatar-only change
                // sends just avatarId.
                ghAvatarpayload.language = CultureInfo.CurrentUICulture.Name;
                ghAvatarUpdate = true;

            }
            if (user.AvatarId == null)
                user.AvatarId = "";
            if (user.AvatarId != avatarId)
            {
                ghAvatarpayload.avatarId = avatarId;
                ghAvatarUpdate = true;
            }
            #endregion
            // The two requests are independent: a failure here does not stop the gamer-handle
            // update below.
            if (fnLnEmailUpdate)
            {
                body = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
                HttpRequestBuilder sessionManagementUpdateUserInfoUrl = HPIDRequestBuidler(settingsManager.SessionManagementUpdateUserInfoUrl);
                sessionManagementUpdateUserInfoUrl.AuthProvider = authProvider;
                object sessionManagementUpdateUserInfoResponse = HttpRequestHelper.PatchData<object>(sessionManagementUpdateUserInfoUrl, body, out responseCode);
                setUserInfoResponse.ResponseBody = Newtonsoft.Json.JsonConvert.SerializeObject(sessionManagementUpdateUserInfoResponse);

                // A non-OK status leaves Result false and AccountData unchanged, but ResponseBody
                // still holds the reply.
                if (responseCode == HttpStatusCode.OK)
                {
                    setUserInfoResponse.Result = true;
                    user = await GetUserManagementInfo(token);
                    setUserInfoResponse.AccountData = user;
                    accountUpdate = true;
                }
               
            }
            if (ghAvatarUpdate)
            {
                body = Newtonsoft.Json.JsonConvert.SerializeObject(ghAvatarpayload);
                HttpRequestBuilder sessionManagementGhAvatarInfoUpdateUrl = HPIDRequestBuidler(settingsManager.GamerHandleAvatarUpdateInfoUrl);
                sessionManagementGhAvatarInfoUpdateUrl.AuthProvider = authProvider;
                object sessionManagementGhAvatarInfoUpdateResponse = HttpRequestHelper.PatchData<object>(sessionManagementGhAvatarInfoUpdateUrl, body, out responseCode);
                setUserInfoResponse.sessionMgrResponseBody = Newtonsoft.Json.JsonConvert.SerializeObject(sessionManagementGhAvatarInfoUpdateResponse);

                if (responseCode == HttpStatusCode.OK)
                {
                    setUserInfoResponse.sessionMgrResult = true;
                    // A successful second request re-reads and saves the account again, so
                    // AccountData reflects both changes.
                    user = await GetUserManagementInfo(token);
                    setUserInfoResponse.AccountData = user;
                    accountUpdate = true;
                }
            }

            // Notifies once if either request succeeded.
            if (accountUpdate){

                Task.Run(async () => await AppServiceHelper.AccountUpdateNotification().ConfigureAwait(false));
                
            }

            return setUserInfoResponse;
        }

        /// <summary>
        /// Waits on both tokens the same way as SetUserGamerHandle. It then replaces the shared
        /// metadata list with the download result, which may be null if the download failed.
        /// </summary>
        public override async Task GetAvatarImageMetadata()
        {
            HttpRequestBuilder avatarImageMetadataUrl = HPIDRequestBuidler(settingsManager.AvatarImageMetadataUrl);
            var tokenTask = AppServiceHelper.GetLoginStatus();
            var refreshTokenTask = AppServiceHelper.GetRefreshToken();
            var tasks = new[] { tokenTask, refreshTokenTask };
            await Task.Run(async () => await Task.WhenAll(tasks).ConfigureAwait(false));
            var token = tokenTask.Result;
            var refreshToken = refreshTokenTask.Result;
            AuthProvider authProvider = new AuthProvider(token, "Bearer", refreshToken, false);
            avatarImageMetadataUrl.AuthProvider = authProvider;
            AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas = HttpRequestHelper.DownloadType<List<AvatarImageMetadata>>(avatarImageMetadataUrl, out _);

            // The CDN host is taken from the first metadata entry; a failed or empty download
            // leaves the host as it was.
            if (AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas?.Count > 0)
                store.CloudfrontUrl = AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[0].GlobalHost;
        }


        public string GetBodyString()
        {

            RedirectUri = $"http://localhost:{Port}/login";

            StringBuilder body = new StringBuilder();
            body.Append("grant_type").Append("=").Append("authorization_code").Append("&");
            body.Append("code").Append("=").Append(Code).Append("&");
            body.Append("client_id").Append("=").Append(ClientID).Append("&");
            body.Append("redirect_uri").Append("=").Append(RedirectUri);
            return body.ToString();
        }

        /*
         * The following method will be used to build HttpRequestBuilder object,  with required info by OCC Cloud.
         *  OCC Cloud service needs an object with authorization token and the list of custom headers for security reasons hence this method.
         *  */
        internal HttpRequestBuilder HPIDRequestBuidler(OCCCloudUrl occCloudUrl)
        {
            HttpRequestBuilder requestHelper;
            string endpoint = occCloudUrl.URL;

            string tenantId = "";

            // This separate store instance decides the tenant, so the tenant follows the store's
            // current stack rather than any stack argument given to the constructor.
            CommonStore store = new CommonStore();
            // Example: Production gives "omencc-prod", and any stack outside the three named ones
            // falls back to the staging tenant.
            switch (store.CurrentServerStack)
            {
                case ServerStack.Dev:
                    tenantId = "omencc-dev";
                    break;
                case ServerStack.Staging:
                    tenantId = "omencc-stg";
                    break;
                case ServerStack.Production:
                    tenantId = "omencc-prod";
                    break;
                default:
                    tenantId = "omencc-stg";
                    break;
            }

            // Endpoints are matched by comparing URL strings with the settings. The two update
            // endpoints and the validation endpoint take JSON; all others, including the token and
            // user-info endpoints, take form encoding.
            if (occCloudUrl.URL.Equals(settingsManager.SessionManagementUpdateUserInfoUrl.URL)
                || occCloudUrl.URL.Equals(settingsManager.GamerHandleAvatarUpdateInfoUrl.URL)
                || occCloudUrl.URL.Equals(settingsManager.SessionManagementGamerHandleValidationUrl.URL))
            {
                requestHelper = new HttpRequestBuilder
                {
                    Endpoint = endpoint,
                    ContentType = "application/json"
                };
            }
            else
            {
                requestHelper = new HttpRequestBuilder
                {
                    Endpoint = endpoint,
                    ContentType = "application/x-www-form-urlencoded"
                };
            }

            // Only the user-info read and update endpoints get the tenant header.
            if(occCloudUrl.URL.Equals(settingsManager.SessionManagementUserInfoUrl.URL) || occCloudUrl.URL.Equals(settingsManager.SessionManagementUpdateUserInfoUrl.URL))
            {
                requestHelper.Headers = new WebHeaderCollection
                {
                    {"X-HPBP-Tenant-ID", tenantId}
                };
            }
            // The gamer-handle read and update endpoints get a Version header from the URL
            // setting. Each block assigns a new collection, so a URL matching both blocks would
            // keep only the Version header.
            if (occCloudUrl.URL.Equals(settingsManager.GamerHandleAvatarInfoUrl.URL) || occCloudUrl.URL.Equals(settingsManager.GamerHandleAvatarUpdateInfoUrl.URL))
            {
                requestHelper.Headers = new WebHeaderCollection
                {
                    { "Version", occCloudUrl.Version }
                };
            }
            return requestHelper;
        }

        /// <summary>
        /// Example: a token URL of ".../token" with ClientID "abc" gives ".../token/abc". GetToken
        /// and RefreshToken post to the URL without this suffix.
        /// </summary>
        public override string GetTokenUrl() => settingsManager.SessionManagementTokenUrl.URL + "/" + ClientID;

        /// <summary>
        /// Asks the server to check the handle against the selected rules. A null result means the
        /// server answered OK; any other status returns the reply read as GamerHandleErrorResponse.
        /// </summary>
        public async Task<GamerHandleErrorResponse> GamerHandleValidation(Boolean checkUniqueness,Boolean checkLength,Boolean checkProfanity,String gamerHandle)
        {
            dynamic payload = new ExpandoObject();
            payload.checkUniqueness = checkUniqueness;
            payload.checkLength = checkLength;
            payload.checkProfanity = checkProfanity;
            payload.gamerHandle = gamerHandle;
            // The UI culture name travels with the handle, as in the update payloads.
            payload.language = CultureInfo.CurrentUICulture.Name;
            string body = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
            var tokenTask = AppServiceHelper.GetLoginStatus();
            var refreshTokenTask = AppServiceHelper.GetRefreshToken();
            var tasks = new[] { tokenTask, refreshTokenTask };
            await Task.Run(async () => await Task.WhenAll(tasks).ConfigureAwait(false));
            var token = tokenTask.Result;
            var refreshToken = refreshTokenTask.Result;
            AuthProvider authProvider = new AuthProvider(token, "Bearer", refreshToken, false);
            
            HttpRequestBuilder sessionManagementGamerHandleValidationUrl = HPIDRequestBuidler(settingsManager.SessionManagementGamerHandleValidationUrl);
            sessionManagementGamerHandleValidationUrl.AuthProvider = authProvider;
            HttpStatusCode responseCode;
            var response = HttpRequestHelper.PostData<object>(sessionManagementGamerHandleValidationUrl, body, out responseCode);
            // The untyped reply is round-tripped through JSON to map it onto
            // GamerHandleErrorResponse. This runs before the status check, so it also runs on
            // success, where the result is discarded.
            GamerHandleErrorResponse errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GamerHandleErrorResponse>(Newtonsoft.Json.JsonConvert.SerializeObject(response));
            if (responseCode == HttpStatusCode.OK)
            {
                return null;
            }
            else
                return errorResponse;
        }

        #endregion Over-ridden
    }
}
