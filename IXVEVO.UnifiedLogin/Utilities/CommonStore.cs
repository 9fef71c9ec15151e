/*
 * Holds the login session flags and app-wide settings that the login code reads and writes. Nearly
 * every backing field is static, so every CommonStore instance, and every subclass instance, sees
 * and changes the same values. The properties are virtual so a subclass can override them.
 * SaveAndReload persists the application Settings and then rereads them under a shared lock, and
 * any exception it meets is swallowed.
 */
using System;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using IXVEVO.UnifiedLogin.OAuth.Utilities;
using IXVEVO.UnifiedLogin.Properties;
using System.IO;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class CommonStore
    {
        /// <summary>
        /// Static and protected, so a single lock object is shared by all instances and subclasses.
        /// Saves are serialized process-wide.
        /// </summary>
        protected static object _lock = new object();

        /// <summary>
        /// An instance field that points at the shared Settings.Default object, so saving through
        /// any instance persists the same settings.
        /// </summary>
        private readonly Settings _setting = Settings.Default;

        private static AnalyticsLibraryTrackEvent _analyticsTrackEvent;

        private static bool _isFirstTimeUser = false;
        private static bool _isSignUp = false;
        private static bool _isLoggedIn = false;
        private static bool _isOCC = false;
        private static string _analyticsSignOutType = "";
        private static string _cloudFrontUrl = "";
        /// <summary>
        /// The defaults hold until something assigns them: country "us", the Production stack,
        /// rewards on, and every other flag off.
        /// </summary>
        private static string _countryCode = "us";
        private static ServerStack _serverStack = ServerStack.Production;
        private static bool _isWeChatEnabled = false;
        private static bool _isFriendsToggleEnabled = false;
        private static bool _isRewardsEnabled = true;
        private static bool _isAutoRenewEnabled = false;
        /// <summary>
        /// Unlike the flags, this path is per instance. It names the same LocalApplicationData
        /// subfolder that NetworkImageCache uses as its cache directory.
        /// </summary>
        internal string _avatarBaseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices", "AvatarImageCache");

        private static ConstantsUnifiedLogin.AppDescriptor _descriptor = ConstantsUnifiedLogin.AppDescriptor.OMEN;

        public string AvatarBasePath
        {
            get
            {
                return _avatarBaseFilePath;
            }
        }

        public virtual AnalyticsLibraryTrackEvent AnalyticsTrackEvent
        {
            get
            {
                return _analyticsTrackEvent;
            }
            set
            {
                _analyticsTrackEvent = value;
            }
        }

        public virtual string CloudfrontUrl
        {
            get
            {
                return _cloudFrontUrl;
            }
            set
            {
                _cloudFrontUrl = value;
            }
        }

        public virtual string AnalyticsSignOutType
        {
            get
            {
                return _analyticsSignOutType;
            }
            set
            {
                _analyticsSignOutType = value;
            }
        }

        public virtual bool IsOCC
        {
            get
            {
                return _isOCC;
            }
            set
            {
                _isOCC = value;
            }
        }

        public virtual bool IsSignUp
        {
            get
            {
                return _isSignUp;
            }
            set
            {
                _isSignUp = value;
            }
        }

        public virtual bool IsFirstTimeUser
        {
            get
            {
                return _isFirstTimeUser;
            }
            set
            {
                _isFirstTimeUser = value;
            }
        }

        public virtual bool IsLoggedIn
        {
            get
            {
                return _isLoggedIn;
            }
            set
            {
                _isLoggedIn = value;
            }
        }

        /// <summary>
        /// Goes through SetValue, so a failed save or reload is dropped without a sign to the
        /// caller.
        /// </summary>
        protected void SaveAndReload()
        {
            SetValue(() => saveSettings());
        }

        /// <summary>
        /// Runs the action and discards any exception it throws. Callers cannot tell whether the
        /// action ran to completion.
        /// </summary>
        public static void SetValue(Action valueToSet)
        {
            try
            {
                valueToSet();
            }
            catch
            {
            }
        }

        public virtual bool IsWeChatEnabled
        {
            get
            {
                return _isWeChatEnabled;
            }
            set
            {
                _isWeChatEnabled = value;
            }
        }

        public virtual bool IsFriendsToggleEnabled
        {
            get
            {
                return _isFriendsToggleEnabled;
            }
            set
            {
                _isFriendsToggleEnabled = value;
            }
        }

        public virtual ServerStack CurrentServerStack
        {
            get
            {
                return _serverStack;
            }
            set
            {
                _serverStack = value;
            }
        }

        public virtual string CountryCode
        {
            get
            {
                return _countryCode;
            }
            set
            {
                _countryCode = value;
            }
        }

        public virtual bool IsRewardsEnabled
        {
            get
            {
                return _isRewardsEnabled;
            }
            set
            {
                _isRewardsEnabled = value;
            }
        }

        public virtual ConstantsUnifiedLogin.AppDescriptor Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                _descriptor = value;
            }
        }

        public virtual bool IsAutoRenewEnabled
        {
            get
            {
                return _isAutoRenewEnabled;
            }
            set
            {
                _isAutoRenewEnabled = value;
            }
        }

        /// <summary>
        /// Save runs before Reload so that the reread sees what was just written. The lock stops
        /// two savers from interleaving their save and reload steps.
        /// </summary>
        private void saveSettings()
        {
            lock (_lock)
            {
                _setting?.Save();
                _setting?.Reload();
            }

        }
    }
}
