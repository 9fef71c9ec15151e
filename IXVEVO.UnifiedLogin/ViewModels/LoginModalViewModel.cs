/*
 * View model for the panel of sign-in choices. Button texts come upper-cased from resources, and
 * the store's country code decides whether third-party or WeChat buttons show. Each command
 * records analytics and then publishes SignInEvent with a provider string or SignUpEvent;
 * LoginControlViewModel's handlers act on these. HP sign-in and account creation first pass
 * HttpUtil.portChecker and then turn off tab navigation, which CloseModalAction restores.
 */
namespace IXVEVO.UnifiedLogin.ViewModels
{
    using IXVEVO.UnifiedLogin.Events.Internal;
    using IXVEVO.UnifiedLogin.Properties;
    using IXVEVO.UnifiedLogin.Utilities;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Services.Dialogs;
    using System.Windows;
    using System.Windows.Input;

    public class LoginModalViewModel : BindableBase
    {
        IDialogService _dialogService;
        
        public string LoginBtnText { get; }
        public string CreateAccountBtnText { get; }
        public string SignInLaterBtn { get; set; }
        public string OrText { get; }

        private IEventAggregator _eventAggregator;

        private Visibility _thirdPartyLogin;
        public Visibility ThirdPartyLogin
        {
            get { return _thirdPartyLogin; }
            set { SetProperty(ref _thirdPartyLogin, value); }
        }

        private bool _isTabbable;

        public bool IsTabbable
        {
            get { return _isTabbable; }
            set { SetProperty(ref _isTabbable, value); }
        }

        private Visibility _weChatLogin;
        public Visibility WeChatLogin
        {
            get { return _weChatLogin; }
            set { SetProperty(ref _weChatLogin, value); }
        }

        private CommonStore store = new CommonStore();
        public LoginModalViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
        {
            this._eventAggregator = eventAggregator;
            this._dialogService = dialogService;
            CreateAccountBtnText = Resources.LoginCreateAccountBtn.ToUpper();
            LoginBtnText = Resources.LoginSignInBtnText.ToUpper();
            SignInLaterBtn = Resources.LoginSignInLaterBtn;
            OrText = Resources.LoginOr.ToUpper();
            var isWechatEnabled = store.IsWeChatEnabled;
            var countryCode = store.CountryCode;
            IsTabbable = true;
            // Exact, case-sensitive match: "cn" hides the third-party buttons and shows WeChat
            // only when it is enabled. "CN" or null takes the else branch, which shows the
            // third-party buttons and hides WeChat.
            if (countryCode == "cn")
            {
                ThirdPartyLogin = Visibility.Collapsed;
                if (isWechatEnabled)
                {
                    WeChatLogin = Visibility.Visible;
                }
                else
                {
                    WeChatLogin = Visibility.Collapsed;
                }
            }
            else
            {
                WeChatLogin = Visibility.Collapsed;
                ThirdPartyLogin = Visibility.Visible;
            }

        }
        #region Commands

        public ICommand Command { get; set; }
        public IInputElement CommandTarget { get; set; }
        /// <summary>
        /// Each read builds a new DelegateCommand. OpenCreatHPAccount and ClickCreateAccount run
        /// the same action.
        /// </summary>
        public DelegateCommand OpenHPLogin { get { return new DelegateCommand(HPLoginAction); } }
        public DelegateCommand OpenFacebookLogin { get { return new DelegateCommand(FacebookLoginAction); } }
        public DelegateCommand OpenGoogleLogin { get { return new DelegateCommand(GoogleLoginAction); } }
        public DelegateCommand OpenCreatHPAccount { get { return new DelegateCommand(CreateHPAccountAction); } }
        public DelegateCommand CloseModalCommand { get { return new DelegateCommand(CloseModalAction); } }
        public DelegateCommand ClickCreateAccount { get { return new DelegateCommand(CreateHPAccountAction); } }

        #endregion

        /// <summary>
        /// Restores tab navigation, which HPLoginAction and CreateHPAccountAction turn off.
        /// </summary>
        public void CloseModalAction()
        {
            _eventAggregator.GetEvent<CloseModal>().Publish();
            IsTabbable = true;
        }
        /// <summary>
        /// Analytics go out before the port check, so an attempt is recorded even when portChecker
        /// fails and nothing is published. "HPLogin" is the only sign-in string that makes
        /// LoginControlViewModel start its listener.
        /// </summary>
        public void HPLoginAction()
        {
            SendLoginActionAnalytics();
            if (!HttpUtil.portChecker(this._dialogService))
            {
                return;
            }

            _eventAggregator.GetEvent<SignInEvent>().Publish("HPLogin");
            IsTabbable = false;
        }

        /// <summary>
        /// Skips the port check and leaves IsTabbable unchanged. For this string,
        /// LoginControlViewModel only hides its choice panel.
        /// </summary>
        public void FacebookLoginAction()
        {
            SendLoginActionAnalytics();
            _eventAggregator.GetEvent<SignInEvent>().Publish("FacebookLogin");
        }

        public void GoogleLoginAction()
        {
            SendLoginActionAnalytics();
            _eventAggregator.GetEvent<SignInEvent>().Publish("GoogleLogin");
        }

        /// <summary>
        /// Like HPLoginAction, but it marks the store as sign-up and publishes SignUpEvent, which
        /// carries no payload.
        /// </summary>
        public void CreateHPAccountAction()
        {
            SendSignUpActionAnalytics();

            if (!HttpUtil.portChecker(this._dialogService))
            {
                return;
            }

            _eventAggregator.GetEvent<SignUpEvent>().Publish();
            IsTabbable = false;
        }

        #region Analytics

        /// <summary>
        /// Sets IsSignUp false before tracking, so this store marks the attempt as a sign-in. Any
        /// tracker exception is swallowed.
        /// </summary>
        internal virtual void SendLoginActionAnalytics()
        {
            store.IsSignUp = false;
            try
            {
                store.AnalyticsTrackEvent.AccountSignInAttemptReturningOrNew(store.IsFirstTimeUser);
            }
            catch (System.Exception)
            {
            }
        }

        internal virtual void SendSignUpActionAnalytics()
        {
            store.IsSignUp = true;
            try
            {
                // The task is not awaited, so the catch sees only exceptions thrown before the
                // call returns.
                store.AnalyticsTrackEvent.AccountSignUpAttemptReturningOrNew(store.IsFirstTimeUser).ConfigureAwait(false);
            }
            catch (System.Exception)
            {
            }

        }
        #endregion
    }
}
