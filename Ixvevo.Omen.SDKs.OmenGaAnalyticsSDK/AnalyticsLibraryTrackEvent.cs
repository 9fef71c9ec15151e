/*
 * Turns user actions from the account, streaming, games, profile, rewards, home page and gallery
 * screens into analytics calls on a shared AnalyticsLibrary that is created lazily. Most public
 * methods make a new GUID string as the event id, set any custom dimensions under that id, and
 * then await TrackEvent, TrackTiming or TrackView with the same id, so the dimensions are set
 * before the call they belong to. The private TrackEvent overload turns enum categories and
 * actions into their names and hands them to the string overload, which forwards everything to the
 * library. Several methods also read or change state kept on the library, such as CurrentView,
 * StreamProcessName, StreamStarted, StopButtonPressed and the device-state map. Because of that,
 * the order in which callers report actions changes the labels and dimensions of later events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    /// <summary>
    /// Its only field is the lazy library reference. Every value read or changed between calls,
    /// such as the current view, the stream flags or the pairing states, lives on AnalyticsLibrary
    /// and is shared with anything else that uses that instance.
    /// </summary>
    public class AnalyticsLibraryTrackEvent
    {
        /// <summary>
        /// Used for tracking specific user events. It is designed for events that are not page or screen views, enabling easy management of specific user interactions or actions.
        /// </summary>
        private readonly Lazy<AnalyticsLibrary> _analyticsLibrary;

        /// <summary>
        /// Only stores the Lazy wrapper and does not read Value, so the library instance is created
        /// when the first tracking method runs, not when this tracker is built.
        /// </summary>
        public AnalyticsLibraryTrackEvent(Lazy<AnalyticsLibrary> analyticsLibrary)
        {
            _analyticsLibrary = analyticsLibrary;
        }

        public async Task AccountInfoUpdate(string error = "")
        {
            // A null or empty error gives the plain success label. Any other text gives the error
            // name, a colon and the text: error "timeout" gives "error: timeout". The sign-in and
            // update methods below put a space on both sides of the colon instead.
            string label = string.IsNullOrEmpty(error) ? AnalyticsLibraryEnums.EventLabelNames.success.ToString() : $"{AnalyticsLibraryEnums.EventLabelNames.error}: {error}";
            // Each call makes a new GUID string, so every event gets its own id. Methods that set
            // dimensions pass this same id to the setters and then to TrackEvent.
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.Save, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GamerTagUpdate()
        {
            string eventId = Guid.NewGuid().ToString();
            // The gamer-tag save sends no detail, so the label is the fixed text "NA".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SetGamerHandle, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountSettings(AnalyticsLibraryEnums.EventActionNames action, AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.On,
            string device = "", long value = -1, AnalyticsLibraryEnums.EventLabelNames role = AnalyticsLibraryEnums.EventLabelNames.Client, string clientId = "",
            string hostId = "", string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();

            // Removal actions carry host, client and source-role dimensions. An empty hostId or
            // clientId falls back to the library's IsenHostID or IsenClientID.
            if (action == AnalyticsLibraryEnums.EventActionNames.Removed || action == AnalyticsLibraryEnums.EventActionNames.RemovedByHost)
            {
                SetHostIdCustomDimension(eventId, string.IsNullOrEmpty(hostId) ? _analyticsLibrary.Value.IsenHostID : hostId);
                SetClientIdCustomDimension(eventId, string.IsNullOrEmpty(clientId) ? _analyticsLibrary.Value.IsenClientID : clientId);
                SetPayloadSourceRoleCustomDimension(eventId, role.ToString());
            }
            else if (IsHostRole() && action == AnalyticsLibraryEnums.EventActionNames.TipClicked)
            {
                action = AnalyticsLibraryEnums.EventActionNames.TooltipsDisplayed;
            }

            // SelectHost always sends the label's enum name; any other action sends the device
            // text when there is one. For example, action SelectHost with device "PC1" sends the
            // label name, while any other action with device "PC1" sends "PC1".
            string labelValue = action == AnalyticsLibraryEnums.EventActionNames.SelectHost || string.IsNullOrEmpty(device) ? label.ToString() : device;

            // The default value of -1 means no value was given; it and any other negative number
            // are sent as 0.
            if (value < 0)
            {
                value = 0;
            }

            // The module dimension defaults to "GameStream" and is set under the same id just
            // before the event is sent.
            SetModuleCustomDimension(eventId, moduleName);

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Settings, action, labelValue, value).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountSignUpOrIn(AnalyticsLibraryEnums.EventActionNames action = AnalyticsLibraryEnums.EventActionNames.SignInResponse,
            AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.success, bool autoSignIn = false, string moduleName = "NA",
            string errorMessage = "")
        {
            string eventId = Guid.NewGuid().ToString();

            // The AutoSignIn dimension, "Yes" or "No", is set only for sign-in attempts and
            // responses; sign-up and other actions leave it unset.
            if (action == AnalyticsLibraryEnums.EventActionNames.SignInAttempt || action == AnalyticsLibraryEnums.EventActionNames.SignInResponse)
            {
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.AutoSignIn, autoSignIn ? "Yes" : "No");
            }

            // The logged-in dimension becomes "True" for a successful sign-in response and for
            // every sign-up response, whatever its label.
            if ((label == AnalyticsLibraryEnums.EventLabelNames.success && action == AnalyticsLibraryEnums.EventActionNames.SignInResponse) || action == AnalyticsLibraryEnums.EventActionNames.SignUpResponse)
            {
                SetLoggedInCustomDimension(eventId, true);
            }

            // Equals is called on errorMessage, so a null value throws here. Label error with
            // errorMessage "timeout" gives "error : timeout"; an empty message gives just "error".
            string unsuccessfulError = errorMessage.Equals("") ? label.ToString() : $"{label} : {errorMessage}";
            // A success label ignores errorMessage, so any text passed with success is dropped.
            string labelValue = label == AnalyticsLibraryEnums.EventLabelNames.success ? label.ToString() : unsuccessfulError;

            SetModuleCustomDimension(eventId, moduleName);
            // Only SignInResponse and SignUpResponse carry the built label; attempts and other
            // actions always send "NA".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, action,
                             action == AnalyticsLibraryEnums.EventActionNames.SignInResponse || action == AnalyticsLibraryEnums.EventActionNames.SignUpResponse ? labelValue : "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackSiginModalInitiated(AnalyticsLibraryEnums.EventActionNames action = AnalyticsLibraryEnums.EventActionNames.UserIconClicked)
        {
            // The action defaults to UserIconClicked; the label is always "NA".
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, action, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountUpdateAnalytics(AnalyticsLibraryEnums.EventLabelNames label, string errorMessage = "")
        {
            // A non-empty message gets a " : " prefix, so "timeout" becomes " : timeout" and an
            // empty message stays empty.
            errorMessage = errorMessage == "" ? errorMessage : " : " + errorMessage;
            string eventId = Guid.NewGuid().ToString();
            // The message is added only to the error label, giving for example "error : timeout".
            // Every other label sends just its enum name and drops errorMessage.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.Save,
                             label == AnalyticsLibraryEnums.EventLabelNames.error ? label.ToString() + errorMessage : label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ChangePasswordButtonClickedAnalytics()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.ChangePassword, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountSignOutClicked(AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.success)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignOut, label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task DropdownLogoutSignOutAttempt()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignOutAttempt,
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountSignUpAttemptReturningOrNew(bool IsFirstTimeUser)  // determines whether it's a new user or an existing user
        {
            // The event value holds the user type: 1 for a first-time user and 2 for a returning
            // one.
            string eventId = Guid.NewGuid().ToString();

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignUpAttempt, "NA",
                IsFirstTimeUser ? 1 : 2).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AccountSignInAttemptReturningOrNew(bool IsFirstTimeUser)  // determines whether it's a new user or an existing user
        {
            string eventId = Guid.NewGuid().ToString();

            // Uses the same 1 or 2 value as the sign-up attempt, under the SignInAttempt action.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignInAttempt, "NA",
                IsFirstTimeUser ? 1 : 2).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ManageAccountClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.ManageAccount,
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AppRatingFiveStarRatingSelected(AnalyticsLibraryEnums.EventLabelNames label)
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is the enum name of the rating choice the caller passes.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.AppRating, AnalyticsLibraryEnums.EventActionNames.FiveStarRatingSelected,
                             label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task SignOut(string analyticsData)
        {
            string eventId = Guid.NewGuid().ToString();
            // The match is exact and case sensitive: only "success" sets the logged-in dimension
            // to "False", and a null analyticsData throws. The same text is then sent as the
            // label.
            if (analyticsData.Equals("success"))
            {
                SetLoggedInCustomDimension(eventId, false);
            }
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignOut, analyticsData).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task AppRatingHowDoYouFeel(bool missedMark)
        {
            // A sentiment of true is sent as "MissedMark", and false as "OnTarget".
            var labelName = missedMark ? "MissedMark" : "OnTarget";
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.AppRating, AnalyticsLibraryEnums.EventActionNames.SentimentSelected, labelName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task HPIDSignInPromptClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignInPromptClicked,
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task CloudProfileSyncToggle(bool cloudProfileSync)
        {
            // The toggle state is sent as the ON or OFF enum name.
            AnalyticsLibraryEnums.EventLabelNames label = cloudProfileSync ? AnalyticsLibraryEnums.EventLabelNames.ON : AnalyticsLibraryEnums.EventLabelNames.OFF;
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.ToggleCloudProfileSync,
                             label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task HPIDSignInCancelClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SignInCancel,
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ContinueFromClientLogin(string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            // The module defaults to "GameStream" when the caller gives none.
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Common, AnalyticsLibraryEnums.EventActionNames.Continue,
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task FeedbackClick()
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is the library's CurrentView at the moment of the click. It reflects the
            // last view set by SetCurrentViewAndTrackView or TrackView.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Feedback, AnalyticsLibraryEnums.EventActionNames.FeedbackClicked,
                             _analyticsLibrary.Value.CurrentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameCoachingClick(string moduleName = "GameCoaching")
        {
            string eventId = Guid.NewGuid().ToString();
            // Only the module dimension follows moduleName; the label is always the literal
            // "GameCoaching".
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.NAV,
                AnalyticsLibraryEnums.EventActionNames.LaunchModule, "GameCoaching").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GamePlayCommands(AnalyticsLibraryEnums.EventActionNames action, AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.success,
            string appTitle = "", string moduleName = "GameStream")
        {
            // Any exception thrown here, whether from the stream dimension setup or from
            // TrackEvent, is logged by its message and not rethrown, so the caller's task still
            // completes normally.
            try
            {
                string eventId = Guid.NewGuid().ToString();
                // StreamStarted and StreamEnd each add extra dimensions under this id and change
                // the library's StreamStarted flag before the event is sent.
                if (action == AnalyticsLibraryEnums.EventActionNames.StreamStarted)
                {
                    StreamStarted(eventId);
                }
                if (action == AnalyticsLibraryEnums.EventActionNames.StreamEnd)
                {
                    StreamEnded(label, eventId);
                }
                // A non-empty appTitle only picks the branch; the label sent is the library's
                // StreamProcessName. For example, after LaunchpadCommands(LaunchApp, appTitle:
                // "Game A"), a call here with any non-empty appTitle sends "Game A".
                string labelValue = string.IsNullOrEmpty(appTitle) ? label.ToString() : _analyticsLibrary.Value.StreamProcessName;
                SetModuleCustomDimension(eventId, moduleName);
                await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.GamePlay, action, labelValue).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exp)
            {
                // Only the exception message goes to the event source; the stack trace and
                // exception type are not passed on.
                _analyticsLibrary.Value.EventSource.Error(exp.Message);
                // Replaces log_.Error for isolation purpose. Message - mandatory
            }
        }

        public async Task GamePlayCommandStreamInitiated(string label)
        {
            try
            {
                string eventId = Guid.NewGuid().ToString();
                // A null or empty label is replaced with the RemoteDesktop enum name.
                label = string.IsNullOrEmpty(label) ? AnalyticsLibraryEnums.EventLabelNames.RemoteDesktop.ToString() : label;
                // The module is fixed to "GameStream"; this method takes no moduleName.
                SetModuleCustomDimension(eventId, "GameStream");
                await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.GamePlay,
                                 AnalyticsLibraryEnums.EventActionNames.StreamInitiated, label);
            }
            catch (Exception exp)
            {
                _analyticsLibrary.Value.EventSource.Error(exp.Message);
                // Replaces log_.Error for isolation purpose. Message - mandatory
            }
        }

        public async Task GamePlayCommandStreamStartFailed(int error)
        {
            try
            {
                // A negative code is sent as its number, so -5 gives "-5". Zero and positive codes
                // all send the same fixed connection message.
                string errorValue = error < 0 ? error.ToString() : "Unable to connect to remote play servers. Please try again later.";
                string eventId = Guid.NewGuid().ToString();
                SetModuleCustomDimension(eventId, "GameStream");
                await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.GamePlay, AnalyticsLibraryEnums.EventActionNames.StreamStartFailed,
                                 errorValue).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception exp)
            {
                _analyticsLibrary.Value.EventSource.Error(exp.Message);
                // Replaces log_.Error for isolation purpose. Message - mandatory
            }
        }

        public async Task GamePlayTimingTrack(uint trackingTimeMilliseconds, string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            // The label comes from the library's IsenFullScreen flag at the moment the timing is
            // reported.
            string label = _analyticsLibrary.Value.IsenFullScreen ? "Fullscreen_On" : "Fullscreen_Off";
            SetModuleCustomDimension(eventId, moduleName);
            // Sent as a timing, not an event, with literal category and action strings. The
            // duration is passed in milliseconds as an unsigned value.
            await TrackTiming(eventId, "GamePlay", "GameDuration",
                              label, trackingTimeMilliseconds).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ParsecErrorCode(int errorCode, string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            // The code is written in decimal, so -3 becomes "-3" and 42 becomes "42".
            string value = string.Format("{0}", errorCode);
            SetModuleCustomDimension(eventId, moduleName);
            // The string TrackEvent overload is used, so the enum names are converted here rather
            // than in the enum overload.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.GamePlay.ToString(),
                             AnalyticsLibraryEnums.EventActionNames.StreamError.ToString(), value).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameStreamClick(string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            // The label is the GameStream enum name, even when moduleName is something else.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.NAV,
                AnalyticsLibraryEnums.EventActionNames.LaunchModule, AnalyticsLibraryEnums.EventLabelNames.GameStream.ToString())
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Static, so it needs no library instance. Names containing either module substring become
        /// "GameStream", and all other names pass through unchanged. The set
        /// {"IsenClientModuleModule", "Rewards"} gives "GameStream" and "Rewards" joined by ", ",
        /// in the set's enumeration order. A set holding both module names gives "GameStream,
        /// GameStream".
        /// </summary>
        public static string GetModulesListAsString(HashSet<string> moduleList)
        {
            // If multiple loaded, we want to have gamestream shown.
            return string.Join(", ", moduleList.Select(module => module.Contains("IsenClientModuleModule") || module.Contains("IsenHostModuleModule") ? "GameStream" : module));
        }

        public async Task HelpClick()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Help, AnalyticsLibraryEnums.EventActionNames.HelpClicked,
                             _analyticsLibrary.Value.CurrentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task LaunchpadCommands(AnalyticsLibraryEnums.EventActionNames action, AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.success,
            string appTitle = "", string moduleName = "GameStream")
        {
            //Updates last launched for app or remote desktop
            if (action == AnalyticsLibraryEnums.EventActionNames.LaunchApp)
            {
                // Later GamePlayCommands calls with an appTitle read StreamProcessName as their
                // label. Actions other than these two leave it unchanged.
                _analyticsLibrary.Value.StreamProcessName = appTitle;
            }
            else if (action == AnalyticsLibraryEnums.EventActionNames.RemoteDesktop)
            {
                // For remote desktop, the stored name is the RemoteDesktop action's enum name, not
                // appTitle.
                _analyticsLibrary.Value.StreamProcessName = AnalyticsLibraryEnums.EventActionNames.RemoteDesktop.ToString();
            }

            string eventId = Guid.NewGuid().ToString();
            // A non-empty appTitle becomes the label; otherwise the label's enum name is sent. For
            // example, LaunchApp with "Game A" sends "Game A".
            string labelValue = string.IsNullOrEmpty(appTitle) ? label.ToString() : appTitle;
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Launchpad, action, labelValue).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task LetsGetStartedVP3(string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            // The label is the view current when the user starts, read from the library's
            // CurrentView.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Common, AnalyticsLibraryEnums.EventActionNames.GetStarted,
                             _analyticsLibrary.Value.CurrentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackConnectionState(AnalyticsLibraryEnums.EventLabelNames label = AnalyticsLibraryEnums.EventLabelNames.success,
            AnalyticsLibraryEnums.EventLabelNames role = AnalyticsLibraryEnums.EventLabelNames.Client, string clientId = "", string hostId = "",
            string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();

            // This method sets the host, client and source-role dimensions on every call, while
            // AccountSettings sets them only for removals. Empty ids fall back to the library's
            // stored ones.
            SetHostIdCustomDimension(eventId, string.IsNullOrEmpty(hostId) ? _analyticsLibrary.Value.IsenHostID : hostId);
            SetClientIdCustomDimension(eventId, string.IsNullOrEmpty(clientId) ? _analyticsLibrary.Value.IsenClientID : clientId);
            SetPayloadSourceRoleCustomDimension(eventId, role.ToString());
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Connection, AnalyticsLibraryEnums.EventActionNames.ConnectHostResult,
                             label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesAddGames()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.AddGamesPlusIconClicked, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesDeleteGame(string gameName)
        {
            // First records the launcher view: SetCurrentViewAndTrackView sets CurrentView and
            // sends a view under its own id. The removal event then follows under a separate id.
            await SetCurrentViewAndTrackView("MyGames", "/MyGamesLauncher").ConfigureAwait(continueOnCapturedContext: false);

            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.RemoveGame, gameName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesAddGamesCancel(bool gameSelected)
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is always the literal "success".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.CancelAddGames, "success").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesAddGamesConfrim(bool gameSelected)
        {
            // A confirm with games selected sends "success"; a confirm with none selected sends
            // "No_games_selected".
            var label = gameSelected ? "success" : "No_games_selected";
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.AddGamesButtonClicked, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesAddGameToLauncher(string gameName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.GamesAdded, gameName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesAddGameToFavorites()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.AddGameToFavorites, "success").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesClickGameTimeTab()
        {
            // The game-time view is set and tracked first, as in MyGamesDeleteGame, before the tab
            // event is sent.
            await SetCurrentViewAndTrackView("MyGames", "/MyGamesGameTime").ConfigureAwait(continueOnCapturedContext: false);

            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.SelectViewGameTimeTab, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesClickLauncherTab()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.SelectViewLauncherTab, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesGameTimeTabView(string view)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.SelectGameTimeView, view).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesClick()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.Launch, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesLaunchGame(bool errorWhileLaunching, string error, string gameName)
        {
            // Picks the error text when launching failed and the game name otherwise. A null in
            // the chosen value becomes an empty label.
            string label = errorWhileLaunching ? error ?? "" : gameName ?? "";
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.LaunchGame, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesRemoveGameFromFavorites()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.RemoveGameFromFavorites, "success").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesSearchUsed()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.SearchUsed, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameopediaGameNotFound(string label)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.GameopediaGameNotFound, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameopediaDataMissing(string label)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.GameopediaDataMissing, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameopediaArtworkDownloadTime(long value)
        {
            string eventId = Guid.NewGuid().ToString();

            // The download time goes in the event value. The artwork label is an enum name, while
            // screenshots below use the literal "screenshots".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.GameopediaDownloadTime,
                             AnalyticsLibraryEnums.EventLabelNames.artwork.ToString(), value).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GameopediaScreenshotDownloadTime(long value)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.GameopediaDownloadTime, "screenshots", value).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task BrowseButtonClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.BrowseButtonClicked, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task BrowseCancelled()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.BrowseCancelButtonClicked, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task BrowseOkButtonClicked(string label)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.BrowseOKButtonClicked, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesRewardsTrophyClicked(string gameName)
        {
            string eventId = Guid.NewGuid().ToString();
            // Sets the module dimension to "MyGames" before sending the challenge view.
            SetModuleCustomDimension(eventId, "MyGames");
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, AnalyticsLibraryEnums.EventActionNames.ViewChallenges, gameName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task PrivacyConsentChanged(AnalyticsLibraryEnums.EventActionNames action, string label)
        {
            string eventId = Guid.NewGuid().ToString();

            // The caller chooses both the consent action and its label; this method only adds the
            // Consent category.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Consent, action, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task PrivacyLinkOrLearnMoreClicked(AnalyticsLibraryEnums.EventActionNames action)
        {
            string eventId = Guid.NewGuid().ToString();

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Consent, action, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task PrivacyDoneButtonClicked(int action)
        {
            string eventId = Guid.NewGuid().ToString();

            // The int is sent as the action name in decimal, so 3 gives action "3". The category
            // uses the Privacy enum name.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Privacy.ToString(), action.ToString(),
                             "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task MyGamesToggleTrackGameTime(bool track)
        {
            string eventId = Guid.NewGuid().ToString();
            // A tracking state of true sends ChangeTrackGameOn, and false sends
            // ChangeTrackGameOff; the label is always success.
            AnalyticsLibraryEnums.EventActionNames action = track ? AnalyticsLibraryEnums.EventActionNames.ChangeTrackGameOn : AnalyticsLibraryEnums.EventActionNames.ChangeTrackGameOff;
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.MyGames, action,
                             AnalyticsLibraryEnums.EventLabelNames.success.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task PairingStatus(AnalyticsLibraryEnums.EventActionNames streamStatus, AnalyticsLibraryEnums.EventLabelNames role = AnalyticsLibraryEnums.EventLabelNames.Client,
            string clientId = "", string hostId = "", AnalyticsLibraryEnums.EventLabelNames retType = AnalyticsLibraryEnums.EventLabelNames.success, string moduleName = "GameStream")
        {
            // Empty ids fall back to the library's stored ones. The filled-in values are used both
            // for the state key and for the dimensions.
            hostId = string.IsNullOrEmpty(hostId) ? _analyticsLibrary.Value.IsenHostID : hostId;
            clientId = string.IsNullOrEmpty(clientId) ? _analyticsLibrary.Value.IsenClientID : clientId;

            // Stays false unless this call added or changed the stored state, so repeat reports of
            // the same state send nothing.
            bool trackingNow = false;
            try
            {
                // One state is kept per client and host pair; client "c1" with host "h1" gives the
                // key "c1_h1".
                string hashKey = clientId + "_" + hostId;
                // Compares the stored state of this pair with the new one. When they are equal
                // nothing changes and no event is sent.
                if (_analyticsLibrary.Value._deviceStateAnalytics.TryGetValue(hashKey, out var enumResult))
                {
                    // Get result oppose to enum passed.

                    if (enumResult != streamStatus)
                    {
                        // TryUpdate replaces the state only if it still equals the value just
                        // read. When two calls race, only the one whose update succeeds sends the
                        // event.
                        if (_analyticsLibrary.Value._deviceStateAnalytics.TryUpdate(hashKey, streamStatus, enumResult))
                        {
                            // Update previous state to new state
                            trackingNow = true;
                        }
                    }
                }
                else
                {
                    // TryAdd fails if another call added the same key first, so only one of two
                    // racing first reports is sent.
                    if (_analyticsLibrary.Value._deviceStateAnalytics.TryAdd(hashKey, streamStatus))
                    {
                        trackingNow = true; // We only want first time to track,because we have checked , its updated above.
                    }
                }
            }
            catch (Exception exp)
            {
                // Every call that can throw comes before trackingNow is set to true, so after a
                // logged exception no event is sent.
                _analyticsLibrary.Value.EventSource.Error(exp.Message);
            }

            // For one pair, the reports A, A, B send events for the first A and for B only; the
            // second A matches the stored state.
            if (trackingNow)
            {
                string eventId = Guid.NewGuid().ToString();
                // EventRole comes from the role argument, while PayloadSourceRole below comes from
                // the library's CurrentRole, so the two can differ.
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.EventRole, role.ToString());
                SetHostIdCustomDimension(eventId, hostId);
                SetClientIdCustomDimension(eventId, clientId);
                SetPayloadSourceRoleCustomDimension(eventId, _analyticsLibrary.Value.CurrentRole);
                SetModuleCustomDimension(eventId, moduleName);

                await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.PairingStatus, streamStatus,
                    retType.ToString()).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public async Task PrivacyClick(string moduleName = "/Shell")
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is the current view. No module dimension is set, so moduleName is not
            // read.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Privacy, AnalyticsLibraryEnums.EventActionNames.PrivacyClicked,
                             _analyticsLibrary.Value.CurrentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileChangeAuto(string gameName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Background_Profiles, AnalyticsLibraryEnums.EventActionNames.AutoChangeProfile, gameName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileChangeFromPrimeBar()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.ChangeProfile, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileEditorAddGame(string gameName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.AssignGameToProfile, gameName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileEditorSaveClick(AnalyticsLibraryEnums.EventActionNames eventAction, int numGamesAdded)
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is the count as text, so 3 added games give "3".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, eventAction, numGamesAdded.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileManagerDeleteProfile(bool wasDeleted)
        {
            string eventId = Guid.NewGuid().ToString();
            // A deletion sends success, and one that did not happen sends failure.
            AnalyticsLibraryEnums.EventLabelNames label = wasDeleted ? AnalyticsLibraryEnums.EventLabelNames.success : AnalyticsLibraryEnums.EventLabelNames.failure;
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.DeleteProfile, label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileManagerLoadIconClick(string callingModule)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.Launch, callingModule).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileModeChangeToAuto(bool success)
        {
            string eventId = Guid.NewGuid().ToString();
            // A failed switch to auto sends the error label, not failure as in profile deletion.
            AnalyticsLibraryEnums.EventLabelNames label = success ? AnalyticsLibraryEnums.EventLabelNames.success : AnalyticsLibraryEnums.EventLabelNames.error;
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.ChangeToAutoMode, label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task ProfileModeChangeToManual()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Profiles, AnalyticsLibraryEnums.EventActionNames.ChangeToManualMode, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task RewardsClick(string moduleName = "Rewards", bool? isLoggedIn = null)
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);

            if (isLoggedIn != null)
            {
                // The logged-in dimension is set only when the caller knows the state; null leaves
                // it unset.
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.IsLoggedIn, isLoggedIn.Value ? "True" : "False");
            }

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.NAV, AnalyticsLibraryEnums.EventActionNames.LaunchModule, "Rewards").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task SetCurrentViewAndTrackView(string moduleName, string currentView)
        {
            // Both checks run before anything changes, so invalid input throws ArgumentException
            // with CurrentView untouched and nothing sent. Callers such as MyGamesDeleteGame do
            // not catch it, so their own event is skipped as well.
            if (string.IsNullOrEmpty(moduleName))
            {
                throw new ArgumentException("Invalid Module.", nameof(moduleName));
            }
            if (string.IsNullOrEmpty(currentView))
            {
                throw new ArgumentException("Invalid View.", nameof(currentView));
            }
            // CurrentView is updated before the view is sent, so later Help, Feedback, Privacy and
            // GetStarted labels report this view.
            _analyticsLibrary.Value.CurrentView = currentView;
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            await TrackViewInternal(eventId, currentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task SetupPC(AnalyticsLibraryEnums.EventLabelNames role, string moduleName = "GameStream")
        {
            string eventId = Guid.NewGuid().ToString();
            string label = role.ToString();
            // Setup happens before any pairing, so the host and client dimensions are the literal
            // "NA", and the role name is both the source role and the label.
            SetHostIdCustomDimension(eventId, "NA");
            SetClientIdCustomDimension(eventId, "NA");
            SetPayloadSourceRoleCustomDimension(eventId, label);
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Setup, AnalyticsLibraryEnums.EventActionNames.Launch, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public void TrackAllModules(string eventId)
        {
            // string.Join with a single string returns it unchanged, so txt is exactly the list
            // from GetModulesListAsString for the set returned by GetTotalModulesCopy.
            var txt = string.Join(", ", GetModulesListAsString(_analyticsLibrary.Value.GetTotalModulesCopy()));
            // Only sets a dimension and sends nothing, so it matters only for an event later
            // tracked under the same eventId.
            _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.ModuleAvailabilityTag, txt, true);
        }

        public async Task TrackHomeClicked(AnalyticsLibraryEnums.EventActionNames click, string moduleName = "/Shell")
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            // The label is the NA enum name, and the module dimension defaults to "/Shell".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.WindowsButton, click,
                             AnalyticsLibraryEnums.EventActionNames.NA.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackHamburgerIconClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.HamburgerIconClicked, AnalyticsLibraryEnums.EventActionNames.NA.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackNotificationsIconClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Notifications, AnalyticsLibraryEnums.EventActionNames.NotificationsIconClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackHomeIconClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.HomeIconClicked, AnalyticsLibraryEnums.EventActionNames.NA.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackHomeMenuClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.HomeMenuClicked, AnalyticsLibraryEnums.EventActionNames.NA.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackHeroCardLoaded(string cardContentName, long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            // The load time goes in the event value and the card content name is the label; the
            // other card-loaded methods follow the same pattern.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.HeroCardLoaded, cardContentName, loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackDynamicCardLoaded(string cardContentName, long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.DynamicCardLoaded, cardContentName, loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyStuffCardLoaded(string cardContentName, long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyStuffCardLoaded, cardContentName, loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyStuffAllCardsLoaded(long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            // An all-cards event has no single card, so the label is the NA name and only the load
            // time varies.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyStuff_AllCardsLoaded, AnalyticsLibraryEnums.EventActionNames.NA.ToString(), loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyGearCardLoaded(string cardContentName, long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyGearCardLoaded, cardContentName, loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyGearAllCardsLoaded(long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyGear_AllCardsLoaded, AnalyticsLibraryEnums.EventActionNames.NA.ToString(), loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackPromoCardLoaded(string cardContentName, long loadTime)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.PartnerPromoContentLoaded, cardContentName, loadTime).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackHeroCardClicked(string cardContentName, bool? isLoggedIn)
        {
            string eventId = Guid.NewGuid().ToString();

            // Like RewardsClick, the logged-in dimension is set only when isLoggedIn has a value;
            // the other card-click methods repeat this.
            if (isLoggedIn != null)
            {
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.IsLoggedIn, isLoggedIn.Value ? "True" : "False");
            }

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.HeroCardClicked, cardContentName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackDynamicCardClicked(string cardContentName, bool? isLoggedIn)
        {
            string eventId = Guid.NewGuid().ToString();

            if (isLoggedIn != null)
            {
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.IsLoggedIn, isLoggedIn.Value ? "True" : "False");
            }

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.DynamicCardClicked, cardContentName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyStuffCardClicked(string moduleName, bool? isLoggedIn)
        {
            string eventId = Guid.NewGuid().ToString();

            if (isLoggedIn != null)
            {
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.IsLoggedIn, isLoggedIn.Value ? "True" : "False");
            }

            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyStuffCardClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackInstallMenuClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.InstallMenuItemClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackInstallButtonClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.InstallButtonClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackInstallNavClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.InstallNavClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackJoinNowClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.JoinNowButtonClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRemoveOfferClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.RemoveOfferButtonClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackLearnMoreClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.LearnMoreMenuItemClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackUninstallMenuClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.UninstallMenuItemClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackUninstallConfirmClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.UninstallConfirmationClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMyGearCardClicked(string moduleName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MyGearCardClicked, moduleName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackMinimizeHomeSectionClicked(string label)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.HomePage, AnalyticsLibraryEnums.EventActionNames.MinimizeClicked, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackNotificationListItem(string notificationTitle)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Notifications, AnalyticsLibraryEnums.EventActionNames.NotificationLoaded, notificationTitle).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackNotificationClicked(string notificationTitle)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Notifications, AnalyticsLibraryEnums.EventActionNames.NotificationClicked, notificationTitle).ConfigureAwait(continueOnCapturedContext: false);
        }

        public void TrackLoadedModules(string trackId)
        {
            // Same as TrackAllModules, but reads the loaded-module set and writes the
            // ModuleLoadedTag dimension.
            var txt = string.Join(", ", GetModulesListAsString(_analyticsLibrary.Value.GetLoadedModulesCopy()));
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.ModuleLoadedTag, txt, true);
        }

        public async Task TrackMobalyticsAction(bool isSuccess, AnalyticsLibraryEnums.EventActionNames action, string version = "",
            string moduleName = "GameCoaching")
        {
            string eventId = Guid.NewGuid().ToString();
            // A true result is sent as the "success" label, and false as "error".
            string label = isSuccess ? "success" : "error";

            // The version dimension is set only when a version is given; an empty string leaves it
            // unset.
            if (!string.IsNullOrEmpty(version))
            {
                _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.MobalyticsVersion, version);
            }
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.GameCoaching, action, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsChallengeStateChange(string challengeName, AnalyticsLibraryEnums.EventActionNames action, string moduleName = "Rewards")
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, action, challengeName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsConsentChange(AnalyticsLibraryEnums.EventActionNames action, bool isConsentGiven)
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, "Rewards");
            // Consent is sent as the label "Yes" or "No" under the caller's action.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, action, isConsentGiven ? "Yes" : "No").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsDashboardViewChange(string view, AnalyticsLibraryEnums.EventActionNames action)
        {
            // The view is set and tracked before the action event. An empty view makes
            // SetCurrentViewAndTrackView throw, and then no action event is sent.
            await SetCurrentViewAndTrackView("Rewards", view).ConfigureAwait(continueOnCapturedContext: false);

            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, "Rewards");
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, action, AnalyticsLibraryEnums.EventActionNames.NA.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsDateOfBirthProvided(bool isValidAge)
        {
            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, "Rewards");
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, AnalyticsLibraryEnums.EventActionNames.DateOfBirthProvided, isValidAge ? AnalyticsLibraryEnums.EventLabelNames.success.ToString() : AnalyticsLibraryEnums.EventLabelNames.error.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsJoinChallengeResponse(bool challengeJoinedHasErrorResult, string challengeName, int errorCode = 0)
        {
            // Tracks either the joined view or the error view first, depending on the flag. Each
            // of the two calls gets its own id.
            await SetCurrentViewAndTrackView("Rewards", challengeJoinedHasErrorResult ? AnalyticsLibraryConstants.RewardsChallengeJoinedErrorView : AnalyticsLibraryConstants.RewardsChallengeJoinedView).ConfigureAwait(continueOnCapturedContext: false);

            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, "Rewards");

            // A zero errorCode leaves the name as it is, so "Daily" stays "Daily". A non-zero code
            // is added after an underscore: 404 gives "Daily_404", and -1 gives "Daily_-1".
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards,
                             challengeJoinedHasErrorResult ? AnalyticsLibraryEnums.EventActionNames.RewardJoinChallengeUnsuccessful : AnalyticsLibraryEnums.EventActionNames.RewardJoinChallengeSuccessful,
                             challengeName + (errorCode == 0 ? string.Empty : string.Format("_{0}", errorCode))).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsLocationSource(bool isMobile, string moduleName = "Rewards")
        {
            string eventId = Guid.NewGuid().ToString();
            // The same Mobile or PC name is used both as the RewardsLocation dimension and as the
            // event label.
            string labelValue = isMobile ? AnalyticsLibraryEnums.EventLabelNames.Mobile.ToString() : AnalyticsLibraryEnums.EventLabelNames.PC.ToString();
            _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.RewardsLocation, labelValue);
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, AnalyticsLibraryEnums.EventActionNames.RewardChallengeLocationSource, labelValue).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsShowAll(bool isBack, AnalyticsLibraryEnums.EventLabelNames label, string moduleName = "Rewards")
        {
            string eventId = Guid.NewGuid().ToString();
            // A back navigation sends RewardShowAllBack; otherwise RewardShowAll is sent.
            AnalyticsLibraryEnums.EventActionNames action = isBack ? AnalyticsLibraryEnums.EventActionNames.RewardShowAllBack : AnalyticsLibraryEnums.EventActionNames.RewardShowAll;
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, action, label.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsWinfiniteAccountCreated(bool isSuccessful, string moduleName = "Rewards")
        {
            string eventId = Guid.NewGuid().ToString();
            // A successful account creation sends success, and any other result sends failure.
            string label = isSuccessful ? AnalyticsLibraryEnums.EventLabelNames.success.ToString() : AnalyticsLibraryEnums.EventLabelNames.failure.ToString();
            SetModuleCustomDimension(eventId, moduleName);
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, AnalyticsLibraryEnums.EventActionNames.RewardWinfiniteAccountCreated, label).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRewardsLearnMore(string challengeName)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Rewards, AnalyticsLibraryEnums.EventActionNames.RewardChallengeViewed, challengeName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackManageAccountView()
        {
            string eventId = Guid.NewGuid().ToString();
            // The module dimension is the NA enum name. Unlike SetCurrentViewAndTrackView, this
            // sends "/myaccount" without changing CurrentView.
            SetModuleCustomDimension(eventId, AnalyticsLibraryEnums.EventActionNames.NA.ToString());
            await TrackViewInternal(eventId, "/myaccount").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackView(string moduleName = "GameStream", string viewName = "", bool isCurrentView = true)
        {
            // Only a non-empty viewName updates CurrentView. A null viewName becomes an empty
            // string so that the Equals call below does not throw.
            if (!string.IsNullOrEmpty(viewName))
            {
                _analyticsLibrary.Value.CurrentView = viewName;
            }
            else
            {
                viewName = string.Empty;
            }

            //if the view is base then should be current view
            if (viewName.Equals("/GameStream"))
                isCurrentView = true;

            // The module "IsenControl" is reported as "/GameStream". A null moduleName throws at
            // Equals.
            moduleName = moduleName.Equals("IsenControl") ? "/GameStream" : moduleName;

            // The passed viewName is never sent directly: a current view sends CurrentView and any
            // other sends PreviousView. For example, viewName "/X" with isCurrentView false stores
            // "/X" as CurrentView but sends PreviousView; "/GameStream" always sends CurrentView.
            viewName = isCurrentView ? _analyticsLibrary.Value.CurrentView : _analyticsLibrary.Value.PreviousView;

            string eventId = Guid.NewGuid().ToString();
            SetModuleCustomDimension(eventId, moduleName);
            await TrackViewInternal(eventId, viewName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task TrackRemoveDevice(bool isSuccessful)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Settings, AnalyticsLibraryEnums.EventActionNames.RemoveClient,
                             isSuccessful ? AnalyticsLibraryEnums.EventLabelNames.success.ToString() : AnalyticsLibraryEnums.EventLabelNames.error.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }

        #region Private Methods

        /// <summary>
        /// An ordinal, case-sensitive comparison of the library's CurrentRole with the Host enum
        /// name.
        /// </summary>
        private bool IsHostRole() => _analyticsLibrary.Value.CurrentRole == AnalyticsLibraryEnums.EventLabelNames.Host.ToString();

        private void SetClientIdCustomDimension(string trackId, string clientId)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.ClientID, clientId);
        }

        private void SetHostIdCustomDimension(string trackId, string hostId)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.HostID, hostId);
        }

        private void SetModuleCustomDimension(string trackId, string moduleName)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.ModuleName, moduleName);
        }

        private void SetLoggedInCustomDimension(string trackId, bool isLoggedIn)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.IsLoggedIn, isLoggedIn ? "True" : "False");
        }

        private void SetPayloadSourceRoleCustomDimension(string trackId, string role)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.PayloadSourceRole, role);
        }

        private void SetStreamExitModeCustomDimension(string trackId, string streamExitMode)
        {
            _analyticsLibrary.Value.SetCustomDimension(trackId, (int)AnalyticsLibraryEnums.CustomDimensionNames.StreamExitMode, streamExitMode);
        }

        /// <summary>
        /// Sets the stream exit-mode dimension for a StreamEnd event and clears the library's
        /// StreamStarted flag. A ConnectionLost label takes the exit mode from whichever side
        /// pressed stop; any other label uses the current role.
        /// </summary>
        private void StreamEnded(AnalyticsLibraryEnums.EventLabelNames label, string eventId)
        {
            if (label == AnalyticsLibraryEnums.EventLabelNames.ConnectionLost)
            {
                // CLIENT gives exit mode "Client", HOST gives "Host", and anything else keeps the
                // label name "ConnectionLost".
                if (_analyticsLibrary.Value.StopButtonPressed == AnalyticsLibraryEnums.StopButtonExecuted.CLIENT)
                {
                    SetStreamExitModeCustomDimension(eventId, "Client");
                }
                else if (_analyticsLibrary.Value.StopButtonPressed == AnalyticsLibraryEnums.StopButtonExecuted.HOST)
                {
                    SetStreamExitModeCustomDimension(eventId, "Host");
                }
                else
                {
                    SetStreamExitModeCustomDimension(eventId, label.ToString());
                }
                // Resets the stop-button state after it is read, so a later connection loss is not
                // credited to an earlier stop press.
                _analyticsLibrary.Value.StopButtonPressed = AnalyticsLibraryEnums.StopButtonExecuted.NONE;
            }
            else
            {
                // The exit mode for an end without a lost connection is the library's CurrentRole
                // text.
                SetStreamExitModeCustomDimension(eventId, _analyticsLibrary.Value.CurrentRole);
            }
            // Runs in both branches, so every StreamEnd through GamePlayCommands clears the flag.
            _analyticsLibrary.Value.StreamStarted = false;
        }

        /// <summary>
        /// Sets the immersive, full-screen and window-size dimensions for a StreamStarted event,
        /// then sets the library's StreamStarted flag.
        /// </summary>
        private void StreamStarted(string eventId)
        {
            _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.ImmersiveMode, _analyticsLibrary.Value.IsenImmersive ? "Immersive_On" : "Immersive_Off");
            _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.FullScreenMode, _analyticsLibrary.Value.IsenFullScreen ? "Fullscreen_On" : "Fullscreen_Off");
            // In full screen the size is width*height, such as "1920*1080". In windowed mode it is
            // the literal "x*x".
            _analyticsLibrary.Value.SetCustomDimension(eventId, (int)AnalyticsLibraryEnums.CustomDimensionNames.GameWindowSize, _analyticsLibrary.Value.IsenFullScreen ? $"{_analyticsLibrary.Value.ScreenWidth}*{_analyticsLibrary.Value.ScreenHeight}" : "x*x");
            _analyticsLibrary.Value.StreamStarted = true;
        }

        private async Task TrackEvent(string eventId, AnalyticsLibraryEnums.EventCategoryNames category, AnalyticsLibraryEnums.EventActionNames action, string label, long value = 0)
        {
            // Enum names become the category and action strings.
            await TrackEvent(eventId, category.ToString(), action.ToString(), label, value).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task TrackEvent(string eventId, string category, string action, string label, long value = 0)
        {
            // Every event sent from this class ends here. The value defaults to 0, so events
            // without a measure send 0, and the last argument is always false.
            await _analyticsLibrary.Value.TrackEvent(eventId, category, action, label, value, false).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task TrackTiming(string eventId, string category, string action, string label, uint trackingTimeMilliseconds)
        {
            // Timings skip the enum conversion: GamePlayTimingTrack passes literal strings, and
            // the duration is sent as given.
            await _analyticsLibrary.Value.TrackTiming(eventId, category, action, label, trackingTimeMilliseconds).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task TrackViewInternal(string eventId, string currentView)
        {
            // Only sends the view; CurrentView is changed by the public callers, not here.
            await _analyticsLibrary.Value.TrackView(eventId, currentView).ConfigureAwait(continueOnCapturedContext: false);
        }

        #endregion Private Methods

        #region ImageGallery
        public async Task GalleryEvent(AnalyticsLibraryEnums.EventActionNames actionName, string labelValue)
        {
            string eventId = Guid.NewGuid().ToString();
            // The caller chooses both the gallery action and its label.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Gallery, actionName, labelValue).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task GalleryClick()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Gallery, AnalyticsLibraryEnums.EventActionNames.Launch, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }
        #endregion ImageGallery

        #region UnifiedLogin
        /// <summary>
        /// A friends-widget action, such as a search or an accepted request, sent with the "NA" label.
        /// </summary>
        public async Task FriendEvent(AnalyticsLibraryEnums.EventActionNames action)
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, action, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The label is the saved avatar's category and file name.
        /// </summary>
        public async Task EditAvatarSave(string avatarName)
        {
            string eventId = Guid.NewGuid().ToString();
            // Shares the Save action with the account update methods, so the label is the only
            // thing that tells avatar saves apart.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.Save, avatarName).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task EditAvatarClicked()
        {
            string eventId = Guid.NewGuid().ToString();
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.EditProfile, "NA").ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task SetGamerHandleCancel()
        {
            string eventId = Guid.NewGuid().ToString();
            // The label is the Cancel action's enum name.
            await TrackEvent(eventId, AnalyticsLibraryEnums.EventCategoryNames.Account, AnalyticsLibraryEnums.EventActionNames.SetGamerHandle,
                             AnalyticsLibraryEnums.EventActionNames.Cancel.ToString()).ConfigureAwait(continueOnCapturedContext: false);
        }
        #endregion UnifiedLogin

    }
}
