/*
 * Bundles the settings an analytics provider is built from; the constructor copies its arguments
 * and only fills in defaults for a missing dispatch period and tracker id. The two async delegates
 * are stored here without being invoked.
 */
using System;
using System.Threading.Tasks;

namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    public struct AnalyticsProviderArgs
    {
        /// <summary>
        /// Taken as the tracker id whenever the caller passes null or an empty string.
        /// </summary>
        public const string PRODUCTION_TRACKER_ID = "UA-00000000-0";

        public readonly string AppId;
        public readonly string AppName;
        public readonly string AppVersion;
        public readonly Func<Task<string>> CountryCodeFunc;
        public readonly Func<Task<bool>> IsEmbargoFunc;
        public readonly string TrackerId;
        public readonly TimeSpan DispatchPeriod;
        public readonly bool IsSecure;
        /// <summary>
        /// Every other field is readonly, but this one can be assigned after construction. Because
        /// the type is a struct, assigning it on a copy leaves the original unchanged.
        /// </summary>
        public string ClientId;
        /// <summary>
        /// When not given, viewport sizes default from AnalyticsLibraryConstants, and screen
        /// resolution sizes default to 0.
        /// </summary>
        public readonly int ViewPortWidth;
        public readonly int ViewPortHeight;
        public readonly int ScreenResolutionWidth;
        public readonly int ScreenResolutionHeight;
        public readonly bool IsAnonymizedIpEnabled;
        public readonly string OsVersion;

        public AnalyticsProviderArgs(

            // Mandatory
            string appId, 
            string appName,
            string appVersion,
            Func<Task<string>> countryCodeFunc,
            Func<Task<bool>> isEmbargoFunc,
            
            // Optional
            string trackerId = null,
            TimeSpan? dispatchPeriod = null,
            bool isSecure = true,
            string clientId = null,
            int viewPortWidth = AnalyticsLibraryConstants.ProgramWidth,
            int viewPortHeight = AnalyticsLibraryConstants.ProgramHeight,
            int screenResolutionWidth = 0,
            int screenResolutionHeight = 0,
            bool isAnonymizedIpEnabled = false,
            string osVersion = null)
        {
            AppId = appId;
            AppName = appName;
            AppVersion = appVersion;
            CountryCodeFunc = countryCodeFunc;
            IsEmbargoFunc = isEmbargoFunc;

            TrackerId = trackerId;
            // A null period becomes TimeSpan.Zero rather than being left unset.
            if (dispatchPeriod != null)
                DispatchPeriod = dispatchPeriod.Value;
            else
                DispatchPeriod = TimeSpan.Zero;
            IsSecure = isSecure;

            // Runs after the plain assignment above, so null or "" becomes PRODUCTION_TRACKER_ID.
            // Any non-empty value, even whitespace, is kept.
            if (string.IsNullOrEmpty(trackerId))
                TrackerId = PRODUCTION_TRACKER_ID;

            ClientId = clientId;
            ViewPortWidth = viewPortWidth;
            ViewPortHeight = viewPortHeight;
            ScreenResolutionWidth = screenResolutionWidth;
            ScreenResolutionHeight = screenResolutionHeight;
            IsAnonymizedIpEnabled = isAnonymizedIpEnabled;
            OsVersion = osVersion;
        }
    }        
}
