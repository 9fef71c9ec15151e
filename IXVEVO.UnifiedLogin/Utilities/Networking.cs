/*
 * Tracks whether the machine has internet access through Windows NetworkInformation. A private
 * singleton subscribes to network status changes when the type is first used. The cached answer is
 * computed lazily on the first read and refreshed on each status change or
 * ReEvalIsInternetAvailable call. NetworkEvaluated fires on every evaluation, while
 * NetworkStateChanged fires only when availability flips.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using IXVEVO.UnifiedLogin.Properties;
using Windows.Networking.Connectivity;
using Windows.Storage;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public sealed class Networking : IDisposable
    {
        private static readonly Networking Instance = new Networking();

        static readonly object IsInternetAvailableLock = new object();
        private bool? isInternetAvailable;

        private Networking()
        {
            NetworkInformation.NetworkStatusChanged += OnNetworkStatusChanged;
        }

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscribers does not
        /// throw a NullReferenceException.
        /// </summary>
        public static event EventHandler NetworkStateChanged = delegate { };

        // event that fires with each network evaluation
        public static event EventHandler<NetworkConnectivityLevel> NetworkEvaluated = delegate { };

        public static bool IsInternetAvailable
        {
            get { return Instance.IsInternetAvailableInternal; }
        }

        private bool IsInternetAvailableInternal
        {
            get
            {
                lock (IsInternetAvailableLock)
                {
                    // The first read evaluates connectivity and stores it, and later reads return
                    // the stored value until a status change overwrites it.
                    return isInternetAvailable ?? (isInternetAvailable = IsInternetConnectionAvailable()) ?? false;
                }
            }
            set
            {
                lock (IsInternetAvailableLock)
                {
                    isInternetAvailable = value;
                }
            }
        }

        public static void ReEvalIsInternetAvailable()
        {
            // Runs the same path as a real status change. The null sender is unused.
            Instance.OnNetworkStatusChanged(null);
        }

        private static bool IsInternetConnectionAvailable()
        {
            NetworkConnectivityLevel connectivityLevel = GetNetworkConnectivityLevel();

            // Raised on every evaluation, whatever the result, and raised while the caller holds
            // IsInternetAvailableLock.
            NetworkEvaluated( null, connectivityLevel );

            return connectivityLevel == NetworkConnectivityLevel.InternetAccess;
        }

        public void Dispose()
        {
            NetworkInformation.NetworkStatusChanged -= OnNetworkStatusChanged;
        }

        private static NetworkConnectivityLevel GetNetworkConnectivityLevel()
        {
            ConnectionProfile connectionProfile = NetworkInformation.GetInternetConnectionProfile();

            // With no internet connection profile, the level counts as None, so availability reads
            // false.
            return connectionProfile?.GetNetworkConnectivityLevel() ?? NetworkConnectivityLevel.None;
        }

        private static void NotifyListeners()
        {
            try
            {
                NetworkStateChanged( null, EventArgs.Empty );
            }
            catch (Exception)
            {
                // no exceptions allowed on a background thread
            }
        }

        private void OnNetworkStatusChanged( object sender )
        {
            bool oldConnectedState, newConnectedState;

            // Monitor locks are reentrant, so the getter and setter can take this same lock again
            // on this thread without deadlocking.
            lock (IsInternetAvailableLock)
            {
                newConnectedState = IsInternetConnectionAvailable();
                // If nothing has read availability yet, this getter evaluates again and gets the
                // same answer as the line above. The first change therefore looks like "no
                // change", and no listener is notified.
                oldConnectedState = IsInternetAvailableInternal;
                IsInternetAvailableInternal = newConnectedState;
            }

            if (oldConnectedState == newConnectedState)
                return;

            NotifyListeners();
        }
    }
}
