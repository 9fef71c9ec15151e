/*
 * Backs the sign-out confirmation. Its labels and prompts are read from resources once, with the
 * button texts upper-cased. Cancel publishes ModalCloseEvent and sign-out publishes
 * ModalSignOutEvent, leaving the closing and the signing out to their subscribers. The navigation
 * members accept every request and change nothing.
 */
namespace IXVEVO.UnifiedLogin.ViewModels
{
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Properties;
    using IXVEVO.UnifiedLogin.Utilities;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Regions;
    using Prism.Services.Dialogs;

    public class SignOutModalViewModel : BindableBase, INavigationAware
    {
        private IEventAggregator _eventAggregator;
        private IDialogService _dialogService;
        public string BTN_Cancel { get; }
        public string BTN_SignOut { get; }
        public string SignOut_prompt_1 { get; }
        public string SignOut_prompt_2 { get; }
        public DelegateCommand CloseModal { get; set; }
        public DelegateCommand LogoutCommand { get; set; }
        public SignOutModalViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {
            this._eventAggregator = eventAggregator;
            BTN_Cancel = Resources.Text_Cancel.ToUpper();
            BTN_SignOut = Resources.Text_Sign_Out.ToUpper();
            SignOut_prompt_1 = Resources.SignOutTopText;
            SignOut_prompt_2 = Resources.UnifiedSignOutBottomText;
            this.CloseModal = new DelegateCommand(CloseModalAction);
            this.LogoutCommand = new DelegateCommand(this.LogoutExecuteAsync);
            this._eventAggregator = eventAggregator;
            this._dialogService = dialogService;
        }

        public void CloseModalAction()
        {
            _eventAggregator.GetEvent<ModalCloseEvent>().Publish();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for navigation to this view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// Runs synchronously: it only publishes ModalSignOutEvent and does no other work.
        /// </summary>
        internal virtual void LogoutExecuteAsync()
        {
            _eventAggregator.GetEvent<ModalSignOutEvent>().Publish();
        }
    }
}
