using Newtonsoft.Json;

namespace IXVEVO.UnifiedLogin.OAuth
{
    /// <summary>
    /// POCO for the response to a full login flow request
    /// </summary>
    public class HpbpAuthUrlInfoResponse
    {
        /// <summary>
        /// Json.NET binds through the AuthUrl property's attribute, so this backing field needs
        /// none. A response without "authUrl" leaves it null.
        /// </summary>
        private string authUrl;

        /// <summary>
        /// The URL generated from the full login flow request. It defines the session Client, Scopes, and redirect.
        /// </summary>
        [JsonProperty("authUrl")]
        public string AuthUrl
        {
            get { return authUrl; }
            set
            {
                authUrl = value;
            }
        }
    }

    /// <summary>
    /// POCO for the response from the Isen token exchange service
    /// </summary>
    public class IsenTokenExchangeResponse
    {
        [JsonProperty("accessToken")] // JSON may have acccessToken, so we specify to be safe
        public string accessToken { get; set; }

        [JsonProperty("refreshToken")]
        public string refreshToken { get; set; }

        /// <summary>
        /// The lifetime arrives as a string, so callers must parse it before computing an expiry
        /// time.
        /// </summary>
        [JsonProperty("expires_in")]
        public string expires_in { get; set; }

    }

    /// <summary>
    /// Email holder
    /// </summary>
    public class Email
    {
        /// <summary>
        /// These properties carry no JsonProperty attributes, so their names are the JSON keys;
        /// renaming one changes the key Json.NET reads.
        /// </summary>
        public bool account_recovery { get; set; }
        public string email { get; set; }
        public bool primary { get; set; }
        public bool verified { get; set; }
    }

    /// <summary>
    /// POCO for the response from the /users/info API service
    /// </summary>
    public class SessionMagrUserInfoResponse
    {
        private string identityProvider;

        /// <summary>
        /// These are public fields, not properties. Json.NET binds them through the attribute
        /// names, so the C# names can change but the attribute strings must match the service.
        /// </summary>
        [JsonProperty("user_id")]
        public string UserId;

        [JsonProperty("email")]
        public string Email;

        [JsonProperty("first_name")]
        public string givenName;

        [JsonProperty("last_name")]
        public string familyName;

        // Identity Provider info
        [JsonProperty("hpid_idp_type")]
        public string IdentityProvider
        {
            get { return identityProvider; }
            set
            {
                identityProvider = value;
            }
        }

        // Omen specific fields
        [JsonProperty("gamerHandle")]
        private string gamerHandle;

        [JsonProperty("gamerHandleUpdateCount")]
        private string gamerHandleUpdateCount;

        [JsonProperty("avatarId")]
        private string avatarId;

        [JsonProperty("avatarName")]
        private string avatarName;

        /// <summary>
        /// These public properties read the private fields that Json.NET fills through their
        /// attributes, so service values show up here without a second mapping.
        /// </summary>
        public string AvatarId
        {
            get { return avatarId; }
            set
            {
                avatarId = value;
            }
        }

        public string AvatarName
        {
            get { return avatarName; }
            set
            {
                avatarName = value;
            }
        }

        public string GamerHandle
        {
            get { return gamerHandle; }
            set
            {
                gamerHandle = value;
            }
        }

        /// <summary>
        /// This is a count held as text; parse it before comparing it numerically.
        /// </summary>
        public string GamerHandleUpdateCount
        {
            get { return gamerHandleUpdateCount; }
            set
            {
                gamerHandleUpdateCount = value;
            }
        }
    }

    /// <summary>
    /// Error information returned by service calls to the Session Magr API
    /// </summary>
    public class SessionErrorResponse
    {
        private string _ErrorCode;

        [JsonProperty("errorCode")]
        public string ErrorCode
        {
            get { return _ErrorCode; }
            set { _ErrorCode = value; }
        }

        private string _Message;

        [JsonProperty("message")]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
    }

    /// <summary>
    /// Error information returned by Session Magr GamerHandle/Register endpoint
    /// </summary>
    public class GamerHandleErrorResponse : SessionErrorResponse
    {
        private string[] _autoSuggestions;

        /// <summary>
        /// The singular JSON name maps to an array, which is null when the response has no
        /// suggestions. errorCode and message are inherited, so one deserialization fills all
        /// three.
        /// </summary>
        [JsonProperty("autoSuggestion")]
        public string[] AutoSuggestion
        {
            get { return _autoSuggestions; }
            set { _autoSuggestions = value; }
        }
    }
}
