using Prism.Events;
using IXVEVO.UnifiedLogin.ViewModels;

namespace IXVEVO.UnifiedLogin.Events
{
    #region UnifiedLoginCompletedEvent Payload

    /// <summary>
    /// Payload for the Unified Login's UnifiedLoginCompletedEvent
    /// </summary>
    public class UnifiedLoginCompletedEventyPayload
    {
        /// <summary>
        /// The name of the control that initiated Unified Login
        /// </summary>
        public string InitiatingControl { get; set; }

        /// <summary>
        /// Did the login succeed?
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// The account information from the login or null when the user cancels login
        /// </summary>
        public Utilities.AccountInfo Account { get; set; }
    }
    #endregion

    #region Unified Login Events

    /// <summary>
    /// Event indication that the user has requested to login.
    /// </summary>
    public class UnifiedLoginStartLoginDialogEvent : PubSubEvent { }

    /// <summary>
    /// Event that is used to announce the Unified login dialog is being displayed
    /// </summary>
    public class UnifiedLoginViewedEvent : PubSubEvent { }

    /// <summary>
    /// Event that is used to announce the Unified login process has been started
    /// </summary>
    public class UnifiedLoginStartedEvent : PubSubEvent { }

    /// <summary>
    /// Event that can be need to dismiss Unified Login - a way for a control to stops a current Unified Login dialog.
    /// </summary>
    public class UnifiedLoginDismissLoginEvent : PubSubEvent { }

    /// <summary>
    /// Event used to announce the login or unified login completion
    /// </summary>
    public class UnifiedLoginCompletedEvent : PubSubEvent<UnifiedLoginCompletedEventyPayload> { }

    /// <summary>
    /// Event used to trigger SignOut
    /// </summary>
    public class UnifiedLoginSignOutEvent : PubSubEvent { }

    /// <summary>
    /// Event used to trigger Logout logic that does the cleanup when logging out
    /// </summary>
    public class UnifiedLogoutCompletedEvent : PubSubEvent<bool> { }

    /// <summary>
    /// These events have no payload. Prism's EventAggregator keys events by type, so renaming or
    /// moving a class detaches every subscriber that names it.
    /// </summary>
    public class UnifiedLaunchAccountManagementEvent: PubSubEvent { }

    public class AvatarImageChangedUnified : PubSubEvent<string> { }

    /// <summary>
    /// A nullable payload gives three states; subscribers must handle null as well as true and
    /// false.
    /// </summary>
    public class TransitionModalStateChangedEvent : PubSubEvent<bool?> { }

    public class UnifiedLoginAppFilesCreated : PubSubEvent { }
    /// <summary>
    /// The payload is the updated AccountInfo.
    /// </summary>
    public class UserProfileUpdatedEvent : PubSubEvent<Utilities.AccountInfo> { }

    // Avatar Page
    public class SelectedAvatarImageChangedEventUnified : PubSubEvent<string> { }

    public class ChooseAvatarChangeSaveEnabledEventUnified : PubSubEvent<bool> { }

    public class GetCurrentAvatarNameUnified : PubSubEvent<string> { }

    public class CloseAvatarModalUnified : PubSubEvent { }

    public class BroadcastSavedAvatarImageName : PubSubEvent<string> { }

    public class OpenOnboardingDialogUnified : PubSubEvent { }

    public class UnifiedGamerHandleSuggestionsReturned : PubSubEvent<GamerHandlerSuggestionsResponse> { }

    public class CloseOnboardingModalUnified : PubSubEvent { }

    public class UnifiedOnboardingModalClosedWithSave : PubSubEvent<bool> { }

    public class UnifiedAppServiceAccountUpdateEvent : PubSubEvent { }

    // Friends List publish-subscribe events

    public class FriendsListRequestCountChange : PubSubEvent<int> { }
    /// <summary>
    /// This one event carries both pin states and visibility states.
    /// </summary>
    public class FriendsStateChange : PubSubEvent<FriendsState> { }
    public class FriendsShowLoadingSpinner : PubSubEvent<bool> { }

    /// <summary>
    /// The payload type is nested in a view model, so this events file depends on the ViewModels
    /// namespace.
    /// </summary>
    public class FriendsSearchResultsReturned : PubSubEvent<FriendsSearchResultsViewModel.SearchResultsResponse> { }

    /// <summary>
    /// The string payload is the banner text; OpenFriendsErrorBanner carries no text.
    /// </summary>
    public class SetFriendsErrorBannerTextAndOpen : PubSubEvent<string> { }
    public class OpenFriendsErrorBanner : PubSubEvent { }
    public class CloseFriendsErrorBanner : PubSubEvent { }

    public class CloseFriendsWidget : PubSubEvent { }
    #endregion
}
