using Prism.Events;

namespace IXVEVO.UnifiedLogin.Events.Internal
{
    /// <summary>
    /// A parameter class for sending error messages to views to display.
    /// </summary>
    public class ErrorMessageEventParameters
    {
        /// <summary>
        /// The error code from the Identity Provider's login response.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// The resulting error message that should be displayed to the customer.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The error parameter contructor.
        /// </summary>
        /// <param name="code"> Errors code from response.</param>
        /// <param name="message"> Error message.</param>
        public ErrorMessageEventParameters(string code, string message)
        {
            // There are no null checks, so a null code or message reaches the view unchanged.
            ErrorCode = code;
            ErrorMessage = message;
        }
    }

    /// <summary>
    /// This is used to communicate when an additional close button should be hidden within the same zone of
    /// the close button row.
    /// </summary>
    public class HideModalCloseButton : PubSubEvent<bool>
    { }

    /// <summary>
    /// This is used to communicate that the user has requested to sign in.
    /// </summary>
    public class SignInEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// This is used to communicate that the user has requested to sign up.
    /// </summary>
    public class SignUpEvent : PubSubEvent
    { }

    /// <summary>
    /// This is used by the login menu to communicate when it should be closed. A static instance of the event is provided because
    /// this is used across assemblies.
    /// </summary>
    public class MenuSignOutEvent : PubSubEvent
    {
        //Declare the Instance
        private static readonly EventAggregator _eventAggregator = new EventAggregator();

        /// <summary>
        /// Static field initializers run before the static constructor body, so the private
        /// aggregator exists when GetEvent is called.
        /// </summary>
        private static readonly MenuSignOutEvent _event;

        /// <summary>
        /// This private aggregator is separate from any container-provided one.
        /// GetEvent&lt;MenuSignOutEvent&gt;() on another aggregator returns a different object that
        /// never sees these publishes, so every publisher and subscriber must use Instance.
        /// </summary>
        static MenuSignOutEvent()
        {
            //Initialize the instance of the EventAggregator object.

            _event = _eventAggregator.GetEvent<MenuSignOutEvent>();
        }

        //Create a Public instance of your Event.
        public static MenuSignOutEvent Instance
        {
            // Prism's EventAggregator captures SynchronizationContext.Current when it is built.
            // UIThread subscriptions therefore use the context of whichever thread first touches
            // this class.
            get { return _event; }
        }
    }

    /// <summary>
    /// This is used to communicate that a login has occurred, or that SSO has completed.
    /// </summary>
    public class LoginCompletedEvent : PubSubEvent<Utilities.AccountInfo>
    { }

    /// <summary>
    /// This is used to communicate that a transient modal dialog should be closed.
    /// </summary>
    public class CloseTransientModalEvent : PubSubEvent
    { }

    /// <summary>
    /// This is used to close login modal.
    /// </summary>
    public class CloseModal : PubSubEvent
    {
    }

    /// <summary>
    /// This is used to signal back to the view model that the login process has been initiated.
    /// </summary>
    public class CaptureLoginEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// This is used to update the sign-in error view to the default error state.
    /// </summary>
    public class SetErrorToDefualtEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// This is used to update the sign-in error view to a non-default state.
    /// </summary>
    public class SetErrorMessageEvent : PubSubEvent<ErrorMessageEventParameters>
    { }
    
    /// <summary>
    /// This publishes to all the listeners when there's changes on erorr message shown on the view.
    /// </summary>
    public class ErrorMessageChangedEvent : PubSubEvent
    { }

    /// <summary>
    /// This is used to update the login analytics parameters.
    /// </summary>
    public class LoginAnalyticsEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// This is used to communicate from the App Services to sign in
    /// </summary>
    public class SignInAppServiceEvent : PubSubEvent { }

    /// <summary>
    /// This is used to communicate from the App Services that the user has been signed out
    /// </summary>
    public class SignedOutEvent : PubSubEvent { }

    /// <summary>
    /// This is used to communicate from the Login Menu that the menu should be displayed
    /// </summary>
    public class LoginMenuDisplayEvent : PubSubEvent { }

    /// <summary>
    /// This is used to communicate that the trueLoginStatus should be updated
    /// </summary>
    public class AppServiceLoginStatusUpdateEvent : PubSubEvent<bool> { }

    // Onboarding publish-subscribe events

    public class ToggleOnboardingGamerHandleSaveStatus : PubSubEvent<bool> { }

    public class InitiateOnboardingGamerHandleSave : PubSubEvent { }

    public class ToggleOnbardingSpinnerOff : PubSubEvent { }

    // SignOut Modal Event
    public class ModalSignOutEvent : PubSubEvent { }
    /// <summary>
    /// Neither modal event carries a payload; subscribers react to the publish alone.
    /// </summary>
    public class ModalCloseEvent : PubSubEvent { }
}
