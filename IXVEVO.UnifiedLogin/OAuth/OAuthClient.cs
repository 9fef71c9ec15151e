/*
 * Defines the base for OAuth 2.0 authorization-code clients that sign in through a local loopback
 * redirect, plus the result type returned when user profile data is saved. A concrete client
 * supplies the endpoint URLs and the token, profile and avatar calls, while the base builds the
 * authorize URL and checks the redirect that comes back. GetCodeUrl must run before
 * HandleRedirect, because building the URL is what sets RedirectUri from Port, and HandleRedirect
 * matches incoming URIs against it. The State made at construction is sent out in the URL and must
 * come back unchanged for a code to be accepted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Web;
using System.IO;
using System.Windows;
using IXVEVO.UnifiedLogin.Services;
using Newtonsoft.Json.Linq;
using IXVEVO.UnifiedLogin.Utilities;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Utility;
using System.Security.Cryptography;
using System.CodeDom.Compiler;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using CommonServiceLocator;
using Newtonsoft.Json.Serialization;
using XamlAnimatedGif;
using System.Windows.Media.Animation;
using Prism;
using System.Windows.Input;

namespace IXVEVO.UnifiedLogin.OAuth
{
    /// <summary>
    /// Carries the outcome of saving user profile data, with the Result/ResponseBody pair and the
    /// sessionMgrResult/sessionMgrResponseBody pair reporting success separately.
    /// </summary>
    public class SetUserInfoResponse
    {
        public Boolean Result { get; set; }
        public string ResponseBody { get; set; }
        public AccountInfo AccountData { get; set; }

        public Boolean sessionMgrResult { get; set; }
        public string sessionMgrResponseBody { get; set; }

        /// <summary>
        /// Starts as a failure with empty bodies and no account data, so a caller that returns
        /// early still hands back a readable, unsuccessful result.
        /// </summary>
        public SetUserInfoResponse()
        {
            Result = false;
            ResponseBody = "";
            sessionMgrResult = false;
            sessionMgrResponseBody = "";
            AccountData = null;
        }
    }

    /// <summary>
    /// Leading characters in extraChars are trimmed from query keys in HandleRedirect, so the '?'
    /// that starts the first pair does not stop it matching "code" or "state".
    /// </summary>
    public  abstract class BaseOAuthClient
    {
        // ------ Object Properties -------
        protected static readonly char[] extraChars = { '?', '&', '=', '#' };

        // Providers api client Id
        public String ClientID { get; set; }
        public virtual string LanguageCode { get; set; } = "en";

        // Providers Secret
        public string Secret { get; set; }
        public string HostUrl { get; set; }
        public string HPBPBaseUrl { get; set; }
        public string TokenUrl { get; set; }
        // Callback URL
        public virtual string RedirectUri { get; set; }

        // Providers Scope
        public String Scope { get; set; }

        public String Nonce { get; set; }

        // Code        
        public virtual string Code { get; set; }

        
        // Date Properties
        public DateTime IssueDateUtc { get; set; }
        public DateTime ExpirationUtc { get; set; }




        public ISet<String> Key;

        /// <summary>
        /// Loopback port of the redirect listener; GetEncodedRedirectUrl folds it into RedirectUri.
        /// </summary>
        public virtual int Port { get; set; }

        public bool IsAuthenticated { get; set; }

        public virtual String State { get; set; }
        

        public BaseOAuthClient()
        {
            
            Nonce = "1234";
            // A fresh random State per instance is what HandleRedirect later requires the returned
            // state to equal.
            State = NewState();

        }

        /// <summary>
        /// Turns 16 cryptographically random bytes into 32 lowercase hex characters; for example,
        /// bytes 0A FF become "0A-FF" from BitConverter, then "0aff".
        /// </summary>
        private static string NewState()
        {
            byte[] bytes = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        protected void ValidateProperty(String propertyToValidate, String propertyName)
        {
            // IsNullOrWhiteSpace already covers null and empty, so any blank value throws.
            if (String.IsNullOrEmpty(propertyToValidate) || String.IsNullOrWhiteSpace(propertyToValidate))
            {
                throw new ArgumentNullException(propertyName + " cannot be null, empty or whitespace ");
            }
        }

        /// <summary>
        /// Only the code type yields a URL; token and any other value give an empty string.
        /// </summary>
        public string GetOAuth20Url(OAuthURLType oAuthURLType)
        {
            switch (oAuthURLType)
            {
                case OAuthURLType.code: return GetCodeUrl();
                case OAuthURLType.token: return string.Empty;
                default: return string.Empty;
            }
        }
        
        
        public abstract bool GetToken();
        public abstract bool RefreshToken(string rtoken);
        public abstract string GetAuthorizeUrl();
        public abstract string GetTokenUrl();
        /// <summary>
        /// Calling this also resets RedirectUri through GetEncodedRedirectUrl; with Port 5000 the
        /// redirect parameter reads http%3a%2f%2flocalhost%3a5000%2flogin. Scope and State go in
        /// unencoded, and state and locale are added only when non-empty.
        /// </summary>
        public virtual string GetCodeUrl()
        {
            // Format query and encode url;
            string url = GetAuthorizeUrl() + "?response_type=code" + "&client_id=" + HttpUtility.UrlEncode(this.ClientID) + "&redirect_uri=" + GetEncodedRedirectUrl() + "&scope=" + Scope;
            if (!string.IsNullOrEmpty(State))
            {
                url += "&state=" + State;
            }
            if (!string.IsNullOrEmpty(LanguageCode))
            {
                url += "&locale=" + LanguageCode;
            }
            

            return url;
        }
        
        

        public virtual bool HandleRedirect(Uri navigatingUri)
        {
            {
                bool ret = false;
                // Only URIs whose scheme, host, port and path equal RedirectUri are examined; any
                // other navigation returns false.
                if (navigatingUri.GetLeftPart(UriPartial.Path) == RedirectUri)
                {
                    // Query keeps its leading '?', so "?code=abc&state=9f" splits into "?code=abc"
                    // and "state=9f".
                    string[] query = navigatingUri.Query.Split('&');
                    // Stamped as soon as the path matches, even if the code is then rejected.
                    IssueDateUtc = DateTime.UtcNow;
                    string returnedCode = null;
                    string returnedState = null;
                    foreach (string pair in query)
                    {
                        string[] keyValuePair = pair.Split('=');
                        // Pairs without '=' are skipped, and only the text between the first and
                        // second '=' is taken as the value.
                        if (keyValuePair.Length >= 2)
                        {
                            string key = keyValuePair[0].TrimStart(extraChars);
                            string value = keyValuePair[1];

                            if (key == "code")
                            {
                                returnedCode = value;
                            }
                            else if (key == "state")
                            {
                                // State is URL-decoded before comparison, while the code is stored
                                // exactly as received.
                                returnedState = HttpUtility.UrlDecode(value);
                            }
                           
                            
                        }
                    }

                    // Accepts when a code came back and either no State is set or the returned
                    // state matches it ordinally; a missing state fails whenever State is set.
                    if (returnedCode != null &&
                        (string.IsNullOrEmpty(State) || string.Equals(returnedState, State, StringComparison.Ordinal)))
                    {
                        Code = returnedCode;
                        ret = true;
                    }
                }

                return ret;
            }
        }

        public void SetAuthCode(string code)
        {
            Code = code;
        }

        public void SetPort(int port)
        {
            Port = port;
        }

        /// <summary>
        /// Rebuilds RedirectUri from the current Port on every call, so a port set through SetPort
        /// takes effect the next time a URL is built.
        /// </summary>
        public string GetEncodedRedirectUrl()
        {
            RedirectUri = string.Format("http://localhost:{0}/login", Port);
            return HttpUtility.UrlEncode(RedirectUri);
        }

        public virtual string GetLogoutUrl()
        {
            return null;
        }

        public abstract System.Threading.Tasks.Task<SetUserInfoResponse> SetUserManagementInfo(string token,string firstName,string lastName,string emailAddress,string gamerHandle, string avatarId);
        
        public virtual Task<AccountInfo> GetUserManagementInfo(string token,bool enableAppServiceSave)
        {
            return null;
        }

        public virtual string HPBPAuthUrl()
        {
            return null;
        }

        public abstract AccountInfo GetAccountInfo();

        public abstract System.Threading.Tasks.Task GetAvatarImageMetadata();
        
    }


}
