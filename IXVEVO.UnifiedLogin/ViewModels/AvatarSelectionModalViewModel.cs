/*
 * Drives a modal dialog for picking and saving a user's avatar. When the dialog opens, it reads
 * the current avatar name from the dialog parameters, shows that avatar's images, and loads the
 * picker view into the bottom region with the same name. Picker changes reach this class through
 * Prism events: a new image name, the save-enabled flag, and a close request. Each handler runs on
 * the UI thread. Saving first checks the network, shows a spinner and runs the account update on a
 * worker thread. Every UI change from that worker goes back through the dispatcher. Every path
 * that closes the dialog ends in CloseModalAction raising RequestClose.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using IXVEVO.UnifiedLogin.Constants;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.DialogAware; using Prism.Events; using Prism.Regions; using Prism.Services.Dialogs;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Media.Imaging;
using System.IO;
using IXVEVO.UnifiedLogin.OAuth;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    /// <summary>
    /// Both the Save and Cancel paths close the dialog through RequestClose, which the dialog host
    /// listens to. Nothing here returns the chosen avatar as a dialog result; the new name leaves
    /// only through AvatarImageChangedUnified.
    /// </summary>
    class AvatarSelectionModalViewModel : DialogAwareBindableBase
    {
        IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Both images start as the default avatar from application resources and are replaced once
        /// OnDialogOpened runs. FindResource throws if either resource key is missing.
        /// </summary>
        ImageSource _selectedImageSourceSmall = new System.Windows.Media.Imaging.BitmapImage(new Uri(System.Windows.Application.Current.FindResource("Unified_AvatarDefaultImageSmallUri").ToString()));
        ImageSource _selectedImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(System.Windows.Application.Current.FindResource("Unified_AvatarDefaultImageMediumUri").ToString()));
        /// <summary>
        /// _store supplies the folder that avatar files are read from and the analytics tracker.
        /// The spinner starts hidden.
        /// </summary>
        IXVEVO.UnifiedLogin.Utilities.CommonStore _store = new IXVEVO.UnifiedLogin.Utilities.CommonStore(); private Visibility _saveSpinnerVisability = Visibility.Hidden;

        public override event Action<IDialogResult> RequestClose;

        private IRegionManager RegionManager { get; }

        public DelegateCommand SaveAvatar => new DelegateCommand(HandleSaveAndSpinner);

        BaseOAuthClient _clientConfig;
        string _subTitleText;
        string _titleText;
        string _cancelText;
        string _saveText;
        string _selectedAvatarName;
        string _avatarName;
        bool _isSaveEnabled;
        /// <summary>
        /// Left unset, this field is Visibility.Visible, the enum's zero value. So the Save button
        /// starts visible while the spinner starts hidden.
        /// </summary>
        Visibility _saveButtonVisibility;
        public string SelectedAvatarName
        {
            get { return _selectedAvatarName; }
            set { SetProperty(ref _selectedAvatarName, value); }
        }

        public string AvatarName
        {
            get { return _avatarName; }
            set { SetProperty(ref _avatarName, value); }
        }

        public BaseOAuthClient ClientConfig
        {
            get => _clientConfig;
            set { SetProperty(ref _clientConfig, value); }
        }

        public string CancelText
        {
            get => _cancelText;
            set { SetProperty(ref _cancelText, value); }
        }

        public string SaveText
        {
            get => _saveText;
            set { SetProperty(ref _saveText, value); }
        }

        public string TitleText
        {
            get => _titleText;
            set { SetProperty(ref _titleText, value); }
        }

        public string SubTitleText
        {
            get => _subTitleText;
            set { SetProperty(ref _subTitleText, value); }
        }

        public ImageSource SelectedImageSource
        {
            get => _selectedImageSource;
            set { SetProperty(ref _selectedImageSource, value); }
        }

        public ImageSource SelectedImageSourceSmall
        {
            get => _selectedImageSourceSmall;
            set { SetProperty(ref _selectedImageSourceSmall, value); }
        }

        /// <summary>
        /// This value changes only through HandleSaveEnabled, so Save stays disabled until the
        /// picker publishes true.
        /// </summary>
        public bool IsSaveEnabled
        {
            get { return _isSaveEnabled; }
            set { SetProperty(ref _isSaveEnabled, value); }
        }

        public Visibility SaveButtonVisibility
        {
            get { return _saveButtonVisibility; }
            set { SetProperty(ref _saveButtonVisibility, value); }
        }

        public Visibility SaveSpinnerVisability
        {
            get { return _saveSpinnerVisability; }
            set { SetProperty(ref _saveSpinnerVisability, value); }
        }

        public bool CustomError { get; set; }

        public DelegateCommand CloseModal { get; set; }

        public AvatarSelectionModalViewModel(IEventAggregator eventAggregator, IRegionManager regionManager, IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            
            RegionManager = regionManager;

            // Button and title labels are upper-cased from the localized resources; the subtitle
            // keeps its case.
            TitleText = Properties.Resources.Avatar_Edit.ToUpper();
            CancelText = Properties.Resources.Text_Cancel.ToUpper();
            SaveText = Properties.Resources.Text_Save.ToUpper();
            SubTitleText = Properties.Resources.Avatar_Choose;
          

            // Each handler is unsubscribed before it is subscribed, so this instance never holds
            // two subscriptions to the same event. ThreadOption.UIThread makes Prism call the
            // handlers on the UI thread, even when the publisher is a worker.
            _eventAggregator.GetEvent<SelectedAvatarImageChangedEventUnified>().Unsubscribe(HandleSelecetedAvatarImageChange);
            _eventAggregator.GetEvent<SelectedAvatarImageChangedEventUnified>().Subscribe(HandleSelecetedAvatarImageChange, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Unsubscribe(HandleSaveEnabled);
            _eventAggregator.GetEvent<ChooseAvatarChangeSaveEnabledEventUnified>().Subscribe(HandleSaveEnabled, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseAvatarModalUnified>().Unsubscribe(HandleCloseAvatarModal);
            _eventAggregator.GetEvent<CloseAvatarModalUnified>().Subscribe(HandleCloseAvatarModal, ThreadOption.UIThread);

            CloseModal = new DelegateCommand(CloseModalAction);
        }

        /// <summary>
        /// Spinner and button are always toggled as a pair, so exactly one of them is visible at a
        /// time.
        /// </summary>
        private void ShowSaveSpinner(bool ShowSpinner)
        {
            if (ShowSpinner)
            {
                SaveSpinnerVisability = Visibility.Visible;
                SaveButtonVisibility = Visibility.Hidden;
            }
            else
            {
                SaveSpinnerVisability = Visibility.Hidden;
                SaveButtonVisibility = Visibility.Visible;
            }
        }

        private void HandleSaveAndSpinner()
        {
            // With no network, the spinner is never shown and no save is tried. An error modal
            // opens on top, and the avatar modal stays open.
            if (Utilities.Networking.IsInternetAvailable)
            {
                ShowSaveSpinner(true);
                // The save runs on the thread pool so its awaited calls don't block the UI. The
                // task isn't awaited, so any exception must be caught inside it.
                Task.Run(async () =>
                {
                    try
                    {
                        await SaveAvatarCommand();
                    }
                    catch (Exception)
                    {
                        // A save that throws ends like a refused one: the modal closes, the error
                        // box opens and the spinner gives way to the button again.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // If SaveAvatarCommand throws, its own final spinner reset is skipped,
                            // so this block closes the modal, shows the error and restores the
                            // button instead.
                            _eventAggregator.GetEvent<CloseAvatarModalUnified>().Publish();
                            DialogParameters p = new DialogParameters();
                            p.Add("ViewEnum", CommonModalViewEnum.ErrorModal);
                            p.Add("ErrorMessage", Properties.Resources.Avatar_User_Update_Fail);
                            _dialogService.ShowDialog("BaseModal", p, null);
                            ShowSaveSpinner(false);
                        });
                    }
                });
            }
            else
            {
                DialogParameters p = new DialogParameters();
                p.Add("ErrorMessage", Properties.Resources.Network_Unavailable);
                p.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);

                _dialogService.ShowDialog("BaseModal", p, null);
            }
        }

        /// <summary>
        /// This handler is called from the event and directly from OnDialogOpened.
        /// Dispatcher.Invoke runs the body at once when already on the UI thread. The name must not
        /// be null, because Path.Combine rejects null.
        /// </summary>
        private void HandleSelecetedAvatarImageChange(string newImageFile)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                // update to the default image.
                if (newImageFile == Constants.Constants.DefaultAvatarImage)
                {
                    BitmapImage defaultImageMedium = new System.Windows.Media.Imaging.BitmapImage(new Uri(System.Windows.Application.Current.FindResource("Unified_AvatarDefaultImageMediumUri").ToString()));
                    BitmapImage defaultImageSmall = new System.Windows.Media.Imaging.BitmapImage(new Uri(System.Windows.Application.Current.FindResource("Unified_AvatarDefaultImageSmallUri").ToString()));
                    SelectedImageSource = defaultImageMedium;
                    SelectedImageSourceSmall = defaultImageSmall;
                    SelectedAvatarName = newImageFile;
                }
                else
                {
                    // The small image is found by swapping every "160x160" in the name for
                    // "32x32". For example, "cat_160x160.png" loads "cat_32x32.png" from the same
                    // folder. A name without "160x160" loads the same file for both sizes.
                    BitmapImage selectedImageSource = new BitmapImage(new Uri(Path.Combine(_store.AvatarBasePath, newImageFile)));
                    //load the small version as well so that the list is updated too.
                    var smallSelected = newImageFile.Replace("160x160", "32x32");
                    BitmapImage selectedImageSourceSmall = new BitmapImage(new Uri(Path.Combine(_store.AvatarBasePath, smallSelected)));
                    SelectedImageSource = selectedImageSource;
                    SelectedImageSourceSmall = selectedImageSourceSmall;
                    SelectedAvatarName = newImageFile;
                }

            });
        }

        private async Task SaveAvatarCommand()
        {
            // SelectedAvatarName must not be null here, or LastIndexOf throws and the catch in
            // HandleSaveAndSpinner reports a failed update.
            UserInfoResponse response = new UserInfoResponse(false, "");
            // The account stores the avatar name without its trailing segment, so everything
            // before the last underscore is kept for analytics. A name like "cat_dog_160x160.png"
            // gives "cat_dog". A name with no underscore, such as the default avatar's, is kept
            // whole.
            var avatarCategoryAndFilename = SelectedAvatarName.LastIndexOf('_') < 0 ? SelectedAvatarName : SelectedAvatarName.Substring(0, SelectedAvatarName.LastIndexOf('_'));

            //get gamerprofile info
            AccountInfo accountInfo;
            // The current account is fetched fresh so that the write below carries its name fields
            // and handle back unchanged.
            accountInfo = await AppServiceHelper.GetAccountInfo();

            // The account stores the avatar as an ID looked up from the full file name, as well as
            // the name itself.
            string avatarId = Utilities.AvatarImageMetadataListUnifiedLogin.Instance.getAvatarIdFromAvatarName(SelectedAvatarName);

            // The new record copies the user name, first and last name and gamer handle from the
            // fetched account. It fills in avatarId and SelectedAvatarName, and passes empty
            // strings in every other position.
            AccountInfo updateAccountInfo = new AccountInfo("", "", "", accountInfo.UserName, accountInfo.FirstName, accountInfo.LastName, accountInfo.GamerHandle, "", avatarId, SelectedAvatarName, "");
            SetUserInfoResponse res = await AccountInfoHelper.SetAccountInfo(updateAccountInfo);

            // A false sessionMgrResult counts as a refused update. The modal is closed before the
            // error box is shown, so the two dialogs don't stay open together.
            if (!res.sessionMgrResult)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    //Close the modal and show the error box
                    _eventAggregator.GetEvent<CloseAvatarModalUnified>().Publish();
                    DialogParameters p = new DialogParameters();
                    p.Add("ViewEnum", CommonModalViewEnum.ErrorModal);
                    p.Add("ErrorMessage", Properties.Resources.Avatar_User_Update_Fail);
                    _dialogService.ShowDialog("BaseModal", p, null);
                });
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    // The new name is published before the modal closes, so other views that
                    // subscribe can pick up the change.
                    _eventAggregator.GetEvent<AvatarImageChangedUnified>().Publish(SelectedAvatarName);
                });
                
                // The analytics call isn't awaited, so closing the modal never waits on it, and a
                // failure in it doesn't reach the catch.
                _store.AnalyticsTrackEvent.EditAvatarSave(avatarCategoryAndFilename).ConfigureAwait(false);
                    
                //Now close the avatar modal
                System.Windows.Application.Current.Dispatcher.Invoke(delegate
                {
                    _eventAggregator.GetEvent<CloseAvatarModalUnified>().Publish();
                });
            }
            //either way, hide the spinner.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                ShowSaveSpinner(false);
            });
        }

        /// <summary>
        /// Publishing CloseAvatarModalUnified from anywhere, including this class's own save paths,
        /// closes the dialog this way.
        /// </summary>
        private void HandleCloseAvatarModal()
        {
            CloseModalAction();
        }

        public void HandleSaveEnabled(bool saveEnabled)
        {
            IsSaveEnabled = saveEnabled;
        }

        public void CloseModalAction()
        {
            // Every close reports ButtonResult.None with empty parameters. If no one listens to
            // RequestClose, nothing happens.
            DialogResult dialogResult = new DialogResult(ButtonResult.None, new DialogParameters()); 
            RequestClose?.Invoke(dialogResult);
        }

        /// <summary>
        /// The steps run in this order: track the click, read the current avatar name, show its
        /// images, then navigate the picker view with the same name. The name comes from the dialog
        /// parameters under AvatarNameModalKey.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            _store.AnalyticsTrackEvent.EditAvatarClicked().ConfigureAwait(false);
            AvatarName = parameters.GetValue<string>(Constants.Constants.AvatarNameModalKey);
            HandleSelecetedAvatarImageChange(AvatarName);

            NavigationParameters np = new NavigationParameters(); np.Add(Constants.Constants.AvatarNameModalKey, AvatarName);
            RegionManager.RequestNavigate("AvatarBottomRegion", "AvatarSelectUnified", np);
        }
    }
}
