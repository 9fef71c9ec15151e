/*
 * Holds the fixed names, paths, separators, timeouts and consent numbers that the analytics
 * library reports. Most features come as a pair: a bare name and a view value. The view is usually
 * the same text with a leading slash, but some views are plain words, and some slash paths are
 * shared by several features. The class keeps no state. Almost every member is a compile-time
 * const, while the gallery members and some rewards members are static readonly fields read at run
 * time. Many different members hold identical text, so a report built from one value alone cannot
 * show which member produced it.
 */
using System;

namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK
{
    /// <summary>
    /// This class stores all the constants and string values used by the analytics library
    /// </summary>
    public static class AnalyticsLibraryConstants
    {
        /// <summary>
        /// Unlike the identifiers around it, this is a full sentence meant for display. Because it
        /// is const, its text is copied into each assembly that uses it at compile time, so a
        /// change reaches those assemblies only after they are rebuilt.
        /// </summary>
        public const string DEFAULT_STREAM_ERROR = "Unable to connect to remote play servers. Please try again later.";

        #region AudioLab Constants

        /// <summary>
        /// This module name and the prime variant's name below differ, but both views hold the same
        /// text, Audio_Lab, so only the module name separates the two headsets in a report.
        /// </summary>
        public const string AccessoryHeadsetAudioLabModuleName = "D&A_MINDFRAME";

        /// <summary>
        /// The view values in the audio and lighting headset groups carry no leading slash, unlike
        /// the cooling, keyboard and mouse pad views further down.
        /// </summary>
        public const string AccessoryHeadsetAudioLabModuleNameView = "Audio_Lab";

        public const string AccessoryHeadsetAudioLabZazuModuleName = "D&A_MINDFRAMEPRIME";

        public const string AccessoryHeadsetAudioLabZazuModuleNameView = "Audio_Lab";

        #endregion

        #region AccessoryHeadsetCooling Constants

        /// <summary>
        /// Here the view is the module name with a leading slash added, which is the most common
        /// pairing in this class.
        /// </summary>
        public const string AccessoryHeadsetCoolingModuleName = "AccessoryHeadsetCooling";

        public const string AccessoryHeadsetCoolingModuleNameView = "/AccessoryHeadsetCooling";

        #endregion

        #region AccessoryHeadsetLighting Constants

        /// <summary>
        /// Holds the same text as AccessoryHeadsetAudioLabModuleName, so this headset's lighting
        /// and audio screens differ only by their view value, Lighting versus Audio_Lab.
        /// </summary>
        public const string AccessoryHeadsetLightingModuleName = "D&A_MINDFRAME";

        public const string AccessoryHeadsetLightingModuleNameView = "Lighting";

        public const string AccessoryHeadsetLightingZazuModuleName = "D&A_MINDFRAMEPRIME";

        public const string AccessoryHeadsetLightingZazuModuleNameView = "Lighting";

        #endregion

        #region Accessory Headset Sombra  Constants
        public const string AccessoryHeadsetSombraModuleName = "D&A_X1000";
        #endregion

        #region AccessoryHeadset Foghorn Constants
        public const string AccessoryHeadsetFoghornModuleName = "D&A_BLAST";
        #endregion
        #region AccessoryHeadset PharahConstants

        /// <summary>
        /// One module name covers four screens for this device, and the screen-name constants that
        /// follow are the only values that separate power, audio, lighting and settings events.
        /// </summary>
        public const string AccessoryHeadsetPharahModuleName = "D&A_FREQUENCY_WIRELESS";

        /// <summary>
        /// These screen names repeat word for word in other device groups, such as Power and
        /// Settings under the keyboard and mouse groups, so they never identify a device by
        /// themselves.
        /// </summary>
        public const string AccessoryHeadsetPowerPharahScreenName = "Power";
        public const string AccessoryHeadsetAudioLabPharahScreenName = "Audio_Lab";
        public const string AccessoryHeadsetLightingPharahScreenName = "Lighting";
        public const string AccessoryHeadsetSettingsPharahScreenName = "Settings";
        #endregion

        #region Accessory Speaker Viper Constants

        public const string AccessorySpeakerViperModuleName = "D&A_GAMING_SPEAKERS_X1000";

        #endregion

        #region AccessoryKeyboardLighting Constants

        public const string AccessoryKeyboardLightingModuleName = "D&A_SEQUENCER";

        /// <summary>
        /// A two-segment path, unlike the one-segment views most modules use.
        /// </summary>
        public const string AccessoryKeyboardLightingModuleNameView = "/Keyboard/Lighting";

        #endregion

        #region AccessoryKeyboardMacros Constants

        public const string AccessoryKeyboardMacrosModuleName = "AccessoryKeyboardMacros";

        public const string AccessoryKeyboardMacrosModuleNameView = "/Keyboard/Macros";

        #endregion

        #region Accessory Keyboard Winston Constants

        /// <summary>
        /// As with the headset above, one module name is shared by four screens, so the screen
        /// constants below are what split its events.
        /// </summary>
        public const string AccessoryKeyboardWinstonModuleName = "D&A_SPACER";

        public const string AccessoryKeyboardWinstonPowerScreenName = "Power";

        public const string AccessoryKeyboardWinstonLightingScreenName = "Lighting";

        public const string AccessoryKeyboardWinstonMacrosScreenName = "Macros";

        public const string AccessoryKeyboardWinstonSettingsScreenName = "Settings";

        #endregion

        #region Accessory Keyboard Woody2 Constants

        /// <summary>
        /// The same text is held by AccessoryWoody2LightingModuleName, so this keyboard's macro and
        /// lighting events share one module name.
        /// </summary>
        public const string AccessoryKeyboardWoody2ModuleName = "D&A_ENCODER";

        public const string AccessoryKeyboardWoody2MacrosScreenName = "Macros";

        #endregion

        #region Accessory Monitor Cirrus Constants
        public const string AccessoryMonitorCirrusModuleName = "D&A_OMEN_X_24c";

        #endregion

        #region Accessory Monitor Display Mode Constants

        /// <summary>
        /// This is one view shared by every monitor's display screen, so the monitor is told apart
        /// only by a separate module name from the groups below.
        /// </summary>
        public const string AccessoryMonitorDisplayModuleNameView = "Display_Mode";

        #endregion

        #region Accessory Monitor Ewok Constants

        /// <summary>
        /// All three members hold one value, so this monitor's display, lighting and picture
        /// screens are told apart only by the shared view constants Display_Mode, Lighting and
        /// Picture_Mode.
        /// </summary>
        public const string AccessoryMonitorEwokDisplayModuleName = "D&A_OMEN_27i";
        public const string AccessoryMonitorEwokLightingModuleName = "D&A_OMEN_27i";
        public const string AccessoryMonitorEwokPictureModuleName = "D&A_OMEN_27i";

        #endregion

        #region Accessory Monitor Jawa Constants

        /// <summary>
        /// As with the group above, three names hold one value for this monitor.
        /// </summary>
        public const string AccessoryMonitorJawaDisplayModuleName = "D&A_OMEN_X_27";
        public const string AccessoryMonitorJawaLightingModuleName = "D&A_OMEN_X_27";
        public const string AccessoryMonitorJawaPictureModuleName = "D&A_OMEN_X_27";

        #endregion

        #region Accessory Monitor Kimura Constants
        public const string AccessoryMonitorKimuraDisplayModuleName = "D&A_X_65";

        #endregion

        #region Accessory Monitor Lighting Constants

        public const string AccessoryMonitorLightingModuleNameView = "Lighting";

        #endregion

        #region Accessory Monitor Picture Mode Constants
        public const string AccessoryMonitorPictureModuleNameView = "Picture_Mode";

        #endregion

        #region Accessory Monitor Turbulence Constants
        public const string AccessoryMonitorTurbulenceModuleName = "D&A_OMEN_X_25f";

        #endregion

        #region Accessory Mouse Constants

        public const string AccessoryMouseModuleName = "D&A_REACTOR";

        #endregion

        #region Accessory Mouse LightingV1 Constants

        /// <summary>
        /// This holds the same text as LightingModuleNameView, so this mouse lighting view and the
        /// general lighting view cannot be told apart by their text.
        /// </summary>
        public const string AccessoryMouseLightingModuleNameView = "/Lighting";

        #endregion

        #region Accessory Mouse LightingV2 Constants

        /// <summary>
        /// The same module text is also held by AccessoryMouseMacroV2ModuleName and
        /// McCreePowerModuleName, so the view value (Lighting, Macros or Power) is what separates
        /// those screens.
        /// </summary>
        public const string AccessoryMouseLightingV2ModuleName = "D&A_PHOTON";

        public const string AccessoryMouseLightingV2ModuleNameView = "Lighting";

        #endregion

        #region Accessory Mouse Daffy2 Constants

        public const string AccessoryMouseDaffy2ModuleName = "D&A_VECTOR";

        #endregion

        #region Accessory Mouse Drake2 Constants

        public const string AccessoryMouseDrake2ModuleName = "D&A_VECTORESSENTIAL";

        #endregion

        #region Accessory Mouse Jolteon Constants

        /// <summary>
        /// Despite the region title, this region also holds lighting, macro and settings screen
        /// names for two other mice. Those screen words are identical across the three devices, so
        /// the module name must travel with them.
        /// </summary>
        public const string AccessoryMouseJolteonModuleName = "D&A_VECTOR_WIRELESS";

        public const string AccessoryMouseJolteonPowerScreenName = "Power";

        public const string AccessoryMouseDaffy2LightingScreenName = "Lighting";

        public const string AccessoryMouseDrake2LightingScreenName = "Lighting";

        public const string AccessoryMouseJolteonLightingScreenName = "Lighting";

        /// <summary>
        /// Unlike most device module names here, this one carries no prefix and matches the
        /// identifier's own wording, and its view uses a two-segment path.
        /// </summary>
        public const string AccessoryMouseMacroModuleName = "AccessoryMouseMacro";

        public const string AccessoryMouseMacroModuleNameView = "/Mouse/Macro";

        public const string AccessoryMouseDaffy2MacrosScreenName = "Macros";

        public const string AccessoryMouseDrake2MacrosScreenName = "Macros";

        public const string AccessoryMouseJolteonMacrosScreenName = "Macros";
        #endregion Accessory Mouse Jolteon Constants

        #region Accessory Mouse MacroV2 Constants

        /// <summary>
        /// The same text is used by AccessoryMouseLightingV2ModuleName above and
        /// McCreePowerModuleName below.
        /// </summary>
        public const string AccessoryMouseMacroV2ModuleName = "D&A_PHOTON";

        public const string AccessoryMouseMacroV2ModuleNameView = "Macros";

        #endregion

        #region AccessoryMousePadLighting Constants

        public const string AccessoryMousePadLightingModuleName = "D&A_OUTPOST";

        public const string AccessoryMousePadLightingModuleNameView = "/MousePad/Lighting";

        #endregion

        #region AccessoryMcCreeConstants

        /// <summary>
        /// This shares its module text with the lighting and macro V2 groups, and its view, Power,
        /// has no slash.
        /// </summary>
        public const string McCreePowerModuleName = "D&A_PHOTON";

        public const string McCreePowerModuleNameView = "Power";

        #endregion

        #region AccessoryMouseSetting Constants


        public const string AccessoryMouseSettingModuleName = "AccessoryMouseSetting";

        public const string AccessoryMouseSettingModuleNameView = "/Mouse/Setting";

        public const string AccessoryMouseDaffy2SettingsScreenName = "Settings";

        public const string AccessoryMouseDrake2SettingsScreenName = "Settings";

        public const string AccessoryMouseJolteonSettingsScreenName = "Settings";

        #endregion

        #region AccessoryMouseV2Setting Constants
        /// <summary>
        /// Both values equal the V1 setting pair above, so V1 and V2 setting screens produce
        /// identical text.
        /// </summary>
        public const string AccessoryMouseV2SettingModuleName = "AccessoryMouseSetting";
        public const string AccessoryMouseV2SettingModuleNameView = "/Mouse/Setting";

        #endregion

        #region Accessory Woody2 Lighting Constants

        /// <summary>
        /// This holds the same text as AccessoryKeyboardWoody2ModuleName, and its view path is the
        /// only value that marks it as lighting.
        /// </summary>
        public const string AccessoryWoody2LightingModuleName = "D&A_ENCODER";

        public const string AccessoryWoody2LightingModuleNameView = "/Woody2/Lighting";

        #endregion

        #region AllAppsLoading Constants

        /// <summary>
        /// Screen names in this part use lower-case words joined by underscores, and each view is
        /// the same text with a slash in front.
        /// </summary>
        public const string AllAppsLoading = "all_apps_loading";

        public const string AllAppsLoadingView = "/all_apps_loading";

        #endregion

        #region AllAppsView Constants

        public const string AllAppsView = "all_apps_view";

        public const string AllAppsViewScreen = "/all_apps_view";

        #endregion

        #region Analytics Constants

        /// <summary>
        /// The value is in milliseconds, so 10000 is 10 seconds. StartAnalayticsTriggerTimeoutMS is
        /// also in milliseconds (2000, or 2 seconds), while PolicyServiceTimeoutSeconds is counted
        /// in seconds, so the units must be checked before these are compared.
        /// </summary>
        public const int AnalyticsNetworkCommandsTriggerTimeoutMS = 10000;
        public const String AppId = "YOUR_APP_ID";

        public const String AppName = "OmenCommandCenter";

        /// <summary>
        /// This is only a view value, and it has no bare name partner.
        /// </summary>
        public const String AppRatingView = "/apprating";

        #endregion AnalyticsLibrary Constants

        #region Client Settings Constants

        public const string ClientSettings = "client_settings";

        public const string ClientSettingsView = "/client_settings";

        #endregion

        #region Client Sign In Constants

        public const string ClientSignIn = "client_signin";

        public const string ClientSignInView = "/client_signin";

        #endregion

        #region Client Sign Up Constants

        public const string ClientSignUp = "client_signup";

        public const string ClientSignUpView = "/client_signup";

        #endregion

        #region ConnectHostError Constants

        /// <summary>
        /// The separators include their own spaces, so joining A and B gives "A, B" or "A ^ B" with
        /// no further padding. ForwardSlash has no spaces around it.
        /// </summary>
        public const String Comma = ", ";

        public const String Caret = " ^ ";

        /// <summary>
        /// This is the same character that begins most view values in this class.
        /// </summary>
        public const String ForwardSlash = "/";

        /// <summary>
        /// This region holds three screens of one flow (congrats, error and connecting), each with
        /// the usual name and slash-view pair.
        /// </summary>
        public const string ConnectHostCongrats = "connect_host_congrats";

        public const string ConnectHostCongratsView = "/connect_host_congrats";

        public const string ConnectHostError = "connect_host_error";

        public const string ConnectHostErrorView = "/connect_host_error";

        public const string ConnectingHost = "connecting_host";

        public const string ConnectingHostView = "/connecting_host";

        #endregion

        #region Create Username Constants

        public const string CreateUserName = "create_username";

        public const string CreateUserNameView = "/create_username";

        #endregion

        /// <summary>
        /// This equals the text that bool.ToString returns for false, and True further down matches
        /// true, so comparing against these is case-sensitive unless the caller says otherwise.
        /// </summary>
        public const string False = "False";

        #region Four Zone Constants

        public const string FourZoneModuleName = "FourZone";

        /// <summary>
        /// The lower-case path /lighting is also the view for the Tracer and Typhon lighting
        /// modules, and it differs in case from /Lighting, which appears elsewhere.
        /// </summary>
        public const string FourZoneModuleNameView = "/lighting";

        #endregion

        #region Game Coaching Constants

        public const string GameCoachingLOL = "gamecoaching_LOL";

        public const string GameCoachingLOLView = "/gamecoaching_LOL";

        public const string GameCoachingMain = "gamecoaching_main";

        public const string GameCoachingMainView = "/gamecoaching_main";

        /// <summary>
        /// This is the module name for the game coaching screens, and unlike them it has no view
        /// partner.
        /// </summary>
        public const String GameCoachingModule = "GameCoaching";

        public const string GameCoachingSettings = "gamecoaching_setting";

        public const string GameCoachingSettingsView = "/gamecoaching_setting";

        public const string GameCoachingSignIn = "gamecoaching_signin";

        public const string GameCoachingSignInView = "/gamecoaching_signin";

        public const string GameCoachingSignUp = "gamecoaching_signup";

        public const string GameCoachingSignUpView = "/gamecoaching_signup";

        #endregion

        #region Game Stream  Constants
        /// <summary>
        /// Holds the same text as ISENModuleName, so the two names cannot be told apart in any
        /// output.
        /// </summary>
        public const String GameStreamModule = "GameStream";
        #endregion

        #region Gathering Screen Constants

        public const string GatheringScreen = "gathering";

        public const string GatheringScreenView = "/gathering";

        #endregion

        #region Home Module Constant

        /// <summary>
        /// The home module comes in two separate pairs, and the first one's text does not match its
        /// identifier, so go by the values.
        /// </summary>
        public const String HomeModuleName = "SystemVitals";

        public const String HomeModuleNameView = "/SystemVitals";

        public const String HomeModuleV2Name = "HomePage";

        public const String HomeModuleV2NameView = "/HomePage";

        #endregion

        #region Host Instructions Constants

        public const string HostInstructions = "instructions";

        public const string HostInstructionsView = "/instructions";

        #endregion

        #region Host Settings Constants

        public const string HostSettings = "host_settings";

        public const string HostSettingsView = "/host_settings";

        #endregion

        #region HostSignIn Constants

        public const string HostSignIn = "host_signin";

        public const string HostSignInView = "/host_signin";

        #endregion

        #region Host Sign Up Constants

        public const string HostSignUp = "host_signup";

        public const string HostSignUpView = "/host_signup"; 

        #endregion

        #region HPID Signin Prompt View Constants

        /// <summary>
        /// This is only a view value. Its path, /signin_prompt, differs from SignInView (/signin).
        /// </summary>
        public const string HPIDSignInPromptView = "/signin_prompt";
        #endregion HPID Signin Prompt View Constants

        #region HPOMEN Constants

        public const string HpOmen = "HPOMEN";

        #endregion Device Constants

        #region ISEN Module Constants
        /// <summary>
        /// The module text equals GameStreamModule, and its view is that text with a slash added.
        /// </summary>
        public const String ISENModuleName = "GameStream";

        public const String ISENModuleNameView = "/GameStream";
        #endregion ISENModule Constants

        #region Keyboard Constants

        public const String KeyboardModuleName = "Keyboard";

        public const String KeyboardModuleNameView = "/Keyboard";

        #endregion keyboard Constants

        #region LaunchPad Constants

        public const string Launchpad = "launchpad ";

        public const string LaunchpadView = "/launchpad ";

        #endregion

        #region Lighting Dragon Constants

        public const string LightingDragonModule = "LightingDragon";

        public const string LightingDragonModuleNameView = "/LightingDragon";

        #endregion

        #region Lighting Control Constants

        public const String LightingModuleName = "Lighting";

        public const String LightingModuleNameView = "/Lighting";

        #endregion

        #region Log Flle Constant

        public const String LogFileName = "LogFile.log";

        #endregion Log Flle Constant

        #region Lumiere 2 Lighting Constant

        public const String Lumiere2LightingControlModuleName = "Lumiere2Lightingl";

        public const String Lumiere2LightingModuleNameView = "/Lumiere2Lighting";

        #endregion Constant

        #region Macro Keys Constants

        public const String MacroKeysModule = "MacroKeys";

        public const String MacrosModuleName = "Macros";

        public const String MacrosModuleNameView = "/Macros";

        #endregion
        #region MyAccount ModuleName Constants
        public const string MyAccountModuleNameView = "/myaccount";

        #endregion
        #region MyGames Constants

        /// <summary>
        /// The Last24Hours, Last7Days, Recent and TimeSpent members carry no slash and have no view
        /// partner, unlike MyGamesModule and its two views.
        /// </summary>
        public const string MyGamesGameTimeModuleNameView = "/MyGamesGameTime";
        
        public const string MyGamesLast24Hours = "Last24Hours";

        public const string MyGamesLast7Days = "Last7Days";

        public const string MyGamesModule = "MyGames";

        public const string MyGamesModuleNameView = "/MyGamesLauncher";

        public const string MyGamesRecent = "Recent";

        public const string MyGamesTimeSpent = "TimeSpent";

        #endregion

        #region Network Booster  Constants
        public const String NetworkBoosterModuleName = "NetworkBooster";

        public const String NetworkBoosterModuleNameView = "/NetworkBooster";

        #endregion

        #region Notification Constants

        /// <summary>
        /// Go by the values. NotificationDetail holds "Notifications", the same word the view uses,
        /// while the text "NotificationDetail" is held by SingleNotificationScreenName.
        /// </summary>
        public const String SingleNotificationScreenName = "NotificationDetail";

        public const String NotificationDetail = "Notifications";

        public const String NotificationsModuleNameView = "/Notifications";

        #endregion

        #region OMEN SKUs

        /// <summary>
        /// Model names repeat. Five laptop constants share one value, two more share another, and
        /// two desktop constants share a third, so a reported model cannot be traced back to a
        /// single constant.
        /// </summary>
        public const string OmenDesktopHurricaineName = "OMEN_Desktop";
        public const string OmenDesktopOrisaIaName = "OMEN_Desktop";
        public const string OmenDesktopPerseusName = "OMEN_X_Compact_Desktop";
        public const string OmenDesktopTracerName = "OMEN_Obelisk";
        public const string OmenDesktopTyphonName = "OMEN_X_Desktop";
        public const string OmenLaptopDragonsName = "OMEN_X_17_Laptop";
        public const string OmenLaptopDrxName = "OMEN_X_25_Laptop";
        public const string OmenLaptopGamoraName = "OMEN_15_Laptop";
        public const string OmenLaptopMarlinsName = "OMEN_17_Laptop";
        public const string OmenLaptopMilosName = "OMEN_15_Laptop";
        public const string OmenLaptopPiratesName = "OMEN_15_Laptop";
        public const string OmenLaptopSantoriniName = "OMEN_17_Laptop";
        public const string OmenLaptopStarmadeName = "OMEN_15_Laptop";
        public const string OmenLaptopValkyrieName = "OMEN_15_Laptop";

        #endregion OMEN SKUs

        #region Overclocking AMD Constants

        public const String OverclockingAMDModuleName = "OverclockingAMD";

        public const String OverclockingAMDModuleNameView = "/OverclockingAMD"; 

        #endregion

        #region Overclocking Constants

        public const string OverclockingModuleName = "Overclocking";

        public const string OverclockingModuleNameView = "/Overclocking";

        #endregion

        #region HP Pavilion SKUs

        public const string PavilionDesktopHolmesName = "HP_Pavilion_Gaming_Desktop";
        /// <summary>
        /// These two laptop constants hold the same value.
        /// </summary>
        public const string PavilionLaptopCyprusName = "HP_Pavilion_Gaming_15_Laptop";
        public const string PavilionLaptopDuskersName = "HP_Pavilion_Gaming_15_Laptop";
        public const string PavilionLaptopMallorcaName = "HP_Pavilion_Gaming_17_Laptop";
        public const string PavilionLaptopNimbatusName = "HP_Pavilion_Gaming_16_Laptop";

        #endregion HP Pavilion SKUs

        #region Performance Control Constants

        public const string PerformanceControlModuleName = "PerformanceControl";

        /// <summary>
        /// Here the view is written in lower case with an underscore and does not match the module
        /// name's spelling.
        /// </summary>
        public const string PerformanceControlModuleNameView = "/performance_control"; 

        #endregion

        #region Perseus Lighting

        public const string PerseusLightingModuleName = "PerseusLighting";

        public const string PerseusLightingModuleNameView = "/PerseusLighting";

        #endregion

        #region ATS Policy Service Constants

        /// <summary>
        /// The number of seconds the policy service has to hit within to return on the majority of priviacy consent requests
        /// </summary>
        public const int PolicyServiceTimeoutSeconds = 2;

        #endregion ATS Policy Service Constants

        #region OCC Privacy Constants

        /// <summary>
        /// No is 0, and the three yes values 1, 2 and 4 each occupy a different bit. If they are
        /// combined with bitwise OR, for example 1 | 4 = 5, each one can still be tested with AND,
        /// and 0 has no bit set.
        /// </summary>
        public const Int32 PrivacyConsentNo = 0;

        /// <summary>
        /// This is text, not a consent number, even though it sits among the integer consent
        /// values.
        /// </summary>
        public const String PreInstall = "Pre-Installed";

        public const Int32 PrivacyGAConsentYes = 4;

        public const Int32 PrivacyGamingConsentYes = 2;

        public const String PrivacyModuleName = "Privacy";

        public const String PrivacyModuleNameView = "/Privacy";

        /// <summary>
        /// This is a separate path from PrivacyModuleNameView. The two differ in name and case.
        /// </summary>
        public const String PrivacySettingsModuleNameView = "/privacy_settings";

        public const Int32 PrivacyVersusConsentYes = 1;

        #endregion OCC Privacy Constants

        #region Profile

        /// <summary>
        /// Although these are called screen names, the two screen members already carry the leading
        /// slash, while ProfileFeatureName has none.
        /// </summary>
        public const String ProfileCreateEditScreenName = "/CreateEditProfile";

        public const String ProfileFeatureName = "Profiles";

        public const String ProfileMainScreenName = "/ProfilesMain";

        #endregion Profile

        #region Program Constants

        /// <summary>
        /// Width 1280 and height 912 are fixed at compile time, so any reader of these gets the
        /// same pair.
        /// </summary>
        public const int ProgramHeight = 912;

        public const int ProgramWidth = 1280;

        #endregion Program Constants

        #region Remote Desktop Constants

        public const string RemoteDesktop = "remote_desktop";

        public const string RemoteDesktopView = "/remote_desktop";

        #endregion

        #region Rewards Constants

        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time. A
        /// change here is seen by other assemblies without rebuilding them, but these members
        /// cannot be used where a constant is required, such as a case label or an attribute
        /// argument.
        /// </summary>
        public static readonly String RewardsChallengeJoinedErrorView = "/rewards_challenge_joined_error";

        public static readonly String RewardsChallengeJoinedView = "/rewards_challenge_joined";

        public static readonly String RewardsDashboardCompleteView = "/rewards_dashboard_complete"; 

        #endregion

        #region Reward Constants

        /// <summary>
        /// This region mixes the two kinds of member: the dashboard name and view are const, while
        /// the in-progress and new views just below are static readonly.
        /// </summary>
        public const String RewardsDashboard = "rewards_dashboard";

        public const String RewardsDashboardView = "/rewards_dashboard";

        public static readonly String RewardsDashboardInProgressView = "/rewards_dashboard_inprogress";

        public static readonly String RewardsDashboardNewView = "/rewards_dashboard_new";

        public const String RewardsModule = "Rewards";

        /// <summary>
        /// Each rewards step pairs a snake_case name with the same text behind a slash.
        /// </summary>
        public const String RewardsNeedLocation = "rewards_need_location";

        public const String RewardsNeedLocationView = "/rewards_need_location";

        public const String RewardsOnboardingAuthentication = "rewards_onboarding_authentication";

        public const String RewardsOnboardingAuthenticationView = "/rewards_onboarding_authentication";

        public const String RewardsOnboardingConsent = "rewards_onboarding_consent";

        public const String RewardsOnboardingConsentView = "/rewards_onboarding_consent";

        public const String RewardsOnboardingDateOfBirth = "rewards_onboarding_date_of_birth";

        public const String RewardsOnboardingDateOfBirthView = "/rewards_onboarding_date_of_birth";

        public const String RewardsOnboardingLearnMore = "rewards_onboarding_learn_more";

        public const String RewardsOnboardingLearnMoreView = "/rewards_onboarding_learn_more";

        public const String RewardsOnboardingNotEligible = "rewards_onboarding_not_eligible";

        public const String RewardsOnboardingNotEligibleView = "/rewards_onboarding_not_eligible";

        public const String RewardsOnboardingNotThisLocation = "rewards_onboarding_not_this_location";

        public const String RewardsOnboardingNotThisLocationView = "/rewards_onboarding_not_this_location";

        public const String RewardsTurnOnLocationPermission = "rewards_turn_on_location_permission";

        public const String RewardsTurnOnLocationPermissionView = "/rewards_turn_on_location_permission";

        #endregion

        #region Shell Constants

        public const string ShellModuleName = "Shell";

        public const string ShellModuleNameView = "/Shell";

        #endregion

        #region Sign In Constants

        public const string SignInView = "/signin";

        #endregion

        #region Source Constants

        /// <summary>
        /// This is text, not a number, so it compares as the string "1".
        /// </summary>
        public const string Source = "1";

        #endregion

        #region Splash Constants

        public const string SplashModule = "splash";

        public const string SplashModuleView = "/splash";

        #endregion

        public const string sss1 = "YOUR_SECRET_1";
        public const string sss2 = "YOUR_SECRET_2";

        #region StartAnalyticsTriggers Constants

        /// <summary>
        /// Time in milliseconds to wait while failing back to default trigger generation mechanism
        /// </summary>
        public const int StartAnalayticsTriggerTimeoutMS = 2000;

        #endregion

        /// <summary>
        /// The text "NA" is also what ToString returns for EventLabelNames.NA and
        /// EventActionNames.NA.
        /// </summary>
        public const string STEP_LABEL = "NA";

        #region StreamView Constants

        public const string Streamview = "streamview ";

        public const string StreamviewView = "/streamview ";

        #endregion

        #region Tracer Lighting Constants

        /// <summary>
        /// The view is the same lower-case /lighting path used by the FourZone and Typhon lighting
        /// modules.
        /// </summary>
        public const String TracerLightingModuleName = "TracerLighting";

        public const String TracerLightingModuleNameView = "/lighting";

        #endregion

        /// <summary>
        /// This matches bool.ToString for true.
        /// </summary>
        public const string True = "True";

        #region Typhon Lighting Constants
        public const String TyphonLightingModuleName = "TyphonLighting";

        public const String TyphonLightingModuleNameView = "/lighting";
        #endregion

        #region UnknownCustomDimension Constants

        /// <summary>
        /// It is declared as long, so even with the value 0 it cannot be assigned to an int without
        /// an explicit cast.
        /// </summary>
        public const long Unknown = 0;

        #endregion

        #region UserAgentStrings

        /// <summary>
        /// The first part ends with an open parenthesis and the second part starts with a semicolon
        /// and closes it, so the two form a full header value only when the caller places text
        /// between them.
        /// </summary>
        public const string UserAgentString1 = "Mozilla/5.0 (";

        public const string UserAgentString2 = "; WOW64; Trident/7.0; rv:11.0) like Gecko";

        #endregion

        #region Value Props Constants

        /// <summary>
        /// Each of the three value props follows the name and slash-view pattern.
        /// </summary>
        public const string ValueProp1 = "valueProp1";

        public const string ValueProp1View = "/valueProp1";

        public const string ValueProp2 = "valueProp2";

        public const string ValueProp2View = "/valueProp2";

        public const string ValueProp3 = "valueProp3";

        public const string ValueProp3View = "/valueProp3";

        #endregion

        #region Gallery Constants

        /// <summary>
        /// All three gallery members are static readonly. The featured-collection view has no bare
        /// name partner.
        /// </summary>
        public static readonly string GalleryModule = "Gallery";

        public static readonly string GalleryMainView = "/Gallery";
        public static readonly string GalleryFeaturedCollectionView = "/GalleryFeaturedCollectionPage";

        #endregion

    }
}
