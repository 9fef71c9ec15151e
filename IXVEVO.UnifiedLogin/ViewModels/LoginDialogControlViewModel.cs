/*
 * Backs the login popup shown through Prism's dialog service and region navigation. The
 * constructor fixes the popup's size, padding and colors, and starts listening for the error
 * event. The Loaded command subscribes to dismissal, completion and close-modal events; the
 * Unloaded command removes those subscriptions. Closing publishes transient-close and dismiss
 * events, may send cancel analytics, and raises RequestClose with ButtonResult.None.
 */
namespace IXVEVO.UnifiedLogin.ViewModels
{
    using IXVEVO.UnifiedLogin.DialogAware;
    using IXVEVO.UnifiedLogin.Events;
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Utilities;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Regions;
    using Prism.Services.Dialogs;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    internal partial class LoginDialogControlViewModel : DialogAwareBindableBase, INavigationAware
    {
        /// <summary>
        /// The size, padding, colors and close-button margin below are set only in the constructor.
        /// They are exposed through get-only properties that raise no change notification.
        /// </summary>
        private int _primeWidth;

        private int _primeHeight;

        private int _primeLoginPageHeight;

        private Brush _primeLoginBackgoundColor;

        private Brush _primeLoginBorderColor;

        private Thickness _primeLoginCloseBtnMargin;

        private Thickness _primeLoginPadding;

        private Visibility _CloseVisibility;

        private Visibility _primeVisibility;

        private Visibility _loginPageVisibility;

        /// <summary>
        /// Set by ErrorModelShown and cleared in CloseExecute. While it is true, closing sends no
        /// cancel analytics.
        /// </summary>
        private bool _isErrorModelShown;

        /// <summary>
        /// Taken from the "control" dialog parameter in OnDialogOpened; null when that parameter is
        /// absent.
        /// </summary>
        public string InitiatingControl { get; set; }

        public Action FinishInteraction { get; set; }

        private CommonStore store = new CommonStore();

        private IEventAggregator _eventAggregator;

        private IEventAggregator _defaultEventAggregator;

        public DelegateCommand LoadedCommand { get; set; }

        public DelegateCommand UnloadedCommand { get; set; }

        public DelegateCommand CloseCommand { get; set; }

        public int PrimeWidth => this._primeWidth;

        public int PrimeHeight => this._primeHeight;

        public int PrimeLoginPageHeight => this._primeLoginPageHeight;

        public Brush PrimeLoginBackgoundColor
        {
            get { return this._primeLoginBackgoundColor; }
        }

        public Thickness PrimeLoginPadding => this._primeLoginPadding;

        public Brush PrimeLoginBorderColor
        {
            get { return this._primeLoginBorderColor; }
        }

        public Thickness PrimeLoginCloseBtnMargin => this._primeLoginCloseBtnMargin;

        public Visibility CloseVisibility
        {
            get { return this._CloseVisibility; }
            set { SetProperty(ref _CloseVisibility, value); }
        }

        /// <summary>
        /// Raised by CloseExecute; the ?. call skips it when nothing is attached.
        /// </summary>
        public override event Action<IDialogResult> RequestClose;

        public Visibility PrimeVisibility
        {
            get
            {
                return _primeVisibility;
            }

            set
            {
                SetProperty(ref _primeVisibility, value);
            }
        }

        public Visibility LoginPageVisibility
        {
            get
            {
                return _loginPageVisibility;
            }

            set
            {
                SetProperty(ref _loginPageVisibility, value);
            }
        }

        public bool IsErrorModelShown { get { return _isErrorModelShown; } set { SetProperty(ref _isErrorModelShown, value); } }

        /// <summary>
        /// The error subscription is made here with no matching unsubscribe, so it lasts for the
        /// life of the instance, unlike the subscriptions made on Loaded.
        /// </summary>
        public LoginDialogControlViewModel(IEventAggregator defaultEventAggregator)
        {
            this._defaultEventAggregator = defaultEventAggregator;
            this.LoadedCommand = new DelegateCommand(this.LoadedExecuteAsync);
            this.UnloadedCommand = new DelegateCommand(this.UnloadedExecuteAsync);
            this.CloseCommand = new DelegateCommand(this.CloseExecute);
            this._defaultEventAggregator.GetEvent<SetErrorToDefualtEvent>().Subscribe(this.ErrorModelShown, ThreadOption.UIThread);
            // The login page height, 518, is 32 less than the dialog height of 550.
            this._primeWidth = 448;
            this._primeHeight = 550;
            this._primeLoginPageHeight = 518;
            // Each of these resources must hold a SolidColorBrush, or the cast throws.
            this._primeLoginBackgoundColor = (SolidColorBrush)Application.Current.Resources["LoginDialogControl_PrimeLogin_BG"];
            this._primeLoginPadding = new Thickness(0, 0, 0, 0);
            this._primeLoginBorderColor = (SolidColorBrush)Application.Current.Resources["LoginDialogControl_PrimeLogin_Border"];
            this._primeLoginCloseBtnMargin = new Thickness(0, 10, 8, 0);
        }

        /// <summary>
        /// Writes the field directly, bypassing SetProperty, so IsErrorModelShown raises no
        /// PropertyChanged for this change.
        /// </summary>
        private void ErrorModelShown(string error)
        {
            this._isErrorModelShown = true;
        }

        /// <summary>
        /// Publishes the transient-close and dismiss events first; the dismiss event reaches
        /// DismissWindowHandler, which collapses the page before the dialog closes. Cancel
        /// analytics go out only when the store is not logged in and no error was shown. For
        /// example, closing after an error sends nothing, then clears the flag.
        /// </summary>
        private void CloseExecute()
        {
            this._defaultEventAggregator.GetEvent<CloseTransientModalEvent>().Publish();
            this._defaultEventAggregator.GetEvent<UnifiedLoginDismissLoginEvent>().Publish();

            if (!this.store.IsLoggedIn && !_isErrorModelShown)
            {
                SendSignInCancelClickedAnalytics();
            }
            this.store.IsFirstTimeUser = false;
            this._isErrorModelShown = false;
            
            DialogParameters dialogParameters = new DialogParameters();
            DialogResult dialogResult = new DialogResult(ButtonResult.None, dialogParameters);
            // The dialog caller receives ButtonResult.None and empty parameters, whether the close
            // followed a login or a cancel. CloseVisibility returns to Visible afterwards.
            RequestClose?.Invoke(dialogResult);
            
            CloseVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Any exception from the tracker is swallowed, so closing carries on.
        /// </summary>
        internal virtual void SendSignInCancelClickedAnalytics()
        {
            try
            {                
                store.AnalyticsTrackEvent.HPIDSignInCancelClicked();
            }
            catch (Exception)
            {
                //ignore
            }
        }

        /// <summary>
        /// Removing each subscription before adding it keeps one per handler even if Loaded fires
        /// more than once. Setting Mouse.OverrideCursor to null returns every element to its own
        /// cursor.
        /// </summary>
        private void LoadedExecuteAsync()
        {
            PrimeVisibility = Visibility.Visible;
            LoginPageVisibility = Visibility.Visible;
            this._defaultEventAggregator.GetEvent<UnifiedLoginViewedEvent>().Publish();
            this._defaultEventAggregator.GetEvent<UnifiedLoginDismissLoginEvent>().Unsubscribe(this.DismissWindowHandler);
            this._defaultEventAggregator.GetEvent<UnifiedLoginDismissLoginEvent>().Subscribe(this.DismissWindowHandler, ThreadOption.UIThread);
            this._defaultEventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(this.LoginCompletedEventHandler);
            this._defaultEventAggregator.GetEvent<LoginCompletedEvent>().Subscribe(this.LoginCompletedEventHandler, ThreadOption.UIThread);
            this._defaultEventAggregator.GetEvent<CloseModal>().Unsubscribe(this.CloseExecute);
            this._defaultEventAggregator.GetEvent<CloseModal>().Subscribe(this.CloseExecute, ThreadOption.UIThread);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Removes the Loaded subscriptions and any HideModalCloseButton one; the constructor's
        /// error subscription stays.
        /// </summary>
        private void UnloadedExecuteAsync()
        {
            this._defaultEventAggregator.GetEvent<UnifiedLoginDismissLoginEvent>().Unsubscribe(this.DismissWindowHandler);
            this._defaultEventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(this.LoginCompletedEventHandler);
            this._defaultEventAggregator.GetEvent<CloseModal>().Unsubscribe(this.CloseExecute);
            this._defaultEventAggregator.GetEvent<HideModalCloseButton>().Unsubscribe(this.handlePopupNotClosable);
        }

        private void LoginCompletedEventHandler(AccountInfo accountInfo)
        {
        }

    }

    internal partial class LoginDialogControlViewModel
    {
        private string _title = "IXVEVO Login";

        public override string Title { get { return this._title; } set { SetProperty(ref this._title, value); } }

        /// <summary>
        /// Collapses only the login page and leaves PrimeVisibility as it is. OnNavigatedTo or
        /// Loaded make the page visible again.
        /// </summary>
        private void DismissWindowHandler()
        {
            LoginPageVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for navigation to this view instead of
        /// creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.PrimeVisibility = Visibility.Visible;
            this.LoginPageVisibility = Visibility.Visible;
        }

        public override bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// Publishes CloseTransientModalEvent however the dialog closed. After CloseExecute, this
        /// is the second publication for the same close.
        /// </summary>
        public override void OnDialogClosed()
        {
            _defaultEventAggregator.GetEvent<CloseTransientModalEvent>().Publish();
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // TryGetValue leaves control null when the "control" key is missing.
            parameters.TryGetValue<string>("control", out var control);
            InitiatingControl = control;
        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the button's layout space, so the surrounding layout
        /// does not shift.
        /// </summary>
        private void handlePopupNotClosable(bool hide)
        {
            if (hide)
            {
                // Hide close button on the pop-up.
                CloseVisibility = Visibility.Hidden;
            }
            else
            {
                CloseVisibility = Visibility.Visible;
            }
        }
    }
}
