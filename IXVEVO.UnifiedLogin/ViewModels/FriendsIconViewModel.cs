/*
 * Drives a toolbar icon that opens and closes a friends widget, keeping an open flag, an
 * accessibility name and one of three icon images in step. Clicks go through FriendsIconExecute,
 * which sends a signed-out user to the login dialog and a user without a gamer handle to
 * onboarding before toggling. Aggregator events for onboarding save, logout and close requests
 * reach the same toggle, OpenCloseWidget. Each toggle announces the new state on
 * FriendsStateChange, and an opening also announces the persisted pin state. UserAccountInfo is
 * filled only from LoginCompletedEvent.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class FriendsIconViewModel : BindableBase
    {
        private IEventAggregator _eventAggregator;
        private IDialogService _dialogService;
        /// <summary>
        /// Created once in the constructor and read on each opening to report whether the widget is
        /// pinned.
        /// </summary>
        private PersistedStore persistedStore;

        public DelegateCommand ShowFriendsWidgetCommand { get; set; }
        public DelegateCommand FriendsIconMouseEnter { get; set; }
        public DelegateCommand FriendsIconMouseLeave { get; set; }

        /// <summary>
        /// The three icon images are loaded once per instance and swapped by reference, so a state
        /// change only replaces DisplayedFriendsIconSource.
        /// </summary>
        private readonly ImageSource DefaultFriendsIconImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-icon-default.png"));
        private readonly ImageSource HoverFriendsIconImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-icon-hover.png"));
        private readonly ImageSource OpenFriendsIconImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-icon-open.png"));

        private ImageSource _displayedFriendsIconSource;
        public ImageSource DisplayedFriendsIconSource
        {
            get { return _displayedFriendsIconSource; }
            set { SetProperty(ref _displayedFriendsIconSource, value); }
        }

        private string _friendsIconAutomationName = "Open Friends Widget";
        public string FriendsIconAutomationName
        {
            get { return _friendsIconAutomationName; }
            set { SetProperty(ref _friendsIconAutomationName, value); }
        }

        /// <summary>
        /// The toggle state: OpenCloseWidget flips it, and every handler checks it before deciding
        /// whether to call that method.
        /// </summary>
        private bool _isFriendsWidgetOpen;
        public bool IsFriendsWidgetOpen
        {
            get { return _isFriendsWidgetOpen; }
            set { SetProperty(ref _isFriendsWidgetOpen, value); }
        }

        private AccountInfo _userAccountInfo;
        public AccountInfo UserAccountInfo
        {
            get { return _userAccountInfo; }
            set { SetProperty(ref _userAccountInfo, value); }
        }

        public FriendsIconViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            // These subscriptions use Prism's default publisher-thread option, so each handler
            // runs on the thread that publishes the event and sets the bound properties there.
            _eventAggregator.GetEvent<UnifiedOnboardingModalClosedWithSave>().Unsubscribe(GamerHandleSavedLaunchWidget);
            _eventAggregator.GetEvent<UnifiedOnboardingModalClosedWithSave>().Subscribe(GamerHandleSavedLaunchWidget);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(SetUserInfo);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Subscribe(SetUserInfo);
            _eventAggregator.GetEvent<UnifiedLogoutCompletedEvent>().Unsubscribe(CloseWidget);
            _eventAggregator.GetEvent<UnifiedLogoutCompletedEvent>().Subscribe(CloseWidget);
            _eventAggregator.GetEvent<CloseFriendsWidget>().Subscribe(HandleCloseWidget);
            FriendsIconMouseEnter = new DelegateCommand(FriendsIconMouseEnterExecute);
            FriendsIconMouseLeave = new DelegateCommand(FriendsIconMouseLeaveExecute);
            ShowFriendsWidgetCommand = new DelegateCommand(FriendsIconExecute);
            // Starts closed, matching the false default of IsFriendsWidgetOpen and the initial
            // automation name.
            DisplayedFriendsIconSource = DefaultFriendsIconImageSource;
            persistedStore = new PersistedStore();
        }

        /// <summary>
        /// Only closes: because OpenCloseWidget toggles, the guard keeps a close request from
        /// reopening a widget that is already closed.
        /// </summary>
        private void HandleCloseWidget()
        {
            if (IsFriendsWidgetOpen)
            {
                OpenCloseWidget();
            }
        }

        /// <summary>
        /// Closes only after a successful logout; with success false the widget stays as it is.
        /// </summary>
        private void CloseWidget(bool success)
        {
            if (success && IsFriendsWidgetOpen)
            {
                OpenCloseWidget();
            }
        }

        /// <summary>
        /// Toggles rather than opens, so a save while the widget is already open closes it; a close
        /// without save does nothing.
        /// </summary>
        private void GamerHandleSavedLaunchWidget(bool closeWithSave)
        {
            if (closeWithSave)
            {
                OpenCloseWidget();
            }
        }

        private static CommonStore store = new CommonStore();

        private void SetUserInfo(AccountInfo accountInfo)
        {
            UserAccountInfo = accountInfo;
        }

        private void FriendsIconMouseEnterExecute()
        {
            DisplayedFriendsIconSource = HoverFriendsIconImageSource;
        }

        /// <summary>
        /// Restores the image for the current state: the open image after opening, otherwise the
        /// default one.
        /// </summary>
        private void FriendsIconMouseLeaveExecute()
        {
            DisplayedFriendsIconSource = IsFriendsWidgetOpen ? OpenFriendsIconImageSource : DefaultFriendsIconImageSource;
        }

        /// <summary>
        /// The login status is awaited first, and an empty or null status counts as signed out: a
        /// login-started event goes out, the login dialog is shown, and the widget is left alone.
        /// With a status but no gamer handle in the UserAccountInfo set at login, onboarding is
        /// requested instead, and a later save reaches GamerHandleSavedLaunchWidget to open the
        /// widget.
        /// </summary>
        private async void FriendsIconExecute()
        {
            if (string.IsNullOrEmpty(await AppServiceHelper.GetLoginStatus()))
            {
                _eventAggregator.GetEvent<UnifiedLoginStartedEvent>().Publish();
                _dialogService.ShowDialog("LoginDialogControl", new DialogParameters(""), null);
                return;
            }
            if (string.IsNullOrEmpty(UserAccountInfo.GamerHandle))
            {
                _eventAggregator.GetEvent<OpenOnboardingDialogUnified>().Publish();
                return;
            }
            OpenCloseWidget();
        }

        /// <summary>
        /// Flips the flag, automation name and image together so they always agree. Subscribers
        /// first get open or closed; on opening a second message follows with pin or unpinned from
        /// the persisted store.
        /// </summary>
        private void OpenCloseWidget()
        {
            if (IsFriendsWidgetOpen)
            {
                IsFriendsWidgetOpen = false;
                FriendsIconAutomationName = "Open Friends Widget";
                DisplayedFriendsIconSource = DefaultFriendsIconImageSource;
            }
            else
            {
                IsFriendsWidgetOpen = true;
                FriendsIconAutomationName = "Close Friends Widget";
                DisplayedFriendsIconSource = OpenFriendsIconImageSource;
            }
            _eventAggregator.GetEvent<FriendsStateChange>().Publish(IsFriendsWidgetOpen ? FriendsState.open : FriendsState.closed);
            if (IsFriendsWidgetOpen)
            {
                _eventAggregator.GetEvent<FriendsStateChange>().Publish(persistedStore.IsFriendWidgetPinned ? FriendsState.pin : FriendsState.unpinned);
            }
        }
    }
}
