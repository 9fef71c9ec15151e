using System;
using System.IO;
using System.Diagnostics.Tracing;
using System.Reflection;
using System.Threading.Tasks;
using System.Management;
using System.Runtime.InteropServices.WindowsRuntime;

using IXVEVO.UnifiedLogin.Views;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Formatters;
using IXVEVO.UnifiedLogin.Utilities;

using Prism.Ioc;
using Prism.Modularity;
using IXVEVO.UnifiedLogin.DPI;
using IXVEVO.UnifiedLogin.ViewModels;
using Microsoft.Win32;

namespace IXVEVO.UnifiedLogin
{
    /// <summary>
    /// Prism module that registers the dialogs and views and starts logging and theming in the
    /// background.
    /// </summary>
    public class UnifiedLogin : IModule
    {
        private IEventTextFormatter eventTextFormatter;
        /// <summary>
        /// Built on first use and reused by every later call.
        /// </summary>
        private IEventTextFormatter EventTextFormatter
        {
            get
            {
                if (eventTextFormatter != null)
                {
                    return eventTextFormatter;
                }
                eventTextFormatter = new JsonEventTextFormatter(EventTextFormatting.None);
                return eventTextFormatter;
            }
        }

        private ThemeController _themeController;

        ///-----------------------------------------------------
        /// <summary>
        /// Implement IModule.OnInitialized() to run when the module is initialized by Prism library when the shell is loaded.
        /// </summary>
        /// <param name="containerProvider"></param>
        /// -----------------------------------------------------
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Created before the background task starts, so the preference handler always finds an
            // instance.
            _themeController = new ThemeController();
            
            //Fire task to run after initializing Unified app since its not mandatory that it finish execution before Unified app load
            Task.Run(async () =>
            {
                // Logging starts first so theme messages reach the log file. Without a log the
                // theme is still applied and followed.
                try
                {
                    await this.RunInitializeLogging();
                }
                catch (Exception)
                {
                }
                _themeController.ApplyTheme();

                //As ApplyTheme is only called once during app initialization, subscribe to this event to apply new theme
                // if the user changes the windows setting during the Unified app is running
                SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
            });
        }
        ///-----------------------------------------------------
        /// <summary>
        /// Applies new theme when User System setting is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// -----------------------------------------------------
        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Applying theme only if the user pref changed is for accessibility
            if (e.Category == UserPreferenceCategory.Accessibility)
            {
                // The event is raised on a system thread, not the UI thread, and changes the
                // application's resources from there.
                _themeController.ApplyTheme();
            }
        }

        ///-----------------------------------------------------
        /// <summary>
        /// Initialize logging to local machine
        /// </summary>
        /// -----------------------------------------------------
        private Task RunInitializeLogging()
        {
            // Logs go to a folder under the user's local application data.
            return this.InitializeLoggingAsync(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOMEN"));
        }

        /// <summary>
        /// Initialize all of the logging asynchronously.
        /// </summary>
        /// <param name="logDirectoryPath"></param>
        /// <returns></returns>
        private Task InitializeLoggingAsync(string logDirectoryPath)
        {
            // WhenAll over one task, so callers wait for the tracing setup and the first log
            // lines.
            return Task.WhenAll(
                Task.Run(() =>
                    {
                        UNIFIEDLogListener.StartTracing(UNIFIEDEventSource.Log, Path.Combine(logDirectoryPath, "HPUNIFIED.log"), EventTextFormatter);
                        // The assembly version is logged on every start, so each log session can
                        // be tied to a build.
                        var unifiedVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        UNIFIEDEventSource.Log.Info("****************************************************************************");
                        UNIFIEDEventSource.Log.Info("*** Unified Login Assembly version: " + unifiedVersion);
                        UNIFIEDEventSource.Log.Info("Unified Log Started");
                    })
                );
        }

        /// <summary>
        /// Any exception during registration is swallowed, so the registrations after the failing
        /// one are skipped without notice.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            try
            {
                // Dialogs are paired with their view models; the views below are registered for
                // region navigation only.
                containerRegistry.RegisterDialog<LoginDialogControl, LoginDialogControlViewModel>();
                containerRegistry.RegisterDialog<BaseModal, BaseModalViewModel>();
                containerRegistry.RegisterDialog<AvatarSelectionModal, AvatarSelectionModalViewModel>();
                containerRegistry.RegisterDialog<OnboardingDialog, OnboardingDialogViewModel>();
                containerRegistry.RegisterDialog<PrivacySettingsModal, PrivacySettingsModalViewModel>();

                containerRegistry.RegisterForNavigation<ErrorModal>();
                containerRegistry.RegisterForNavigation<SignOutModal>();
                containerRegistry.RegisterForNavigation<AvatarSelectUnified>();
                containerRegistry.RegisterForNavigation<UnavailableNetworkModal>();
                
                containerRegistry.RegisterForNavigation<FriendsWidgetBase>();
                containerRegistry.RegisterForNavigation<FriendsRequestTabControl>();
                containerRegistry.RegisterForNavigation<FriendsList>();
                containerRegistry.RegisterForNavigation<FriendsListTab>();
                containerRegistry.RegisterForNavigation<FriendsEmptyList>();
                containerRegistry.RegisterForNavigation<PrivacySettingsTabContentView>();
                containerRegistry.RegisterForNavigation<TestNotificationView>();
                containerRegistry.RegisterForNavigation<FriendsSearchResults>();
            }
            catch (Exception)
            {

            }

        }
    }
}
