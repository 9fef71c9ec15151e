/*
 * View model for a WPF sign-in and account menu, built on Prism commands, events and dialogs.
 * Loading subscribes the handlers, reads server, country and feature values from the app service
 * into a CommonStore, and treats a non-empty access token as signed in. When signed in it may
 * renew tokens, then publishes LoginCompletedEvent, which its own LoginCompletedHandler consumes
 * to greet the user and switch the menu. Sign-out opens a modal; ModalSignOutHandler and the other
 * sign-out paths reach Logout, which drives a local HTTP listener and relies on SignedOutEvent to
 * call LogoutCompletedHandler. The _isLoggedIn flag, the store and the init flags are shared by
 * these paths, and ToggleView turns them into the visibility properties.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Services;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Windows.System;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class LoginMenuViewModel : BindableBase
    {
        /// <summary>
        /// Holds server stack, country code, feature flags and login state; LoadedExecute and
        /// StartLoginDialogHandler fill it, and ToggleView and the renewal start/stop read it.
        /// </summary>
        private CommonStore store = new CommonStore();
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Singleton whose connection is opened at the end of every LoadedExecute and closed in
        /// UnloadedExecute.
        /// </summary>
        private readonly UpdateNotificationService updateNotificationService = UpdateNotificationService.Instance;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Sent as the payload of UnifiedLogoutCompletedEvent; Logout sets it from its argument and
        /// AppServiceLoginStatusHandler sets it to true.
        /// </summary>
        private bool _isMenuSignOut = false; // detecting if sign out occured through menu
        /// <summary>
        /// Default icons. The hover, leave and pressed commands below replace these through the
        /// matching properties, so the view updates through SetProperty.
        /// </summary>
        private ImageSource _privacySettingsImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-privacy-settings-default.png"));
        private ImageSource _manageAccountImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-manage-account-default.png"));
        private ImageSource _signOutImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-signout-default.png"));
        /// <summary>
        /// No initializer, so this starts at Visibility.Visible, the enum's zero value. The sign-in
        /// control is therefore shown until ToggleView first runs.
        /// </summary>
        private Visibility _signInVisibility;
        /// <summary>
        /// ToggleView keeps exactly one of these four menus visible, chosen by _isLoggedIn and
        /// store.IsFriendsToggleEnabled.
        /// </summary>
        private Visibility _userLoggedInMenuVisibility = Visibility.Collapsed;
        private Visibility _userLogoutMenuVisibility = Visibility.Collapsed;
        private Visibility _newUserLoggedInMenuVisibility = Visibility.Collapsed;
        private Visibility _newUserLogoutMenuVisibility = Visibility.Collapsed;
        private bool _isLoggedIn = false;
        private string _welcomeMessage = string.Empty;
        private Visibility _showWelcomeMessage = Visibility.Collapsed;
        private Visibility _UserMenuVisibility = Visibility.Collapsed;
        /// <summary>
        /// Each flag turns true right after its store value is loaded in LoadedExecute.
        /// StartLoginDialogHandler refetches only the values whose flags are still false.
        /// </summary>
        private bool _initStoreValues = false;
        private bool _initStackStoreValue = false;
        private bool _initCountryStorValue = false;
        private bool _initWeChatStoreValue = false;
        private bool _initFriendsToggleStoreValue = false;
        private bool _initRewardsStoreValue = false;
        public DelegateCommand MyAccountCommand { get; set; }
        public DelegateCommand PrivacySettingsCommand { get; set; }
        public DelegateCommand SignOutCommand { get; set; }
        public DelegateCommand DismissMenuCommand { get; set; }
        public DelegateCommand SignCommand { get; set; }
        public DelegateCommand UserMenuCommand { get; set; }
        /// <summary>
        /// The getter builds a new command on every read. Its async lambda runs as async void, so
        /// the view does not wait for LoadedExecute to finish.
        /// </summary>
        public DelegateCommand LoadedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await LoadedExecute();
                });
            }
        }
        public DelegateCommand UnloadedCommand { get; set; }
        /// <summary>
        /// Each hover or press command is rebuilt on every read and only swaps the privacy-settings
        /// icon; the default image is restored on leave.
        /// </summary>
        public DelegateCommand HandlePrivacySettingsEnterHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        PrivacySettingsImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-privacy-settings-hover.png"));
                    }
                );
            }
        }
        public DelegateCommand HandlePrivacySettingsLeaveHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        PrivacySettingsImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-privacy-settings-default.png"));
                    }
                );
            }
        }
        public DelegateCommand HandlePrivacySettingsPressed
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        PrivacySettingsImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-privacy-settings-pressed.png"));
                    }
                );
            }
        }

        /// <summary>
        /// Same pattern as the privacy-settings commands, applied to the manage-account icon.
        /// </summary>
        public DelegateCommand HandleManageAccountEnterHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        ManageAccountImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-manage-account-hover.png"));
                    }
                );
            }
        }
        public DelegateCommand HandleManageAccountLeaveHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        ManageAccountImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-manage-account-default.png"));
                    }
                );
            }
        }
        public DelegateCommand HandleManageAccountPressed
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        ManageAccountImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-manage-account-pressed.png"));
                    }
                );
            }
        }
        /// <summary>
        /// Same pattern again for the sign-out icon.
        /// </summary>
        public DelegateCommand HandleSignOutEnterHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        SignOutImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-signout-hover.png"));
                    }
                );
            }
        }
        public DelegateCommand HandleSignOutLeaveHover
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        SignOutImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-signout-default.png"));
                    }
                );
            }
        }
        public DelegateCommand HandleSignOutPressed
        {
            get
            {
                return new DelegateCommand(
                    () =>
                    {
                        SignOutImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-signout-pressed.png"));
                    }
                );
            }
        }
        public string MyAccountText { get; set; }
        public string LoginText { get; set; }
        public string LogoutText { get; set; }
        public string PrivacySettingsText { get; set; }
        public ImageSource PrivacySettingsImageSource
        {
            get { return _privacySettingsImageSource; }
            set
            {
                SetProperty(ref _privacySettingsImageSource, value);
            }
        }
        public ImageSource ManageAccountImageSource
        {
            get { return _manageAccountImageSource; }
            set
            {
                SetProperty(ref _manageAccountImageSource, value);
            }
        }
        public ImageSource SignOutImageSource
        {
            get { return _signOutImageSource; }
            set
            {
                SetProperty(ref _signOutImageSource, value);
            }
        }
        public Visibility SignInVisibility
        {
            get { return _signInVisibility; }
            set
            {
                SetProperty(ref _signInVisibility, value);
            }
        }
        public Visibility UserLoggedInMenuVisibility
        {
            get { return _userLoggedInMenuVisibility; }
            set
            {
                SetProperty(ref _userLoggedInMenuVisibility, value);
            }
        }
        public Visibility UserLogoutMenuVisibility
        {
            get { return _userLogoutMenuVisibility; }
            set
            {
                SetProperty(ref _userLogoutMenuVisibility, value);
            }
        }
        public Visibility NewUserLoggedInMenuVisibility
        {
            get { return _newUserLoggedInMenuVisibility; }
            set
            {
                SetProperty(ref _newUserLoggedInMenuVisibility, value);
            }
        }
        public Visibility NewUserLogoutMenuVisibility
        {
            get { return _newUserLogoutMenuVisibility; }
            set
            {
                SetProperty(ref _newUserLogoutMenuVisibility, value);
            }
        }
        public string WelcomeMessage
        {
            get { return _welcomeMessage; }
            set { SetProperty(ref _welcomeMessage, value); }

        }
        public Visibility ShowWelcomMessage
        {
            get { return _showWelcomeMessage; }
            set { SetProperty(ref _showWelcomeMessage, value); }

        }
        public Visibility UserMenuVisibility
        {
            get { return _UserMenuVisibility; }
            set { SetProperty(ref _UserMenuVisibility, value); }

        }
        public IInputElement CommandTarget { get; set; }
        public ICommand Command { get; set; }
        /// <summary>
        /// Sets up texts and commands only. Most event subscriptions wait for LoadedExecute, so
        /// they exist only once the view has loaded.
        /// </summary>
        public LoginMenuViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {

            //Initialize properties and commands
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            MyAccountText = Resources.MyAccount;
            LoginText = Resources.Login;
            LogoutText = Resources.Text_Sign_Out;
            PrivacySettingsText = Resources.PrivacySettings;
            PrivacySettingsCommand = new DelegateCommand(PrivacySettingsExecute);
            MyAccountCommand = new DelegateCommand(MenuMyAccountExecute);
            SignOutCommand = new DelegateCommand(MenuSignOutExecute);
            DismissMenuCommand = new DelegateCommand(DismissMenuExecute);
            UserMenuCommand = new DelegateCommand(UserMenuExecute);
            SignCommand = new DelegateCommand(MenuSignInExecute);
            UnloadedCommand = new DelegateCommand(UnloadedExecute);

            //subscribe to events

            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Unsubscribe(AppSvcFilesCreatedHandler);  // subscribe to AppSrvFilesCreate event - if login logout menu is already opened when first time install
            // This is the only subscription made before the view loads. On the UI thread it reruns
            // LoadedExecute through AppSvcFilesCreatedHandler. UnloadedExecute removes it, and
            // LoadedExecute does not add it back.
            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Subscribe(AppSvcFilesCreatedHandler, ThreadOption.UIThread);
            // Outside IsOCC, auto-renew is forced on, so LoginCompletedHandler starts and
            // LogoutCompletedHandler stops the refresh-token renewal service. Otherwise the
            // store's own value is kept.
            if (!store.IsOCC)
            {
                store.IsAutoRenewEnabled = true;
            }
        }
        /// <summary>
        /// May run more than once, from the Loaded command and from AppSvcFilesCreatedHandler. Any
        /// exception is logged, and the view toggle and login publish are skipped. The update
        /// notification service is opened in every case.
        /// </summary>
        private async Task LoadedExecute()
        {
            try
            {
                // Each handler is unsubscribed before it is subscribed, so repeated loads leave
                // one subscription per handler rather than one per load.
                _eventAggregator.GetEvent<AppServiceLoginStatusUpdateEvent>().Unsubscribe(AppServiceLoginStatusHandler);
                _eventAggregator.GetEvent<AppServiceLoginStatusUpdateEvent>().Subscribe(AppServiceLoginStatusHandler, ThreadOption.UIThread);

                _eventAggregator.GetEvent<LoginMenuDisplayEvent>().Unsubscribe(LoginMenuDisplayHandler);
                _eventAggregator.GetEvent<LoginMenuDisplayEvent>().Subscribe(LoginMenuDisplayHandler, ThreadOption.UIThread);

                _eventAggregator.GetEvent<UnifiedLoginStartLoginDialogEvent>().Unsubscribe(StartLoginDialogHandler);
                _eventAggregator.GetEvent<UnifiedLoginStartLoginDialogEvent>().Subscribe(StartLoginDialogHandler, ThreadOption.UIThread);

                _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(LoginCompletedHandler);
                _eventAggregator.GetEvent<LoginCompletedEvent>().Subscribe(LoginCompletedHandler, ThreadOption.UIThread);

                _eventAggregator.GetEvent<ModalSignOutEvent>().Unsubscribe(ModalSignOutHandler);
                _eventAggregator.GetEvent<ModalSignOutEvent>().Subscribe(ModalSignOutHandler, ThreadOption.UIThread);


                _eventAggregator.GetEvent<OpenOnboardingDialogUnified>().Unsubscribe(OpenOnBoardingDialogHandler);
                _eventAggregator.GetEvent<OpenOnboardingDialogUnified>().Subscribe(OpenOnBoardingDialogHandler, ThreadOption.UIThread);

                // This event comes from its own singleton rather than the Prism aggregator, and it
                // is subscribed without a thread option.
                MenuSignOutEvent.Instance.Unsubscribe(TriggerLogoutHandler);
                MenuSignOutEvent.Instance.Subscribe(TriggerLogoutHandler);
                // Both calls start here but are awaited only after the store values, so they run
                // while those values load.
                var getAccountInfoTask = AppServiceHelper.GetAccountInfo();
                var accessTokenTask = AppServiceHelper.GetLoginStatus();
                // The five values are awaited one after another. Each flag is set as soon as its
                // value is stored, so a login dialog requested mid-load refetches only the values
                // not yet loaded.
                store.CurrentServerStack = await AppServiceHelper.GetServerStackFromAppService();
                _initStackStoreValue = true;
                store.CountryCode = await AppServiceHelper.GetCountryCodeFromAppService();
                _initCountryStorValue = true;
                store.IsWeChatEnabled = await AppServiceHelper.GetWeChatStatusFromAppService();
                _initWeChatStoreValue = true;
                store.IsFriendsToggleEnabled = await AppServiceHelper.GetFriendsToggleFromAppService();
                _initFriendsToggleStoreValue = true;
                store.IsRewardsEnabled = await AppServiceHelper.GetRewardsStatusFromAppService();
                _initRewardsStoreValue = true;
                // Turns true only once all five values are in. If any fetch throws, this flag and
                // the later ones stay false.
                _initStoreValues = true;
                List<Task> tasks = new List<Task>();
                tasks.Add(getAccountInfoTask);
                tasks.Add(accessTokenTask);
                // After this await the method may continue on a thread-pool thread. Prism still
                // dispatches handlers subscribed with ThreadOption.UIThread on the UI thread.
                await Task.WhenAll(tasks).ConfigureAwait(false);
                var accessToken = accessTokenTask.Result;
                var accountInfo = getAccountInfoTask.Result;
                // A null or empty token means signed out; any other string, however short, means
                // signed in.
                _isLoggedIn = !string.IsNullOrEmpty(accessToken);
                UNIFIEDEventSource.Log.Info(String.Format("LoadedExecute stack: {0}, Isloggedin:{1}", new StackFrame(1, true).GetMethod().Name, _isLoggedIn));
                if (_isLoggedIn) // For migrated user renew token
                {
                    // Returns whether a renewal happened. Only then are the new access and refresh
                    // tokens read back into accountInfo.
                    Boolean tokenRenewed = await HttpRequestHelper.checkTokenAndRenew();
                    UNIFIEDEventSource.Log.Info(String.Format("LoadedExecute: Publish login completed after refreshing token, renew:{0}", tokenRenewed));
                    if (tokenRenewed && accountInfo != null)
                    {
                        UNIFIEDEventSource.Log.Info("LoadedExecute: get new tokens after refresh.");
                        accessTokenTask = AppServiceHelper.GetLoginStatus();
                        Task<string> refTokenTask = AppServiceHelper.GetRefreshToken();
                        // The list still holds the two finished tasks from above, so WhenAll in
                        // effect waits only for the two new token reads.
                        tasks.Add(accessTokenTask);
                        tasks.Add(refTokenTask);
                        await Task.WhenAll(tasks).ConfigureAwait(false);
                        // accountInfo comes from GetAccountInfo; a null result skips this copy.
                        accountInfo.Token = accessTokenTask.Result;
                        accountInfo.RefreshToken = refTokenTask.Result;
                        UNIFIEDEventSource.Log.Info("LoadedExecute: New tokens after refresh, accTok present:" + !string.IsNullOrEmpty(accountInfo.Token));
                        UNIFIEDEventSource.Log.Info("LoadedExecute: New tokens after refresh, refTok present:" + !string.IsNullOrEmpty(accountInfo.RefreshToken));
                    }
                    // Publishing LoginCompletedEvent also reaches this view model's own
                    // LoginCompletedHandler, subscribed above. That handler sets the logged-in
                    // state, starts renewal, greets the user and toggles the view. Like the other
                    // publishers, this one publishes only an account that was found.
                    if (accountInfo != null)
                        _eventAggregator.GetEvent<LoginCompletedEvent>().Publish(accountInfo);
                    // accountInfo may be null here. WelcomeMessageHandler then fetches the account
                    // itself and hides the greeting if none is found.
                    WelcomeMessageHandler(accountInfo);
                }
                // Runs for both states. With _isLoggedIn false it shows sign-in and removes the
                // sign-out event subscription.
                ToggleView(); // Update view for logged-in/logged-out status

            }
            catch (Exception e)
            {
                UNIFIEDEventSource.Log.Error("LoadedExecute: " + e.Message);
            }
            // Not awaited, and placed after the try/catch, so the notification service opens
            // whether the load succeeded or failed.
            Task.Run(async () =>
            {
                updateNotificationService.SetEventAggregator(_eventAggregator);
                await updateNotificationService.Open(true, 5000);
            }).ConfigureAwait(false);
        }
        /// <summary>
        /// Acts only when the app-service state differs from _isLoggedIn. A new sign-in goes
        /// through LoginCompletedEvent, and is dropped if no account info is returned. A sign-out
        /// is reported as one started from the menu.
        /// </summary>
        private async void AppServiceLoginStatusHandler(bool loggedIn)
        {
            UNIFIEDEventSource.Log.Info(string.Format("LoginMenu: AppService update. new {0}, current loggedin: {1}", loggedIn, _isLoggedIn));
            if (_isLoggedIn != loggedIn)
            {
                if (loggedIn)
                {
                    var accInfo = await AppServiceHelper.GetAccountInfo();
                    if (accInfo != null)
                    {
                        UNIFIEDEventSource.Log.Info("LoginMenu: AppService update.  Publish login completed");
                        _eventAggregator.GetEvent<LoginCompletedEvent>().Publish(accInfo);
                    }
                }
                else
                {
                    UNIFIEDEventSource.Log.Info("LoginMenu: AppService update.  Publish signed out.");
                    _isMenuSignOut = true;
                    _eventAggregator.GetEvent<SignedOutEvent>().Publish();
                    // Called directly so the view resets even when Logout has not subscribed this
                    // handler to SignedOutEvent.
                    LogoutCompletedHandler();
                }
            }
        }
        /// <summary>
        /// Closes the notification connection and removes the aggregator subscriptions listed here,
        /// including the file-created one made in the constructor.
        /// </summary>
        private void UnloadedExecute()
        {
            updateNotificationService.CloseConnection();
            _eventAggregator.GetEvent<LoginMenuDisplayEvent>().Unsubscribe(LoginMenuDisplayHandler);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(LoginCompletedHandler);
            _eventAggregator.GetEvent<UnifiedLoginSignOutEvent>().Unsubscribe(LogoutEventHandler);
            _eventAggregator.GetEvent<SignedOutEvent>().Unsubscribe(LogoutCompletedHandler);
            _eventAggregator.GetEvent<UnifiedLoginStartLoginDialogEvent>().Unsubscribe(StartLoginDialogHandler);
            _eventAggregator.GetEvent<ModalSignOutEvent>().Unsubscribe(ModalSignOutHandler);
            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Unsubscribe(AppSvcFilesCreatedHandler);

        }

        /// <summary>
        /// async void: callers do not wait, and a failed account lookup is caught here and hides
        /// the greeting. Name order is GamerHandle, then FirstName, then UserName.
        /// </summary>
        private async void WelcomeMessageHandler(AccountInfo account = null)
        {
            try
            {
                var accInfo = account;
                if (accInfo == null)
                {
                    accInfo = await AppServiceHelper.GetAccountInfo();
                }
                if (accInfo != null)
                {
                    // The first Replace turns " {gamertag}," into ", " plus the name. For a
                    // template such as "Hi {gamertag}, ready?" with handle "Ace" it gives "Hi, Ace
                    // ready?".
                    WelcomeMessage = Resources.Text_WelcomeMessage.Replace(" {gamertag},", ", " + (string.IsNullOrEmpty(accInfo.GamerHandle) ? (string.IsNullOrEmpty(accInfo.FirstName) ? accInfo.UserName : accInfo.FirstName) : accInfo.GamerHandle));
                    // Catches templates where the placeholder lacks the leading space and trailing
                    // comma, replacing any remaining "{gamertag}" with the name.
                    WelcomeMessage = WelcomeMessage.Replace("{gamertag}", (string.IsNullOrEmpty(accInfo.GamerHandle) ? (string.IsNullOrEmpty(accInfo.FirstName) ? accInfo.UserName : accInfo.FirstName) : accInfo.GamerHandle));

                    ShowWelcomMessage = Visibility.Visible;
                } else {
                    ShowWelcomMessage = Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
                ShowWelcomMessage = Visibility.Collapsed;
            }


        }

        /// <summary>
        /// Stops renewal when auto-renew is on and removes its own SignedOutEvent subscription. The
        /// next Logout subscribes it again, so each sign-out completes once. It then publishes how
        /// the sign-out began and shows the signed-out menu.
        /// </summary>
        private void LogoutCompletedHandler()
        {
            UNIFIEDEventSource.Log.Info("LoginMenuVM:LogoutCompletedHandler: sign-out event");
            if (store.IsAutoRenewEnabled)
            {
                RefreshTokenRenewalService.Instance.Stop();
            }
            _eventAggregator.GetEvent<SignedOutEvent>().Unsubscribe(LogoutCompletedHandler);
            _eventAggregator.GetEvent<UnifiedLogoutCompletedEvent>().Publish(_isMenuSignOut);
            _isLoggedIn = false;  // just being explicit here
            UNIFIEDEventSource.Log.Info(String.Format("LogoutCompletedHandler: loggedin: {0}", _isLoggedIn));

            ToggleView();
        }
        /// <summary>
        /// Reruns the whole load, for example once the app-service files exist after a first
        /// install while the menu is already open.
        /// </summary>
        private async void AppSvcFilesCreatedHandler()
        {
            UNIFIEDEventSource.Log.Info("AppSvcFilesCreatedHandler: app svc files loaded");
            await LoadedExecute();
        }

        /// <summary>
        /// Runs on the UI thread. If loading has not finished, it blocks that thread for one
        /// second, then fetches each store value whose flag is still false. Values fetched here do
        /// not set the flags. It then announces the login start and shows the login dialog.
        /// </summary>
        private async void StartLoginDialogHandler()
        {
            UNIFIEDEventSource.Log.Info("StartLoginDialogHandler: check for store values");
            if (!_initStoreValues)
            {
                Thread.Sleep(1000);
            }
            if (!_initStackStoreValue)
            {
                store.CurrentServerStack = await AppServiceHelper.GetServerStackFromAppService();
            }
            if (!_initCountryStorValue)
            {
                store.CountryCode = await AppServiceHelper.GetCountryCodeFromAppService();
            }
            if (!_initWeChatStoreValue)
            {
                store.IsWeChatEnabled = await AppServiceHelper.GetWeChatStatusFromAppService();
            }
            if (!_initFriendsToggleStoreValue)
            {
                store.IsFriendsToggleEnabled = await AppServiceHelper.GetFriendsToggleFromAppService();
            }
            if (!_initRewardsStoreValue)
            {
                store.IsRewardsEnabled = await AppServiceHelper.GetRewardsStatusFromAppService();
            }
            UNIFIEDEventSource.Log.Info("StartLoginDialogHandler: show dialog");
            _eventAggregator.GetEvent<UnifiedLoginStartedEvent>().Publish();
            _dialogService.ShowDialog("LoginDialogControl", new DialogParameters(""), null);
        }

        private void OpenOnBoardingDialogHandler()
        {
            _dialogService.ShowDialog("OnboardingDialog", new DialogParameters(), null);
        }

        /// <summary>
        /// Dereferences payload, so it needs a non-null account; every publisher in this class
        /// checks for null first. It sets both _isLoggedIn and store.IsLoggedIn before toggling the
        /// view, then republishes the result as UnifiedLoginCompletedEvent.
        /// </summary>
        private void LoginCompletedHandler(AccountInfo payload)
        {
            if (store.IsAutoRenewEnabled)
            {
                RefreshTokenRenewalService.Instance.Start();
            }
            _isLoggedIn = true;
            store.IsLoggedIn = true;
            WelcomeMessageHandler(payload);
            ToggleView();
            _eventAggregator.GetEvent<UnifiedLoginCompletedEvent>().Publish(new UnifiedLoginCompletedEventyPayload()
            {
                Success = payload.IsAuthenticated,
                InitiatingControl = "",
                Account = payload
            });
        }

        /// <summary>
        /// Opens the login dialog directly, without the store-value wait in
        /// StartLoginDialogHandler, and closes the menu. Offline it shows the network-unavailable
        /// modal instead.
        /// </summary>
        private void MenuSignInExecute()
        {
            Boolean isInternetAvailable = Networking.IsInternetAvailable;
            if (isInternetAvailable)
            {
                _eventAggregator.GetEvent<UnifiedLoginStartedEvent>().Publish();
                _dialogService.ShowDialog("LoginDialogControl", new DialogParameters(""), null);
                DismissMenuExecute();
            }
            else
            {
                var parameters = new DialogParameters();
                parameters.Add("ErrorMessage", Resources.Network_Unavailable);
                parameters.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);
                _dialogService.ShowDialog("BaseModal", parameters, null);
            }
        }
        /// <summary>
        /// Only shows the sign-out confirmation modal and records analytics. The sign-out itself
        /// runs in ModalSignOutHandler when ModalSignOutEvent is published.
        /// </summary>
        private void MenuSignOutExecute()
        {
            UNIFIEDEventSource.Log.Info("MenuSignOutExecute: start logout (menu)");
            Boolean isInternetAvailable = Networking.IsInternetAvailable;
            if (isInternetAvailable)
            {
                var parameters = new DialogParameters();
                parameters.Add("ViewEnum", CommonModalViewEnum.SignOutModal);
                _dialogService.ShowDialog("BaseModal", parameters, null);
                try
                {
                    // The analytics task is not awaited, and the ?. skips it when no tracker is
                    // set. The try catches only exceptions thrown while the call starts.
                    store.AnalyticsTrackEvent?.DropdownLogoutSignOutAttempt().ConfigureAwait(false);
                    store.AnalyticsSignOutType = "SignOutAttempt";
                }
                catch (Exception ex)
                {
                    UNIFIEDEventSource.Log.Error(String.Format("MenuSignOutExecute error: {0}", ex));
                }

                DismissMenuExecute();
            }
            else
            {
                var parameters = new DialogParameters();
                parameters.Add("ErrorMessage", Resources.Network_Unavailable);
                parameters.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);
                _dialogService.ShowDialog("BaseModal", parameters, null);
            }
        }
        /// <summary>
        /// Closes the modal first, then signs out with the menu flag set.
        /// </summary>
        private void ModalSignOutHandler()
        {
            _eventAggregator.GetEvent<ModalCloseEvent>().Publish();
            UNIFIEDEventSource.Log.Info("ModalSignOutHandler: start logout");
            Logout(true);
        }
        /// <summary>
        /// Blocks until the app service returns the current token. It signs out only if a token is
        /// still present; otherwise it only clears _isLoggedIn.
        /// </summary>
        private void TriggerLogoutHandler()
        {
            UNIFIEDEventSource.Log.Info(String.Format("TriggerLogoutHandler: Trigger Auto Logout due to expired Refresh Token."));
            var accessToken = Task.Run(async () => await AppServiceHelper.GetLoginStatus().ConfigureAwait(false)).ConfigureAwait(true).GetAwaiter().GetResult();
            _isLoggedIn = !string.IsNullOrEmpty(accessToken);
            if (_isLoggedIn)
            {
                UNIFIEDEventSource.Log.Info(String.Format("TriggerLogoutHandler: Trigger Auto Logout with Loginstate:{0}", _isLoggedIn));
                Logout(true);

            }
        }
        /// <summary>
        /// Subscribed only while signed in, by ToggleView. It signs out with the menu flag false.
        /// </summary>
        private void LogoutEventHandler()
        {
            Logout();
        }
        /// <summary>
        /// If the port check fails it returns before any state changes. Otherwise it subscribes the
        /// completion handler and drops the sign-out event handler so a repeated
        /// UnifiedLoginSignOutEvent cannot start a second sign-out. It then runs the listener's
        /// "signOut" on a pool thread and blocks until it returns.
        /// </summary>
        private void Logout(Boolean isMenuLogout = false)
        {
            if (!HttpUtil.portChecker(_dialogService))  // so that HTTP listener is getting initiated :BASE: is already running
            {
                UNIFIEDEventSource.Log.Info("Logout: portChecker failed.");
                return;
            }
            _isMenuSignOut = isMenuLogout;
            // Pairs with LogoutCompletedHandler, which removes this subscription when it runs.
            _eventAggregator.GetEvent<SignedOutEvent>().Subscribe(LogoutCompletedHandler, ThreadOption.UIThread);
            _eventAggregator.GetEvent<UnifiedLoginSignOutEvent>().Unsubscribe(LogoutEventHandler);

            UnifiedHTTPListener listener = new UnifiedHTTPListener(this._eventAggregator);

            if (listener != null)
            {
                UNIFIEDEventSource.Log.Info("Logout: logging out...");
                Task.Run(() =>
                {
                    listener.ListenerHandler("signOut");
                }).Wait();
            }

        }

        /// <summary>
        /// Opens the user menu and hides the greeting at the same time.
        /// </summary>
        internal virtual void UserMenuExecute()
        {
            UserMenuVisibility = Visibility.Visible;
            ShowWelcomMessage = Visibility.Collapsed;

        }

        internal virtual void DisableWelcomeAnimation()
        {
            ShowWelcomMessage = Visibility.Collapsed;
        }
        /// <summary>
        /// Also called after sign-in, sign-out, account and privacy actions so the menu closes
        /// behind the dialog or launch.
        /// </summary>
        internal virtual void DismissMenuExecute()
        {
            UserMenuVisibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Flips the menu: Visible becomes Collapsed, and Collapsed or Hidden becomes Visible.
        /// Either way the greeting is hidden.
        /// </summary>
        private void LoginMenuDisplayHandler()
        {
            if (UserMenuVisibility == Visibility.Visible)
            {
                UserMenuVisibility = Visibility.Collapsed;
            }
            else
            {
                UserMenuVisibility = Visibility.Visible;
            }
            ShowWelcomMessage = Visibility.Collapsed;
        }

        /// <summary>
        /// Closes the menu before the network check, so it closes even when offline. IsOCC is read
        /// from a new CommonStore, not from the store field. With IsOCC it publishes an
        /// account-management event; without it, it launches the account protocol URI and does not
        /// await the launch.
        /// </summary>
        private void MenuMyAccountExecute()
        {
            DismissMenuExecute();
            Boolean isInternetAvailable = Networking.IsInternetAvailable;
            CommonStore _store = new CommonStore();
            if (isInternetAvailable)
            {
                if (_store.IsOCC)
                {
                    _eventAggregator.GetEvent<UnifiedLaunchAccountManagementEvent>().Publish();
                }
                else
                {
                    Launcher.LaunchUriAsync(new Uri("omencommandcenter://account"));
                }
                try
                {
                    store.AnalyticsTrackEvent?.ManageAccountClicked().ConfigureAwait(false);

                }
                catch (Exception ex)
                {
                    UNIFIEDEventSource.Log.Error(String.Format("MenuMyAccountExecute error: {0}", ex));
                }
            }
            else
            {
                var parameters = new DialogParameters();
                parameters.Add("ErrorMessage", Resources.Network_Unavailable);
                parameters.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);
                _dialogService.ShowDialog("BaseModal", parameters, null);
            }
        }
        /// <summary>
        /// Same flow as MenuMyAccountExecute, but IsOCC opens the privacy-settings modal. The other
        /// branch launches the same account URI.
        /// </summary>
        private void PrivacySettingsExecute()
        {
            DismissMenuExecute();
            Boolean isInternetAvailable = Networking.IsInternetAvailable;
            CommonStore _store = new CommonStore();
            if (isInternetAvailable)
            {
                if (_store.IsOCC)
                {
                    _dialogService.ShowDialog("PrivacySettingsModal", new DialogParameters(), null);
                }
                else
                {
                    Launcher.LaunchUriAsync(new Uri("omencommandcenter://account"));
                }
            }
            else
            {
                var parameters = new DialogParameters();
                parameters.Add("ErrorMessage", Resources.Network_Unavailable);
                parameters.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);
                _dialogService.ShowDialog("BaseModal", parameters, null);
            }
        }

        /// <summary>
        /// Example: signed in with the friends toggle on shows only NewUserLoggedInMenu; signed out
        /// with it off shows only UserLogoutMenu. Sign-out events are handled only while signed in.
        /// </summary>
        internal virtual void ToggleView()
        {
            if (_isLoggedIn == false)
            {
                SignInVisibility = Visibility.Visible;
                NewUserLogoutMenuVisibility = store.IsFriendsToggleEnabled ? Visibility.Visible : Visibility.Collapsed;
                NewUserLoggedInMenuVisibility = Visibility.Collapsed;
                UserLogoutMenuVisibility = store.IsFriendsToggleEnabled ? Visibility.Collapsed : Visibility.Visible;
                UserLoggedInMenuVisibility = Visibility.Collapsed;
                _eventAggregator.GetEvent<UnifiedLoginSignOutEvent>().Unsubscribe(LogoutEventHandler);
            }
            else
            {
                SignInVisibility = Visibility.Collapsed;
                NewUserLogoutMenuVisibility = Visibility.Collapsed;
                NewUserLoggedInMenuVisibility = store.IsFriendsToggleEnabled ? Visibility.Visible : Visibility.Collapsed;
                UserLogoutMenuVisibility = Visibility.Collapsed;
                UserLoggedInMenuVisibility = store.IsFriendsToggleEnabled ? Visibility.Collapsed : Visibility.Visible;
                // Unsubscribed first: a load toggles the view twice, and one sign-out must run once.
                _eventAggregator.GetEvent<UnifiedLoginSignOutEvent>().Unsubscribe(LogoutEventHandler);
                _eventAggregator.GetEvent<UnifiedLoginSignOutEvent>().Subscribe(LogoutEventHandler, ThreadOption.UIThread);
            }

        }

    }
}
