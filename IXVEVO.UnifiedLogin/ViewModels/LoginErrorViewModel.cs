/*
 * Shows the login error held by the shared HPLoginDataCache. Code and Message are copied into
 * ErrorText and ErrorMessage at construction and again on each ErrorMessageChangedEvent. The close
 * command publishes CloseModal for whichever view model handles it.
 */
namespace IXVEVO.UnifiedLogin.ViewModels
{
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Properties;
    using IXVEVO.UnifiedLogin.Utilities;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;

    internal class LoginErrorViewModel : BindableBase
    {
        private IEventAggregator _eventAggregator;
        private string _errorMessage;
        private string _errorText;
        public string ErrorText
        {
            get { return _errorText; }
            set { SetProperty(ref _errorText, value); }
        }
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }
        public bool CustomError { get; set; }

        public string CloseText { get; }
        public DelegateCommand CloseModal { get; set; }

        public LoginErrorViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            ErrorText = HPLoginDataCache.Instance.Code;
            ErrorMessage = HPLoginDataCache.Instance.Message;
            // Upper-cased once at construction; the property is get-only.
            CloseText = Resources.LoginClose.ToUpper();
            CloseModal = new DelegateCommand(CloseModalAction);
            // This class never unsubscribes, so the handler stays registered for as long as the
            // aggregator keeps it.
            _eventAggregator.GetEvent<ErrorMessageChangedEvent>().Subscribe(ErrorMessageChangedHandler, ThreadOption.UIThread);
        }

        public void CloseModalAction()
        {
            _eventAggregator.GetEvent<CloseModal>().Publish();
        }

        public void ErrorMessageChangedHandler()
        {
            ErrorText = HPLoginDataCache.Instance.Code;
            ErrorMessage = HPLoginDataCache.Instance.Message;
        }
    }
}
