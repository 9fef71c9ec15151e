/*
 * Runs a friends search as region navigation. OnNavigatedTo filters the local friends list by
 * handle prefix and shows those matches at once, next to an everyone dropdown built from an empty
 * collection. After five seconds it publishes a FriendsSearchResultsReturned message.
 * handleSearchResultsResponse is subscribed in OnNavigatedTo and unsubscribed on its first call.
 * It takes the message's results as the everyone list, rebuilds the dropdowns and switches between
 * the results view and the no-results view. OnNavigatedTo must run first so SearchResultFriends
 * holds the current matches when the response arrives.
 */
using IXVEVO.UnifiedLogin.Events;
using System;
using IXVEVO.UnifiedLogin.Utilities;
using System.Threading.Tasks;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Events;
using IXVEVO.UnifiedLogin.Properties;
using System.Collections.ObjectModel;
using System.Windows;
using Newtonsoft.Json;
using static IXVEVO.UnifiedLogin.Utilities.FriendsWidgetHelper;
using SL = Microsoft.Practices.EnterpriseLibrary.SemanticLogging;

#pragma warning disable 1591

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class FriendsSearchResultsViewModel : BindableBase, INavigationAware
    {
        FriendsWidgetHelper _friendsWidgetHelper = new FriendsWidgetHelper();
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// The current prefix matches; replaced on each navigation and checked again when the
        /// response arrives to decide whether the friends dropdown stays.
        /// </summary>
        private ObservableCollection<FriendsWidgetHelper.FriendsListObject> SearchResultFriends { get; set; } = new ObservableCollection<FriendsWidgetHelper.FriendsListObject>();

        /// <summary>
        /// Replaced by the collection carried in each response.
        /// </summary>
        private ObservableCollection<FriendsWidgetHelper.FriendsListObject> SearchResultsEveryone { get; set; } = new ObservableCollection<FriendsWidgetHelper.FriendsListObject>();


        private ObservableCollection<ObservableViewModelObject> _listOfDropdowns;
        private Visibility _searchResultsViewVisablity;
        private Visibility _noResultsViewVisablity = Visibility.Collapsed;

        public Visibility SearchResultsViewVisablity
        {
            get { return this._searchResultsViewVisablity; }
            set { this.SetProperty(ref this._searchResultsViewVisablity, value); }
        }
        public Visibility NoResultsViewVisablity
        {
            get { return this._noResultsViewVisablity; }
            set { this.SetProperty(ref this._noResultsViewVisablity, value); }
        }
        public ObservableCollection<ObservableViewModelObject> ListOfDropdowns
        {
            get { return this._listOfDropdowns; }
            set { this.SetProperty(ref this._listOfDropdowns, value); }
        }

        public FriendsSearchResultsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The published response always carries FriendsWidgetHelper.OnlineFriendsList with Success
        /// true; searchText does not take part in building it.
        /// </summary>
        public async void handleSearchResultsReturn(string searchText)
        {

            SearchResultsResponse response = new SearchResultsResponse(FriendsWidgetHelper.OnlineFriendsList, true);

            _eventAggregator.GetEvent<FriendsSearchResultsReturned>().Publish(response);
        }

        /// <summary>
        /// Payload of FriendsSearchResultsReturned; its Results collection becomes the everyone
        /// list.
        /// </summary>
        public class SearchResultsResponse
        {
            public ObservableCollection<FriendsWidgetHelper.FriendsListObject> Results { get; set; }
            public bool Success;

            public SearchResultsResponse(ObservableCollection<FriendsWidgetHelper.FriendsListObject> results, bool success)
            {
                Results = results;
                Success = success;
            }
        }


        public void handleSearchResultsResponse(SearchResultsResponse response)
        {
            // The response's collection is taken by reference, not copied.
            SearchResultsEveryone = response.Results;

            // The friends dropdown is kept only when the prefix filter found a match; otherwise
            // only the everyone dropdown is built. Both dropdowns pass false as the last flag,
            // unlike the ones built in OnNavigatedTo.
            if (SearchResultFriends.Count > 0)
            {
                ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>()
                {
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsTabText, SearchResultFriends , FriendsWidgetDropDownEnums.FriendsSearch, false)),
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsEveryoneOnOmen, SearchResultsEveryone, FriendsWidgetDropDownEnums.EveryoneOnOmen, false))
                };
            } else
            {
                ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>()
                {
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsEveryoneOnOmen, SearchResultsEveryone, FriendsWidgetDropDownEnums.EveryoneOnOmen, false))
                };
            }
            // Unsubscribing after the first response means each navigation handles at most one
            // response; OnNavigatedTo subscribes again.
            _eventAggregator.GetEvent<FriendsSearchResultsReturned>().Unsubscribe(this.handleSearchResultsResponse);

            // Example: if no handle starts with "zz" and the response collection is empty, the
            // no-results view shows. A single entry in either list shows the results view.
            if (SearchResultFriends.Count == 0 && SearchResultsEveryone.Count == 0)
            {
                SearchResultsViewVisablity = Visibility.Collapsed;
                NoResultsViewVisablity = Visibility.Visible;
            } else
            {
                SearchResultsViewVisablity = Visibility.Visible;
                NoResultsViewVisablity = Visibility.Collapsed;
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // True lets the region reuse this instance for each search navigation, which is why
            // OnNavigatedTo rebuilds all state.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Reads "searchText" and lowercases it; a missing parameter, or a search before anything
        /// was typed, reads as empty text.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string SearchText;
            navigationContext.Parameters.TryGetValue("searchText", out SearchText);
            SearchText = (SearchText ?? "").ToLower();

            // The default thread option runs the handler on the publisher's thread. The publish
            // happens inside Dispatcher.Invoke, so the handler runs on the UI thread.
            _eventAggregator.GetEvent<FriendsSearchResultsReturned>().Subscribe(this.handleSearchResultsResponse);

            ObservableCollection<FriendsWidgetHelper.FriendsListObject> friendsList = _friendsWidgetHelper.getListOfFriends();

            ObservableCollection<FriendsWidgetHelper.FriendsListObject> searchResultList = new ObservableCollection<FriendsWidgetHelper.FriendsListObject>();
            foreach (FriendsWidgetHelper.FriendsListObject friend in friendsList)
            {
                // The match is a case-insensitive prefix test: "ace" finds "AceHunter" but not
                // "TheAce", and empty search text matches every friend.
                if (friend.GamerHandle.ToLower().StartsWith(SearchText))
                {
                    searchResultList.Add(friend);
                }
            }

            
            SearchResultFriends = searchResultList;

            if (SearchResultFriends.Count > 0)
            {
                // Until the response arrives, the everyone dropdown gets a new empty collection
                // and true as its last flag.
                ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>()
                {
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsTabText, searchResultList, FriendsWidgetDropDownEnums.FriendsSearch, false)),
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsEveryoneOnOmen , new ObservableCollection<FriendsWidgetHelper.FriendsListObject>(), FriendsWidgetDropDownEnums.EveryoneOnOmen, true))
                };
            }
            else
            {
                ListOfDropdowns = new ObservableCollection<ObservableViewModelObject>()
                {
                    new ObservableViewModelObject(new FriendsWidgetListDropdownViewModel(_eventAggregator, Resources.FriendsEveryoneOnOmen, new ObservableCollection<FriendsWidgetHelper.FriendsListObject>(), FriendsWidgetDropDownEnums.EveryoneOnOmen, true))
                };
            }

            // Example: a navigation at t=0 shows the local matches at once. About five seconds
            // later the continuation moves to the UI thread through Dispatcher.Invoke and
            // publishes the response.
            Task.Run(() =>
            {
                Task.Delay(5000).ContinueWith((t) =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.handleSearchResultsReturn(SearchText);
                    });
                });
            });
        }
    }
}
