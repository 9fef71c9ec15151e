/*
 * Gathers the login code's shared values: the pieces of the OAuth endpoints, default scope and
 * redirect, status strings, message and user-data keys, event target names, response codes, retry
 * and port numbers, and window sizes, plus a nested JSON response model. GetLoginUrl and
 * GetTokenUrl build endpoints by appending a path constant to the server base. The response class
 * is filled by Newtonsoft.Json through its JsonProperty names. Nothing here holds state, and every
 * value except three static readonly strings is a compile-time constant.
 */
using Newtonsoft.Json;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class ConstantsUnifiedLogin
    {
        /// <summary>
        /// The base ends with a slash, so the path constants carry none; a path starting with a
        /// slash would produce a double slash in the joined URL.
        /// </summary>
        public const string HPID_ALPHA_SERVER = "https://directory.qa.id.example/directory/v1/oauth/";
        public const string HPID_ALPHA_LOGIN_URL_PATH = "authorize";
        public const string HPID_ALPHA_TOKEN_URL_PATH = "Token";

        /// <summary>
        /// Joins the constants at run time, but both are const, so the result never varies between
        /// calls.
        /// </summary>
        public static string GetLoginUrl()
        {
            return HPID_ALPHA_SERVER + HPID_ALPHA_LOGIN_URL_PATH;
        }

        public static string GetTokenUrl()
        {
            return HPID_ALPHA_SERVER + HPID_ALPHA_TOKEN_URL_PATH;
        }

        // Authentication
        public const string REDIRECT_URL = "http://localhost:8080/login";
        /// <summary>
        /// Scope values are joined by '+' rather than spaces, so the string can go into a query
        /// unchanged.
        /// </summary>
        public const string DEFAULT_SCOPE = "openid+myProfile+offline_access";

        /// <summary>
        /// Status strings are compared by value, so changing one changes what every reader of it
        /// expects.
        /// </summary>
        public const string STATUS_LOADING = "LOADING";
        public const string STATUS_LOGGED_IN = "LOGGED_IN";
        public const string STATUS_LOGIN_FAILED = "LOGIN_FAILED";
        public const string STATUS_LOGIN_ERROR = "LOGIN_ERROR";
        /// <summary>
        /// Static readonly rather than const, so other assemblies read this value at run time
        /// instead of copying it in at compile time.
        /// </summary>
        public static readonly string GA_LOGIN_EXCEPTION = "HPIDLoginException";

        public const string OMENCC_PROTOCOL = "omenapplication:";
        public const string SPECTATE_PROTOCOL = "spectate://";

        // account management
        public const string ACCOUNT_MANAGEMENT = "account";
        /// <summary>
        /// A const built from another const is folded at compile time, so this equals the prefix
        /// followed by ACCOUNT_MANAGEMENT.
        /// </summary>
        public const string ACCOUNT_PROTOCOL = "omencommandcenter://" + ACCOUNT_MANAGEMENT;
        public const string HP_LOGIN = "HPLogin";
        public const string GOOGLE_LOGIN = "GoogleLogin";
        public const string FACEBOOK_LOGIN = "FacebookLogin";
        public const string SIGN_UP = "signUp";
        public const string SIGN_OUT = "signOut";
        public const string FAILED = "failed";

        // messages
        public const string STATUS = "Status";
        public const string MESSAGE = "Message";
        public const string TYPE = "Type";
        public const string TARGET = "Target";

        // endpoints
        public const string REGISTER = "Register";
        public const string REQUEST = "Request";

        // messages
        public const string LOGIN_STATUS = "LOGIN_STATUS";

        // status 
        public const string LOGGED_IN = "loggedIn";
        public const string LOGGED_OUT = "loggedOut";


        // user data type
        public const string SESSION_TOKEN = "SESSION_TOKEN";
        public const string REFRESHTOKEN = "REFRESHTOKEN";
        public const string USERINFO = "USERINFO";
        public const string USERID = "USERID";
        public const string FIRSTNAME = "FIRSTNAME";
        public const string LASTNAME = "LASTNAME";
        public const string EMAIL = "EMAIL";
        public const string GAMERHANDLE = "GAMERHANDLE";
        public const string GAMERHANDLEUPDATECOUNT = "GAMERHANDLEUPDATECOUNT";
        public const string IDENTITYISSUER = "IDENTITYISSUER";
        
        // user info field
        public const string USERINFO_FIELD = "USERINFO_FIELD";
        public const string ALL_USERINFO = "ALL_USERINFO";

        // responses \ arguments
        public const string RESPONSE_CODE_OK = "200";
        public const string REGISTER_LOGIN_RESPONSE_CODE_OK = "204";
        public const string EMPTY_STRING = "";

        // stack target
        public const string STACK_STATUS_TARGET = "STACKSTATUS";

        public const string WECHAT_STATUS_TARGET = "WECHATSTATUS";

        // friends toggle target
        public const string FRIENDS_TOGGLE_TARGET = "FRIENDSTOGGLE";

        // country code target
        public const string COUNTRY_CODE_TARGET = "COUNTRYCODE";
        public const string DEFAULT_COUNTRY_CODE = "us";




        // module target
        public const string MODULE_REWARDS_TARGET = "REWARDS";

        public const string APP_SERVICE = "omen.hp.appservice";

        /// <summary>
        /// Values are written in hex, but they are plain numbers, not bit positions.
        /// </summary>
        public enum AppDescriptor
        {
            OMEN = 0x1,
            SPECTATE = 0x2,
            LIGHTSTUDIO = 0x3
        }

        public const string UNIFIED_APP_SERVICE = "omen.hp.unifiedlogin.appservice";
        public const string UNIFIED_LOGIN_STATUS_TARGET = "UNIFIED_LOGIN_STATUS";
        public const string LOGIN_UPDATE_TARGET = "LOGIN_UPDATE_TARGET";

        public const string ACCOUNTINFO_UPDATE_TARGET = "ACCOUNTINFO_UPDATE_TARGET";
        public const string PACKAGE_FAMILY_NAME = "AD2F1837.OMENCommandCenter_v10z8vjag6ke6";

        public const string WECHATSTATUS = "WECHATSTATUS";
        public const string UpdateUserInfoEndpointPath = "/updateUserInfo";
        public const string SessionManagementUpdateUserInfoUrl = "/users/me";
        public const string GamerHandlerValidationEndPoint = "/validateGamerHandle";
        /// <summary>
        /// Like GA_LOGIN_EXCEPTION, these issuers are static readonly and read at run time.
        /// </summary>
        public static readonly string HPBP_ISSUER = "oauth.issuer.example";
        public static readonly string ISEN_ISSUER = "https://directory.stg.id.example";

        /// <summary>
        /// Maps the JSON fields sessionToken, access_token, refresh_token and expires_in onto these
        /// properties, whatever each C# property is named.
        /// </summary>
        public class SessionMagrOAthResponse
        {
            [JsonProperty("sessionToken")]
            public string SessionToken { get; set; }


            [JsonProperty("access_token")]
            public string access_token { get; set; }

            [JsonProperty("refresh_token")]
            public string refresh_token { get; set; }

            /// <summary>
            /// Kept as a string, so callers must parse it themselves before using it as a number.
            /// </summary>
            [JsonProperty("expires_in")]
            public string expires_in { get; set; }


        }

        /// <summary>
        /// Holds a key name, not a client id value.
        /// </summary>
        public const string CLIENTID = "CLIENTID";


        public const string PRIVACY_SETTINGS = "PRIVACY SETTINGS";
        public const string NOTIFICATION_SETTINGS = "NOTIFICATION SETTINGS";


        /// <summary>
        /// DEFAULT_PORT and MAX_RETRY_PORT bound a range from 9080 to 9084.
        /// </summary>
        public const int RETRY_DELAY = 5000;
        public const int DEFAULT_PORT = 9080;
        public const int MAX_RETRY_PORT = 9084;

        /// <summary>
        /// Paired sizes: width with height for the main view, the external-browser pair, and two
        /// login-page heights.
        /// </summary>
        public const int width = 1072;
        public const int height = 712;
        public const int externalBrowserWidth = 448;
        public const int externalBrowserHeight = 550;
        public const int loginPageHeight = 678;
        public const int loginPageExternalBrowserHeight = 518;
    }
}
