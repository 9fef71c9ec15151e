/*
 * Shows the user's avatar image and name, and opens the avatar selection dialog. The constructor
 * starts with the default image from application resources and subscribes to the saved-avatar-name
 * event. It also asks the app service for the current name on a background task. Both sources pass
 * through setCurrentAvatarName, which turns the name into an image on the UI thread. A static
 * CommonStore supplies the folder of file-based avatars to every instance, and the command hands
 * the current name to the dialog as a parameter.
 */
using IXVEVO.UnifiedLogin.Constants;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.Events;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Events;
using Prism.Logging;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows.Media.Imaging;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    internal class AvatarImageWithButtonViewModel : BindableBase, INavigationAware
    {
        private readonly IDialogService _dialogService;
        private IEventAggregator _eventAggregator;

        private static bool _hasGottenAvatarName = false;
        /// <summary>
        /// Static, so every instance resolves file-based avatar names against the same
        /// AvatarBasePath.
        /// </summary>
        private static CommonStore _store = new CommonStore();

        public DelegateCommand AvatarModalCommand { get; set; }

        private string _avatarName;
        public string AvatarName
        {
            get { return _avatarName; }
            set { this.SetProperty(ref _avatarName, value); }
        }

        private ImageSource _avatarImageSource;
        public ImageSource AvatarImageSource
        {
            get => _avatarImageSource;
            set => this.SetProperty(ref _avatarImageSource, value);
        }

        public AvatarImageWithButtonViewModel(IEventAggregator eventAggregator,
                                              IDialogService dialogService)
        {
            _dialogService = dialogService;

            _eventAggregator = eventAggregator;

            // Unsubscribing this same handler first keeps it from being registered twice for this
            // instance.
            _eventAggregator.GetEvent<BroadcastSavedAvatarImageName>().Unsubscribe(setCurrentAvatarName);
            _eventAggregator.GetEvent<BroadcastSavedAvatarImageName>().Subscribe(setCurrentAvatarName);

            // The default image stays on screen until the app service or the saved-avatar event
            // supplies a name.
            AvatarImageSource = new BitmapImage(new Uri(Application.Current.FindResource("Unified_AvatarDefaultImageMediumUri").ToString()));
            AvatarName = Constants.Constants.DefaultAvatarImage; //Default Avatar image name

            AvatarModalCommand = new DelegateCommand(HandleOpenAvatarModal);

            // The lookup runs off the UI thread; setCurrentAvatarName marshals its result back
            // through the dispatcher.
            Task.Run(async () =>
            {
                setCurrentAvatarName(await AppServiceHelper.GetAvatarNameFromAppService());
            });
        }

        /// <summary>
        /// Both the event aggregator and the background lookup call this, so it goes through
        /// Dispatcher.Invoke before setting bound properties. The default-image constant maps to
        /// the resource image; any other name, such as "a.png", loads Path.Combine(AvatarBasePath,
        /// "a.png").
        /// </summary>
        private void setCurrentAvatarName(string newImageFile)
        {
            _hasGottenAvatarName = true;

            Application.Current.Dispatcher.Invoke(new Action(() => 
            {
                if (newImageFile == Constants.Constants.DefaultAvatarImage)
                {
                    BitmapImage defaultImage = new BitmapImage(new Uri(Application.Current.FindResource("Unified_AvatarDefaultImageMediumUri").ToString()));
                    AvatarImageSource = defaultImage;
                    AvatarName = Constants.Constants.DefaultAvatarImage;
                }
                else
                {
                    BitmapImage fileBasedImage = new BitmapImage(new Uri(Path.Combine(_store.AvatarBasePath, newImageFile)));
                    AvatarImageSource = fileBasedImage;
                    AvatarName = newImageFile;
                }
            }));
        }

        private void HandleOpenAvatarModal()
        {
            DialogParameters avatarModalKVP = new DialogParameters();
            avatarModalKVP.Add(IXVEVO.UnifiedLogin.Constants.Constants.AvatarNameModalKey, AvatarName);

            // No callback is passed, so this method does nothing with the dialog's result.
            _dialogService.ShowDialog("AvatarSelectionModal", avatarModalKVP, null);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation request to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
