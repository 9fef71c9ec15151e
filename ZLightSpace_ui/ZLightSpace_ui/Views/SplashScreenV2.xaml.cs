/*
 * Shows one splash window on its own STA thread with its own dispatcher, so the splash keeps
 * painting while the caller works. ShowSplashScreen creates it once and blocks until it is shown.
 * CloseSplashScreen closes it on its dispatcher, which ends that thread. ShowSplashDialog runs a
 * caller-built modal window on the splash thread and blocks until it closes. The three static
 * fields are shared by these calls across threads.
 */
using IXVEVO.Omen.OmenCommonLib.Utilities;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using Aurora.Utils;
using IXVEVO.UnifiedLogin.DPI;

namespace ZLightSpace_ui.Views
{
    /// <summary>
    /// Interaction logic for SplashScreenV2.xaml
    /// </summary>
    internal sealed partial class SplashScreenV2 : OmenDpiAwareWindow
    {
        internal const string MAIN_WINDOW_NAME = "mainWindow";
        /// <summary>
        /// Set on the splash thread and read from other threads; null before the first show and
        /// after a close.
        /// </summary>
        private static SplashScreenV2 _singleInstance = null;
        private static Thread _singleInstanceThread = null;
        /// <summary>
        /// Signalled once the splash is shown; null until ShowSplashScreen first runs.
        /// </summary>
        private static ManualResetEvent _waitForCreation = null;
        /// <summary>
        /// Private, so ShowSplashScreen is the only way to create the window.
        /// </summary>
        private SplashScreenV2()
        {
            InitializeComponent();
            this.Title = "Light Space";

            MoveToTargetDisplay();
        }

        private void SystemEvents_UserPreferenceChanged(object d, Microsoft.Win32.UserPreferenceChangedEventArgs userPreferenceChangedEventArgs)
        {
            switch (userPreferenceChangedEventArgs.Category)
            {
                case UserPreferenceCategory.Locale:
                    break;
                default:
                    break;
            }
        }
        private static SplashScreenV2 SingleInstance
        {
            get
            {
                // Reading this property creates and shows the splash if none exists.
                if (_singleInstance == null) ShowSplashScreen();
                return _singleInstance;
            }
        }

        public static void CloseSplashScreen()
        {
            // Does nothing when no splash exists. Invoke is synchronous, so the close is done when
            // this returns.
            _singleInstance?.Dispatcher.Invoke(() =>
            {
                // A splash that is not visible is left open and kept as the instance.
                if (_singleInstance.Visibility == Visibility.Visible)
                {
                    _singleInstance.Close();
                    _singleInstance = null;
                }
            });
        }
    

        private void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // SystemEvents is static and holds its handlers, so the handler is removed on Closed
            // to let the window be released.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
            Closed += (s, args) => SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
            
                IntPtr hwndHandle = new WindowInteropHelper(this).Handle;
        }

        #region placeholder
        private void MoveToTargetDisplay() { ; }
        #endregion
    
        public static void ShowSplashScreen()
        {
            if (_singleInstance == null)
            {
                // The splash runs its own dispatcher, so it paints while the caller's thread is
                // busy; that dispatcher ends when the splash closes.
                _waitForCreation = new ManualResetEvent(false);
                _singleInstanceThread = new Thread(() =>
                {
                    // System events that the window subscribes to are posted to this dispatcher.
                    SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
                    _singleInstance = new SplashScreenV2();
                    // Closed is raised on the splash thread, so CurrentDispatcher here is the
                    // splash dispatcher, and shutting it down ends Dispatcher.Run and the thread.
                    _singleInstance.Closed += (sender, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    _singleInstance.Show();
                    // Signalled only after Show, so the waiting caller gets a window already on
                    // screen.
                    _waitForCreation.Set();
                    Dispatcher.Run();
                });
                // WPF windows require a single-threaded apartment.
                _singleInstanceThread.SetApartmentState(ApartmentState.STA);
                // A background thread does not keep the process alive on exit.
                _singleInstanceThread.IsBackground = true;
                _singleInstanceThread.Start();
                _waitForCreation.WaitOne();
            }
        }

        public static TWindow ShowSplashDialog<TWindow>(Func<TWindow> windowFactoryFunc) where TWindow : Window
        {
            TWindow value = null;
            // If no splash was ever started, this is null and no wait happens.
            _waitForCreation?.WaitOne();
            // Without a splash the factory is never called, and null is returned.
            if(_singleInstance != null)
            {
                ManualResetEvent waitForDialog = new ManualResetEvent(false);
                _singleInstance.Dispatcher.Invoke(() =>
                {
                    value = windowFactoryFunc();

                    // ShowDialog runs a nested message loop on the splash thread until the dialog
                    // closes, and the closed window is then returned to the caller.
                    value.ShowDialog();
                    waitForDialog.Set();
                });
                waitForDialog.WaitOne();
            }
            return value;
        }

        public static TWindow ShowSplashErrorDialog<TWindow>(Func<TWindow> windowFactoryFunc) where TWindow : Window
        {
            return null;
        }
        
    }

}
