/*
 * Declares the enumerations for analytics events: event categories, actions and labels, custom
 * dimension and metric slots, device-role pairing outcomes, initialization outcomes and which side
 * pressed stop. Only CustomDimensionNames and CustomMetricNames set their numbers explicitly. The
 * rest take 0, 1, 2 and so on in declaration order, so inserting or moving a member changes the
 * number of every member after it. When a member is turned into text with ToString, its exact name
 * becomes the text, so renaming a member or changing its casing changes that text. One mutable
 * static string field sits beside the enums.
 */
namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    /// <summary>
    /// This class stores all the enums of analytics
    /// </summary>
    public static class AnalyticsLibraryEnums
    {
        /// <summary>
        /// This field is not const or readonly. Any code can reassign it, and every reader in the
        /// process then sees the new value, because the single static field is shared by all
        /// callers.
        /// </summary>
        public static string eventName="gameLauncher";
        /// <summary>
        /// This is the enumeration for determining what is matched when pairing computers including roles
        /// </summary>
        public enum AnalyticsDeviceRolePairingValue
        {
            /// <summary>
            /// Device and role matched
            /// </summary>
            DeviceAndRoleMatch,

            /// <summary>
            /// Only device matched
            /// </summary>
            DeviceMatch,

            /// <summary>
            /// Only role matched
            /// </summary>
            RoleMatch,

            /// <summary>
            /// Neither device or role matched
            /// </summary>
            NoMatch
        }

        /// <summary>
        /// These are the enumeration for all the outcomes when initializing analytics
        /// </summary>
        internal enum AnalyticsInitializationValue
        {
            /// <summary>
            /// Analytics was successfully initialized
            /// </summary>
            AnalyticsInitialized,

            /// <summary>
            /// Analytics failed because Embargo check failed
            /// </summary>
            AnalyticsEmbargoFailure,

            /// <summary>
            /// Analytics failed because Tracker failed
            /// </summary>
            AnalyticsTrackerFailure,

            /// <summary>
            /// Analytics failed because of unknown reasons
            /// </summary>
            AnalyticsUnknownFailure
        }

        /// <summary>
        /// Every number here is set by hand, and the summary on ProductReleaseFlag pairs 3 with
        /// dimension3. The numbering has gaps, for example 7 to 18, 66 to 69 and 84 to 90. Casting
        /// a gap number such as 66 to this enum gives a value with no name, whose ToString returns
        /// "66".
        /// </summary>
        public enum CustomDimensionNames
        {
            /// <summary>
            /// SxS vs Signed - dimension3
            /// </summary>
            ProductReleaseFlag = 3,

            /// <summary>
            /// SystemID
            /// </summary>
            SystemID = 4,

            /// <summary>
            /// ModuleAvailabilityTag
            /// </summary>
            ModuleAvailabilityTag = 5,

            /// <summary>
            /// ModuleLoadedTag
            /// </summary>
            ModuleLoadedTag = 6,

            /// <summary>
            /// Module Name
            /// </summary>
            ModuleName = 19,

            /// <summary>
            /// Lighting module
            /// </summary>
            LightingPhase = 25,

            /// <summary>
            /// Lighting module
            /// </summary>
            LightingBrightness = 26,

            /// <summary>
            /// Lighting module
            /// </summary>
            LightingDuration = 27,

            /// <summary>
            /// Lighting module
            /// </summary>
            DelayType = 29,

            /// <summary>
            /// Lighting module
            /// </summary>
            LightingMode = 31,

            /// <summary>
            /// Lighting module
            /// </summary>
            LightingColorSequence = 32,

            /// <summary>
            /// Keyboard module
            /// </summary>
            KeyboardType = 33,

            /// <summary>
            /// Keyboard module
            /// </summary>
            TemplateOrEffectOption = 34,

            /// <summary>
            /// Keyboard module
            /// </summary>
            TemplateOrEffectType = 35,

            /// <summary>
            /// Keyboard module
            /// </summary>
            Treble = 36,

            /// <summary>
            /// Keyboard module
            /// </summary>
            NewKey = 37,

            /// <summary>
            /// Keyboard module
            /// </summary>
            ColorSequenceInTemplate = 38,

            /// <summary>
            /// For NodePath 
            /// </summary>
            SubModuleName = 39,

            /// <summary>
            /// For Lighting in One, AMD
            /// </summary>
            Theme = 40,

            /// <summary>
            /// For Lighting in One, AMD
            /// </summary>
            Speed = 41,

            /// <summary>
            /// For Lighting in One
            /// </summary>
            Custom = 42,

            /// <summary>
            /// For Lighting in One, AMD 
            /// </summary>
            AdvancedColor = 43,

            /// <summary>
            /// Lighting Module , Lumiere2LightingControl
            /// </summary>
            Direction = 44,

            /// <summary>
            /// Lighting Module , PerseusLighting
            /// </summary>
            RippleSize = 45,

            /// <summary>
            /// Overriding PlatformOld with PlatformNew
            /// </summary>
            PlatformNew = 46,

            /// <summary>
            /// System Vitals
            /// </summary>
            SystemVitalsMetric = 47,

            /// <summary>
            /// Lighting
            /// </summary>
            Gradient = 48,

            /// <summary>
            /// ISENEntryPoint
            /// </summary>
            EntryPoint = 49,

            /// <summary>
            /// GameStream
            /// </summary>
            CurrentTPMVersion = 50,

            /// <summary>
            /// GameStream
            /// </summary>
            CurrentIsenWebServiceVersion = 51,

            /// <summary>
            /// GameStream
            /// </summary>
            CurrentOCCGameStreamClientVersion = 52,

            /// <summary>
            /// GameStream
            /// </summary>
            OnImageOCCGameClientVersion = 53,

            /// <summary>
            /// From here on the members have no summaries, but their numbers still matter. The
            /// compiler allows two members to share a number, so a new member must be given an
            /// unused one by hand.
            /// </summary>
            OnImageOCCVersion = 54,

            UpdateFromVersion = 55,

            UpdateToVersion = 56,

            UpdateSource = 57,

            HostID = 58,

            ClientID = 59,

            PayloadSourceRole = 60,

            AutoSignIn = 61,

            ImmersiveMode = 62,

            GameWindowSize = 63,

            OverlayMenuDrag = 64,

            StreamExitMode = 65,

            /// <summary>
            /// The numbering jumps from 65 to 70 here, leaving 66 to 69 unused.
            /// </summary>
            FullScreenMode = 70,

            Function = 71,

            Mode = 72,

            Step = 73,

            NumberOfLoop = 74,

            DragUsed = 75,

            CtrlUsed = 76,

            EventRole = 77,

            /// <summary>
            /// The numbering skips 78 and 79 before this member.
            /// </summary>
            IsPrime = 80,

            MobalyticsVersion = 81,

            /// <summary>
            /// This member is a separate number from ModuleAvailabilityTag (5), despite the similar
            /// name.
            /// </summary>
            ModeAvaliabilityTag = 82,

            RewardsLocation = 83,

            /// <summary>
            /// At 91, this is the highest member, and it follows a gap from 84 to 90.
            /// </summary>
            IsLoggedIn = 91

        }

        /// <summary>
        /// The only member is 0, which is also the default for this type, so an unset field of this
        /// enum reads as WebServerStack.
        /// </summary>
        public enum CustomMetricNames
        {
            /// <summary>
            /// ISEN - The stack for which the web service finally succeeded
            /// </summary>
            WebServerStack = 0
        }

        /// <summary>
        /// The members are numbered implicitly from CloseClicked = 0 upward, so
        /// default(EventActionNames) is CloseClicked. ToString gives the name exactly as written,
        /// including the lower-case and underscore forms below.
        /// </summary>
        public enum EventActionNames
        {
            CloseClicked,

            MinimizeClicked,

            HomeIconClicked,

            HeroCardLoaded,

            DynamicCardLoaded,

            HeroCardClicked,

            DynamicCardClicked,

            MyStuffCardClicked,

            MyGearCardClicked,

            HamburgerIconClicked,

            HomeMenuClicked,

            NotificationsIconClicked,

            NotificationLoaded,

            NotificationClicked,

            SelectProfile,

            FeedbackClicked,

            HelpClicked,

            PrivacyClicked,

            CreateProfile,

            DeleteProfile,

            EditProfile,

            AssignGameToProfile,

            ChangeProfile,

            ChangeToAutoMode,

            ChangeToManualMode,

            ToggleCloudProfileSync,

            AutoChangeProfile,

            Online,

            Streaming,

            Offline,

            Available,

            Removed,

            LaunchModule,

            Launch,

            GetStarted,

            LearnMore,

            SignInAttempt,

            SignInResponse,

            SignUpAttempt,

            SignUpResponse,

            SignOutAttempt,

            SignInCancel,

            ForgetPassword,

            ClickCreateAccountLink,

            CreateAccount,

            ClickAlreadyHaveAnAccount,

            /// <summary>
            /// This starts with a lower-case letter, so its text from ToString is "clickBack", not
            /// "ClickBack".
            /// </summary>
            clickBack,

            CreateUsername,

            RenameHost,

            RemoveClient,

            WakeMode,

            ScreenBlanking,

            MyAccount,

            Logout,

            TooltipsDisplayed,

            RemovedByHost,

            /// <summary>
            /// A member named clickTerms also exists in EventCategoryNames. The two are separate
            /// types with their own numbers, so they compare equal only as text.
            /// </summary>
            clickTerms,

            Continue,

            ConnectHostResult,

            Refresh,

            AddToFavorites,

            RemoveFromFavorites,

            Popup,

            GotIt,

            RemoteDesktop,

            LaunchApp,

            BrowseApps,

            RemoveGame,

            Close,

            Save,

            Cancel,

            RenameClient,

            Immersive,

            AlwaysOpenInFullscreen,

            VSync,

            ButtonOverlay,

            TipClicked,

            ConnectHostAttempt,

            ConnectHostSuccess,

            /// <summary>
            /// Its ToString text is "ConnectHostError", which differs from the constant
            /// ConnectHostError, whose value is "connect_host_error".
            /// </summary>
            ConnectHostError,

            RunTest,

            StopTest,

            UploadSpeed,

            DownloadSpeed,

            PingLatency,

            PacketLoss,

            StreamStarted,

            StreamEnd,

            StreamInitiated,

            StreamStartFailed,

            OverlayOptionClicked,

            OverlayOptionShortcutKeyPressed,

            DragOverlayMenu,

            Exit,

            SelectRole,

            GameDuration,

            OpenMobalytics,

            Unlink,

            GotoMobalyticsWebsite,

            Bandwidth,

            RewardWinfiniteAccountCreated,

            RewardChallengeLocationSource,

            RewardChallengeViewed,

            RewardChallengeJoined,

            RewardChallengeJoinedError,

            RewardChallengeResendEmail,

            RewardChallengeResendEmailError,

            ShowAll,

            ShowAllBack,

            RewardsWinfiniteSSO,

            VersusConsent,

            GamingServicesConsent,

            DateOfBirthProvided,

            AddGamesPlusIconClicked,

            AddGamesButtonClicked,

            CancelAddGames,

            LaunchGame,

            AddGameToFavorites,

            RemoveGameFromFavorites,

            SelectViewGameTimeTab,

            SelectViewLauncherTab,

            TurnOnGameTimeTracking,

            TurnOffGameTimeTracking,

            SelectGameTimeView,

            DeviceInfo,

            ClickNewTab,

            ClickInProgressTab,

            ClickCompleteTab,

            HPPrivacyStatementClicked,

            GALearnMoreClicked,

            GamingServicesLearnMoreClicked,

            VersusLearnMoreClicked,

            SignInPromptClicked,

            UnlinkMobalytics,

            GamesAdded,

            SentimentSelected,

            FiveStarRatingSelected,

            SearchUsed,

            SelectHost,

            StreamError,

            ViewChallenges,

            UserIconClicked,

            BannerClicked,

            SignOut,

            ChangePassword,

            ManageAccount,

            BrowseButtonClicked,

            BrowseCancelButtonClicked,

            BrowseOKButtonClicked,

            GameopediaDataMissing,

            GameopediaGameNotFound,

            GameopediaDownloadTime,

            SetGamerHandle,

            Like,

            Unlike,

            PreviewLoaded,

            SetAsBackground,

            DownloadImage,

            LaunchPreview,

            LaunchPriorPreview,

            LaunchNextPreview,

            MyStuffCardLoaded,

            MyStuff_AllCardsLoaded,

            MyGearCardLoaded,

            MyGear_AllCardsLoaded,

            InstallButtonClicked,

            InstallNavClicked,

            PartnerPromoContentLoaded,

            JoinNowButtonClicked,

            RemoveOfferButtonClicked,

            InstallMenuItemClicked,

            UninstallMenuItemClicked,

            LearnMoreMenuItemClicked,

            UninstallConfirmationClicked,

            /// <summary>
            /// Its text, "NA", matches STEP_LABEL and EventLabelNames.NA.
            /// </summary>
            NA,

            ChangeTrackGameOn,

            ChangeTrackGameOff,

            RewardJoinChallengeSuccessful,

            RewardJoinChallengeUnsuccessful,

            RewardShowAll,

            RewardShowAllBack,

            /// <summary>
            /// The underscore names here give snake_case text, unlike the Pascal-case members
            /// around them.
            /// </summary>
            sign_in_success,

            sign_up_success,

            FriendSearch,

            BlockFriendClick,

            RemoveFriendClick,

            AcceptFriendClick,

            DeclineFriendClick,

            SendFriendRequestClick,

            FriendWidgetUnblockUser

        }

        /// <summary>
        /// The members are numbered from WindowsButton = 0, which is therefore the default value of
        /// this type.
        /// </summary>
        public enum EventCategoryNames
        {
            WindowsButton,

            NAV,

            Feedback,

            Help,

            Privacy,

            PairingStatus,

            Setup,

            Common,

            HomePage,

            Notifications,

            Account,

            clickTerms,

            Settings,

            Connection,

            Launchpad,

            GamePlay,

            GameCoaching,

            Profiles,

            Background_Profiles,

            Rewards,

            Headset,

            MyGames,

            Launch,

            Consent,

            AppRating,

            Gallery

        }

        /// <summary>
        /// The members success and Success, error and Error, On and ON, and Off and OFF are all
        /// separate members with different numbers. Their ToString texts differ only by case, so an
        /// ordinal comparison treats them as different.
        /// </summary>
        public enum EventLabelNames
        {
            success,

            error,

            game_services_constent_needed,

            /// <summary>
            /// Its text, "NA", matches STEP_LABEL and EventActionNames.NA.
            /// </summary>
            NA,

            Host,

            Client,

            wrong_credentials,

            server_error,

            screen_validation_error,

            On,

            Off,

            NotStreaming,

            Yes,

            No,

            MoreThan5Favorites,

            Poor,

            Fair,

            Good,

            Excellent,

            RemoteDesktop,

            ConnectionLost,

            Fullscreen_On,

            Fullscreen_Off,

            Hide_On,

            Hide_Off,

            Disconnect,

            Immersive_On,

            Immersive_Off,

            intentional,

            unintentional,

            PC,

            Mobile,

            New,

            InProgress,

            Completed,

            Games_selected,

            No_games_selected,

            failure,

            MyStuff,

            MyGear,

            OnTarget,

            MissedMark,

            RemindLater,

            artwork,

            screenshots,

            Services_Gallery,

            /// <summary>
            /// ON and OFF are separate members from On and Off above, with different numbers and
            /// text.
            /// </summary>
            ON,

            OFF,

            GameStream,

            all_others,

            /// <summary>
            /// These two members come last and differ in case from success and error at the top of
            /// the enum.
            /// </summary>
            Success,

            Error

        }

        /// <summary>
        /// NONE is 0, so an unset field of this type reads as NONE, not as CLIENT or HOST.
        /// </summary>
        public enum StopButtonExecuted
        {
            NONE,

            CLIENT,

            HOST
        }
    }
}
