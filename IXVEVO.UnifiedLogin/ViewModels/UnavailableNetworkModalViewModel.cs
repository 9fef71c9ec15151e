namespace IXVEVO.UnifiedLogin.ViewModels
{
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Properties;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Regions;

    /// <summary>
    /// The <see cref="UnavailableNetworkModalViewModel" /> class.
    /// </summary>
    public class UnavailableNetworkModalViewModel : BindableBase, INavigationAware
    {
        private IEventAggregator _eventAggregator;
        private string _errorMessage;
        private string _errorText;

        /// <summary>
        /// Gets or sets Error Text.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return this._errorText;
            }

            set
            {
                this.SetProperty(ref this._errorText, value);
            }
        }

        /// <summary>
        /// Gets or sets error messages.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this.SetProperty(ref this._errorMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the error is a custom error.
        /// </summary>
        public bool CustomError
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the close localized text.
        /// </summary>
        public string CloseText { get; }

        /// <summary>
        /// Gets or sets the close modal Command.
        /// </summary>
        public DelegateCommand CloseModal
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnavailableNetworkModalViewModel" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public UnavailableNetworkModalViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            // Upper-cased with the current culture's casing rules, once at construction.
            this.CloseText = Resources.LoginClose.ToUpper();

            this.CloseModal = new DelegateCommand(this.CloseModalAction);
        }

        /// <summary>
        /// Closes the pop up modal when the OK button is clicked
        /// </summary>
        public void CloseModalAction()
        {
            // Publishes with no payload; the closing itself is done by whoever subscribes to
            // ModalCloseEvent.
            this._eventAggregator.GetEvent<ModalCloseEvent>().Publish();
        }

        /// <inheritdoc/>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing "message" parameter and a null one both fall back to the default
            // description, so the dialog never shows null text.
            if (!navigationContext.Parameters.TryGetValue<string>("message", out string message) || message == null)
            {
                this.ErrorMessage = Resources.LoginDefaultErrorDesc;
            }
            else
            {
                this.ErrorMessage = message;
            }
        }

        /// <inheritdoc/>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets the region reuse this instance on every navigation, so
            // OnNavigatedTo must refresh the message each time.
            return true;
        }

        /// <inheritdoc/>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Reset on leaving so a reused instance starts from the default text, not the last
            // error.
            this.ErrorMessage = Resources.LoginDefaultErrorDesc;
        }
    }
}
