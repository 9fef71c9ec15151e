/*
 * Backs one collapsible section of the friends widget list: a title, an arrow pair that expands or
 * collapses the section, a loading spinner, and child item view models built from the supplied
 * friends. The constructor derives every property from the list type and item count. Sent sections
 * start collapsed and are disabled when empty, most nonempty sections show their count in the
 * title, and only EveryoneOnOmen sections hide the collapse button and follow spinner events. The
 * arrow commands then flip the list and arrow visibilities and swap the arrow images between
 * pressed, hover and default states. IsListDisabled blocks expanding and the closed arrow's hover
 * changes.
 */
using IXVEVO.UnifiedLogin.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IXVEVO.UnifiedLogin.Utilities;
using static IXVEVO.UnifiedLogin.Utilities.FriendsWidgetHelper;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class FriendsWidgetListDropdownViewModel : Prism.Mvvm.BindableBase
    {
        private IEventAggregator _eventAggregator;
        private string _dropDownTitle;
        private string _openArrowAutoId;
        private string _closeArrowAutoId;
        private string _dropDownAutoId;
        private Visibility _listVisibility;
        /// <summary>
        /// The "open" arrow is visible while the list is expanded and the "closed" arrow while it
        /// is collapsed; the constructor and each arrow command leave exactly one of the two shown.
        /// </summary>
        private Visibility _openArrowVisibility, _closedArrowVisibility;
        private Visibility _collpaseButtonVisabilty;
        private Visibility _showLoadingSpinner;

        private ObservableCollection<ObservableViewModelObject> _listOfItems;
        private ImageSource _closedDropDownArrowSource, _openDropDownArrowSource;
        private Thickness _marginIfListIsClosed, _loadingSpinnerMargin;

        /// <summary>
        /// Per-instance images loaded from the application's resources; the arrow properties are
        /// switched between these instances rather than given newly created images.
        /// </summary>
        private readonly ImageSource DropDownArrowOpenDefaultImageSource   = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-open-default.png"));
        private readonly ImageSource DropDownArrowOpenHoverImageSource     = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-open-hover.png"));
        private readonly ImageSource DropDownArrowOpenPressedImageSource   = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-open-pressed.png"));
        private readonly ImageSource DropDownArrowClosedDefaultImageSource = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-closed-default.png"));
        private readonly ImageSource DropDownArrowClosedHoverImageSource   = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-closed-hover.png"));
        private readonly ImageSource DropDownArrowClosedPressedImageSource = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-closed-pressed.png"));
        private readonly ImageSource DropDownArrowDisabledImageSource      = new BitmapImage(new System.Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-drop-down-triangle-disabled.png"));

        public DelegateCommand OpenDropDownArrowCommand { get; set; }
        public DelegateCommand CloseDropDownArrowCommand { get; set; }
        public DelegateCommand EnterOpenDropDownArrowCommand { get; set; }
        public DelegateCommand EnterClosedDropDownArrowCommand { get; set; }
        public DelegateCommand LeaveOpenDropDownArrowCommand { get; set; }
        public DelegateCommand LeaveClosedDropDownArrowCommand { get; set; }

        /// <summary>
        /// Plain auto-properties that raise no PropertyChanged; their values come from the
        /// constructor, and a later assignment would not update an existing WPF binding.
        /// </summary>
        public double OpacityOfTitle { get; set; }
        public bool IsListDisabled { get; set; }
        /// <summary>
        /// Kept so that handleShowSpinnerEvent can tell whether this section reacts to spinner
        /// events.
        /// </summary>
        private FriendsWidgetDropDownEnums curListType;

        public Thickness LoadingSpinnerMargin
        {
            get => _loadingSpinnerMargin;
            set => SetProperty(ref _loadingSpinnerMargin, value);
        }

        public string DropDownAutoId
        {
            get => _dropDownAutoId;
            set => SetProperty(ref _dropDownAutoId, value);
        }

        public string CloseArrowAutoId
        {
            get => _closeArrowAutoId;
            set => SetProperty(ref _closeArrowAutoId, value);
        }

        public string OpenArrowAutoId
        {
            get => _openArrowAutoId;
            set => SetProperty(ref _openArrowAutoId, value);
        }

        public Visibility ShowLoadingSpinner
        {
            get => _showLoadingSpinner;
            set => SetProperty(ref _showLoadingSpinner, value);
        }

        public Visibility CollpaseButtonVisabilty
        {
            get => _collpaseButtonVisabilty;
            set => SetProperty(ref _collpaseButtonVisabilty, value);
        }


        public Thickness MarginIfListIsClosed
        {
            get => _marginIfListIsClosed;
            set => SetProperty(ref _marginIfListIsClosed, value);
        }

        public ImageSource ClosedDropDownArrowSource
        {
            get => _closedDropDownArrowSource;
            set => SetProperty(ref _closedDropDownArrowSource, value);
        }

        public ImageSource OpenDropDownArrowSource
        {
            get => _openDropDownArrowSource;
            set => SetProperty(ref _openDropDownArrowSource, value);
        }

        public string DropDownTitle
        {
            get => _dropDownTitle;
            set => SetProperty(ref _dropDownTitle, value);
        }

        public ObservableCollection<ObservableViewModelObject> ListOfItems
        {
            get => _listOfItems;
            set => SetProperty(ref _listOfItems, value);
        }

        public Visibility ListVisibility
        {
            get => _listVisibility;
            set => SetProperty(ref _listVisibility, value);
        }

        public Visibility ClosedArrowVisibility
        {
            get => _closedArrowVisibility;
            set => SetProperty(ref _closedArrowVisibility, value);
        }

        public Visibility OpenArrowVisibility
        {
            get => _openArrowVisibility;
            set => SetProperty(ref _openArrowVisibility, value);
        }

        public FriendsWidgetListDropdownViewModel(IEventAggregator eventAggregator,
                                                  string _dropDownTitleParam,
                                                  ObservableCollection<FriendsListObject> listItemsParam,
                                                  FriendsWidgetDropDownEnums listType,
                                                  bool startWithSpinner = false)
        {
            _eventAggregator = eventAggregator;
            curListType = listType;

            ShowLoadingSpinner = startWithSpinner ? Visibility.Visible : Visibility.Collapsed;
            // An empty list gives the spinner a 25-pixel top margin; a list with items gives it
            // none.
            LoadingSpinnerMargin = listItemsParam.Count > 0 ? new Thickness(0, 0, 0, 0) : new Thickness(0, 25, 0, 0);
            ClosedDropDownArrowSource = DropDownArrowClosedDefaultImageSource;
            OpenDropDownArrowSource = DropDownArrowOpenDefaultImageSource;
            OpacityOfTitle = 1d;
            IsListDisabled = false;

            // Automation IDs use the title as passed, before upper-casing and before any count
            // suffix; for example, a title of "Online" gives "OnlineOpenArrow", "OnlineCloseArrow"
            // and "OnlineTitle".
            OpenArrowAutoId = _dropDownTitleParam + "OpenArrow";
            CloseArrowAutoId = _dropDownTitleParam + "CloseArrow";
            DropDownAutoId = _dropDownTitleParam + "Title";

            OpenDropDownArrowCommand = new DelegateCommand(OpenDropDownArrowCommandExecute);
            EnterOpenDropDownArrowCommand = new DelegateCommand(EnterOpenDropDownArrowCommandExecute);
            LeaveOpenDropDownArrowCommand = new DelegateCommand(LeaveOpenDropDownArrowCommandExecute);
            CloseDropDownArrowCommand = new DelegateCommand(CloseDropDownArrowCommandExecute);
            EnterClosedDropDownArrowCommand = new DelegateCommand(EnterClosedDropDownArrowCommandExecute);
            LeaveClosedDropDownArrowCommand = new DelegateCommand(LeaveClosedDropDownArrowCommandExecute);

            // Unsubscribing first drops any existing subscription of this same handler, so each
            // section is registered at most once.
            _eventAggregator.GetEvent<FriendsShowLoadingSpinner>().Unsubscribe(handleShowSpinnerEvent);
            _eventAggregator.GetEvent<FriendsShowLoadingSpinner>().Subscribe(handleShowSpinnerEvent);

            // Sections start expanded; the Sent branch below reverses these two values.
            OpenArrowVisibility = Visibility.Visible;
            ClosedArrowVisibility = Visibility.Collapsed;

            DropDownTitle = _dropDownTitleParam.ToUpper();

            // Sent sections always start collapsed. An empty one is also dimmed to half opacity,
            // given the disabled arrow image, and marked disabled so that
            // CloseDropDownArrowCommand cannot expand it.
            if (listType == FriendsWidgetDropDownEnums.Sent)
            {
                if(listItemsParam.Count == 0)
                {
                    ClosedDropDownArrowSource = DropDownArrowDisabledImageSource;
                    OpacityOfTitle = .5;
                    IsListDisabled = true;
                }
                ListVisibility = Visibility.Collapsed;
                OpenArrowVisibility = Visibility.Collapsed;
                ClosedArrowVisibility = Visibility.Visible;
            }

            // Example: a section of another type titled "online" with 3 items becomes "ONLINE
            // (3)". Empty sections and Sent, EveryoneOnOmen and FriendsSearch sections keep the
            // bare upper-case title.
            if (listItemsParam.Count > 0 && listType != FriendsWidgetDropDownEnums.Sent && listType != FriendsWidgetDropDownEnums.EveryoneOnOmen && listType != FriendsWidgetDropDownEnums.FriendsSearch)
            {
                DropDownTitle += " (" + listItemsParam.Count.ToString() + ")";
            }

            // Only EveryoneOnOmen sets this; for other types the field stays at
            // default(Visibility), which is Visible.
            if (listType == FriendsWidgetDropDownEnums.EveryoneOnOmen)
            {
                CollpaseButtonVisabilty = Visibility.Collapsed;
            }

            // Each friend gets its own FriendsWidgetListItemViewModel, built with the list type
            // and wrapped in an ObservableViewModelObject. The finished collection is assigned
            // once, so the view receives it through a single change notification.
            ObservableCollection<ObservableViewModelObject> childListVmOmsObjects = new ObservableCollection<ObservableViewModelObject>();
            foreach (FriendsListObject friendsListObject in listItemsParam)
            {
                ObservableViewModelObject childListItemViewModel = new ObservableViewModelObject(new FriendsWidgetListItemViewModel(friendsListObject, listType));
                childListVmOmsObjects.Add(childListItemViewModel);
            }
            ListOfItems = childListVmOmsObjects;

            // ListVisibility is set only by the Sent branch, so other types still hold
            // default(Visibility), which is Visible, and get the 3-pixel bottom margin. Collapsed
            // Sent sections get 10 pixels; the arrow commands use the same two values.
            if (ListVisibility == Visibility.Collapsed)
            {
                MarginIfListIsClosed = new Thickness(0, 0, 0, 10);
            }
            else
            {
                MarginIfListIsClosed = new Thickness(0, 0, 0, 3);
            }
        }

        /// <summary>
        /// Every section subscribes, but only EveryoneOnOmen sections apply the event; all others
        /// ignore it.
        /// </summary>
        private void handleShowSpinnerEvent(bool showSpinner)
        {
            if (curListType == FriendsWidgetDropDownEnums.EveryoneOnOmen)
            {
                ShowLoadingSpinner = showSpinner ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clicking the visible "open" arrow collapses the list into the same state the constructor
        /// gives a Sent section: the 10-pixel margin with the closed arrow shown.
        /// </summary>
        private void OpenDropDownArrowCommandExecute()
        {
            OpenDropDownArrowSource = DropDownArrowOpenPressedImageSource;
            ListVisibility = Visibility.Collapsed;
            MarginIfListIsClosed = new Thickness(0, 0, 0, 10);
            OpenArrowVisibility = Visibility.Collapsed;
            ClosedArrowVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Hover swaps only the open arrow's image; the leave command restores the default image.
        /// </summary>
        private void EnterOpenDropDownArrowCommandExecute()
        {
            OpenDropDownArrowSource = DropDownArrowOpenHoverImageSource;
        }

        private void LeaveOpenDropDownArrowCommandExecute()
        {
            OpenDropDownArrowSource = DropDownArrowOpenDefaultImageSource;
        }

        /// <summary>
        /// The reverse of OpenDropDownArrowCommandExecute; a disabled list, which is an empty Sent
        /// section, ignores the click and stays collapsed.
        /// </summary>
        private void CloseDropDownArrowCommandExecute()
        {
            if (!IsListDisabled)
            {
                ClosedDropDownArrowSource = DropDownArrowClosedPressedImageSource;
                ListVisibility = Visibility.Visible;
                MarginIfListIsClosed = new Thickness(0, 0, 0, 3);
                OpenArrowVisibility = Visibility.Visible;
                ClosedArrowVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The guard here and in the leave handler keeps the disabled arrow image on a disabled
        /// list while the pointer enters and leaves.
        /// </summary>
        private void EnterClosedDropDownArrowCommandExecute()
        {
            if (!IsListDisabled)
            {
                ClosedDropDownArrowSource = DropDownArrowClosedHoverImageSource;
            }
        }

        private void LeaveClosedDropDownArrowCommandExecute()
        {
            if (!IsListDisabled)
            {
                ClosedDropDownArrowSource = DropDownArrowClosedDefaultImageSource;
            }
        }
    }
}
