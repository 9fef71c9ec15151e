/*
 * Shared constants: status and message keys, login-state values, status codes kept as strings, and
 * millisecond durations used to time token renewal.
 */
using System;

namespace IXVEVO.UnifiedLogin.Services
{
    class Constants
    {
        public const string FAILED = @"failed";
        public const string STATUS = "Status";
        public const string MESSAGE = "Message";
        public const string TARGET = "Target";
        public const string TYPE = "Type";
        public const string LOGIN_STATUS = "LOGIN_STATUS";
        public const string LOGGED_IN = @"loggedIn";
        public const string LOGGED_OUT = @"loggedOut";
        public const string LOGIN_STATUS_TYPE = "LOGIN_STATUS_TYPE";
        public const string ACCOUNT_INFO_TYPE = "ACCOUNT_INFO_TYPE";

        public const String SUCCESS_OK = @"200";
        public const String SUCCESS_NO_CONTENT = @"204";
        public const String ERROR_FILE_HANDLING = @"502";
        public const String ERROR_BAD_REQUEST = @"400";
        public const String ERROR_FILE_CORRUPTED = @"503";
        public const String FALSE = "false";
        public const String TRUE = "true";
        /// <summary>
        /// Thresholds are lead times in milliseconds, subtracted from the time left before a token
        /// expires.
        /// </summary>
        public const double STAGING_THRESHOLD = /* 1.5 min */ 90000;
        /// <summary>
        /// Evaluates to 5 × 60000 = 300000 ms; a const may refer to MINUTE_MILLIS even though it is
        /// declared further down.
        /// </summary>
        public const double PRODUCTION_THRESHOLD = 5 * MINUTE_MILLIS;
        public const double RETRY_INTERVAL = 15000;
        public const double MINUTE_MILLIS = 60 * 1000;

    }
}
