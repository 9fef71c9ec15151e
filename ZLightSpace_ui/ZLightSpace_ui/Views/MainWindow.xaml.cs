/*
 * Runs the application's main window. The constructor reads a license flag from the current user's
 * registry and shows a modal license dialog if needed. It then shows a splash screen, loads theme
 * dictionaries, wires view models and event subscriptions, and opens an app service connection,
 * blocking until the connect attempt ends. That connection's result decides whether the side menu
 * queries Rewards, Coaching and RemotePlay support through one shared encrypted request pattern;
 * analytics settings are queried later the same way without blocking. Window sizing is driven by
 * SourceInitialized, SizeChanged, display changes and a WndProc hook, which share the isDraging
 * flag and a static lock, and clamp a layout scale between 0.6 and 1 of the design size.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using Aurora;
using Aurora.Omen.DeviceChange;
using Aurora.Utils;
using HP.EulaModule.Views;
using IXVEVO.FeedbackModule.Views;
using IXVEVO.SideMenuModule;
using HP.TutorialsModule.ViewModels;
using IXVEVO.Omen.AnalyticsLibrary;
using IXVEVO.Omen.AppService;
using IXVEVO.SideMenuModule.Views;
using HP.TutorialsModule.Views;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.ViewModels;
using CommonServiceLocator;
using IXVEVO.UnifiedLogin.DPI;
using IXVEVO.UnifiedLogin.Events;
using Prism.Events;
using CryptUtility = IXVEVO.Omen.AppService.CryptUtility;
using Microsoft.Win32;
using NLog;
using static Aurora.Utils.Enums;

namespace ZLightSpace_ui.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : OmenDpiAwareWindow, INotifyPropertyChanged
    {

        /// <summary>
        /// Takes physical pixel coordinates and sizes. The window-fitting code passes screen
        /// working-area values here directly, without converting them through WPF
        /// device-independent units.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);

        // Window Default Size
        internal const int DEFAULT_WINDOW_WIDTH = 1562;
        internal const int DEFAULT_WINDOW_HEIGHT = 912;
        private const int MIN_WINDOW_WIDTH = 1600;
        /// <summary>
        /// Reference size that ScaleWindow divides the live client size by. A client area of 1171.5
        /// by 684 DIPs gives ratios of 0.75 on both axes.
        /// </summary>
        internal const double DESIGN_WIDTH = 1562;
        internal const double DESIGN_HEIGHT = 912;
        /// <summary>
        /// Clamp bounds for the layout scale. The floor also sets MinHeight in
        /// UpdateShellAppearance: 912 * 0.6 = 547.2.
        /// </summary>
        internal const double MIN_WINDOW_SCALE = 0.6;
        internal const double MAX_WINDOW_SCALE = 1;

        /// <summary>
        /// Divisor that turns a monitor DPI into a scale factor in GetScreenScale. For example, 144
        /// DPI / 96 = 1.5.
        /// </summary>
        public const double WPF_DESIGN_DPI = 96;

        /// <summary>
        /// Static, so it is shared by every MainWindow instance. It serializes
        /// UpdateShellAppearance with OnDpiChanged.
        /// </summary>
        private static object _winLock = new object();

        /// <summary>
        /// Sequential layout keeps the fields in the Win32 RECT order (left, top, right, bottom) so
        /// GetClientRect can fill it. Width is right minus left, in physical pixels.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Selects which DPI GetDpiForMonitor reports; GetScreenScale asks only for the effective
        /// DPI.
        /// </summary>
        public enum MonitorDpiType
        {
            MDT_Effective_DPI = 0,
            MDT_Angular_DPI = 1,
            MDT_Raw_DPI = 2,
            MDT_Default = MDT_Effective_DPI
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hwnd, ref RECT rect);

        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hwnd, ref RECT rect);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromPoint([In]System.Windows.Point pt, [In]uint dwFlags);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [DllImport("shcore.dll")]
        public static extern IntPtr GetDpiForMonitor([In]IntPtr hmonitor, [In]MonitorDpiType dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// Compared against wParam of WM_SETTINGCHANGE in WndProc to detect a working-area change.
        /// </summary>
        const int SPI_SETWORKAREA = 47;
        const int SIZE_MAXIMIZED = 2;
        bool allowDrag = true;
        /// <summary>
        /// Set true between WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE in WndProc. While it is set,
        /// ScaleWindow keeps _lastDisplay as it was at drag start, and UpdateShellAppearance leaves
        /// size and minimums alone.
        /// </summary>
        bool isDraging = false;
        string _lastDisplay;
        /// <summary>
        /// Created in the constructor before SetupAppService and InitializeAnalytics run. Every
        /// app-service request method takes its key and its encryption from this instance.
        /// </summary>
        CryptUtility crypter;
        /// <summary>
        /// One subkey under HKEY_CURRENT_USER holds both the license flag and the tutorial flag.
        /// </summary>
        const string subkey = "Software\\ZLightSpace";
        const string EulaKeyname = "_eulaAccepted";
        bool IsPrivacyInstalled = false;
        bool IsPrivacyaccepted = false;
        /// <summary>
        /// Set only by CheckEulaPrivacyInstalled. Its false default means a missing subkey or value
        /// leads to the license dialog.
        /// </summary>
        bool IsEulaAccepted = false;
        Control selectedControl;

        /// <summary>
        /// Pack URIs into the Aurora assembly. Resourcetriggered merges either the two
        /// high-contrast dictionaries or the two default ones.
        /// </summary>
        readonly string _DefaultthemeURI = "/Aurora;component/Omen/Styles/CommonStyle.xaml";
        readonly string _HCTthemeURI = "/Aurora;component/Omen/Styles/HCT/CommonHCTStyle.xaml";
        readonly string _DefaultIconthemeURI = "/Aurora;component/Omen/Styles/IconStyle.xaml";
        readonly string _HCTIconthemeURI = "/Aurora;component/Omen/Styles/HCT/IconHCTStyle.xaml";

        HelpControlViewModel objHelp = new HelpControlViewModel();
        /// <summary>
        /// Its bHelpCall flag decides whether a tutorial launch request is honored once the
        /// tutorial has already been accepted.
        /// </summary>
        TutorialsControlViewModel objTutorial = new TutorialsControlViewModel(null);
        /// <summary>
        /// Value name that AcceptTutorial writes as 1 and GetTutorialAcceptanceStatus compares with
        /// 1.
        /// </summary>
        const string keyname = "_TutorialLaunch";

        /// <summary>
        /// Defaults to null. The FocusedProfileChanged callback keeps SelectedControl in step with
        /// the focused profile.
        /// </summary>
        public static readonly DependencyProperty FocusedApplicationProperty =
            DependencyProperty.Register(nameof(FocusedApplication), typeof(Aurora.Profiles.Application),
                typeof(MainWindow),
                new PropertyMetadata(null, FocusedProfileChanged));

        /// <summary>
        /// Stays null until SetupAppService connects, and is reset to null if the connect fails.
        /// Request methods that reach it while it is null throw inside their try blocks and fall
        /// back to their defaults.
        /// </summary>
        private AppServiceConnection inventoryService;
        /// <summary>
        /// Static, so the country code is fetched once per process and shared by every instance.
        /// </summary>
        private static string _countryCode = string.Empty;

        /// <summary>
        /// The order of steps matters. The license check runs before InitializeComponent so a
        /// declined dialog leaves before any UI is built. crypter is created before the app service
        /// is used. The connect result is known before UpdateSideMenuButton decides which features
        /// to query.
        /// </summary>
        public MainWindow()
        {
            CheckEulaPrivacyInstalled();

            if (!IsEulaAccepted)
            {
                var eulaWindow = new Eulawindow();
                eulaWindow.addEulacontrol();
                // A false dialog result closes the application's main window and leaves the
                // constructor early.
                if (eulaWindow.ShowDialog() == false)
                {
                    Application.Current.MainWindow.Close();
                    return;
                }
            }
            SplashScreenV2.ShowSplashScreen();
            
            InitializeComponent();

            crypter = new CryptUtility();
            Global.MainGrid = mainGrid;
            friendsIcon.DataContext = ServiceLocator.Current.GetInstance<FriendsIconViewModel>();
            profileStatusContent.DataContext = ServiceLocator.Current.GetInstance<ProfileStatusViewModel>();
            loginMenuContent.DataContext = ServiceLocator.Current.GetInstance<LoginMenuViewModel>();
            IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Friends open/close events toggle the hosted widget, and the account-management event
            // opens a URI.
            eventAggregator.GetEvent<FriendsStateChange>().Subscribe(FriendsStateChanged);
            eventAggregator.GetEvent<UnifiedLaunchAccountManagementEvent>().Subscribe(LaunchAccountManagement);
            Resourcetriggered();
            // The theme is applied once now and reapplied whenever any static SystemParameters
            // value changes, such as a high-contrast toggle.
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;

            // The window is its own binding source, so XAML can bind to FocusedApplication and
            // SelectedControl.
            DataContext = this;
            // Assigning through the CLR setter raises FocusedProfileChanged and also writes
            // PreviewProfileKey.
            FocusedApplication = Global.LightingStateManager.DesktopProfile;
            // Task.Run moves the await off the UI thread, and .Result then blocks the constructor
            // until OpenAsync reports success or failure.
            var result = Task.Run(async () => { return await SetupAppService(); }).Result;
            // Analytics setup starts here but is not awaited, so the constructor continues while
            // the GA, embargo and country requests run.
            _ = InitializeAnalytics();
            this.Closed += MainWindow_Closed;
            this.SourceInitialized += MainWindow_SourceInitialized;
            this.ContentRendered += MainWindow_ContentRendered;

            UpdateSideMenuButton(result);
            // Maximizing makes WndProc receive WM_SIZE with SIZE_MAXIMIZED, which refits the
            // window to the screen's working area.
            WindowState = WindowState.Maximized;
            // Removing before adding keeps this instance's handler on the static event only once.
            Bootstrapper.LaunchTutorialEvent -= Bootstrapper_LaunchTutorialEvent;
            Bootstrapper.LaunchTutorialEvent += Bootstrapper_LaunchTutorialEvent;
            DeviceChangeHelper.UpdatedDevice += DeviceChangeHelper_UpdatedDevice;
            UpdateConfigLayout_MainWindow();
        }
        /// <summary>
        /// Clears every merged dictionary in the window's resources, including any declared in
        /// XAML, and then adds the style and icon dictionaries. The icon dictionary is added
        /// second, so its keys win when both dictionaries define the same key.
        /// </summary>
        private void Resourcetriggered()
        {
            ResourceDictionary stylesResourceDictionary;
            if (System.Windows.SystemParameters.HighContrast)
            {
                stylesResourceDictionary = new ResourceDictionary();
                stylesResourceDictionary.Source = new Uri(_HCTthemeURI, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(stylesResourceDictionary);
                stylesResourceDictionary = new ResourceDictionary();
                stylesResourceDictionary.Source = new Uri(_HCTIconthemeURI, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Add(stylesResourceDictionary);
            }
            else
            {
                stylesResourceDictionary = new ResourceDictionary();
                stylesResourceDictionary.Source = new Uri(_DefaultthemeURI, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(stylesResourceDictionary);
                stylesResourceDictionary = new ResourceDictionary();
                stylesResourceDictionary.Source = new Uri(_DefaultIconthemeURI, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Add(stylesResourceDictionary);
            }
        }
        private void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Resourcetriggered();
            ((System.Windows.FrameworkElement)base.Content).DataContext = this;
        }
        private void DeviceChangeHelper_UpdatedDevice()
        {
            UpdateConfigLayout_MainWindow();
        }
        public void UpdateConfigLayout_MainWindow()
        {
        }
        /// <summary>
        /// If the tutorial flag is not 1, the tutorial always launches (first run). Once the flag
        /// is set, it launches only when objTutorial.bHelpCall is true.
        /// </summary>
        private void Bootstrapper_LaunchTutorialEvent()
        {
            if (GetTutorialAcceptanceStatus() == true)
            { 
                if (objTutorial.bHelpCall == true)
                {
                    LaunchTutorial();
                }            
            }
            else
            {
                LaunchTutorial();
            }

        }
        /// <summary>
        /// The tutorial is shown modally, owned by the application's main window. The flag is
        /// written only after the dialog closes, so later automatic launches are skipped.
        /// </summary>
        private void LaunchTutorial()
        {
            var tutorialWindow = new TutorialControl();
            tutorialWindow.Owner = Application.Current.MainWindow;
            tutorialWindow.ShowDialog();
            AcceptTutorial();
        }
        /// <summary>
        /// Bindings and styles set the dependency property through SetValue directly. Only
        /// assignments made through this wrapper update PreviewProfileKey, and a null value stores
        /// an empty string there.
        /// </summary>
        public Aurora.Profiles.Application FocusedApplication
        {
            get => (Aurora.Profiles.Application)GetValue(FocusedApplicationProperty);
            set
            {
                SetValue(FocusedApplicationProperty, value);
                Global.LightingStateManager.PreviewProfileKey = value?.Config.ID ?? string.Empty;
            }
        }

        public Control SelectedControl
        {
            get => selectedControl;
            // The caller name supplies "SelectedControl" as the notified property name.
            set { SetField(ref selectedControl, value); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyChanged(string prop)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
        /// <summary>
        /// Assigns the value and raises PropertyChanged every time, even when the value is
        /// unchanged. It then raises a notification for each extra name in additional, in order.
        /// </summary>
        private void SetField<T>(ref T var, T value, string[] additional = null, [CallerMemberName] string name = null)
        {
            var = value;
            NotifyChanged(name);
            if (additional != null)
            {
                foreach (var s in additional)
                {
                    NotifyChanged(s);
                }
            }
        }

        private static void FocusedProfileChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // A null or non-Application new value returns early, so clearing FocusedApplication
            // leaves the previous control selected.
            if (!(source is MainWindow window) || !(e.NewValue is Aurora.Profiles.Application application))
            {
                return;
            }

            window.SelectedControl = application.Control;
        }

        /// <summary>
        /// Convert.ToBoolean maps a stored integer 0 to false and any other integer to true. It
        /// parses "True" or "False" strings and throws a FormatException for any other string. The
        /// two privacy fields are not set here.
        /// </summary>
        private bool CheckEulaPrivacyInstalled()
        {
            // Getting the KeyPath of the key to be examined.
            RegistryKey regkey;
            regkey = Registry.CurrentUser.OpenSubKey(subkey);

            // If the RegistryKey exists I get the value and check it.
            if (regkey != null)
            {
                object EulaRegValue = regkey.GetValue(EulaKeyname);
                if (EulaRegValue != null)
                {
                    IsEulaAccepted = Convert.ToBoolean(EulaRegValue);
                }
            }
            return true;
        }

        /// <summary>
        /// CreateSubKey opens the subkey for writing, or creates it if missing.
        /// Convert.ToInt32(true) stores the integer 1, which is exactly what
        /// GetTutorialAcceptanceStatus checks for.
        /// </summary>
        public void AcceptTutorial()
        {
            using RegistryKey oKey = Registry.CurrentUser.OpenSubKey(subkey);

            using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(subkey);
            // Save the value
            myKey.SetValue(keyname, Convert.ToInt32(true));
        }

        /// <summary>
        /// A missing subkey keeps -1, and a missing value makes Convert.ToInt32(null) return 0, so
        /// both give false. Only a stored 1 gives true, and a non-numeric string value throws.
        /// </summary>
        public bool GetTutorialAcceptanceStatus()
        {
            int regvalue = -1;

            // Getting the KeyPath of the key to be examined.
            RegistryKey regkey;
            regkey = Registry.CurrentUser.OpenSubKey(subkey);
            if (regkey != null)
            {
                regvalue = Convert.ToInt32(regkey.GetValue(keyname));
            }
            regkey?.Dispose();

            if (regvalue == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The friends icon opens and closes the hosted friends widget.
        /// </summary>
        private void FriendsStateChanged(FriendsState state)
        {
            // Only the open and closed states change visibility; any other state leaves the widget
            // as it is.
            if (state == FriendsState.open)
                friendsWidget.Visibility = Visibility.Visible;
            else if (state == FriendsState.closed)
                friendsWidget.Visibility = Visibility.Collapsed;
        }

        private void LaunchAccountManagement()
        {
            // The returned async operation is not awaited, so this handler returns before the URI
            // launch completes.
            Windows.System.Launcher.LaunchUriAsync(new Uri("omencommandcenter://account"));
        }

        /// <summary>
        /// Sends the analytics hits still queued; the close runs off the UI thread's context.
        /// </summary>
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Wait holds the closing thread until Analytics.Close finishes, so queued hits are
            // sent before the window's close handling returns.
            Task.Run(() => Analytics.Close()).Wait();
        }

        /// <summary>
        /// Does nothing unless startup code stored a Stopwatch in Application.Properties. When one
        /// is present, it is stopped here so its elapsed time measures launch until first render.
        /// Logging and the analytics event then run on a background task.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            var startupStopwatch = Application.Current.Properties[LaunchArgs.StartupStopwatch] as System.Diagnostics.Stopwatch;
            if (null != startupStopwatch)
            {
                startupStopwatch.Stop();

                // Kick off a task to gather some cpu/ram details
                Task.Run(() =>
                {
                    var launchStart = Application.Current.Properties[LaunchArgs.StartupLaunchDateTimeUtc] as DateTime?;
                    var launchEnd = DateTime.UtcNow;

                    var startupMessageBuilder = new StringBuilder("Launch Time - ProcessStart: " + System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime().ToString() + " TimerStart: " + launchStart.ToString() + " TimerEnd: " + launchEnd.ToString() + " TimerElapsed: " + startupStopwatch.Elapsed.ToString());

                    try
                    {
                        decimal availableMemory = 0, totalMemory = 0;

                        using (ManagementObjectSearcher objectSearch = new ManagementObjectSearcher("select LoadPercentage from Win32_Processor"))
                        using (ManagementObjectCollection objectCollection = objectSearch.Get())
                        {
                            // The loop stops at the first processor with a non-null
                            // LoadPercentage, so only one CPU figure is logged.
                            foreach (ManagementObject processor in objectCollection)
                            {
                                var value = processor["LoadPercentage"];
                                if (null != value)
                                {
                                    startupMessageBuilder.Append(string.Format(" CPU: {0}%", value));
                                    break;
                                }
                            }
                        }

                        using (ManagementObjectSearcher objectSearch = new ManagementObjectSearcher("select FreePhysicalMemory, TotalVisibleMemorySize  from Win32_OperatingSystem"))
                        using (ManagementObjectCollection objectCollection = objectSearch.Get())
                        {
                            // If several operating-system objects come back, the last one's values
                            // win.
                            foreach (ManagementObject obj in objectCollection)
                            {
                                var free = obj["FreePhysicalMemory"];
                                var total = obj["TotalVisibleMemorySize"];

                                if (free != null)
                                {
                                    availableMemory = ulong.Parse(free.ToString());
                                }
                                if (total != null)
                                {
                                    totalMemory = ulong.Parse(total.ToString());
                                }
                            }
                        }

                        // The RAM part is added only when both figures were read. For example,
                        // total 16,000,000 and free 4,000,000 give (12,000,000 / 16,000,000) * 100
                        // = 75, logged as "Percent=75%". Decimal arithmetic keeps the fraction
                        // before formatting.
                        if (availableMemory != 0 && totalMemory != 0)
                        {
                            var percentUsed = ((totalMemory - availableMemory) / totalMemory) * 100m;
                            startupMessageBuilder
                                .Append(" RAM:")
                                .AppendFormat(" Free={0}", availableMemory.ToString())
                                .AppendFormat(" Total={0}", totalMemory.ToString())
                                .AppendFormat(" Percent={0:##}%", percentUsed);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed query logs a warning, but the timing line is still logged and
                        // the analytics event is still sent.
                        Global.logger.Warn(string.Format("Unable to access CPU or RAM utilization.{0}Exception: {1}", Environment.NewLine, ex));
                    }
                    Global.logger.Info(startupMessageBuilder.ToString());

                    SendDeviceInfoGaEvent();
                });
            }
        }
        /// <summary>
        /// Reads the stopwatch after ContentRendered has stopped it, so the elapsed milliseconds
        /// stay fixed. A missing stopwatch sends a duration of 0.
        /// </summary>
        private void SendDeviceInfoGaEvent()
        {
            var startupStopwatch = Application.Current.Properties[LaunchArgs.StartupStopwatch] as System.Diagnostics.Stopwatch;
            long launchDuration = 0;
            if (null != startupStopwatch)
            {
                launchDuration = startupStopwatch.ElapsedMilliseconds;
            }

            // A fresh GUID per call ties this view and this event together as one tracking pair.
            var trackingId = Guid.NewGuid().ToString();
            Analytics.TrackView(trackingId, "effects");
            Analytics.TrackEvent(trackingId, "Launch", "DeviceInfo", "None", launchDuration, false);
        }
        /// <summary>
        /// The connection is opened only once. On failure the field is reset to null and false is
        /// returned, so a later call tries to connect again.
        /// </summary>
        private async Task<bool> SetupAppService()
        {
            if (inventoryService == null)
            {
                inventoryService = new AppServiceConnection();
                inventoryService.AppServiceName = "omen.hp.appservice";
                inventoryService.PackageFamilyName = "AD2F1837.OMENCommandCenter_v10z8vjag6ke6";
                var status = await inventoryService.OpenAsync();
                if (status != AppServiceConnectionStatus.Success)
                {
                    Global.logger.Error($"App service failed to connect!!");
                    inventoryService = null;
                    return false;
                }
            }
            return true;
        }
        protected override void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // The base handler runs first. The window is then fitted to the new working area, and
            // the scale is recomputed from the resulting client size.
            base.SystemEvents_DisplaySettingsChanged(sender, e);
            AdjustWindowSizeAndPosition();
            ScaleWindow();
        }
        protected override void OnDpiChanged(DpiScale oldDpiScale, DpiScale newDpiScale)
        {
            lock (_winLock)
            {
            }
        }

        /// <summary>
        /// Runs under the shared lock. While a drag is in progress, only allowDrag changes.
        /// Otherwise the minimum size is set to 960 by 547.2 DIPs, and the default size and
        /// position are applied when resizeToDefault is true (only from SourceInitialized).
        /// </summary>
        private void UpdateShellAppearance(bool resizeToDefault = false)
        {
            lock (_winLock)
            {
                allowDrag = true;
                if (!isDraging)
                {
                    if (resizeToDefault)
                    {
                        SetDefaultSizeAndPosition();
                    }
                    MinWidth = 960;
                    MinHeight = DESIGN_HEIGHT * MIN_WINDOW_SCALE;
                }
            }
        }
        #region WIndow Behavior
        /// <summary>
        /// The window handle exists from this point on. The layout is first set to the system DPI
        /// scale, and WndProc is hooked before the window is centered at its default size.
        /// </summary>
        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            var source = HwndSource.FromHwnd(this.WindowHandle);
            UpdateLayout(VisualTreeHelper.GetDpi(this));
            source.AddHook(WndProc);
            UpdateShellAppearance(true);
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ScaleWindow needs a real window handle, so size changes that arrive before the
            // handle exists are ignored.
            if (WindowHandle != IntPtr.Zero)
            {
                ScaleWindow();
            }
        }

        /// <summary>
        /// Converts the client rectangle from pixels to DIPs, then takes the smaller of the width
        /// and height ratios against the design size, clamped to 0.6–1. Example: a 1920x1080 client
        /// at 150% gives 1280x720 DIPs, with ratios 0.819 and 0.789, so the scale is 0.789. If
        /// GetClientRect fails, Width and Height are used instead. A monitor scale of 0 makes both
        /// ratios infinite, and the scale clamps to 1.
        /// </summary>
        private void ScaleWindow()
        {
            var deviceName = System.Windows.Forms.Screen.FromHandle(WindowHandle).DeviceName;

            if (!isDraging)
            {
                _lastDisplay = deviceName;
            }

            double scale;
            var liveWidth = Width;
            var liveHeight = Height;
            RECT clientRect = new RECT();
            if (GetClientRect(WindowHandle, ref clientRect))
            {
                scale = GetScreenScale(WindowHandle);
                liveWidth = (clientRect.right - clientRect.left) / scale;
                liveHeight = (clientRect.bottom - clientRect.top) / scale;
            }
            var widthRatio = liveWidth / DESIGN_WIDTH;
            var heightRatio = liveHeight / DESIGN_HEIGHT;
            scale = Math.Min(MAX_WINDOW_SCALE, Math.Max(MIN_WINDOW_SCALE, Math.Min(widthRatio, heightRatio)));
            // UpdateLayout is called only when the computed scale differs from the current
            // WindowScale.
            if (scale != WindowScale)
            {
                UpdateLayout(scale);
            }
        }

        /// <summary>
        /// Uses the monitor of the handle passed in and converts its horizontal effective DPI to a
        /// factor: 120 DPI gives 1.25. It returns 0 when no monitor handle comes back.
        /// </summary>
        public double GetScreenScale(IntPtr windowHandle)
        {
            double scale = 0;
            var handle = this.WindowHandle;
            IntPtr monitor = MonitorFromWindow(windowHandle, 2);

            if (monitor != IntPtr.Zero)
            {
                GetDpiForMonitor(monitor, MonitorDpiType.MDT_Effective_DPI, out uint x, out uint y);
                scale = x / WPF_DESIGN_DPI;
            }
            return scale;
        }
        /// <summary>
        /// Compares the window's DIP size, multiplied by the DPI scale, with the working area in
        /// pixels. For example, 1562 * 1.5 = 2343 exceeds a 1920-pixel working area, so the window
        /// is moved to fill that area. A window that already fits is left unchanged.
        /// </summary>
        private void AdjustWindowSizeAndPosition()
        {
            {
                UpdateShellAppearance();
                var winendScreen = System.Windows.Forms.Screen.FromHandle(WindowHandle);
                // If the width (or height) of the Working area is less than the width (or height) of the MainWindow then that is an indication that the window is too large for the current display.
                DpiScale dpiInfo = VisualTreeHelper.GetDpi(this);
                if ((this.Width * dpiInfo.DpiScaleX > winendScreen.WorkingArea.Width) ||
                    (this.Height * dpiInfo.DpiScaleY > winendScreen.WorkingArea.Height))
                {
                    // Position and size come from WorkingArea, so the window is fitted to the usable
                    // area.
                    MoveWindow(WindowHandle, winendScreen.WorkingArea.X, winendScreen.WorkingArea.Y, winendScreen.WorkingArea.Width, winendScreen.WorkingArea.Height, true);
                }
            }
        }

        /// <summary>
        /// Centers a window of design size times monitor scale times WindowScale inside the working
        /// area. Example: a 2560x1400 area at scale 1 with WindowScale 1 gives 1562x912 at left
        /// 499, top 244. A negative offset is clamped to 0, and the final position is shifted by
        /// the working area's origin.
        /// </summary>
        private void SetDefaultSizeAndPosition()
        {
            var screen = System.Windows.Forms.Screen.FromHandle(WindowHandle);
            var currentScreenScale = GetScreenScale(WindowHandle);
            var defaultWidth = DESIGN_WIDTH * currentScreenScale * WindowScale;
            var defaultHeight = DESIGN_HEIGHT * currentScreenScale * WindowScale;
            var left = (screen.WorkingArea.Width - defaultWidth) / 2;
            var top = (screen.WorkingArea.Height - defaultHeight) / 2;
            if (left < 0 || top < 0)
            {
                var display = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)left, (int)top));
                if (display == null)
                {
                    left = top = 0;
                }
                else
                {
                    left = Math.Max(left, 0);
                    top = Math.Max(top, 0);
                }
            }
            MoveWindow(WindowHandle, (int)(left + screen.WorkingArea.Left), (int)(top + screen.WorkingArea.Top), (int)Math.Ceiling(defaultWidth), (int)Math.Ceiling(defaultHeight), true);
        }

        /// <summary>
        /// Divides the screen width by 1920. Integer division tests whether width/16 equals
        /// height/9, and a screen that fails this test and has a factor above 1 is capped at 1.
        /// Example: 2560x1080 gives 160 vs 120, so 1.33 becomes 1. By contrast, 3840x2160 gives 240
        /// vs 240 and keeps 2.0.
        /// </summary>
        internal double GetScreenResolutionScaleFactor(Visual visual, System.Windows.Forms.Screen screen = null)
        {
            var wih = ((HwndSource)PresentationSource.FromVisual(visual)).Handle;
            if (screen == null)
            {
                screen = System.Windows.Forms.Screen.FromHandle(wih);
            }
            var screenScale = screen.Bounds.Width / 1920.0;
            if (((screen.Bounds.Width / 16) != (screen.Bounds.Height / 9)) && screenScale > 1)
            {
                screenScale = 1;
            }
            return screenScale;
        }
        #endregion

        /// <summary>
        /// Sets static flags on SideMenuCommand and attaches click handlers to each command's
        /// CanExecuteChanged for the features marked supported. Home, My Games, Help, About and
        /// Feedback are always on. Rewards, Coaching and RemotePlay are queried only when the app
        /// service connected; otherwise those flags keep whatever value they already had.
        /// </summary>
        private void UpdateSideMenuButton(bool setupAppServiceResult)
        {
            //Update sidemenu button and hook event
            SideMenuCommand.AppVersion = Application.ResourceAssembly.GetName().Version.ToString() + "T";
            SideMenuCommand.HomeButtonisSupport = true;
            if (SideMenuCommand.HomeButtonisSupport)
            {
                SideMenuCommand.HomeButtonClickCommand.CanExecuteChanged += SideMenuUtils.HomeButtonClick;
            }
            if (setupAppServiceResult)
            {
                // Each feature query blocks on .Result, so the three requests run one after
                // another on the constructor's thread.
                SideMenuCommand.RewardsButtonisSupport = Task.Run(async () => { return await Module_Rewards_Request(); }).Result;
            }
            if (SideMenuCommand.RewardsButtonisSupport)
            {
                SideMenuCommand.RewardsButtonClickCommand.CanExecuteChanged += SideMenuUtils.RewardsButtonClick;
            }
            if (setupAppServiceResult)
            {
                SideMenuCommand.CoachingButtonisSupport = Task.Run(async () => { return await Module_Coaching_Request(); }).Result;
            }
            if (SideMenuCommand.CoachingButtonisSupport)
            {
                SideMenuCommand.CoachingButtonClickCommand.CanExecuteChanged += SideMenuUtils.CoachingButtonClick;
            }
            SideMenuCommand.MygameButtonisSupport = true;
            if (SideMenuCommand.MygameButtonisSupport)
            {
                SideMenuCommand.MygameButtonClickCommand.CanExecuteChanged += SideMenuUtils.MygameButtonClick;
            }
            if (setupAppServiceResult)
            {
                SideMenuCommand.RemoteplayButtonisSupport = Task.Run(async () => { return await Module_RemotePlay_Request(); }).Result;
            }
            if (SideMenuCommand.RemoteplayButtonisSupport)
            {
                SideMenuCommand.RemoteplayButtonClickCommand.CanExecuteChanged += SideMenuUtils.RemoteplayButtonClick;
            }
            SideMenuCommand.HelpButtonisSupport = true;
            if (SideMenuCommand.HelpButtonisSupport)
            {
                SideMenuCommand.HelpButtonClickCommand.CanExecuteChanged += SideMenuUtils.HelpButtonClick;
            }
            SideMenuCommand.AboutButtonisSupport = true;
            SideMenuCommand.FeedbackButtonisSupport = true;
            if (SideMenuCommand.FeedbackButtonisSupport)
            {
                SideMenuCommand.FeedbackButtonClickCommand.CanExecuteChanged += SideMenuUtils.FeedbackButtonClick;
            }
        }

        /// <summary>
        /// Encrypts the Type and Target strings with the key from crypter, sends them, and decrypts
        /// the Status reply. If the status equals SUCCESS_OK, it decrypts the value stored under
        /// the target's own name and returns true only for the exact string "true". A non-OK
        /// status, a missing entry, a null connection or any other exception returns false;
        /// exceptions are also logged.
        /// </summary>
        private async Task<bool> Module_Rewards_Request()
        {
            try
            {
                var RequestMessage = new ValueSet();
                var key = crypter.GetDecrypt16bitKey();
                RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                RequestMessage.Add("Target", crypter.EncryptString(key, "REWARDS"));
                var response = await inventoryService.SendMessageAsync(RequestMessage);
                var statusCode = response?.Message["Status"] as string;
                statusCode = crypter.DecryptString(key, statusCode);
                if (statusCode == Constants.SUCCESS_OK)//200 means true, 500 means faluse
                {
                    var rewardsSupported = response.Message["REWARDS"] as string;
                    rewardsSupported = crypter.DecryptString(key, rewardsSupported);
                    if (rewardsSupported == "true")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    var message = response.Message["Message"] as string;
                    message = crypter.DecryptString(key, message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Module_Rewards_Request() exception: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Follows the same request and reply pattern as Module_Rewards_Request, with COACHING as
        /// both the target and the reply key.
        /// </summary>
        private async Task<bool> Module_Coaching_Request()
        {
            try
            {
                var RequestMessage = new ValueSet();
                var key = crypter.GetDecrypt16bitKey();
                RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                RequestMessage.Add("Target", crypter.EncryptString(key, "COACHING"));
                var response = await inventoryService.SendMessageAsync(RequestMessage);
                var statusCode = response?.Message["Status"] as string;
                statusCode = crypter.DecryptString(key, statusCode);
                if (statusCode == Constants.SUCCESS_OK)//200 means true, 500 means faluse
                {
                    var coachingSupported = response.Message["COACHING"] as string;
                    coachingSupported = crypter.DecryptString(key, coachingSupported);
                    if (coachingSupported == "true")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    var message = response.Message["Message"] as string;
                    message = crypter.DecryptString(key, message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Module_Coaching_Request() exception: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Follows the same request and reply pattern as Module_Rewards_Request, with REMOTEPLAY as
        /// both the target and the reply key.
        /// </summary>
        private async Task<bool> Module_RemotePlay_Request()
        {
            try
            {
                var RequestMessage = new ValueSet();
                var key = crypter.GetDecrypt16bitKey();
                RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                RequestMessage.Add("Target", crypter.EncryptString(key, "REMOTEPLAY"));
                var response = await inventoryService.SendMessageAsync(RequestMessage);
                var statusCode = response?.Message["Status"] as string;
                statusCode = crypter.DecryptString(key, statusCode);
                if (statusCode == Constants.SUCCESS_OK)//200 means true, 500 means faluse
                {
                    var reamoteplaySupported = response.Message["REMOTEPLAY"] as string;
                    reamoteplaySupported = crypter.DecryptString(key, reamoteplaySupported);
                    if (reamoteplaySupported == "true")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    var message = response.Message["Message"] as string;
                    message = crypter.DecryptString(key, message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Module_RemotePlay_Request() exception: " + ex.Message);
                return false;
            }
        }



        /// <summary>
        /// Always returns zero and never sets handled, so WPF still processes every message after
        /// this hook sees it.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch ((WindowsMessage)msg)
            {
                case WindowsMessage.WM_ENTERSIZEMOVE:
                    // The screen under the window when a move or resize starts is recorded before
                    // isDraging is set.
                    _lastDisplay = System.Windows.Forms.Screen.FromHandle(hwnd).DeviceName;
                    isDraging = true;
                    break;
                case WindowsMessage.WM_EXITSIZEMOVE:
                    isDraging = false;
                    break;
                case WindowsMessage.WM_SETTINGCHANGE:
                    // A working-area change refits the window only while it is maximized, so a
                    // normal-sized window keeps its bounds.
                    if (wParam.ToInt32() == SPI_SETWORKAREA)
                    {
                        if (WindowState == WindowState.Maximized)
                        {
                            var screen = System.Windows.Forms.Screen.FromHandle(hwnd);
                            MoveWindow(hwnd, screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height, true);
                        }
                    }
                    break;
                case WindowsMessage.WM_SIZE:
                    // Each maximize is followed by a move to the current screen's working area, so
                    // the maximized window covers only that area.
                    if (wParam.ToInt32() == SIZE_MAXIMIZED)
                    {
                        var screen = System.Windows.Forms.Screen.FromHandle(hwnd);
                        MoveWindow(hwnd, screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height, true);
                    }
                    break;
                default:
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Static caches that default to false on first use. Each call still sends a new request,
        /// and a failed request returns the previously cached value.
        /// </summary>
        private static bool? _isEmbargo;
        private static bool? _gaSupport;
        private async Task InitializeAnalytics()
        {
            // Analytics receives the country and embargo lookups as delegates rather than as
            // values.
            Analytics.Create(GetCountryCodeAsync, GetIsEmbargoAsync);
            
            // The GA reply becomes the opt-in value used both for SetOptInSeen and for Start.
            var optIn = await GetPravicyAsync();
            Global.logger.Error(string.Format("GA: InitializeAnalytics() optIn = {0}", optIn));
            Analytics.SetOptInSeen(optIn);

            // The work-area size passed here is in WPF device-independent units.
            await Analytics.Start(SystemParameters.WorkArea.Width, SystemParameters.WorkArea.Height, optIn);

            Global.logger.Info("Creating Unified Login Store");

            CommonStore store = new CommonStore();
            store.IsOCC = true;
            store.AnalyticsTrackEvent = Analytics.AnaLibTrackEvent;

            Global.logger.Info("Creating Unified Login Store created");
        }

        /// <summary>
        /// Always sends the EMBARGO request and stores true only for a decrypted "true". A non-OK
        /// status leaves the cached value unchanged, and an exception (for example, a null reply
        /// value reaching Equals) also leaves it unchanged.
        /// </summary>
        public async Task<bool> GetIsEmbargoAsync()
        {
            if (!_isEmbargo.HasValue)
            {
                _isEmbargo = false;// this is a default, just in case the embargo check hasn't been made.
            }
            try
            {
                var RequestMessage = new ValueSet();
                var key = crypter.GetDecrypt16bitKey();
                RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                RequestMessage.Add("Target", crypter.EncryptString(key, "EMBARGO"));
                var response = await inventoryService.SendMessageAsync(RequestMessage);
                var statusCode = crypter.DecryptString(key, response?.Message["Status"] as string);

                if (statusCode == Constants.SUCCESS_OK)
                {
                    var embargoValue = crypter.DecryptString(key, response?.Message["EMBARGO"] as string);
                    _isEmbargo = embargoValue.Equals("true");
                    Global.logger.Info("Embargo_Request -- value is '" + embargoValue + "'");
                }
                else
                {
                    var message = crypter.DecryptString(key, response?.Message["Message"] as string);
                    Global.logger.Error("FAILED -- Embargo_Request -- Result is '" + statusCode + "': expecting 200 -- Message: " + message);
                }
                key = null;
            }
            catch (Exception ex)
            {
                Global.logger.Error("EmbargoRequest exception = " + ex.Message);
            }
            return _isEmbargo.Value;
        }

        /// <summary>
        /// Asks the app service only while the cache is empty. "US" is stored before the request,
        /// so a failed or throwing request leaves "US" in place, and that value is returned on
        /// later calls.
        /// </summary>
        public async Task<string> GetCountryCodeAsync()
        {
            ValueSet RequestMessage;
            if (_countryCode == string.Empty)
            {
                try
                {
                    _countryCode = "US";// this is a default, just in case the API check hasn't been made.
                    RequestMessage = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                    RequestMessage.Add("Target", crypter.EncryptString(key, "COUNTRYCODE"));
                    var response = await inventoryService.SendMessageAsync(RequestMessage);
                    var statusCode = crypter.DecryptString(key, response?.Message["Status"] as string);

                    if (statusCode == Constants.SUCCESS_OK)
                    {
                        var countryCodeValue = response.Message["COUNTRYCODE"] as string;
                        countryCodeValue = crypter.DecryptString(key, countryCodeValue);
                        _countryCode = countryCodeValue;
                        Global.logger.Info("COUNTRYCODE_Request -- value is '" + countryCodeValue + "'");
                    }
                    else
                    {
                        var message = response?.Message["Message"] as string;
                        message = crypter.DecryptString(key, message);
                        Global.logger.Error("FAILED -- Country_Code_Request -- Result is '" + statusCode + "': expecting 200 -- Message: " + message);
                    }
                    key = null;
                }
                catch (Exception ex)
                {
                    Global.logger.Error("GetCountryCodeAsync() exception: " + ex.Message);
                }
            }
            return _countryCode;
        }

        /// <summary>
        /// Follows the same pattern as GetIsEmbargoAsync with the GA target. Its result is the
        /// analytics opt-in: true only for a decrypted "true", otherwise the cached or default
        /// false.
        /// </summary>
        public async Task<bool> GetPravicyAsync()
        {
            if (!_gaSupport.HasValue)
            {
                _gaSupport = false;// this is a default, just in case the check hasn't been made.
            }
            try
            {
                var RequestMessage = new ValueSet();
                var key = crypter.GetDecrypt16bitKey();

                RequestMessage.Add("Type", crypter.EncryptString(key, "Request"));
                RequestMessage.Add("Target", crypter.EncryptString(key, "GA"));

                var response = await inventoryService.SendMessageAsync(RequestMessage);
                var statusCode = crypter.DecryptString(key, response?.Message["Status"] as string);
                if (statusCode == Constants.SUCCESS_OK)
                {
                    var gaValue = crypter.DecryptString(key, response?.Message["GA"] as string);
                    _gaSupport = gaValue.Equals("true");
                    Global.logger.Info("GA_Request -- value is '" + gaValue + "'");
                }
                else
                {
                    var message = response.Message["Message"] as string;
                    message = crypter.DecryptString(key, message);
                    Global.logger.Error("FAILED -- GA_Request_true -- Result is '" + statusCode + "': expecting 200 -- Message: " + message);
                }
                key = null;
            }
            catch (Exception ex)
            {
                Global.logger.Error("GetPravicyAsync() exception = " + ex.Message);
            }


            return _gaSupport.Value;
        }
    }
}
