/*
 * Runs the friends tab: a search box whose text is sent as a navigation parameter to a results
 * view in the "FriendsTabListContent" region, a clear action that empties the box and returns that
 * region to the friend list, and image swaps for the clear and reload buttons on hover, leave and
 * press. When the tab is navigated to, it loads the friends list through the helper if that has
 * not happened yet, then shows either an empty-list view or the list view based on the friend
 * count. FriendsEmptyListViewModel accepts every navigation and does nothing on arrival or
 * departure. All commands are built in the constructor, and each wraps one private handler.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;


namespace IXVEVO.UnifiedLogin.ViewModels
{
	/// <summary>
	/// Returning true from IsNavigationTarget tells Prism to reuse an existing instance for each
	/// navigation instead of creating a new one.
	/// </summary>
	internal class FriendsEmptyListViewModel : INavigationAware
	{
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}
		public void OnNavigatedTo(NavigationContext navigationContext)
		{

		}
	}

	internal class FriendsListTabViewModel : BindableBase, INavigationAware
	{
		private readonly IRegionManager _regionManager;
		/// <summary>
		/// Used here only to record the friend-search analytics event.
		/// </summary>
		private readonly CommonStore _store = new CommonStore();
		private string _searchBoxText;
		public string _searchPlaceHolderText = Resources.FriendsSerachPlaceholder;

		private readonly FriendsWidgetHelper _friendsWidgetHelper;
		/// <summary>
		/// The button images are static, so they are loaded once and shared by every instance; each
		/// instance's image fields start at the default images.
		/// </summary>
		private static readonly ImageSource ClearButtonDefaultImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-close-circle-default.png"));
		private static readonly ImageSource ClearButtonPressedImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-close-circle-pressed.png"));
		private static readonly ImageSource ClearButtonHoverImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-close-circle-hover.png"));
		private static readonly ImageSource ClearButtonDisabledImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-close-circle-disabled.png"));
		
		private static readonly ImageSource ReloadButtonDefaultImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/Reload.png"));
		private static readonly ImageSource ReloadButtonPressedImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/Reload_pressed.png"));
		private static readonly ImageSource ReloadButtonHoverImage = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/Reload_hover.png"));

		private ImageSource _seachCancelButtonImageSource = ClearButtonDefaultImage;
		private ImageSource _seachReloadButtonImageSource = ReloadButtonDefaultImage;

		public ImageSource SeachReloadButtonImageSource
		{
			get { return _seachReloadButtonImageSource; }
			set { SetProperty(ref _seachReloadButtonImageSource, value); }
		}

		public ImageSource SeachCancelButtonImageSource
		{
			get { return _seachCancelButtonImageSource; }
			set { SetProperty(ref _seachCancelButtonImageSource, value); }
		}
		public string SearchPlaceHolderText
		{
			get { return _searchPlaceHolderText; }
			set { SetProperty(ref _searchPlaceHolderText, value); }
		}
		public string SearchBoxText
		{
			get { return _searchBoxText; }
			set { SetProperty(ref _searchBoxText, value); }
		}

		public DelegateCommand SendSearch { get; set; }
		public DelegateCommand ClearSearch { get; set; }
		public DelegateCommand HandleClearLeaveHover { get; set; }
		public DelegateCommand HandleClearEnterHover { get; set; }
		public DelegateCommand HandleClearPressed { get; set; }
		public DelegateCommand HandleReloadLeaveHover { get; set; }
		public DelegateCommand HandleReloadEnterHover { get; set; }
		public DelegateCommand HandleReloadPressed { get; set; }

		public FriendsListTabViewModel(IRegionManager regionManager)
		{
			_regionManager = regionManager;
			_friendsWidgetHelper = new FriendsWidgetHelper();
			SendSearch = new DelegateCommand(SendSearchRequest);
			ClearSearch = new DelegateCommand(ClearSearchText);
			HandleClearEnterHover = new DelegateCommand(HandleClearEnterHoverExecute);
			HandleClearLeaveHover = new DelegateCommand(HandleClearLeaveHoverExecute);
			HandleClearPressed = new DelegateCommand(HandleClearPressedExecute);
			HandleReloadEnterHover = new DelegateCommand(ReloadButtonEnterHover);
			HandleReloadLeaveHover = new DelegateCommand(ReloadButtonLeaveHover);
			HandleReloadPressed = new DelegateCommand(ReloadButtonPressed);
		}

		/// <summary>
		/// Records a FriendSearch analytics event, then navigates the content region to
		/// FriendsSearchResults with the box text under the key "searchText"; nothing checks the
		/// text, so it can be null or empty.
		/// </summary>
		private void SendSearchRequest()
		{
			_store.AnalyticsTrackEvent.FriendEvent(AnalyticsLibraryEnums.EventActionNames.FriendSearch);
			var navParam = new NavigationParameters { { "searchText", SearchBoxText } };
			_regionManager.RequestNavigate("FriendsTabListContent", "FriendsSearchResults", navParam);
		}

		private void ClearSearchText()
		{
			// The box is emptied before navigating, so the search text and the shown list agree
			// once the region returns to FriendsList.
			SearchBoxText = "";
			_regionManager.RequestNavigate("FriendsTabListContent", "FriendsList");
		}

		private void ReloadButtonEnterHover()
		{
			SeachReloadButtonImageSource = ReloadButtonHoverImage;
		}

		private void ReloadButtonLeaveHover()
		{
			SeachReloadButtonImageSource = ReloadButtonDefaultImage;
		}

		/// <summary>
		/// The pressed image stays until a leave-hover or enter-hover command swaps it again.
		/// </summary>
		private void ReloadButtonPressed()
		{
			SeachReloadButtonImageSource = ReloadButtonPressedImage;
		}

		private void HandleClearEnterHoverExecute()
		{
			SeachCancelButtonImageSource = ClearButtonHoverImage;
		}

		private void HandleClearLeaveHoverExecute()
		{
			SeachCancelButtonImageSource = ClearButtonDefaultImage;
		}

		private void HandleClearPressedExecute()
		{
			SeachCancelButtonImageSource = ClearButtonPressedImage;
		}
		/// <summary>
		/// Returning true means the same instance handles every navigation to this tab.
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
			// InitalizeFriendsList runs only while the helper reports that it has not loaded yet,
			// so coming back to the tab does not load the list again.
			if(!_friendsWidgetHelper.GetIsInitialLoaded()){ _friendsWidgetHelper.InitalizeFriendsList(); }
			// For example, a count of 0 shows FriendsEmptyList, and a count of 3 falls to the
			// default case and shows FriendsList.
			switch (_friendsWidgetHelper.getListOfFriends().Count)
			{
				case 0:
						_regionManager.RequestNavigate("FriendsTabListContent", "FriendsEmptyList");
						break;
				default:
						_regionManager.RequestNavigate("FriendsTabListContent", "FriendsList");
						break;
			}
		}
	}
}
