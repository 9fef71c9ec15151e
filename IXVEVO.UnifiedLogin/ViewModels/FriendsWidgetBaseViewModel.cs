/*
 * Drives the two-tab header of the friends widget. It switches the main content region between the
 * friends list and the request view, shows a badge with the pending request count, and toggles a
 * pin that decides whether the widget is expanded or shown as an overlay. The constructor wires
 * the commands and subscribes to request count changes. The view's loaded command then selects the
 * friends tab, reads the persisted pin state and refreshes the pin image. The pin commands read
 * and flip IsPinned, write it to the persisted store and publish the new widget state through the
 * event aggregator.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.ViewModels;
using IXVEVO.UnifiedLogin.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    class FriendsWidgetBaseViewModel : Prism.Mvvm.BindableBase
    {
        private IEventAggregator _eventAggregator;
        private IRegionManager _regionManager;
        private Prism.Services.Dialogs.IDialogService _dialogService;
        private FriendsWidgetHelper friendsWidgetHelper;
        private string _friendTabText;
        private string _requestTabText;
        private Visibility _friendsTabHightlight;
        private Visibility _requestTabHightlight;

        /// <summary>
        /// Public fields holding the enum member names as strings; handleTabClick parses its
        /// command parameter back with the enum's TryParse, which is case-sensitive, so a parameter
        /// must match one of these names exactly.
        /// </summary>
        public string FriendsTabCommandParam = FriendsTabEnums.Friends.ToString();
        public string RequestTabCommandParam = FriendsTabEnums.Request.ToString();

        private Visibility _requestTabCountVisibility = Visibility.Collapsed;
        private FriendsTabEnums _currentTab = FriendsTabEnums.Friends;

        /// <summary>
        /// Pin state, read from the persisted store on load and flipped by each pin press; every
        /// pin image choice branches on it.
        /// </summary>
        private bool IsPinned;
        private Thickness _requestTabPadding = new Thickness(8, 8, 8, 8);
        private int _requestTabCount = 0;
        /// <summary>
        /// Starts on the unpinned resting image; LoadedExecute replaces it once the persisted pin
        /// state is known.
        /// </summary>
        private ImageSource _pinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-pin-unpinned.png"));

        private CommonStore _store;
        private PersistedStore _persistedStore;


        public Thickness RequestTabPadding
        {
            get => _requestTabPadding;
            set => SetProperty(ref _requestTabPadding, value);
        }

        public int RequestTabCount
        {
            get => _requestTabCount;
            set => SetProperty(ref _requestTabCount, value);
        }

        public Visibility RequestTabCountVisibility
        {
            get => _requestTabCountVisibility;
            set => SetProperty(ref _requestTabCountVisibility, value);
        }

        public ImageSource PinImageSource
        {
            get => _pinImageSource;
            set => SetProperty(ref _pinImageSource, value);
        }

        /// <summary>
        /// The setter requests navigation before storing the value, so the getter still returns the
        /// old tab while navigation is requested. Navigation also runs on every assignment, even
        /// when the value is unchanged, while SetProperty raises PropertyChanged only on a real
        /// change.
        /// </summary>
        public FriendsTabEnums CurrentTab
        {
            get => _currentTab;
            set
            {
                setCurrentTab(value);
                SetProperty(ref _currentTab, value);
            }
        }

        public string FriendsTabText
        {
            get => _friendTabText;
            set => SetProperty(ref _friendTabText, value);
        }
        public string RequestTabText
        {
            get => _requestTabText;
            set => SetProperty(ref _requestTabText, value);
        }

        public Visibility FriendsTabHightLightVisible
        {
            get => _friendsTabHightlight;
            set => SetProperty(ref _friendsTabHightlight, value);
        }

        public Visibility RequestTabHightLightVisible
        {
            get => _requestTabHightlight;
            set => SetProperty(ref _requestTabHightlight, value);
        }

        public DelegateCommand<object> HandleTabSelect { get; set; }
        public DelegateCommand LoadedCommand { get; set; }
        public DelegateCommand HandlePinPressed { get; set; }
        public DelegateCommand HandlePinEnterHover { get; set; }
        public DelegateCommand HandlePinLeaveHover { get; set; }

        public FriendsWidgetBaseViewModel(IEventAggregator eventAggregator,
                                          IRegionManager regionManager,
                                          Prism.Services.Dialogs.IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _dialogService = dialogService;
             friendsWidgetHelper = new FriendsWidgetHelper();
            HandleTabSelect = new DelegateCommand<object>(handleTabClick);
            LoadedCommand         = new DelegateCommand(LoadedExecute);
            HandlePinPressed      = new DelegateCommand(handlePinPressed);
            HandlePinEnterHover   = new DelegateCommand(handlePinEnter);
            HandlePinLeaveHover   = new DelegateCommand(handlePinLeave);

            FriendsTabText = Resources.FriendsTabText;
            RequestTabText = Resources.FriendsRequestTabText;
            // Starting badge of 4 with the narrower right padding; each
            // FriendsListRequestCountChange event overwrites all three values through
            // handleRequestCountUpdate.
            RequestTabCount = 4;
            RequestTabCountVisibility = Visibility.Visible;
            RequestTabPadding = new Thickness(8, 8, 4, 8);

            // Unsubscribing first drops any existing subscription of this same handler, so it is
            // registered at most once per instance.
            _eventAggregator.GetEvent<FriendsListRequestCountChange>().Unsubscribe(handleRequestCountUpdate);
            _eventAggregator.GetEvent<FriendsListRequestCountChange>().Subscribe(handleRequestCountUpdate);

            friendsWidgetHelper.InitalizeFriendsList();
            _store = new CommonStore();
        }

        private void LoadedExecute()
        {
            // _currentTab already starts as Friends, so no PropertyChanged is raised here, but the
            // setter still navigates the content region to the friends list view.
            CurrentTab = FriendsTabEnums.Friends;
            // Must run before handlePinLeave and before any pin press: it creates _persistedStore,
            // which handlePinPressed writes to, and sets IsPinned, which picks the pin image.
            LoadPersistedData();
            handlePinLeave();
        }

        /// <summary>
        /// loads any settings the widget had persisted on this system
        /// </summary>
        private void LoadPersistedData()
        {
            _persistedStore = new PersistedStore();

            IsPinned = _persistedStore.IsFriendWidgetPinned;
        }

        /// <summary>
        /// Example: a count of 3 shows the badge and narrows the right padding to 4 to make room
        /// for it; a count of 0 hides the badge and restores the even 8-pixel padding. Negative
        /// counts take the nonzero path.
        /// </summary>
        private void handleRequestCountUpdate(int requestCount)
        {
            RequestTabCount = requestCount;
            RequestTabCountVisibility = requestCount == 0 ? Visibility.Collapsed : Visibility.Visible;
            RequestTabPadding = requestCount == 0 ? new Thickness(8, 8, 8, 8) : new Thickness(8, 8, 4, 8);
        }

        private void setCurrentTab(FriendsTabEnums newTab)
        {
            // Friends maps to the "FriendsListTab" view; every other tab value, including Request,
            // maps to "FriendsRequestTabControl".
            _regionManager.RequestNavigate("FriendsWidgetMainContent", newTab == FriendsTabEnums.Friends ? "FriendsListTab" : "FriendsRequestTabControl");
        }

        private void handleTabClick(object selectedTab)
        {
            // The cast throws for a non-string parameter. When parsing fails, tabChoice is left as
            // the enum's zero value, so an unknown name selects whichever tab has that value.
            FriendsTabEnums.TryParse((string)selectedTab ,out FriendsTabEnums tabChoice);
            // Skipping an unchanged tab avoids the repeated navigation that the CurrentTab setter
            // would otherwise request.
            if(tabChoice != CurrentTab)
            {
                CurrentTab = tabChoice;
            }
        }

        private void handlePinPressed()
        {
            // The pressed image reflects the state before the toggle: pressing while pinned shows
            // the pinned-pressed image, and pressing while unpinned shows the unpinned-pressed
            // one.
            if (IsPinned)
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/pins_pressed.png"));
            }
            else
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-pin-unpinned-pressed.png"));
            }

            IsPinned = !IsPinned;
            _persistedStore.IsFriendWidgetPinned = IsPinned;

            // Pinning publishes Expanded and unpinning publishes Overlay; listeners receive the
            // new state only after it has been written to the persisted store.
            _eventAggregator.GetEvent<FriendsStateChange>().Publish(IsPinned ? FriendsState.Expanded : FriendsState.Overlay);
        }
        /// <summary>
        /// The hover image matches the current pin state; handlePinLeave restores the matching
        /// resting image.
        /// </summary>
        private void handlePinEnter()
        {
            if (IsPinned)
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/pins_hover.png"));
            }
            else
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-pin-unpinned-hover.png"));
            }
        }

        private void handlePinLeave()
        {
            if (IsPinned)
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/pins.png"));
            }
            else
            {
                PinImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-pin-unpinned.png"));
            }
        }
    }
}
