/*
 * Resolves service endpoint URLs from application settings for a server stack. The constructor
 * chooses the production or development host URLs. The endpoint properties then build a new
 * OCCCloudUrl on each access by joining a base URL with a fixed path and a version. Settings reads
 * go through GetValue, which turns any exception into a default value.
 */
using System;
using System.Web;
using IXVEVO.UnifiedLogin.OAuth;

namespace IXVEVO.UnifiedLogin.Utilities
{
    internal class SettingsManager
    {
        #region Private Fields
        private Properties.Settings _Settings;
        private string _HostUrl;
        private string _LoginHostUrl;
        private ServerStack stack;

        #endregion
        #region Constructors

        public SettingsManager(ServerStack stack)
        {
            this.stack = stack;
            _Settings = Properties.Settings.Default;

            // Only ServerStack.Production reads the production settings; every other stack value
            // reads the Dev entries.
            if (stack == ServerStack.Production)
            {
                HostUrl = GetValue(() => { return _Settings.HostUrl; });
                LoginHostUrl = GetValue(() => { return _Settings.LoginHostUrl; });
            }
            else
            {
                HostUrl = GetValue(() => { return _Settings.DevHostUrl; });
                LoginHostUrl = GetValue(() => { return _Settings.DevLoginHostUrl; });
            }
          
        }

        /// <summary>
        /// Leaves HostUrl and LoginHostUrl null; C# concatenation treats null as empty, so the
        /// host-based endpoint URLs then hold only their path.
        /// </summary>
        public SettingsManager()
        {
        }

        #endregion

        #region Static Methods
        public static R GetValue<R>(Func<R> valueToGet)
        {
            R result;
            try
            {
                // Any exception from the getter is swallowed and default(R) is returned instead,
                // which is null for strings.
                result = valueToGet.Invoke();
            }
            catch
            {
                result = default(R);
            }

            return result;
        }
        #endregion

        #region Public Properties

        public string HostUrl { get => _HostUrl; set => _HostUrl = value; }

        public string LoginHostUrl { get => _LoginHostUrl; set => _LoginHostUrl = value; }
        #endregion

        #region Hpbp Url Properties
        public String HPBPBaseUrl => "https://oauth.identity.example/oauth/v1";
        public String HPBPUserInfoBaseUrl => "https://api.identity.example/user";
        #endregion

        #region Hpbp Adapted Service Endpoint

        /// <summary>
        /// Each access builds a new object, so later changes to HostUrl show up and callers can
        /// change what they receive without affecting others.
        /// </summary>
        public OCCCloudUrl SessionManagementTokenUrl => new OCCCloudUrl { URL = HPBPBaseUrl + "/token", Version = "1" };

        public OCCCloudUrl AvatarImageMetadataUrl => new OCCCloudUrl { URL = HostUrl + "/gamestream/api/image/avatar/metadata", Version = "1" };

        public OCCCloudUrl SessionManagementTokenExchangeUrl => new OCCCloudUrl { URL = HostUrl + "/gamestream/api/session/hpbp/token_exchange", Version = "1" };

        /// <summary>
        /// The read and update user-info endpoints share one URL and version.
        /// </summary>
        public OCCCloudUrl SessionManagementUserInfoUrl => new OCCCloudUrl { URL = HPBPUserInfoBaseUrl + "/v1/users/me", Version = "2" };

        public OCCCloudUrl SessionManagementUpdateUserInfoUrl => new OCCCloudUrl { URL = HPBPUserInfoBaseUrl + "/v1/users/me", Version = "2" };

        public OCCCloudUrl GamerHandleAvatarInfoUrl => new OCCCloudUrl { URL = HostUrl + "/gamestream/api/session/userInfo", Version = "2" };

        public OCCCloudUrl GamerHandleAvatarUpdateInfoUrl => new OCCCloudUrl { URL = HostUrl + "/gamestream/api/session/updateUserInfo", Version = "2" };

        public OCCCloudUrl SessionManagementGamerHandleValidationUrl => new OCCCloudUrl { URL = HostUrl + "/gamestream/api/session/validateGamerHandle", Version = "1" };

        #endregion

        #region Appsettings
        /// <summary>
        /// Read anew on every access; null if the settings read throws.
        /// </summary>
        public string Scope => GetValue(() => { return _Settings.Scope; });

        
        #endregion
    }
}
