using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using static IXVEVO.UnifiedLogin.Utilities.FriendsWidgetHelper;
using IXVEVO.UnifiedLogin.Properties;
using SL = Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    /// <summary>
    /// Shows online and offline friends as two dropdowns, in that order, filled once when the view
    /// model is built.
    /// </summary>
    class FriendsListViewModel : BindableBase
    {
        private IEventAggregator _eventAggregator;
        private FriendsWidgetHelper _friendsWidgetHelper;

        private ObservableCollection<ObservableViewModelObject> _listOfDropdowns;
        public ObservableCollection<ObservableViewModelObject> ListOfDropdowns
        {
            get { return this._listOfDropdowns; }
            set { this.SetProperty(ref this._listOfDropdowns, value); }
        }


        public FriendsListViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _friendsWidgetHelper = new FriendsWidgetHelper();

            ObservableCollection<ObservableViewModelObject> newCollection = new ObservableCollection<ObservableViewModelObject>();
            newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsOnline.ToUpper(), _friendsWidgetHelper.getListOfOnlineFriends(), FriendsWidgetDropDownEnums.Online, false)));
            newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsOffline.ToUpper(), _friendsWidgetHelper.getListOfOfflineFriends(), FriendsWidgetDropDownEnums.Offline, false)));

            ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>();

            ListOfDropdowns = newCollection;
        }
    }


    /// <summary>
    /// Shows received and sent requests; when both lists are empty only the empty-state view is
    /// shown.
    /// </summary>
    public class FriendsRequestTabControlViewModel : BindableBase
    {
        private IEventAggregator _eventAggregator;
        private static CommonStore store = new CommonStore();

        private ObservableCollection<ObservableViewModelObject> _listOfDropdowns;
        public DelegateCommand ShowFriendsWidgetCommand { get; set; }
        public DelegateCommand FriendsIconMouseEnter { get; set; }
        public DelegateCommand FriendsIconMouseLeave { get; set; }

        /// <summary>
        /// These are plain properties without change notification, so only the values set in the
        /// constructor reach the view.
        /// </summary>
        public Visibility ShowEmptyListsView { get; set; }

        public Visibility ShowListsView { get; set; }

        public ObservableCollection<ObservableViewModelObject> ListOfDropdowns
        {
            get { return this._listOfDropdowns; }
            set { this.SetProperty(ref this._listOfDropdowns, value); }
        }


        public FriendsRequestTabControlViewModel(IEventAggregator eventAggregator)
        {

            _eventAggregator = eventAggregator;
            FriendsWidgetHelper friendsHelper = new FriendsWidgetHelper();
            ObservableCollection<ObservableViewModelObject> newCollection = new ObservableCollection<ObservableViewModelObject>();

            ObservableCollection<FriendsWidgetHelper.FriendsListObject> receivedList = friendsHelper.getListOfReceivedGamerHandles();
            ObservableCollection<FriendsWidgetHelper.FriendsListObject> sentList = friendsHelper.getListOfSentGamerHandles();
            ObservableCollection<FriendsWidgetHelper.FriendsListObject> blockedList = new ObservableCollection<FriendsWidgetHelper.FriendsListObject>();

            // The lists view is used when at least one request list has entries; an empty sent
            // list still gets its dropdown.
            if (sentList.Count > 0 || receivedList.Count > 0 )
            {
                newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsReceived, receivedList, FriendsWidgetDropDownEnums.Received, false)));
                newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsSent, sentList, FriendsWidgetDropDownEnums.Sent, false)));
                // The third dropdown's list is always empty here, so it is added only when it has
                // entries, rather than as a second empty sent list.
                if (blockedList.Count > 0)
                    newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsSent, blockedList, FriendsWidgetDropDownEnums.Sent, false)));


                ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>();
                ListOfDropdowns = newCollection;

                ShowListsView = Visibility.Visible;
                ShowEmptyListsView = Visibility.Collapsed;
            }
            else
            {
                ShowListsView = Visibility.Collapsed;
                ShowEmptyListsView = Visibility.Visible;
            }


        }
    }

    /// <summary>
    /// Has the shared View model for Privacy Settings and Notification Settings
    /// </summary>
    class PrivacySettingsModalViewModel : IXVEVO.UnifiedLogin.DialogAware.DialogAwareBindableBase
    {
        /// <summary>
        /// The Private Event Aggregator
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// The region manager that has the regions stored
        /// </summary>
        private IRegionManager _regionManager;
        /// <summary>
        /// The prism Dialog service for popping up a modal view 
        /// </summary>
        private Prism.Services.Dialogs.IDialogService _dialogService;

        private PrivacySettingTabEnums _currentTabActive;

        private ObservableCollection<PrivacySettingTabs> _privacySettingTabsCollection;
        /// <summary>
        /// Collection of tab objects to be binded to in the xaml for display of the tab views
        /// </summary>
        public ObservableCollection<PrivacySettingTabs> PrivacySettingTabsCollection
        {
            get { return this._privacySettingTabsCollection; }
            set { this.SetProperty(ref this._privacySettingTabsCollection, value); }
        }

        /// <summary>
        /// Raised to request that the dialog be closed
        /// </summary>
        public override event Action<Prism.Services.Dialogs.IDialogResult> RequestClose;

        /// <summary>
        /// Stores which tab is active to pass to window that can launch this modal
        /// </summary>
        public PrivacySettingTabEnums CurrentTabActive
        {
            get { return _currentTabActive; }
            set { this.SetProperty(ref this._currentTabActive, value); }
        }

        /// <summary>
        /// Handles tab button click for when a tab button click command is recieved
        /// </summary>
        public DelegateCommand<object> HandlePrivacySettingsTabPressed
        {
            get
            {
                return new DelegateCommand<object>(handleTabClick);
            }
        }
        /// <summary>
        /// Delegates the command for closing the common modal
        /// </summary>
        public DelegateCommand CloseCommand
        {
            get
            {
                return new DelegateCommand(CloseCommonModalEventHandler);
            }
        }

        /// <summary>
        /// Constructor for PrivacySettingsModalViewModel
        /// </summary>
        /// <param name="eventAggregator">The private event aggregator to subscribe to</param>
        /// <param name="regionManager">The prism region manager containg the views needed</param>
        /// <param name="dialogService">The prism dialog service for opening a common modal</param>
        public PrivacySettingsModalViewModel(IEventAggregator eventAggregator, IRegionManager regionManager, Prism.Services.Dialogs.IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _dialogService = dialogService;
            PrivacySettingTabsCollection = new ObservableCollection<PrivacySettingTabs>()
            {
                new PrivacySettingTabs("PRIVACY SETTINGS", Visibility.Visible, PrivacySettingTabEnums.PrivacySettings),
                new PrivacySettingTabs("NOTIFICATION SETTINGS", Visibility.Collapsed,PrivacySettingTabEnums.NotificationSettings)
            };
        }

        /// <summary>
        /// Handles when a selected tab view is switched to the commands given by the xaml
        /// </summary>
        /// <param name="selectedTab">Object that has the corresponding state of the tab selected to navitgate and visibility of tabs</param>
        private void handleTabClick(object selectedTab)
        {
            // The command parameter's text must match an enum member name exactly, or Enum.Parse
            // throws.
            CurrentTabActive = (PrivacySettingTabEnums)Enum.Parse(typeof(PrivacySettingTabEnums), selectedTab.ToString());


            // Exactly the tab matching the active enum becomes visible and every other tab is
            // collapsed.
            for (int i = 0; i < PrivacySettingTabsCollection.Count; i++)
            {
                PrivacySettingTabsCollection[i].PrivacySettingsTabVisibility = PrivacySettingTabsCollection[i].ParameterTabEnum == CurrentTabActive ? Visibility.Visible : Visibility.Collapsed;
            }

            // Navigates the shared content region to the view for the chosen tab; other values
            // leave the region unchanged.
            switch (CurrentTabActive)
            {
                case PrivacySettingTabEnums.PrivacySettings:
                    _regionManager.RequestNavigate("PrivacySettingsContentRegion", "PrivacySettingsTabContentView");
                    break;
                case PrivacySettingTabEnums.NotificationSettings:
                    _regionManager.RequestNavigate("PrivacySettingsContentRegion", "TestNotificationView");
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Handle event for closing the common modal for friends
        /// </summary>
        private void CloseCommonModalEventHandler()
        {
            // Closes with ButtonResult.None and empty parameters, so callers get no choice or data
            // back.
            Prism.Services.Dialogs.DialogResult result = new Prism.Services.Dialogs.DialogResult(Prism.Services.Dialogs.ButtonResult.None, new Prism.Services.Dialogs.DialogParameters());
            RequestClose?.Invoke(result);
        }

        /// <summary>
        /// A class that has all the information needed for the respective tab and UI functionality of Privacy Settings Modal
        /// </summary>
        public class PrivacySettingTabs : BindableBase
        {
            /// <summary>
            /// Store the Tab Text for button label
            /// </summary>
            public string TabText { get; set; }
            /// <summary>
            /// Store the orginal tab text appended with " Tab"
            /// </summary>
            public string GridAutomationNameTabText { get; set; }

            /// <summary>
            /// Store the orginal tab text but this one will have the spaces removed and appended with Tab
            /// </summary>
            public string GridAutomationIdTabText { get; set; }


            /// <summary>
            /// Automation id being used for testing
            /// </summary>
            public string AutomationIdText { get; set; }
            /// <summary>
            /// Stores the enum for the tab that corresponds to this object 
            /// </summary>
            public PrivacySettingTabEnums ParameterTabEnum { get; set; }

            private Visibility _privacySettingsTabVisibility = Visibility.Collapsed;
            /// <summary>
            /// Stores the visibility state of the corresponding tab
            /// </summary>
            public Visibility PrivacySettingsTabVisibility
            {
                get { return this._privacySettingsTabVisibility; }
                set
                {
                    this.SetProperty(ref this._privacySettingsTabVisibility, value);
                    // Also raises a change for the parent collection's name on this tab object.
                    this.RaisePropertyChanged("PrivacySettingTabsCollection");
                }
            }

            /// <summary>
            /// Constructor for PrivacySettingTabs object
            /// </summary>
            /// <param name="tabText">The text for the tab</param>
            /// <param name="tabVisibility">The visibility for the tab</param>
            /// <param name="paramEnum">The enum for the corresponding tab</param>
            public PrivacySettingTabs(string tabText, Visibility tabVisibility, PrivacySettingTabEnums paramEnum)
            {
                this.TabText = tabText;
                // For example "PRIVACY SETTINGS" gives the id "PRIVACYSETTINGSTab", the name
                // "PRIVACY SETTINGS Tab" and the text id "PRIVACYSETTINGSText".
                GridAutomationIdTabText = this.TabText.Replace(" ", "") + "Tab";
                GridAutomationNameTabText = this.TabText + " Tab";
                AutomationIdText = this.TabText.Replace(" ", "") + "Text";
                PrivacySettingsTabVisibility = tabVisibility;
                ParameterTabEnum = paramEnum;
            }
        }
    }
  

    /// <summary>
    /// The blocked-user list, awareness toggle and view tracking for the privacy settings tab.
    /// </summary>
    internal class PrivacySettingsTabContentViewModel: BindableBase, INavigationAware
    {
        /// <summary>
        /// Static, so every instance shares one store and its analytics tracker.
        /// </summary>
        private static readonly CommonStore _store = new CommonStore();
        private ObservableCollection<ObservableViewModelObject> _listOfBlockedUsers;
        public DelegateCommand UnblockUserCommand { get; set; }
        private bool _isToggleEnabled = true;
        public bool IsToggleEnabled
        {
            get { return _isToggleEnabled; }
            set
            {
                _isToggleEnabled = value;
                RaisePropertyChanged("IsToggleEnabled");
            }
        }


        /// <summary>
        /// To store if the Awareness status is on
        /// </summary>
        private bool _isAwarenessOn = true;
        /// <summary>
        /// To store the Awareness state "On"
        /// </summary>
        public virtual bool IsAwarenessOn
        {
            get
            {
                return this._isAwarenessOn;
            }
            set
            {
                this.SetProperty(ref this._isAwarenessOn, value);
            }
        }

       
        public ObservableCollection<ObservableViewModelObject> ListOfBlockedUsers
        {
            get { return this._listOfBlockedUsers; }
            set { this.SetProperty(ref this._listOfBlockedUsers, value); }
        }

        /// <summary>
        /// Delegated command to notify the view model that awareness toggle have been pressed 
        /// </summary>
        public DelegateCommand<StateArgs> AwarenessCommand { get; set; }

        /// <summary>
        /// Loads friends first so that the blocked-user list is filled, then wraps each blocked
        /// user as a list item.
        /// </summary>
        public PrivacySettingsTabContentViewModel()
        {
            this.AwarenessCommand = new DelegateCommand<StateArgs>(this.AwarenessExecute);
            UnblockUserCommand = new DelegateCommand(UnblockUserExecute);
            FriendsWidgetHelper friendsWidgetHelper = new FriendsWidgetHelper();

            friendsWidgetHelper.InitalizeFriendsList();
            ObservableCollection<FriendsWidgetHelper.FriendsListObject> blockedList = friendsWidgetHelper.getListOfBlockedUsers();
            ObservableCollection<ObservableViewModelObject> newCollection = new ObservableCollection<ObservableViewModelObject>();

            foreach (FriendsWidgetHelper.FriendsListObject friend in blockedList)
            {
                newCollection.Add(new ObservableViewModelObject(new FriendsWidgetListItemViewModel(friend, FriendsWidgetDropDownEnums.Blocked)));
            }

            ListOfBlockedUsers = newCollection;

        }

        /// <summary>
        /// IsToggleEnabled follows the awareness switch's On state.
        /// </summary>
        public void AwarenessExecute(StateArgs sa)
        {
            if (sa.On == true)
            {
                this.IsToggleEnabled = true;
            }
            else
            {
                this.IsToggleEnabled = false;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The null check skips view tracking when no analytics tracker exists; the task is not
            // awaited.
            _store.AnalyticsTrackEvent?.SetCurrentViewAndTrackView("NA", "/socialprivacy").ConfigureAwait(false);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        private void UnblockUserExecute()
        {
            // Records only the unblock analytics event; this command changes no list or state
            // here.
            _store.AnalyticsTrackEvent?.FriendEvent(AnalyticsLibraryEnums.EventActionNames.FriendWidgetUnblockUser);
        }
    }
}
