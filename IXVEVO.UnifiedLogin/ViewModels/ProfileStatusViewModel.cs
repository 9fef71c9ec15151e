/*
 * Keeps the player menu icon, its tooltip name and the avatar image in step with the user's login
 * state. Login, logout and account-update handlers set _isLoggedIn and UserName, then call
 * ToggleView, which sets the icon flags at once and starts an avatar check on a pool thread. That
 * check picks an account and an avatar file name, downloads a missing file into a local cache
 * folder, switches AvatarImageSource on the UI dispatcher and broadcasts the chosen name. While
 * logged in it also fills the network image cache with every listed avatar until one pass finds
 * them all cached.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Commands;
using Prism.Mvvm;
using System;
using Prism.Events;
using System.Windows;
using Prism.Services.Dialogs;
using IXVEVO.UnifiedLogin.Constants;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using static IXVEVO.UnifiedLogin.Utilities.AvatarImageMetadataListUnifiedLogin;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class ProfileStatusViewModel : BindableBase
    {
        #region Properties

        private IEventAggregator _eventAggregator;
        private IDialogService _dialogService;
        public string _MenuIconName = "Player menu icon not logged in";
        /// <summary>
        /// Becomes true only when a pass finds every listed avatar image cached; until then each
        /// logged-in check runs the sync again.
        /// </summary>
        private bool isImageSynced = false;
        public DelegateCommand UserMenuCommand { get; set; }
        public DelegateCommand LoadedCommand { get { return new DelegateCommand(() => LoadedExecute()); } }
        public string _AvatarAutoIDName = "defaultImage";
        /// <summary>
        /// Read by ToggleView and by the avatar check it starts; the login, logout and
        /// account-update handlers set it before calling ToggleView.
        /// </summary>
        private bool _isLoggedIn;

        private bool _userToolTipVisibility;
        public bool UserToolTipVisibility
        {
            get
            {
                return _userToolTipVisibility;
            }
            set
            {
                SetProperty(ref _userToolTipVisibility, value);
            }
        }

        public string MenuIconName
        {
            get { return _MenuIconName; }
            set { SetProperty(ref _MenuIconName, value); }
        }

        public string AvatarAutoIDName
        {
            get { return _AvatarAutoIDName; }
            set { SetProperty(ref _AvatarAutoIDName, value); }
        }

        public bool _profileImage = false;
        public bool ProfileImage
        {
            get { return _profileImage; }
            set { SetProperty(ref _profileImage, value); }
        }

        private string _userName = string.Empty;
        public virtual string UserName
        {
            get { return _userName; }
            set
            {
                // The tooltip shows only for a non-empty name, so null after logout or an empty
                // lookup result hides it.
                if (string.IsNullOrEmpty(value))
                {
                    UserToolTipVisibility = false;
                }
                else
                {
                    UserToolTipVisibility = true;
                }
                SetProperty(ref _userName, value);
            }
        }

        private ImageSource _avatarImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/img-avatar-default-medium.png"));

        public ImageSource AvatarImageSource
        {
            get { return _avatarImageSource; }
            set { SetProperty(ref _avatarImageSource, value); }
        }

        #endregion Properties

        #region Constructor

        public ProfileStatusViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            UserMenuCommand = new DelegateCommand(UserMenuExecute);
            // All subscriptions run on the publisher thread; work that builds images is moved to
            // the dispatcher inside checkIfAvatarExistsAsync.
            _eventAggregator.GetEvent<UnifiedAppServiceAccountUpdateEvent>().Subscribe(AppServiceAccountUpdateHandler, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Subscribe(LoginCompletedHandler, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<SignedOutEvent>().Subscribe(LogoutCompletedHandler, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<AvatarImageChangedUnified>().Unsubscribe(AvatarImageChangedHandler);
            _eventAggregator.GetEvent<AvatarImageChangedUnified>().Subscribe(AvatarImageChangedHandler, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Unsubscribe(AppSvcFilesCreatedHandler);
            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Subscribe(AppSvcFilesCreatedHandler, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<UserProfileUpdatedEvent>().Unsubscribe(UserProfileUpdatedEventHandler);
            _eventAggregator.GetEvent<UserProfileUpdatedEvent>().Subscribe(UserProfileUpdatedEventHandler, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// An empty or null status means logged out: no account is fetched and ToggleView gets
        /// null, which leads the avatar check to the default image. When logged in, the fetched
        /// account supplies the tooltip name and is passed on so the check does not fetch it again.
        /// </summary>
        private async void AppServiceAccountUpdateHandler()
        {
            try
            {
                var status = await AppServiceHelper.GetLoginStatus();
                _isLoggedIn = !string.IsNullOrEmpty(status);
                AccountInfo accountInfo = null;
                if (_isLoggedIn)
                {
                    accountInfo = await AppServiceHelper.GetAccountInfo();
                    UserName = await SetProfileIconTooltipDisplay(accountInfo);
                }
                UNIFIEDEventSource.Log.Info(string.Format("AppService update. Account profile updated. loggedin: {0}", _isLoggedIn));
                ToggleView(accountInfo);
            }
            catch (Exception e)
            {
                // An async void handler must not let an exception escape: it would end the process.
                UNIFIEDEventSource.Log.Error("AppServiceAccountUpdateHandler: " + e.Message);
            }
        }

        /// <summary>
        /// The name from the event takes precedence over the account's AvatarName. The check runs
        /// on a pool thread with isLoggedIn passed as true, so it fetches the account itself and
        /// ignores _isLoggedIn.
        /// </summary>
        private void AvatarImageChangedHandler(string avatarNameFromEvent)
        {
            Task.Run(async () =>
            {
                await checkIfAvatarExistsAsync(true, avatarNameFromEvent);
            });
        }
        #endregion Constructor

        #region Public Members

        /// <summary>
        /// The cache folder must exist before avatar files can be downloaded into it. The menu name
        /// is reset here, but ToggleView rewrites it from the current _isLoggedIn, so a login
        /// handled before load still shows as logged in.
        /// </summary>
        private void LoadedExecute()
        {
            try
            {
                if (!Directory.Exists(AppCacheDirectory))
                {
                    Directory.CreateDirectory(AppCacheDirectory);
                }
                MenuIconName = "Player menu icon not logged in";
                ToggleView();
            }
            catch (Exception e)
            {
            }
        }

        private void AppSvcFilesCreatedHandler()
        {
        }
        
        /// <summary>
        /// _isLoggedIn is set before ToggleView so it takes the logged-in branch, and the payload
        /// goes to the avatar check so no second account fetch happens.
        /// </summary>
        private async void LoginCompletedHandler(AccountInfo payload)
        {
            _isLoggedIn = true;
            MenuIconName = "Player menu icon logged in";
            UserName = await SetProfileIconTooltipDisplay(payload);
            ToggleView(payload);
        }

        /// <summary>
        /// Clearing UserName hides the tooltip; ToggleView without an account then resets the
        /// avatar to the default image.
        /// </summary>
        private void LogoutCompletedHandler()
        {
            _isLoggedIn = false;
            MenuIconName = "Player menu icon not logged in";
            UserName = null;
            UNIFIEDEventSource.Log.Info(string.Format("ProfileStatusVM:LogoutCompletedHandler: loggedin: {0}", _isLoggedIn));
            ToggleView();
           
        }

        internal virtual void UserMenuExecute()
        {
            _eventAggregator.GetEvent<LoginMenuDisplayEvent>().Publish();
        }

        private async void UserProfileUpdatedEventHandler(AccountInfo account)
        {
            UserName = await SetProfileIconTooltipDisplay(account);
        }

        /// <summary>
        /// Fetches the account when none is given. The gamer handle wins when present, otherwise
        /// the first name is returned: an empty GamerHandle with a set FirstName gives FirstName. A
        /// null account or any exception yields an empty string, which the UserName setter turns
        /// into a hidden tooltip.
        /// </summary>
        private async Task<string> SetProfileIconTooltipDisplay(AccountInfo account = null)
        {
            try
            {
                if (account == null)
                {
                    account = await AppServiceHelper.GetAccountInfo();
                }
                if (account != null)
                {
                    return string.IsNullOrEmpty(account.GamerHandle) ? account.FirstName : account.GamerHandle;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The account is the one passed in, else a fresh fetch when isLoggedIn, else none. The
        /// file name is avatarNameFromEvent when non-empty, otherwise accountInfo.AvatarName, and
        /// the path is that name under AppCacheDirectory.
        /// </summary>
        private async Task checkIfAvatarExistsAsync(bool isLoggedIn, string avatarNameFromEvent = "", AccountInfo inAccountInfo = null)
        {
            UNIFIEDEventSource.Log.Info(string.Format("checkIfAvatarExistsAsync: Check if avatar Exists. inAccountInfo - {0}", inAccountInfo));
            AccountInfo accountInfo = null;
            if (inAccountInfo != null)
            {
                accountInfo = inAccountInfo;
            }
            else if (isLoggedIn)
            {
                accountInfo = await AppServiceHelper.GetAccountInfo();
            }
            // Built before the branches because both the missing-file download and the later sync
            // use it to load avatar metadata.
            HPIDClientConfig clientConfig = new HPIDClientConfig(store.CurrentServerStack, "us", "en", false);
            if (accountInfo != null && isLoggedIn)
            {
                if (!string.IsNullOrEmpty(accountInfo.AvatarName) || !string.IsNullOrEmpty(avatarNameFromEvent))
                {
                    var uriPath = Path.Combine(AppCacheDirectory, string.IsNullOrEmpty(avatarNameFromEvent) ? accountInfo.AvatarName : avatarNameFromEvent);
                    // A missing file starts a metadata load and a download; failures are ignored
                    // here because the File.Exists check below decides what is shown.
                    if (!File.Exists(uriPath))
                    {
                        try
                        {
                            await clientConfig.GetAvatarImageMetadata();
                            await NetworkImageCache.DownloadAvatarImage(store.CloudfrontUrl, string.IsNullOrEmpty(avatarNameFromEvent) ? accountInfo.AvatarName : avatarNameFromEvent);
                        }
                        catch (Exception e)
                        {
                        }
                    }

                    if (File.Exists(uriPath))
                    {
                        // Invoked on the dispatcher because this method runs on a pool thread,
                        // while the bound properties and the new BitmapImage belong to the UI
                        // thread. Subscribers then learn the name now displayed.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            BitmapImage avtarImageSource = new BitmapImage(new Uri(uriPath, UriKind.Absolute));
                            AvatarImageSource = avtarImageSource;
                            AvatarAutoIDName = string.IsNullOrEmpty(avatarNameFromEvent) ? accountInfo.AvatarName : avatarNameFromEvent;
                            _eventAggregator.GetEvent<BroadcastSavedAvatarImageName>()
                             .Publish(string.IsNullOrEmpty(avatarNameFromEvent) ? accountInfo.AvatarName : avatarNameFromEvent);
                        });
                    }
                    else //default image
                    {
                        // Reached when the download did not produce the file: the default image
                        // from the application resources is shown, an error modal opens, and the
                        // default avatar name is broadcast in place of the missing one.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            BitmapImage avatarImageSource = new BitmapImage(new Uri(Application.Current.FindResource(@"Unified_AvatarDefaultImageMediumUri").ToString(), UriKind.Absolute));                            
                            AvatarImageSource = avatarImageSource;
                            AvatarAutoIDName = @"DefaultImage";
                            DialogParameters buttonParameters = new DialogParameters();
                            buttonParameters.Add(@"ErrorMessage", Resources.Avatar_User_Load_Fail);
                            buttonParameters.Add(@"ViewEnum", CommonModalViewEnum.ErrorModal);
                            _dialogService.ShowDialog(@"BaseModal", buttonParameters, null);
                            this._eventAggregator.GetEvent<BroadcastSavedAvatarImageName>().Publish(Constants.Constants.DefaultAvatarImage);
                        });
                    }
                }
                else
                {
                    // Neither the account nor the event names an avatar, so the default image is
                    // shown with no error modal and no broadcast.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BitmapImage avatarImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/img-avatar-default-medium.png"));
                        AvatarAutoIDName = @"DefaultImage";
                        AvatarImageSource = avatarImageSource;
                    });
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BitmapImage avatarImageSource = new BitmapImage(new Uri(@"pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/img-avatar-default-medium.png"));
                    AvatarAutoIDName = @"DefaultImage";
                    AvatarImageSource = avatarImageSource;
                });
            }

            // Runs after the displayed image is settled, so the visible avatar does not wait for
            // the bulk download; metadata is loaded only if the shared list is still null.
            if (isLoggedIn && !isImageSynced)
            {
                var taskList = new List<Task>();
                try
                {
                    UNIFIEDEventSource.Log.Info("sync started");
                    if (AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas == null)
                    {
                        await clientConfig.GetAvatarImageMetadata();
                    }
                    // The downloads are collected and awaited, so their exceptions reach the catch
                    // below. The sync counts as done only when every image is cached; otherwise the
                    // next check tries the missing ones again.
                    AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas.ForEach((data) =>
                    {
                        taskList.Add(Task.Run(async () =>
                        {
                            // Each image is keyed by GlobalHost plus Name, and only uncached
                            // entries are fetched, with ImageHash handed to the cache.
                            if (!NetworkImageCache.ImageIsCached(data.GlobalHost + data.Name))
                            {
                                await NetworkImageCache.HitAsync(data.GlobalHost + data.Name, data.ImageHash);
                            }
                        }));

                       
                    });
                    await Task.WhenAll(taskList);
                    isImageSynced = AvatarImageMetadataListUnifiedLogin.Instance.AvatarImageMetadatas.TrueForAll(data => NetworkImageCache.ImageIsCached(data.GlobalHost + data.Name));
                }
                catch (Exception e)
                {
                    // A failure leaves isImageSynced false, so the next logged-in check starts the
                    // sync again.
                    UNIFIEDEventSource.Log.Info("ProfileStatusViewModel: exception inside");
                }
            }
        }

        /// <summary>
        /// Sets the menu state synchronously, then starts the avatar check without awaiting it; the
        /// lambda reads _isLoggedIn when the task runs, not when it is queued.
        /// </summary>
        internal virtual void ToggleView(AccountInfo accountInfo = null)
        {
            if (_isLoggedIn)
            {
                ProfileImage = true;
                MenuIconName = "Player menu icon logged in";
                UNIFIEDEventSource.Log.Info("ToggleView: Player menu icon logged in");
            }
            else
            {
                ProfileImage = false;
                MenuIconName = "Player menu icon not logged in";
                UNIFIEDEventSource.Log.Info("ToggleView: Player menu icon not logged in");
            }
            Task.Run(async () =>
            {
                await checkIfAvatarExistsAsync(_isLoggedIn, "", accountInfo);
            });
        }

        /// <summary>
        /// Shared by all instances; supplies the server stack for HPIDClientConfig and the first
        /// argument of DownloadAvatarImage.
        /// </summary>
        private static CommonStore store = new CommonStore();
        /// <summary>
        /// A folder under the user's local application data where avatar files are stored under
        /// their avatar names; LoadedExecute creates it.
        /// </summary>
        private static readonly string AppCacheDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices", "AvatarImageCache");
        #endregion Public Members
    }
}
