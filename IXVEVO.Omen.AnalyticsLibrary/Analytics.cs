/*
 * Wraps one shared analytics SDK library instance behind static members for the rest of the
 * program. Create must run first: it reads a client id from disk, builds provider arguments from
 * the app version, screen size and OS version, and sets up lazy holders for the library and for a
 * track-event helper. The library itself is built only when a member first reads its Value, and
 * Start then starts it and records a login custom dimension. Most other members forward straight
 * to the library, and Close shuts it down only if it was ever built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using System.IO;
using System.Threading.Tasks;

namespace IXVEVO.Omen.AnalyticsLibrary
{
    public class Analytics
    {
        /// <summary>
        /// Passed with APP_NAME as the first two provider arguments built in Create.
        /// </summary>
        private const string APP_ID = "zlightspace";

        private const string APP_NAME = "HPZLIGHTSPACE";

        /// <summary>
        /// Set by Create and read later by IsEmbargoAsync, by Version and, when the library is
        /// first built, by its Lazy factory.
        /// </summary>
        private static AnalyticsLibraryArgs _args;
        /// <summary>
        /// Null until Create runs, so any member that reads Value before then throws a
        /// NullReferenceException; with Lazy's default mode the library is built once even under
        /// concurrent first reads.
        /// </summary>
        private static Lazy<Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibrary> _analyticsLibrary = null;
        /// <summary>
        /// Receives the library's Lazy holder itself, so the track-event helper and these static
        /// members share one library instance.
        /// </summary>
        private static Lazy<AnalyticsLibraryTrackEvent> _analyticsLibraryTrackEvent = null;

        /// <summary>
        /// The helper keeps the holder present at call time, so call this after Create; a later
        /// Create replaces the field, and an existing helper keeps the earlier holder.
        /// </summary>
        public static IAnalyticsLibraryHelper GetAnalyticsLibraryHelper()
        {
            return new AnalyticsLibraryHelper(_analyticsLibrary);
        }

        public static AnalyticsLibraryTrackEvent AnaLibTrackEvent
        {
            get
            {
                // Any exception while reading Value, including the NullReferenceException before
                // Create or a factory failure, yields null; Lazy caches a factory exception, so
                // every later read returns null as well.
                try
                {
                    return _analyticsLibraryTrackEvent.Value;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// TrackException, TrackView and TrackEvent hand on to the provider and do not wait for it.
        /// </summary>
        public static void TrackException(string exceptionMessage, bool isFatal = false)
        {
            _analyticsLibrary.Value.TrackException(exceptionMessage, isFatal);
        }

        public static void TrackView(string eventId, string viewData)
        {
            _analyticsLibrary.Value.TrackView(eventId, viewData);
        }

        public static void TrackEvent(string eventId, string category, string action, string label,
            long value, bool forceTrackingEventWhenLoading = false)
        {
            _analyticsLibrary.Value.TrackEvent(eventId, category, action, label, value, forceTrackingEventWhenLoading);
        }

        /// <summary>
        /// Runs the embargo callback given to Create on every call, with no cached result;
        /// ConfigureAwait(false) lets the rest of the method run without the captured context.
        /// </summary>
        public static async Task<bool> IsEmbargoAsync()
        {
            return await _args.ProviderArgs.IsEmbargoFunc().ConfigureAwait(false);
        }

        public static bool AddToLoadedModules(string moduleName)
        {
            return _analyticsLibrary.Value.AddToLoadedModules(moduleName);
        }

        public static void RemoveFromLoadedModules(string moduleName)
        {
            _analyticsLibrary.Value.RemoveFromLoadedModules(moduleName);
        }

        public static HashSet<string> GetLoadedModulesCopy()
        {
            return _analyticsLibrary.Value.GetLoadedModulesCopy();
        }


        public static bool AddToTotalModules(string moduleName)
        {
            return _analyticsLibrary.Value.AddToTotalModules(moduleName);
        }

        public static void RemoveFromTotalModules(string moduleName)
        {
            _analyticsLibrary.Value.RemoveFromTotalModules(moduleName);
        }

        public static HashSet<string> GetTotalModulesCopy()
        {
            return _analyticsLibrary.Value.GetTotalModulesCopy();
        }

        public static Task TrackEventConsent(string eventId, string category, string action, string label, long value)
        {
            return _analyticsLibrary.Value.TrackEventConsent(eventId, category, action, label, value);
        }

        public static void AnalyticsOptIn(bool isPermissionGiven)
        {
            _analyticsLibrary.Value.AnalyticsOptIn(isPermissionGiven);
        }

        public static void SetOptInSeen(bool optInSeen)
        {
            _analyticsLibrary.Value.OptInSeen = optInSeen;
        }

        public static void SetCustomDimension(string eventId, int index, string customDimensionValue, bool forceSetCustomDimensionWhenLoading = false)
        {
            _analyticsLibrary.Value.SetCustomDimension(eventId, index, customDimensionValue, forceSetCustomDimensionWhenLoading);
        }

        public static void SetCustomMetric(string eventId, int index, long metricValue)
        {
            _analyticsLibrary.Value.SetCustomMetric(eventId, index, metricValue);
        }

        public static void SetOmenLoadingCompleted(bool omenLoadingCompleted)
        {
            _analyticsLibrary.Value.OmenLoadingCompleted = omenLoadingCompleted;
        }

        /// <summary>
        /// These view, module, host, client, role and flag properties are pass-throughs, and even a
        /// get builds the library on first use.
        /// </summary>
        public static string CurrentView
        {
            get => _analyticsLibrary.Value.CurrentView;
            set => _analyticsLibrary.Value.CurrentView = value;
        }

        public static string CurrentModule
        {
            get => _analyticsLibrary.Value.CurrentModule;
            set => _analyticsLibrary.Value.CurrentModule = value;
        }

        public static string IsenHostId
        {
            get => _analyticsLibrary.Value.IsenHostID;
            set => _analyticsLibrary.Value.IsenHostID = value;
        }

        public static string IsenClientId
        {
            get => _analyticsLibrary.Value.IsenClientID;
            set => _analyticsLibrary.Value.IsenClientID = value;
        }

        public static bool IsenFullScreen
        {
            get => _analyticsLibrary.Value.IsenFullScreen;
            set => _analyticsLibrary.Value.IsenFullScreen = value;
        }

        public static bool IsenImmersive
        {
            get => _analyticsLibrary.Value.IsenImmersive;
            set => _analyticsLibrary.Value.IsenImmersive = value;
        }

        public static string CurrentRole
        {
            get => _analyticsLibrary.Value.CurrentRole;
            set => _analyticsLibrary.Value.CurrentRole = value;
        }

        /// <summary>
        /// Returns the application assembly version string captured in Create; unlike the members
        /// above, it does not build the library.
        /// </summary>
        public static string Version { get { return _args.ProviderArgs.AppVersion; } }

        public static Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue IsCurrentAnalyticsDevice(Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibraryEnums.EventLabelNames role, string deviceId)
        {
            return _analyticsLibrary.Value.IsCurrentAnalyticsDevice(role, deviceId);
        }

        public static Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibraryEnums.StopButtonExecuted StopButtonPressed
        {
            get => _analyticsLibrary.Value.StopButtonPressed;
            set => _analyticsLibrary.Value.StopButtonPressed = value;
        }

        /// <summary>
        /// Only prepares state: nothing is built or started here. The client id may be empty or
        /// null, and the primary screen size is truncated to int, so a width of 1536.8 becomes
        /// 1536.
        /// </summary>
        public static void Create(Func<Task<string>> countryCodeFunc, Func<Task<bool>> isEmbargoFunc)
        {
            string clientId = ReadClientIDFromOGH();

            var providerArgs = new AnalyticsProviderArgs(APP_ID, APP_NAME,
                Application.ResourceAssembly.GetName().Version.ToString(), countryCodeFunc, isEmbargoFunc,
                AnalyticsProviderArgs.PRODUCTION_TRACKER_ID, TimeSpan.FromSeconds(1), false, clientId, AnalyticsLibraryConstants.ProgramWidth, AnalyticsLibraryConstants.ProgramHeight,
                (int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight, false,
                Environment.OSVersion.ToString());

            // provider arg, local app data folder
            _args = new AnalyticsLibraryArgs(providerArgs, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZLightSpace"));

            // The factory reads _args when Value is first read, not now, and sets
            // OmenLoadingCompleted to true right after construction.
            _analyticsLibrary = new Lazy<Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibrary>(() => new Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibrary(_args, new AnalyticsLibrarySlab())
            {
                OmenLoadingCompleted = true
            });

            _analyticsLibraryTrackEvent =
                    new Lazy<AnalyticsLibraryTrackEvent>(() => new AnalyticsLibraryTrackEvent(_analyticsLibrary));
        }

        /// <summary>
        /// Returns the trimmed text of the first id file that exists, checking the package cache
        /// path before the local app data one. It gives an empty string when neither file exists
        /// and null when a path lookup or read throws.
        /// </summary>
        private static string ReadClientIDFromOGH()
        {
            try
            {
                var cachedClientIdPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Packages",
                    "AD2F1837.OMENCommandCenter_v10z8vjag6ke6", "LocalCache", "Local", "HPOMEN", "cid.txt");
                //if n/a use the local app data
                var localAppDataClientIdPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HpOmen", "cid.txt");
                var resultId = string.Empty;
                if (File.Exists(cachedClientIdPath))
                    resultId = File.ReadAllText(cachedClientIdPath)?.Trim();
                else if (File.Exists(localAppDataClientIdPath))
                    resultId = File.ReadAllText(localAppDataClientIdPath)?.Trim();

                return resultId;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Awaits the library's own start with the window size and opt-in flag, then records the
        /// logged-in dimension. The result is true whenever no exception escapes, so it never
        /// reports failure by value.
        /// </summary>
        public static async Task<bool> Start(double width, double height, bool optIn = false)
        {
            await _analyticsLibrary.Value.Start(width, height, optIn).ConfigureAwait(false);

            // A fresh GUID per call serves as the event id; false.ToString() gives "False", stored
            // at index 1 and forced through even while loading.
            var guid = Guid.NewGuid().ToString();

            //currently ZLightSpace no need user login to use feature, so just set this user 'Not Logged In'
            SetCustomDimension(guid, (int)AnalyticsLibraryEnums.CustomDimensionNames.UserHpIdIsLoggedin,
                (false).ToString(), true);

            return true;
        }
        /// <summary>
        /// Reports the library's StreamStarted flag, and builds the library if nothing has read it
        /// yet.
        /// </summary>
        public static bool GetStreamStatus()
        {
            return _analyticsLibrary.Value.StreamStarted;
        }

        public static async Task Close()
        {
            // IsValueCreated keeps Close from building a never-used library just to close it;
            // Create must still have run, since the holder is null before then.
            if (_analyticsLibrary.IsValueCreated)
            {
                await _analyticsLibrary.Value.Close().ConfigureAwait(false);
            }
        }

    }
}
