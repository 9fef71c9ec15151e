/*
 * Gathers the string constants of an app-service exchange. These are the Status and Message keys,
 * the Register and Request kinds, status codes and true/false written as text, and for each
 * service target its name paired with a JSON file name. The user-info block adds one file name and
 * one field name for each user detail. Every value is a const string, fixed when the code is
 * compiled.
 */
namespace IXVEVO.Omen.AppService
{
    /// <summary>
    /// No access modifier is given, so the class is internal and its constants are visible only
    /// within this assembly.
    /// </summary>
    class Constants
    {
        // APP-SERVICE CONSTANTS
        public const string FAILED = "failed";
        public const string STATUS = "Status";
        public const string MESSAGE = "Message";

        // VALUE REQUESTED
        public const string REGISTER = "Register";
        public const string REQUEST = "Request";

        // ERROR CODES
        public const string SUCCESS_OK = "200";
        public const string SUCCESS_NO_CONTENT = "204";
        public const string ERROR_FILE_HANDLING = "502";
        public const string ERROR_BAD_REQUEST = "400";
        public const string ERROR_FILE_CORRUPTED = "503";
        /// <summary>
        /// These are lower-case text values, not bool.
        /// </summary>
        public const string FALSE = "false";
        public const string TRUE = "true";

        // TEST APP-SERVICE DATA
        public const string TEST_FILENAME = "test.json";
        public const string TEST_TARGET = "TEST";

        //GA APP-SERVICE DATA
        public const string GA_TARGET = "GA";
        public const string GA_FILENAME = "analytics.json";

        //VERSUS APP-SERVICE DATA
        public const string VERSUS_TARGET = "VERSUS";
        public const string VERSUS_FILENAME = "versus.json";

        //DATACOLLECTION APP-SERVICE DATA
        public const string DATACOLLECTION_TARGET = "DATACOLLECTION";
        public const string DATACOLLECTION_FILENAME = "collection.json";

        // EULA APP-SERVICE DATA
        public const string EULA_TARGET = "EULA";
        public const string EULA_FILENAME = "eula.json";

        // UNIFIED LOGIN APP-SERVICE DATA
        public const string LOGIN_STATUS_TARGET = "LOGIN_STATUS";
        public const string LOGOUT_STATUS_TARGET = "LOGOUT_STATUS";
        public const string UNIFIEDLOGIN_FILENAME = "unifiedLogin.json";
        public const string LOGGED_IN = "loggedIn";
        public const string LOGGED_OUT = "loggedOut";

        // LOGIN TOKEN APP-SERVICE DATA
        public const string SESSION_TOKEN_VALUE = "SESSION_TOKEN";
        public const string TOKEN_FILENAME = "token.json";

        // USER INFO STATUS APP-SERVICE DATA
        public const string FN_FILENAME = "firstName.json";
        public const string LN_FILENAME = "lastName.json";
        public const string USERID_FILENAME = "UserId.json";
        public const string EMAIL_FILENAME = "email.json";
        public const string ISSUER_FILENAME = "issuer.json";
        public const string GAMERHANDLE_FILENAME = "gamerHandle.json";
        public const string GAMERHANDLEUPDATECOUNT_FILENAME = "gamerHandleUpdateCount.json";
        public const string USERINFO_TARGET = "USERINFO";
        public const string FN_USERINFO = "FIRSTNAME";
        public const string LN_USERINFO = "LASTNAME";
        public const string USERID_USERINFO = "USERID";
        public const string EMAIL_USERINFO = "EMAIL";
        /// <summary>
        /// The issuer field is named IDENTITYISSUER, unlike its file name issuer.json.
        /// </summary>
        public const string ISSUER_USERINFO = "IDENTITYISSUER";
        public const string GAMERHANDLE_USERINFO = "GAMERHANDLE";
        public const string GAMERHANDLEUPDATECOUNT_USERINFO = "GAMERHANDLEUPDATECOUNT";

        public const string REQUESTED_USERINFO = "REQUESTED_USERINFO";

    }
}
