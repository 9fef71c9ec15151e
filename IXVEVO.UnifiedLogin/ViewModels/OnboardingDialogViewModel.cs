namespace IXVEVO.UnifiedLogin.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using IXVEVO.UnifiedLogin.DialogAware;
    using IXVEVO.UnifiedLogin.Events;
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Properties;
    using IXVEVO.UnifiedLogin.Utilities;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Regions;
    using Prism.Services.Dialogs;

    /// <summary>
    /// The <see cref="OnboardingDialogViewModel" /> class.
    /// </summary>
    internal class OnboardingDialogViewModel : DialogAwareBindableBase
    {
        /// <summary>
        /// Static, so every instance of this dialog shares one store, created when the type is
        /// first used.
        /// </summary>
        private static CommonStore _store = new CommonStore();
        private IEventAggregator _eventAggregator;
        private bool _saveEnabled;
        private Visibility _saveButtonVisibility;
        /// <summary>
        /// The spinner starts hidden, and the save button starts visible because Visible is the
        /// enum's default value.
        /// </summary>
        private Visibility _saveLoadingSpinnerVisibility = Visibility.Hidden;

        public override event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Gets or sets the close modal Command.
        /// </summary>
        public DelegateCommand CloseModal
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the save gamer handle command
        /// </summary>
        public DelegateCommand SaveGamerHandle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the onboarding modal description text.
        /// </summary>
        public string OnboardingDesc { get; set; }

        /// <summary>
        /// Gets or sets the gamer handle input label.
        /// </summary>
        public string GamerHandlerLabel { get; set; }

        /// <summary>
        /// Gets or sets the gamer handle input required or optional text.
        /// </summary>
        public string RequiredText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text for the avatar upload local text.
        /// </summary>
        public string AvatarLabel { get; set; }

        /// <summary>
        /// Gets or sets the save button text.
        /// </summary>
        public string SaveText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the gamerhandle is currently saveable.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return this._saveEnabled;
            }

            set
            {
                this.SetProperty(ref this._saveEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the save button.
        /// </summary>
        public Visibility SaveButtonVisibility
        {
            get
            {
                return this._saveButtonVisibility;
            }

            set
            {
                this.SetProperty(ref this._saveButtonVisibility, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the loading spinner for saves.
        /// </summary>
        public Visibility SaveLoadingSpinnerVisibility
        {
            get
            {
                return this._saveLoadingSpinnerVisibility;
            }

            set
            {
                this.SetProperty(ref this._saveLoadingSpinnerVisibility, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IXVEVO.UnifiedLogin.ViewModels.OnboardingDialogViewModel" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public OnboardingDialogViewModel(IEventAggregator eventAggregator)
        {
            // Secondary Default Value Assignment
            this.SaveEnabled = false;
            // Save stays disabled until ToggleOnboardingGamerHandleSaveStatus publishes true.
            this._eventAggregator = eventAggregator;

            // Define Commands
            this.CloseModal = new DelegateCommand(this.HandleCloseModalButton);
            this.SaveGamerHandle = new DelegateCommand(this.HandleSaveButton);

            // Set localized strings
            this.OnboardingDesc = Resources.SpectateGamerHandleDescText;
            this.GamerHandlerLabel = Resources.Account_Title_GamerHandle;
            this.RequiredText = Resources.Text_Required;
            this.AvatarLabel = Resources.AvatarChooseTitle + " " + Resources.Text_Optional;
            this.SaveText = Resources.Text_Save.ToUpper();

            // Subscribe to modal events.
            this._eventAggregator.GetEvent<CloseOnboardingModalUnified>().Unsubscribe(this.CloseModalAction);
            // Unsubscribing first keeps this instance to at most one subscription per handler;
            // UIThread delivery is used because the handlers change bound properties.
            this._eventAggregator.GetEvent<CloseOnboardingModalUnified>().Subscribe(this.CloseModalAction, ThreadOption.UIThread);

            this._eventAggregator.GetEvent<ToggleOnboardingGamerHandleSaveStatus>().Unsubscribe(this.ToggleSave);
            this._eventAggregator.GetEvent<ToggleOnboardingGamerHandleSaveStatus>().Subscribe(this.ToggleSave, ThreadOption.UIThread);

            this._eventAggregator.GetEvent<ToggleOnbardingSpinnerOff>().Unsubscribe(this.HideSpinnerHandler);
            // No thread option, so this handler runs on the publisher's thread, unlike the two
            // subscriptions above.
            this._eventAggregator.GetEvent<ToggleOnbardingSpinnerOff>().Subscribe(this.HideSpinnerHandler);
        }

        /// <summary>
        /// Hides the save modal spinner.
        /// </summary>
        private void HideSpinnerHandler()
        {
            this.ShowSaveSpinner(false);
        }

        /// <summary>
        /// Shows the gamer handle save spinner.
        /// </summary>
        /// <param name="ShowSpinner">Whether to show the gamer handle save spinner.</param>
        private void ShowSaveSpinner(bool ShowSpinner)
        {
            // The spinner and the save button are always set to opposite states, so exactly one of
            // them is visible.
            if (ShowSpinner == true)
            {
                this.SaveLoadingSpinnerVisibility = Visibility.Visible;
                this.SaveButtonVisibility = Visibility.Hidden;
            }
            else
            {
                this.SaveLoadingSpinnerVisibility = Visibility.Hidden;
                this.SaveButtonVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the spinner and starts saving the gamer handle when the save button is clicked.
        /// </summary>
        private void HandleSaveButton()
        {
            // The spinner goes up before the save event is published. It stays up until
            // ToggleOnbardingSpinnerOff is published.
            this.ShowSaveSpinner(true);
            this._eventAggregator.GetEvent<InitiateOnboardingGamerHandleSave>().Publish();
        }

        /// <summary>
        /// Enables or disables the save button.
        /// </summary>
        private void ToggleSave(bool IsSaveEnabled)
        {
            this.SaveEnabled = IsSaveEnabled;
        }

/// <summary>
/// Cancel is reported as false on UnifiedOnboardingModalClosedWithSave. The analytics call is
/// skipped when AnalyticsTrackEvent is null and is not awaited, so closing never waits on it.
/// </summary>
void handleCancelModalAnalyticsAndEvents()
{
    this._eventAggregator.GetEvent<UnifiedOnboardingModalClosedWithSave>().Publish(false);

    // Analytics
    _store.AnalyticsTrackEvent?.SetGamerHandleCancel().ConfigureAwait(false);
}

        /// <summary>
        /// Cancel events go out before the close request, so subscribers learn the outcome before
        /// the dialog goes away.
        /// </summary>
        private void HandleCloseModalButton()
        {
           handleCancelModalAnalyticsAndEvents();
            this.CloseModalAction();
        }


        /// <summary>
        /// Closes the modal.
        /// </summary>
        public void CloseModalAction()
        {
            // The result carries ButtonResult.None and no parameters, so callers cannot tell save
            // from cancel here. Nothing happens if no one listens to RequestClose.
            this.RequestClose?.Invoke(new DialogResult(ButtonResult.None, new DialogParameters()));
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Records the "/setgamerhandle" view each time the dialog opens.
            _store.AnalyticsTrackEvent.SetCurrentViewAndTrackView("NA", "/setgamerhandle");
        }
    }
}
