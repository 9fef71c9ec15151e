/*
 * Builds the avatar picker's image list and theme filters from the shared avatar metadata list,
 * then tracks one selected image and reports it over the event aggregator. The constructor builds
 * the collections once, keeping only large-size entries whose file exists under the store's avatar
 * base path. A retry command refetches the metadata off the UI thread and rebuilds on the
 * dispatcher. Navigation supplies the saved avatar name, which is preselected on a deferred
 * dispatcher call. Image clicks and filter toggles call back into this view model through each
 * item's reference to it, and selection state lives in _currentImageSelection and
 * _originalProfileImage.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using IXVEVO.UnifiedLogin.Constants;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    /// <summary>
    /// Choose Avatar flow - avatar image selection and theme filtering
    /// </summary>
    internal class AvatarSelectUnifiedViewModel : BindableBase, INavigationAware
    {
        IEventAggregator _eventAggregator;
        IRegionManager _regionManager;
        IDialogService _dialogService;
        private HPIDClientConfig _clientConfig;
        /// <summary>
        /// Static, so every instance of this view model reads the same store for the server stack
        /// and the avatar base path.
        /// </summary>
        private static CommonStore _store = new CommonStore();

        /// <summary>
        /// One theme filter row. Name is the display title with the image count, and Category is
        /// the converted category name that images are matched against in UpdateFilterSelection.
        /// </summary>
        public class FilterName : BindableBase
        {
            public FilterName(string name, string category, int curTabIndex, AvatarSelectUnifiedViewModel vm)
            {
                // _vm must be set before IsChecked below, because the IsChecked setter calls
                // _vm.UpdateFilterSelection and would throw on a null reference.
                _vm = vm;
                Name = name;
                Category = category;
                IsChecked = false;
                ToggleCheckCommand = new DelegateCommand(ToggleCheckCommandHandler);
                TabIndex = curTabIndex;
            }

            public DelegateCommand ToggleCheckCommand { get; }

            private AvatarSelectUnifiedViewModel _vm;

            public string Name { get; set; }

            public string Category { get; set; }

            #region Field_TabIndex
            private int _tabIndex;

            public int TabIndex
            {
                get
                {
                    return _tabIndex;
                }
                set
                {
                    SetProperty(ref _tabIndex, value);
                    RaisePropertyChanged("AvatarImages");
                }
            }
            #endregion

            #region Field_Checked
            private bool _checked;

            public bool IsChecked
            {
                get
                {
                    return _checked;
                }
                set
                {
                    SetProperty(ref _checked, value);
                    // Runs the full filter pass on every set, including the constructor's initial
                    // false. During the first build FiltersCollection is not yet assigned, so that
                    // pass does nothing there.
                    _vm.UpdateFilterSelection();
                    RaisePropertyChanged("IsChecked");
                    RaisePropertyChanged("FiltersCollection");
                }
            }
            #endregion

            private void ToggleCheckCommandHandler()
            {
                IsChecked = !IsChecked;
            }

        }

        /// <summary>
        /// One selectable avatar tile. Selected marks the current choice, and IsFilteredOut holds
        /// its visibility under the checked theme filters.
        /// </summary>
        public class AvatarImage : BindableBase
        {

            #region Field_IsFilteredOut
            private Visibility _isFilteredOut;

            #endregion

            public AvatarImage(string category, ImageSource path, string fileName, int curTabIndex, string autoId, AvatarSelectUnifiedViewModel vm)
            {
                _vm = vm;
                Category = category;
                ToggleImageSelected = new DelegateCommand(HandleToggleImageSelected);
                FileName = fileName;
                Path = path;
                Selected = false;
                TabIndex = curTabIndex;
                AutoId = autoId;
                // Starts visible, so every image shows until a filter is checked.
                IsFilteredOut = Visibility.Visible;
            }

            public DelegateCommand ToggleImageSelected { get; }

            private AvatarSelectUnifiedViewModel _vm;

            public string FileName { get; set; }

            public string AutoId { get; set; }

            public ImageSource Path { get; set; }

            public string Category { get; set; }

            public Visibility IsFilteredOut
            {
                get
                {
                    return _isFilteredOut;
                }
                set
                {
                    SetProperty(ref _isFilteredOut, value);
                    RaisePropertyChanged("AvatarImages");
                }
            }

            #region Field_TabIndex
            private int _tabIndex;

            public int TabIndex
            {
                get
                {
                    return _tabIndex;
                }
                set
                {
                    SetProperty(ref _tabIndex, value);
                    RaisePropertyChanged("AvatarImages");
                }
            }
            #endregion

            #region Field_Selected

            private bool _selected;

            public bool Selected
            {
                get
                {
                    return _selected;
                }
                set
                {
                    this.SetProperty(ref _selected, value);
                    RaisePropertyChanged("AvatarImages");
                }
            }

            #endregion

            #region Field_CurrentProfileImage
            private bool _currentProfileImage;

            public bool CurrentProfileImage
            {
                get
                {
                    return _currentProfileImage;
                }
                set
                {
                    SetProperty(ref _currentProfileImage, value);
                    RaisePropertyChanged("AvatarImages");
                }
            }
            #endregion

            private void HandleToggleImageSelected()
            {
                // Routes the tile's click to the view model, which owns the single-selection state
                // and looks the tile up by this file name.
                _vm.HandleImageSelection(FileName);
            }

        }

        #region Field_AvatarName
        private string _avatarName;
        public string AvatarName
        {
            get
            {
                return _avatarName;
            }
            set
            {
                SetProperty(ref _avatarName, value);
            }
        }
        #endregion
        #region Field_AvatarImageListVisibility
        private Visibility _avatarImageListVisibility;

        public Visibility AvatarImageListVisibility
        {
            get
            {
                return _avatarImageListVisibility;
            }
            set
            {
                SetProperty(ref _avatarImageListVisibility, value);
                RaisePropertyChanged("AvatarImages");
                RaisePropertyChanged("FiltersCollection");
            }
        }

        #endregion
        #region Field_AvatarErrorVisibility

        /// <summary>
        /// Starts collapsed. BuildImagesAndFilterCollections sets it to Visible, with the list
        /// collapsed, only when the metadata list is null or empty.
        /// </summary>
        private Visibility _avatarErrorVisibility = Visibility.Collapsed;

        public Visibility AvatarErrorVisibility
        {
            get
            {
                return _avatarErrorVisibility;
            }
            set
            {
                SetProperty(ref _avatarErrorVisibility, value);
                RaisePropertyChanged("AvatarImages");
                RaisePropertyChanged("FiltersCollection");
            }
        }
        #endregion

        #region Field_AvatarLoadingError

        private string _avatarLoadingError;

        public string AvatarLoadingError
        {
            get
            {
                return _avatarLoadingError;
            }
            set
            {
                SetProperty(ref _avatarLoadingError, value);

            }
        }

        #endregion
        #region Field_RetryButtonText
        private string _retryButtonText;

        public string RetryButtonText
        {
            get
            {
                return _retryButtonText;
            }
            set
            {
                SetProperty(ref _retryButtonText, value);
            }
        }
        #endregion

        #region Field_FilterTitleText
        private string _filterTitleText;

        public string FilterTitleText
        {
            get
            {
                return _filterTitleText;
            }
            set
            {
                SetProperty(ref _filterTitleText, value);
            }
        }
        #endregion

        #region Field_CancelText
        private string _cancelText;

        public string CancelText
        {
            get
            {
                return _cancelText;
            }
            set
            {
                SetProperty(ref _cancelText, value);
            }
        }
        #endregion

        #region Field_SaveText
        private string _saveText;

        public string SaveText
        {
            get
            {
                return _saveText;
            }
            set
            {
                SetProperty(ref _saveText, value);
            }
        }
        #endregion

        public bool CustomError { get; set; }

        public string CloseText { get; }

        #region Field_FiltersCollection
        public ObservableCollection<FilterName> _filtersCollection;

        public ObservableCollection<FilterName> FiltersCollection
        {
            get
            {
                return _filtersCollection;
            }
            set
            {
                SetProperty(ref _filtersCollection, value);
            }
        }
        #endregion

        #region Field_AvatarImages
        public ObservableCollection<AvatarImage> _avatarImagesCollection;

        public ObservableCollection<AvatarImage> AvatarImagesCollection
        {
            get
            {
                return _avatarImagesCollection;
            }
            set
            {
                SetProperty(ref _avatarImagesCollection, value);
            }
        }

        #endregion

        public DelegateCommand CloseModal { get; set; }

        public DelegateCommand ReloadImageMetaData { get; set; }

        /// <summary>
        /// Takes object because the view passes a command parameter; HandleImageSelection casts it
        /// to the file name string.
        /// </summary>
        public DelegateCommand<object> SelectImage { get; set; }

        /// <summary>
        /// Index into AvatarImagesCollection of the selected image, or -1 when none is selected.
        /// </summary>
        private int _currentImageSelection = -1;

        /// <summary>
        /// File name of the saved avatar, set only when that name is among the shown images. Null
        /// means there is no saved avatar to fall back to.
        /// </summary>
        private string _originalProfileImage;

        public AvatarSelectUnifiedViewModel(IEventAggregator eventAggregator, IRegionManager regionManager, IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _regionManager = regionManager;
            _dialogService = dialogService;
            // Used here only by the retry path to refetch the avatar metadata.
            _clientConfig = new HPIDClientConfig(_store.CurrentServerStack, "us", "en", false);

            CloseModal = new DelegateCommand(CloseModalAction);
            ReloadImageMetaData = new DelegateCommand(HandleLibaryRetry);
            SelectImage = new DelegateCommand<object>(HandleImageSelection);

            FilterTitleText = Resources.Filter_By_Theme.ToUpper();
            CancelText = Resources.Text_Cancel.ToUpper();
            SaveText = Resources.Text_Save.ToUpper();
            RetryButtonText = Resources.Avatar_Retry.ToUpper();
            AvatarLoadingError = Resources.Avatar_Library_Load_Fail;

            // Built only here, once per instance, so later navigations to the reused instance keep
            // the same collections unless a retry rebuilds them.
            BuildImagesAndFilterCollections();
        }

        /// <summary>
        /// Stores the saved name and queues its preselection. The queued work reads AvatarName when
        /// it runs on the dispatcher, not when it is queued.
        /// </summary>
        private void setCurrentAvatarName(string avatarNamepassedIn)
        {
            AvatarName = avatarNamepassedIn;
            HandleSetCurrentlySavedAvatarSelection();
        }

        /// <summary>
        /// Counts images per raw category, so categories A, A, B give {A: 2, B: 1}. These counts
        /// become the numbers in the filter titles.
        /// </summary>
        private void AddToFilter(ref Dictionary<string, int> FilterAndCount, string Category)
        {
            if (FilterAndCount.ContainsKey(Category))
            {

                FilterAndCount[Category] = FilterAndCount[Category] + 1;
            }
            else
            {
                FilterAndCount[Category] = 1;
            }
        }
        private void BuildImagesAndFilterCollections()
        {
            var Filters = new ObservableCollection<FilterName>();
            var AvatarImagesTemp = new ObservableCollection<AvatarImage>();
            Dictionary<string, int> CountByFilter = new Dictionary<string, int>();

            // With no metadata the error view is shown and the method returns before touching the
            // collections, so collections from an earlier build stay as they were.
            if (AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas == null || AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas.Count == 0)
            {
                AvatarErrorVisibility = Visibility.Visible;
                AvatarImageListVisibility = Visibility.Collapsed;
                return;
            }

            for (int i = 0; i < AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas.Count; i++)
            {

                // Metadata whose file is not on disk under the avatar base path is skipped. If
                // every entry is skipped, the list and filters come out empty but the error stays
                // hidden.
                var fullPath = System.IO.Path.Combine(_store.AvatarBasePath, AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Name);
                if (!System.IO.File.Exists(fullPath))
                {
                    // We don't have this image available for use, so skip it.
                    continue;
                }
                if (AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].SizeType == Constants.Constants.AvatarImageSizeLarge)
                {
                    // Only set up and show avatars of size type "large"
                    AddToFilter(ref CountByFilter, AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Category);

                    // BitmapImage is a dispatcher-bound WPF object created on the calling thread,
                    // which is why the retry path runs this method on the dispatcher.
                    var ItemImage = new BitmapImage(new Uri(fullPath));
                    // TabIndex is the metadata index i, so it has gaps where entries were skipped:
                    // with entry 1 missing, the tiles get 0, 2, 3. AutoId drops the last 14
                    // characters of the file name, so a name shorter than 14 characters throws
                    // ArgumentOutOfRangeException.
                    AvatarImagesTemp.Add(new AvatarImage(AvatarFilterNameConverter.Convert(AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Category), ItemImage, AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Name, i, AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Name.Substring(0, AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas[i].Name.Length - 14), this));
                }
            }

            //sort by category
            var AvatarImagesSorted = new ObservableCollection<AvatarImage>(AvatarImagesTemp.OrderBy(i => i.Category));

            // OrderBy is stable, so images within a category keep metadata order. Filter tab
            // indexes are given in dictionary order before the filters are sorted by Name, so they
            // need not follow the displayed order.
            var FilterTabIndex = 0;
            foreach (KeyValuePair<string, int> entry in CountByFilter) //go through dictionary with categories and counts
            {
                var CategoryString = AvatarFilterNameConverter.Convert(entry.Key);
                // The title is the converted category plus its count of shown large images. For
                // example, a category converting to X with 3 such images gives "X (3)".
                var CategoryTitle = string.Format("{0} ({1})", CategoryString, entry.Value);
                Filters.Add(new FilterName(CategoryTitle, CategoryString, FilterTabIndex++, this));
            }

            // Sorted by the title string, which starts with the converted category name.
            var FiltersSorted = new ObservableCollection<FilterName>(Filters.OrderBy(i => i.Name));

            // Assigning new collections raises change notifications, so the view rebinds to the
            // new lists.
            AvatarImagesCollection = AvatarImagesSorted;
            FiltersCollection = FiltersSorted;

            AvatarErrorVisibility = Visibility.Collapsed;
            AvatarImageListVisibility = Visibility.Visible;
        }

        public void HandleSetCurrentlySavedAvatarSelection()
        {
            // CurrentDispatcher is taken on the calling thread, the UI thread when called from
            // OnNavigatedTo. The Task.Run and Invoke round trip defers the preselection until
            // after the current call returns, then runs it back on that dispatcher.
            var currentDispatcher = Dispatcher.CurrentDispatcher;
            Task.Run(() =>
            {
                currentDispatcher.Invoke(() =>
                {


                    //  Select the image
                    // A saved avatar that is not among the shown images, because its file was not
                    // downloaded, it is not a large image or no images were built, is not
                    // preselected.
                    if (AvatarName != null && AvatarImagesCollection != null && AvatarImagesCollection.Any(x => x.FileName == AvatarName))
                    {
                        int NewImageIndex = AvatarImagesCollection.IndexOf(AvatarImagesCollection.Where(x => x.FileName == AvatarName).FirstOrDefault());
                        int NewFilterIndex = FiltersCollection.IndexOf(FiltersCollection.Where(x => x.Category == AvatarImagesCollection[NewImageIndex].Category).FirstOrDefault());
                        // Set before the call so HandleImageSelection sees the saved image as the
                        // original. With nothing selected (-1) and the saved name at index 4, it
                        // takes the select branch, marks tile 4, and publishes Save disabled
                        // because OriginalImageIndex equals NewImageIndex.
                        _originalProfileImage = AvatarName;
                        HandleImageSelection(AvatarName);

                    }
                });
            });
        }


        public void CloseModalAction()
        {
            // Publishes without a payload; closing the modal is left to subscribers of
            // CloseAvatarModalUnified.
            _eventAggregator.GetEvent<CloseAvatarModalUnified>().Publish();
        }

        /// <summary>
        /// Recomputes every tile's visibility from the checked filters and is called by each
        /// FilterName.IsChecked set. It does nothing until both collections exist.
        /// </summary>
        public void UpdateFilterSelection()
        {
            if (AvatarImagesCollection != null && FiltersCollection != null)
            {

                var ValidFilters = new List<string>();

                for (int i = 0; i < FiltersCollection.Count; i++) // get the valid checked filters
                {
                    if (FiltersCollection[i].IsChecked)
                    {
                        ValidFilters.Add(FiltersCollection[i].Category);
                    }
                }

                for (int i = 0; i < AvatarImagesCollection.Count; i++) // go through the avatar images and filter
                {
                    // With no filter checked, every tile shows. Otherwise a tile shows only if its
                    // converted Category matches a checked filter's Category, so with X and Y
                    // checked a Z tile collapses.
                    if (ValidFilters.Count == 0 || ValidFilters.Contains(AvatarImagesCollection[i].Category))
                    {
                        AvatarImagesCollection[i].IsFilteredOut = Visibility.Visible;
                    }
                    else
                    {
                        AvatarImagesCollection[i].IsFilteredOut = Visibility.Collapsed;
                    }
                }
            }
        }

        public void HandleLibaryRetry()
        {
            // Captured before leaving the calling thread so the rebuild can be marshalled back to
            // it.
            var currentDispatcher = Dispatcher.CurrentDispatcher;
            Task.Run(async () =>
            {
                // get the avatar image metadata
                await _clientConfig.GetAvatarImageMetadata();

                // If there was an image metadata available to download, rebuild the collections.
                if (AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas != null && AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas.Count > 0)
                {
                    // Invoke blocks the background task until the rebuild finishes on the
                    // dispatcher, where the BitmapImages and bound collections must be created. If
                    // the refetch still yields no metadata, nothing changes and the error view
                    // stays.
                    currentDispatcher.Invoke(
                        () =>
                        {
                            BuildImagesAndFilterCollections();
                        }
                        );
                }
            });
        }

        /// <summary>
        /// Implements single selection with toggle-back: clicking the selected tile restores the
        /// saved avatar, or clears the selection when there is none. Lookups go by file name, and
        /// FirstOrDefault yields null for an unknown name, for which IndexOf returns -1.
        /// </summary>
        public void HandleImageSelection(object imageFileName)
        {
            // OriginalImageIndex is the position of the saved avatar and is -1 when there is none. It is
            // only used as an index when _originalProfileImage is set, which happens only for a
            // saved name that is in the list.
            int OriginalImageIndex = AvatarImagesCollection.IndexOf(AvatarImagesCollection.Where(x => x.FileName == _originalProfileImage).FirstOrDefault());
            int NewImageIndex = AvatarImagesCollection.IndexOf(AvatarImagesCollection.Where(x => x.FileName == (string)imageFileName).FirstOrDefault());

            // Toggle changes
            if (NewImageIndex == _currentImageSelection) // clicked on the same image to select - deselect and set back to their original value
            {
                // Toggle with a saved avatar: if the saved one is at 2 and tile 5 is clicked
                // again, 5 is cleared, 2 is selected and the current index becomes 2. Clicking the
                // saved tile itself clears and reselects 2, so it stays selected. Save is disabled
                // because the choice is back to the saved one.
                if (_originalProfileImage != null)
                {
                    AvatarImagesCollection[_currentImageSelection].Selected = false;
                    AvatarImagesCollection[OriginalImageIndex].Selected = true;
                    _currentImageSelection = OriginalImageIndex;
                    _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Publish(false);
                    _eventAggregator.GetEvent<SelectedAvatarImageChangedEventUnified>().Publish(_originalProfileImage);
                }
                else
                {
                    // With no saved avatar the selection is cleared, and the default avatar
                    // constant is published as the shown image.
                    AvatarImagesCollection[_currentImageSelection].Selected = false;
                    _currentImageSelection = -1;
                    _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Publish(false);
                    _eventAggregator.GetEvent<SelectedAvatarImageChangedEventUnified>().Publish(Constants.Constants.DefaultAvatarImage);
                }
            }
            else  // Select the new Image
            {
                // Keeps only one tile Selected: the previous one is cleared before the new index
                // is stored.
                if (_currentImageSelection > -1)
                    AvatarImagesCollection[_currentImageSelection].Selected = false;
                _currentImageSelection = NewImageIndex;
                AvatarImagesCollection[_currentImageSelection].Selected = true;
                _eventAggregator.GetEvent<SelectedAvatarImageChangedEventUnified>().Publish((string)imageFileName);

                if (_originalProfileImage != null) //if you previously had an avatar - if it's a different image -> will set the Save button to enabled
                {
                    // Save is enabled only when the new choice differs from the saved one, so
                    // moving back to the saved tile from another publishes false.
                    if (OriginalImageIndex != NewImageIndex)
                    {
                        _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Publish(true);
                    }
                    else
                    {
                        _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Publish(false);
                    }
                }
                else //no avatar to begin with
                {
                    _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Publish(true);
                }
            }
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // When this yields null, AvatarName is null and nothing is preselected.
            var avatarName = navigationContext.Parameters.GetValue<string>(Constants.Constants.AvatarNameModalKey);
            setCurrentAvatarName(avatarName);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse this instance rather than create a new view model
            // for each navigation to this view.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

    }

}
