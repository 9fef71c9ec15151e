/*
 * Wraps an analytics provider with local persistence, opt-in handling and a start-up handshake,
 * and keeps view and module state for callers. The public constructors persist a client id and the
 * first-seen install version under the analytics folder, then create the provider lazily on first
 * use. Start or AnalyticsOptIn set permission and session, and StartAnalytics then caches the
 * provider's blocked state and signals that start-up is complete. Most tracking calls run on the
 * thread pool through TryTrack. TryTrack waits for that start-up signal and sends nothing when
 * analytics is blocked or the opt-in was never seen. Close resolves the start-up signal as false
 * and suspends the provider if it was ever created.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal.Providers;

namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    public class AnalyticsLibrary : IDisposable
    {
        /// <summary>
        /// Holds a copy of the struct passed in; the constructor later writes ClientId through the
        /// parameter, not through this copy.
        /// </summary>
        private readonly AnalyticsLibraryArgs _args;

        public const string PRE_INSTALL = "Pre-Installed";
        public const string SOURCE = "1";
        public const string STEP_LABEL = "NA";

        private readonly IAnalyticsLibrarySlab _analyticsLibrarySlab;
        /// <summary>
        /// Built on first access to Value, so calls such as StopAsync check IsValueCreated to avoid
        /// creating a provider just to suspend it.
        /// </summary>
        private readonly Lazy<IAnalyticsProvider> _analyticsProvider;

        internal AnalyticsEventSource EventSource { get; private set; }

        /// <summary>
        /// Production mode is chosen by comparing the tracker id with the production tracker id;
        /// the chained constructor uses it to configure EventSource and start tracing before any
        /// check below runs.
        /// </summary>
        public AnalyticsLibrary(AnalyticsLibraryArgs args, IAnalyticsLibrarySlab analyticsLibrarySlab)
            : this(args, analyticsLibrarySlab, isProduction: string.Equals(AnalyticsProviderArgs.PRODUCTION_TRACKER_ID, args.ProviderArgs.TrackerId))
        {
            // The chained constructor starts tracing only when the folder path is non-empty, so
            // this throw never leaves tracing running.
            if (string.IsNullOrEmpty(args.AnalyticsFolderPath)) throw new ArgumentException("You must supply an Analytics Folder Path");

            CreateDirectoryIfNotExists(args.AnalyticsFolderPath);

            // ReadVersionFromFile gives empty when the file is missing and null when reading
            // fails; both fall back to the app version, so the first version seen is stored and
            // kept on later runs.
            InstallVersion = ReadVersionFromFile();

            if(string.IsNullOrEmpty(InstallVersion))
            {
                InstallVersion = _args.ProviderArgs.AppVersion;
                WriteVersionToFile(InstallVersion);
            }

            if (string.IsNullOrEmpty(args.ProviderArgs.ClientId))
            {
                // The provider lambda captures the args parameter itself, so the generated or
                // stored id assigned here is what the provider receives.
                args.ProviderArgs.ClientId = GetOrCreateClientId();
            }
            else
            {
                // A supplied id overwrites the file, so a later run that supplies none reuses this
                // one.
                WriteClientIdToFile(args.ProviderArgs.ClientId);
            }

            _analyticsProvider = new Lazy<IAnalyticsProvider>(() => new GoogleAnalyticsSdkProvider(args.ProviderArgs, EventSource));
        }

        /// <summary>
        /// Takes a ready-made provider and resolves both signals at once: the blocked state is
        /// preset and start-up counts as done. OptInSeen is set, so TryTrack sends immediately, and
        /// nothing is read from or written to the analytics folder.
        /// </summary>
        public AnalyticsLibrary(AnalyticsLibraryArgs args, IAnalyticsLibrarySlab analyticsLibrarySlab, Lazy<IAnalyticsProvider> analyticsProvider, bool isAnalyticsBlockedTaskCompletionResult = false)
            : this(args, analyticsLibrarySlab, isProduction: false)
        {
            _analyticsProvider = analyticsProvider;
            _isAnalyticsBlockedTcs.TrySetResult(isAnalyticsBlockedTaskCompletionResult);
            _isStartedTcs.TrySetResult(true);
            OptInSeen = true;
        }

        /// <summary>
        /// Keyed by string, with concurrent access; it is not read or written anywhere in this
        /// class.
        /// </summary>
        internal readonly ConcurrentDictionary<string, AnalyticsLibraryEnums.EventActionNames> _deviceStateAnalytics = new ConcurrentDictionary<string, AnalyticsLibraryEnums.EventActionNames>();
        /// <summary>
        /// One lock guards both module sets.
        /// </summary>
        private readonly object _modulesLock = new object();
        private readonly object _viewLock = new object();
        /// <summary>
        /// Ensures only one caller queries the provider's blocked state at a time.
        /// </summary>
        private readonly SemaphoreSlim _isAnalyticsBlockedLock = new SemaphoreSlim(1);
        /// <summary>
        /// Caches the blocked result once it is known; TrySetResult means only the first result
        /// sticks.
        /// </summary>
        private readonly TaskCompletionSource<bool> _isAnalyticsBlockedTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        /// <summary>
        /// Resolved true by a successful start, or false by Close, whichever comes first; TryTrack
        /// waits on it.
        /// </summary>
        private readonly TaskCompletionSource<bool> _isStartedTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        private HashSet<string> _totalModules = new HashSet<string>();
        private HashSet<string> _loadedModules = new HashSet<string>();
        private string _currentView = string.Empty;
        private string _previousView = string.Empty;
        private string _streamProcessName = string.Empty;
        private string _versionFilePath = string.Empty;
        private readonly bool _isProduction = true;

        public string IsenClientID { get; set; } = string.Empty;
        public string IsenHostID { get; set; } = string.Empty;
        public string CurrentModule { get; set; } = string.Empty;
        public string CurrentRole { get; set; } = string.Empty;
        /// <summary>
        /// The initializer runs before the private constructor body, so tracing always uses this
        /// default name; assigning it later does not move the trace file.
        /// </summary>
        public string LogFileName { get; set; } = "Analytics.log";

        /// <summary>
        /// Field initializers run only here, because both public constructors chain to this one, so
        /// each signal and lock is created exactly once.
        /// </summary>
        private AnalyticsLibrary(AnalyticsLibraryArgs args, IAnalyticsLibrarySlab analyticsLibrarySlab, bool isProduction)
        {
            _args = args;
            _analyticsLibrarySlab = analyticsLibrarySlab;
            _isProduction = isProduction;

            EventSource = new AnalyticsEventSource(_isProduction);

            if (_analyticsLibrarySlab != null
                && !string.IsNullOrEmpty(args.AnalyticsFolderPath)
                && !string.IsNullOrEmpty(LogFileName))
            {
                _analyticsLibrarySlab.StartTracing(EventSource, Path.Combine(args.AnalyticsFolderPath, LogFileName));
            }
        }

        /// <summary>
        /// The screen size is stored before starting, so it is set even if start-up fails.
        /// </summary>
        public Task<bool> Start(double width, double height, bool optIn = false)
        {
            ScreenWidth = width;
            ScreenHeight = height;
            return StartAnalytics(optIn);
        }

        public async Task StopAsync()
        {
            if (_analyticsProvider.IsValueCreated)
            {
                await _analyticsProvider.Value.SuspendAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public async Task Close()
        {
            // If start-up has not finished, pending TryTrack calls now see false and drop their
            // sends; if it already finished, this has no effect.
            _isStartedTcs.TrySetResult(result: false);
            await StopAsync().ConfigureAwait(continueOnCapturedContext: false);
        }

        public void Dispose()
        {
            // Blocks the calling thread until Close finishes.
            Close().GetAwaiter().GetResult();
        }

        public bool IsenFullScreen { get; set; } = false;

        public bool IsenImmersive { get; set; } = false;

        public bool OmenLoadingCompleted { get; set; } = false;

        public bool AddToTotalModules(string module)
        {
            lock (_modulesLock)
            {
                return _totalModules.Add(module);
            }
        }

        public void RemoveFromTotalModules(string module)
        {
            lock (_modulesLock)
            {
                _totalModules.Remove(module);
            }
        }

        public HashSet<string> GetTotalModulesCopy()
        {
            lock (_modulesLock)
            {
                // Copies are returned so callers can enumerate without holding the lock while
                // other threads add or remove modules.
                return new HashSet<string>(_totalModules);
            }
        }

        public bool AddToLoadedModules(string module)
        {
            lock (_modulesLock)
            {
                return _loadedModules.Add(module);
            }
        }

        public void RemoveFromLoadedModules(string module)
        {
            lock (_modulesLock)
            {
                _loadedModules.Remove(module);
            }
        }

        public HashSet<string> GetLoadedModulesCopy()
        {
            lock (_modulesLock)
            {
                return new HashSet<string>(_loadedModules);
            }
        }

        public string CurrentView
        {
            get
            {
                lock (_viewLock)
                {
                    // A null assigned through the setter reads back as empty.
                    return _currentView ?? (_currentView = string.Empty);
                }
            }
            set
            {
                lock (_viewLock)
                {
                    // Each assignment shifts the old value into PreviousView, for example setting
                    // "A" then "B" leaves CurrentView "B" and PreviousView "A".
                    _previousView = _currentView;
                    _currentView = value;
                }
            }
        }

        public bool OptInSeen { get; set; } = false;
        public AnalyticsLibraryEnums.StopButtonExecuted StopButtonPressed { get; set; }
        public string InstallVersion { get; private set; }

        internal string PreviousView
        {
            get
            {
                lock (_viewLock)
                {
                    return _previousView ?? (_previousView = string.Empty);
                }
            }
        }

        public double ScreenHeight { get; set; }

        public double ScreenWidth { get; set; }

        internal string StreamProcessName { get => _streamProcessName ?? (_streamProcessName = string.Empty); set => _streamProcessName = value; }

        public bool StreamStarted { get; set; } = false;

        private string ClientIdFilePath => Path.Combine(_args.AnalyticsFolderPath, "cid.txt");

        /// <summary>
        /// Built once and cached, unlike ClientIdFilePath, which is combined again on every access.
        /// </summary>
        private string VersionFilePath 
        { 
            get
            {
                if (string.IsNullOrEmpty(_versionFilePath))
                {
                    _versionFilePath = Path.Combine(_args.AnalyticsFolderPath, "version.txt");
                }
                return _versionFilePath;
            }
        }

        public void AnalyticsOptIn(bool isPermissionGiven)
        {
            OptInSeen = true;
            EventSource.Info(isPermissionGiven ? "Opting in to analytics" : "Opting out of analytics");
            // The permission flag is also passed as the session value, so opting out calls
            // StartAnalyticsSession(false), whereas StartAnalytics always passes true.
            SetOptInAndStartSession(isPermissionGiven, isPermissionGiven);
        }

        public AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue IsCurrentAnalyticsDevice(AnalyticsLibraryEnums.EventLabelNames role, string deviceId)
        {
            var roleName = role.ToString();
                
            // Client is compared against IsenClientID; every other role is compared against
            // IsenHostID.
            return CheckRoleAndDevice(roleName, deviceId, role == AnalyticsLibraryEnums.EventLabelNames.Client ? IsenClientID : IsenHostID);
        }

        public void LogExternal(string logData)
        {
            try
            {
                EventSource.Info(logData);
            }
            catch (Exception ex)
            {
                EventSource.Error($"Log External - exception: {ex.Message}");
            }
        }

        public void SetCustomDimension(string eventId, int index, string customDimensionValue, bool forceSetCustomDimensionWhenLoading = false)
        {
            // Dropped silently until loading completes, unless forced.
            if (!IsOmenLoadingComplete(forceSetCustomDimensionWhenLoading)) return;
            
            try
            {
                EventSource.Info($"SetCustomDimension - index: {index}; value: {customDimensionValue}");
                // Goes straight to the provider without TryTrack, so it does not wait for start-up
                // or check OptInSeen and the blocked state; it also creates the provider if
                // needed.
                _analyticsProvider.Value.SetCustomDimension(eventId, index, customDimensionValue);
            }
            catch (Exception ex)
            {
                EventSource.Error($"SetCustomDimension - exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Unlike SetCustomDimension, this is not gated on loading being complete.
        /// </summary>
        public void SetCustomMetric(string eventId, int index, long metricValue)
        {
            try
            {
                EventSource.Info($"SetCustomMetric - index: {index}; value: {metricValue}");
                _analyticsProvider.Value.SetCustomMetric(eventId, index, metricValue);
            }
            catch (Exception ex)
            {
                EventSource.Error($"SetCustomMetric - exception: {ex.Message}");
            }
        }

        public async Task TrackEvent(string eventId, string category, string action, string label, long value, bool forceTrackingEventWhenLoading = false)
        {
            // The loading check happens on the caller's thread, before any work is queued.
            if (!IsOmenLoadingComplete(forceTrackingEventWhenLoading)) return;

            // Runs on the thread pool, and every exception is logged, so the returned task does
            // not fault.
            await Task.Run(async () =>
            {
                try
                {
                    EventSource.Info($"TrackEvent - category: {category}; action: {action}; label: {label}; value: {value}");
                    await TryTrack(async () =>
                    {
                        await _analyticsProvider.Value.TrackEvent(eventId, category, action, label, value).ConfigureAwait(continueOnCapturedContext: false);
                    }).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    EventSource.Error($"TrackEvent - exception: {ex.Message}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Not gated on loading, so consent can be sent while the app is still loading.
        /// </summary>
        public async Task TrackEventConsent(string eventId, string category, string action, string label, long value)
        {
            await Task.Run(async () =>
            {
                try
                {
                    EventSource.Info($"TrackEventConsent - category: {category}; action: {action}; label: {label}; value: {value}");
                    await TryTrack(async () =>
                    {
                        // A view with a fresh GUID id and the STEP_LABEL value is sent before the
                        // consent event, in that order.
                        await _analyticsProvider.Value.TrackView(Guid.NewGuid().ToString(), STEP_LABEL).ConfigureAwait(continueOnCapturedContext: false);
                        await _analyticsProvider.Value.TrackEventConsent(eventId, category, action, label, value).ConfigureAwait(continueOnCapturedContext: false);
                    }).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    EventSource.Error($"TrackEvent - exception: {ex.Message}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }


        public async Task TrackException(string exceptionMessage, bool isFatal = false)
        {
            await Task.Run(async () =>
            {
                try
                {
                    // Logged at Error level, unlike the other track calls, which log at Info.
                    EventSource.Error($"TrackException - fatal: {isFatal}; message: {exceptionMessage}");
                    // Each exception report gets its own new GUID as its event id.
                    var eventId = Guid.NewGuid().ToString();
                    await TryTrack(async () =>
                    {
                       await _analyticsProvider.Value.TrackException(eventId, exceptionMessage, isFatal).ConfigureAwait(continueOnCapturedContext: false);
                    }).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    EventSource.Error($"TrackException - exception: {ex.Message}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackView(string eventId, string viewData)
        {
            await Task.Run(async () =>
            {
                try
                {
                    EventSource.Info($"TrackView - view name: {viewData}");
                    await TryTrack(async () =>
                    {
                        await _analyticsProvider.Value.TrackView(eventId, viewData).ConfigureAwait(continueOnCapturedContext: false);
                    }).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception exception)
                {
                    EventSource.Error($"TrackView - exception: {exception.Message}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        private static bool IsTaskFinished(Task task)
        {
            // IsCompleted alone is already true for faulted and canceled tasks; any finished state
            // counts.
            return task.IsCompleted || task.IsFaulted || task.IsCanceled;
        }

        public async Task<bool> AnalyticsBlockedAsync()
        {
            await _isAnalyticsBlockedLock.WaitAsync().ConfigureAwait(continueOnCapturedContext: false);

            try
            {
                // Once cached, later calls return the stored value without asking the provider
                // again.
                if (IsTaskFinished(_isAnalyticsBlockedTcs.Task)) return await _isAnalyticsBlockedTcs.Task.ConfigureAwait(continueOnCapturedContext: false);

                // If this throws, the cache stays empty and the semaphore is still released in
                // finally, so the next call asks the provider again.
                var isAnalyticsBlocked = await _analyticsProvider.Value.IsAnalyticsBlockedAsync().ConfigureAwait(continueOnCapturedContext: false);
                _isAnalyticsBlockedTcs.TrySetResult(result: isAnalyticsBlocked);
                return isAnalyticsBlocked;
            }
            finally
            {
                _isAnalyticsBlockedLock.Release();
            }
        }

        /// <summary>
        /// Returns true only when the thread-pool part finishes; any exception is logged and gives
        /// false.
        /// </summary>
        internal async Task<bool> StartAnalytics(bool isPermissionGiven)
        {
            try
            {
                EventSource.Info("StartAnalytics");
                // Runs on the caller's thread and creates the provider if needed, before the
                // blocked state is known.
                SetOptInAndStartSession(isPermissionGiven);

                return await Task.Run(async () =>
                {
                    // Fills the blocked cache that TryTrack later awaits; the return value is not
                    // needed here.
                    await AnalyticsBlockedAsync().ConfigureAwait(continueOnCapturedContext: false);
                    _analyticsProvider.Value.SetDispatchPeriod(_args.ProviderArgs.DispatchPeriod);
                    // Has no effect if Close already resolved the signal as false.
                    _isStartedTcs.TrySetResult(result: true);
                    return true;
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                EventSource.Error($"StartAnalytics - exception: {ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Does not go through TryTrack, so timings are sent whatever the opt-in, start-up or
        /// blocked state is.
        /// </summary>
        internal async Task TrackTiming(string eventId, string category, string action, string label, uint trackingTimeMilliseconds)
        {
            await Task.Run(async () =>
            {
                try
                {
                    EventSource.Info($"TrackTiming - tracking time milliseconds: {trackingTimeMilliseconds}; category: {category}; action: {action}; label: {label}");
                    await _analyticsProvider.Value.TrackTiming(eventId, category, action, label, trackingTimeMilliseconds).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    EventSource.Error($"TrackTiming (dynamic) - exception: {ex.Message}");
                }
            }).ConfigureAwait(continueOnCapturedContext: false);
        }

        private static bool CreateDirectoryIfNotExists(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath)) return false;

            if (!Directory.Exists(directoryPath))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(directoryPath);
            }
            return true;
        }

        /// <summary>
        /// Returns RoleMatch or DeviceAndRoleMatch when the role matches. Otherwise it returns
        /// DeviceMatch or NoMatch, depending on whether the device id equals the id the role is
        /// compared against.
        /// </summary>
        private AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue CheckRoleAndDevice(string roleName, string deviceId, string deviceMatch)
        {
            // For example, with CurrentRole "Client", role Client and deviceId equal to
            // IsenClientID, the result is DeviceAndRoleMatch; if the role differs but the id
            // matches, it is DeviceMatch.
            if (roleName == CurrentRole)
            {
                if (deviceId != deviceMatch)
                {
                    return AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue.RoleMatch;
                }
                else
                {
                    return AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue.DeviceAndRoleMatch;
                }
            }
            else if (deviceId != deviceMatch)
            {
                return AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue.NoMatch;
            }
            else
            {
                return AnalyticsLibraryEnums.AnalyticsDeviceRolePairingValue.DeviceMatch;
            }
        }

        private string GetOrCreateClientId()
        {
            var clientId = ReadClientIdFromFile();
            // Covers both a missing file and a failed read; a new GUID is then created and saved,
            // so the id stays stable across runs once it is written.
            if (string.IsNullOrEmpty(clientId))
            {
                clientId = Guid.NewGuid().ToString();
                WriteClientIdToFile(clientId);
            }
            return clientId;
        }

        private bool IsOmenLoadingComplete(bool isForced)
        {
            // True when loading has completed or the caller forces it.
            return OmenLoadingCompleted | isForced;
        }

        private string ReadClientIdFromFile()
        {
            try
            {
                // The file text is returned as-is, without trimming.
                return File.Exists(ClientIdFilePath) ? File.ReadAllText(ClientIdFilePath) : string.Empty;
            }
            catch (Exception ex)
            {
                EventSource.Warn($"Unable to read Client Id from local storage. Exception: {ex.Message}");
            }
            return string.Empty;
        }

        private string ReadVersionFromFile()
        {
            return ReadVersionFromFile(VersionFilePath);
        }

        private string ReadVersionFromFile(string versionFilePath)
        {
            try
            {
                return File.Exists(versionFilePath) ? File.ReadAllText(versionFilePath) : string.Empty;
            }
            catch (Exception ex)
            {
                EventSource.Warn($"Unable to read Version from local storage. Exception: {ex.Message}");
            }

            // Null rather than empty marks a failed read; the constructor treats both the same
            // way.
            return null;
        }

        private void SetOptInAndStartSession(bool isPermissionGiven, bool sessionValue = true)
        {
            // Both calls go through Value, so the provider is created here if it does not exist
            // yet.
            _analyticsProvider.Value.SetAnalyticsPermission(isPermissionGiven);
            _analyticsProvider.Value.StartAnalyticsSession(sessionValue);
        }

        private async Task TryTrack(Func<Task> trackAction)
        {
            try
            {
                // Nothing is sent until an opt-in decision has been seen, either from
                // AnalyticsOptIn or from the constructor that takes a provider.
                if (!OptInSeen) return;

                // Waits until start-up finishes or Close resolves the signal; a false result drops
                // the send.
                if (await _isStartedTcs.Task.ConfigureAwait(continueOnCapturedContext: false))
                {
                    // After a successful start, the blocked cache is already filled, so this does
                    // not wait again.
                    var isAnalyticsBlocked = await _isAnalyticsBlockedTcs.Task.ConfigureAwait(continueOnCapturedContext: false);
                    if (!isAnalyticsBlocked)
                    {
                        await trackAction().ConfigureAwait(continueOnCapturedContext: false);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the track action itself also land here, so no tracking failure
                // reaches the caller.
                EventSource.Error($"Exception occurred when waiting for signal that Analytics Setup is complete: {e}");
            }
        }

        private void WriteClientIdToFile(string clientId)
        {
            try
            {
                // The existing file is deleted first, then rewritten; any failure is logged as a
                // warning and not thrown.
                if (File.Exists(ClientIdFilePath)) File.Delete(ClientIdFilePath);
                File.WriteAllText(ClientIdFilePath, clientId);
            }
            catch (Exception ex)
            {
                EventSource.Warn($"Unable to write Client Id to local storage. Exception: {ex.Message}");
            }
        }

        private void WriteVersionToFile(string version)
        {
            try
            {
                // Same delete-then-write pattern as the client id file; any failure leaves the
                // version unsaved, and the next run then stores the app version again.
                if (File.Exists(VersionFilePath)) File.Delete(VersionFilePath);
                File.WriteAllText(VersionFilePath, version);
            }
            catch (Exception ex)
            {
                EventSource.Warn($"Unable to write Version to local storage. Exception: {ex.Message}");
            }
        }
    }
}
