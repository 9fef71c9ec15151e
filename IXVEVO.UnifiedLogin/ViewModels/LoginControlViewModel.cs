/*
 * View model for the control that hosts the sign-in flow, driven entirely by Prism events on a
 * shared aggregator. The constructor subscribes each handler to run on the UI thread. A sign-in or
 * sign-up choice hides the choice panel and hands the choice to a UnifiedHTTPListener, blocking
 * until its handler returns. Completion, error and transient-close events report analytics, hide
 * views and detach handlers. loginOption, set by a choice, decides whether a transient close must
 * stop the listener.
 */
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using IXVEVO.UnifiedLogin.Events;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using IXVEVO.UnifiedLogin.OAuth;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class LoginControlViewModel : BindableBase
    {
        BaseOAuthClient _clientConfig;
        #region Public Props

        /// <summary>
        /// Starts true so the sign-in choices show first. The sign-in and sign-up handlers set it
        /// false once a choice is made, and nothing in this class sets it back.
        /// </summary>
        private bool _isLoginModalViewShowing = true;
        public BaseOAuthClient ClientConfig
        {
            get { return _clientConfig; }
            set { SetProperty(ref _clientConfig, value); }
        }
        public bool IsLoginModalViewShowing
        {
            get { return _isLoginModalViewShowing; }
            set { SetProperty(ref _isLoginModalViewShowing, value); }
        }

        /// <summary>
        /// Nullable so that a null published on TransitionModalStateChangedEvent reaches the
        /// binding unchanged through SetTransitionModalViewHandler. ErrorEventHandler sets it to
        /// false.
        /// </summary>
        private bool? _isTransitionModalViewShowing;

        public bool? IsTransitionModalViewShowing
        {
            get { return _isTransitionModalViewShowing; }
            set { SetProperty(ref _isTransitionModalViewShowing, value); }
        }

        private bool? _isProgressModalViewShowing;

        public bool? IsProgressModalViewShowing
        {
            get { return _isProgressModalViewShowing; }
            set { SetProperty(ref _isProgressModalViewShowing, value); }
        }

        private bool? _isErrorModalViewShowing;

        public bool? IsErrorModalViewShowing
        {
            get { return _isErrorModalViewShowing; }
            set { SetProperty(ref _isErrorModalViewShowing, value); }
        }

        /// <summary>
        /// Set true only in ErrorEventHandler; nothing in this class clears it.
        /// </summary>
        private bool _isErrorThrown;

        public bool IsErrorThrown
        {
            get { return _isErrorThrown; }
            set { SetProperty(ref _isErrorThrown, value); }
        }

        /// <summary>
        /// Gets or sets the target for CanExecute and Execute calls in the
        /// command manager. This is usually a UIElement, because that class has
        /// the static methods for registering executability callbacks
        /// </summary>
        public IInputElement CommandTarget { get; set; }

        /// <summary>
        /// Gets or sets the command that this control is bound to. This is a
        /// dependency property
        /// </summary>
        public ICommand Command { get; set; }
        #endregion

        /// <summary>
        /// Each view model builds its own CommonStore. The success and error handlers read IsSignUp
        /// from it to pick the analytics action, then reset it to false.
        /// </summary>
        private CommonStore store = new CommonStore();

        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Built in the constructor with the same aggregator and never reassigned, so the null
        /// checks below pass for any instance built through either constructor.
        /// </summary>
        private UnifiedHTTPListener logInListener;

        private bool _startedLogin;

        /// <summary>
        /// Null until a sign-in or sign-up event arrives. CloseTransientHandler stops the listener
        /// only when it is set, so closing before any choice skips StopListening.
        /// </summary>
        private string loginOption;

        #region Public Methods
        /// <summary>
        /// Publishes true on HideModalCloseButton and changes no state of its own.
        /// </summary>
        public void HideCloseModalIcon()
        {
            _eventAggregator.GetEvent<Events.Internal.HideModalCloseButton>().Publish(true);
        }

        /// <summary>
        /// Detaches the sign-in, sign-up and transition handlers before publishing CloseModal, so
        /// those events no longer reach this instance once closing starts. The completion, error
        /// and transient-close handlers stay subscribed.
        /// </summary>
        public void CloseModal()
        {
            _eventAggregator.GetEvent<Events.Internal.SignInEvent>().Unsubscribe(SignInEventHandler);
            _eventAggregator.GetEvent<Events.Internal.SignUpEvent>().Unsubscribe(launchSignUpBrowserHandler);
            _eventAggregator.GetEvent<Events.TransitionModalStateChangedEvent>().Unsubscribe(SetTransitionModalViewHandler);
            _eventAggregator.GetEvent<Events.Internal.CloseModal>().Publish();
        }

        #endregion


        #region Constructor

        /// <summary>
        /// For LoginControl's XAML, which builds this view model without arguments: the aggregator
        /// is the application's, from the service locator.
        /// </summary>
        public LoginControlViewModel()
            : this(CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>())
        {
        }

        /// <summary>
        /// Each subscription is removed before it is added, so at most one subscription per handler
        /// of this instance exists. Every handler runs on the UI thread.
        /// </summary>
        public LoginControlViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;            
            logInListener = new UnifiedHTTPListener(_eventAggregator);

            // Gives the shared HPLoginDataCache instance this aggregator before any handler can
            // run.
            HPLoginDataCache.Instance.SetUpEventAggregator(eventAggregator);
            eventAggregator.GetEvent<SignInEvent>().Unsubscribe(SignInEventHandler);
            eventAggregator.GetEvent<SignInEvent>().Subscribe(SignInEventHandler, ThreadOption.UIThread);
            eventAggregator.GetEvent<SignUpEvent>().Unsubscribe(launchSignUpBrowserHandler);
            eventAggregator.GetEvent<SignUpEvent>().Subscribe(launchSignUpBrowserHandler, ThreadOption.UIThread);
            eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(SuccessfulSignInHandler);
            eventAggregator.GetEvent<LoginCompletedEvent>().Subscribe(SuccessfulSignInHandler, ThreadOption.UIThread);
            eventAggregator.GetEvent<CloseTransientModalEvent>().Unsubscribe(CloseTransientHandler);
            eventAggregator.GetEvent<CloseTransientModalEvent>().Subscribe(CloseTransientHandler, ThreadOption.UIThread);
            eventAggregator.GetEvent<SetErrorToDefualtEvent>().Unsubscribe(ErrorEventHandler);
            eventAggregator.GetEvent<SetErrorToDefualtEvent>().Subscribe(ErrorEventHandler, ThreadOption.UIThread);
            eventAggregator.GetEvent<Events.TransitionModalStateChangedEvent>().Unsubscribe(SetTransitionModalViewHandler);
            eventAggregator.GetEvent<Events.TransitionModalStateChangedEvent>().Subscribe(SetTransitionModalViewHandler, ThreadOption.UIThread);
        }

        #endregion

        #region Private Methods

        private void SetTransitionModalViewHandler(bool? viewState)
        {
            IsTransitionModalViewShowing = viewState;
        }

        /// <summary>
        /// Reports the choice on CaptureLoginEvent, hides the choice panel and records the option.
        /// Only "HPLogin" starts the listener; "GoogleLogin", "FacebookLogin" and any other string
        /// stop after these steps.
        /// </summary>
        private void SignInEventHandler(string selectedSignInEvent)
        {
            UNIFIEDEventSource.Log.Info("LoginControlVM:SignInEventHandler: sign-in event, close modal");
            _eventAggregator.GetEvent<CaptureLoginEvent>().Publish(selectedSignInEvent);
            IsLoginModalViewShowing = false;
            loginOption = selectedSignInEvent;
            switch (loginOption)
            {
                case "HPLogin":
                    if (logInListener != null)
                    {
                        // ListenerHandler runs on a pool thread, but Wait blocks this UI-thread
                        // handler until it returns. An exception thrown inside comes out of Wait
                        // wrapped in an AggregateException.
                        Task.Run(() =>
                        {
                            logInListener.ListenerHandler(selectedSignInEvent);
                        }).Wait();
                    }
                    break;
                case "GoogleLogin":
                    break;

                case "FacebookLogin":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same flow as the "HPLogin" sign-in but with the fixed option "signUp", which is also
        /// what CaptureLoginEvent receives. The option is stored before the listener is called.
        /// </summary>
        private void launchSignUpBrowserHandler()
        {
            IsLoginModalViewShowing = false;
            loginOption = "signUp";
            _eventAggregator.GetEvent<CaptureLoginEvent>().Publish(loginOption);
            if (logInListener != null)
            {
                Task.Run(() =>
                {
                    logInListener.ListenerHandler(loginOption);
                }).Wait();
            }
        }

        /// <summary>
        /// Removes five handlers, leaving only the transition handler, so this instance ignores
        /// later sign-in, sign-up, completion and error events.
        /// </summary>
        private void CloseTransientHandler()
        {
            _eventAggregator.GetEvent<SignInEvent>().Unsubscribe(SignInEventHandler);
            _eventAggregator.GetEvent<SignUpEvent>().Unsubscribe(launchSignUpBrowserHandler);
            _eventAggregator.GetEvent<CloseTransientModalEvent>().Unsubscribe(CloseTransientHandler);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(SuccessfulSignInHandler);
            _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Unsubscribe(ErrorEventHandler);

            // Stops the listener only after a sign-in or sign-up set loginOption. Wait again holds
            // the UI thread until StopListening returns.
            if (loginOption != null)
            {
                if (logInListener != null)
                {
                    Task.Run(() =>
                    {
                        logInListener.StopListening();
                    }).Wait();
                }
            }
        }

        /// <summary>
        /// Marks the store logged in and hides the progress view before tracking, so both happen
        /// even if analytics throws.
        /// </summary>
        private void SuccessfulSignInHandler(AccountInfo obj)
        {
            store.IsLoggedIn = true;
            IsProgressModalViewShowing = false;
            try
            {
                // IsSignUp picks sign_up_success over sign_in_success. The returned task is not
                // awaited, so the catch sees only exceptions thrown before the call returns.
                store.AnalyticsTrackEvent.AccountSignUpOrIn(store.IsSignUp ? AnalyticsLibraryEnums.EventActionNames.sign_up_success : AnalyticsLibraryEnums.EventActionNames.sign_in_success, AnalyticsLibraryEnums.EventLabelNames.NA, false, "NA", string.Empty).ConfigureAwait(false);
            }
            catch (Exception)
            {
                //ignore
            }
            // Only the sign-in and completion handlers are removed, so a later sign-up or error
            // event still reaches this instance. IsSignUp is reset last so the tracking above
            // reads this attempt's value.
            _eventAggregator.GetEvent<SignInEvent>().Unsubscribe(SignInEventHandler);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(SuccessfulSignInHandler);
            store.IsSignUp = false;
        }

        /// <summary>
        /// Flags the error and hides the transition and progress views before tracking, so the
        /// error state shows even when analytics throws.
        /// </summary>
        private void ErrorEventHandler(string errorMessage)
        {
            IsErrorThrown = true;
            IsTransitionModalViewShowing = false;
            IsProgressModalViewShowing = false;
            try
            {
                // Sends the same action names as the success path, with the all_others label and
                // the error message as the last argument.
                store.AnalyticsTrackEvent.AccountSignUpOrIn(store.IsSignUp ? AnalyticsLibraryEnums.EventActionNames.sign_up_success : AnalyticsLibraryEnums.EventActionNames.sign_in_success, AnalyticsLibraryEnums.EventLabelNames.all_others, false, "NA", errorMessage);
            }
            catch (Exception)
            {
                //ignore
            }
            store.IsSignUp = false;
            // Removes every handler except the transition handler, as CloseTransientHandler does,
            // but leaves the listener running.
            _eventAggregator.GetEvent<SignInEvent>().Unsubscribe(SignInEventHandler);
            _eventAggregator.GetEvent<SignUpEvent>().Unsubscribe(launchSignUpBrowserHandler);
            _eventAggregator.GetEvent<LoginCompletedEvent>().Unsubscribe(SuccessfulSignInHandler);
            _eventAggregator.GetEvent<CloseTransientModalEvent>().Unsubscribe(CloseTransientHandler);
            _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Unsubscribe(ErrorEventHandler);
        }

        #endregion


    }
}
