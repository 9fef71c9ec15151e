namespace IXVEVO.FeedbackModule
{
    public  class CommonUIConsts
    {
        /// <summary>
        /// Root of every asset path in this class. It is a relative pack URI that points into the
        /// component resources of the named assembly. Because the constants below are `const`, the
        /// compiler joins this prefix into each value. Renaming or moving that assembly therefore
        /// breaks every image path at once, and projects that embed these constants must be rebuilt
        /// to see a change.
        /// </summary>
        private const string OmenCommonUILibPath = "/IXVEVO.Omen.CommonUILib;component/";

        /// <summary>
        /// This is `static readonly` rather than `const`, so callers read it at run time and are
        /// not compiled against a copy. The value is the same text as the name. It works as a key,
        /// so both the sender and the reader of the navigation parameters must use this same field.
        /// </summary>
        public static readonly string LaunchControlNavigationParameters = "LaunchControlNavigationParameters";

        /// <summary>
        /// Control Center logo for control window control center and sidebar
        /// </summary>
        public const string OmenLogo = OmenCommonUILibPath + "Assets/OmenLogo.png";
        /// <summary>
        /// Control Center logo for control window control center and sidebar (gray color)
        /// </summary>
        public const string OmenLogoGray = OmenCommonUILibPath + "Assets/OmenLogoGray.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string OmenNotebookImageActive = OmenCommonUILibPath + "Assets/sidebar-notebook-active@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string OmenNotebookImageInactive = OmenCommonUILibPath + "Assets/sidebar-notebook-active@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active) (Green)
        /// </summary>
        public const string OmenNotebookGreenImageActive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-green@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive) (Green)
        /// </summary>
        public const string OmenNotebookGreenImageInactive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-green@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active) (Purple)
        /// </summary>
        public const string OmenNotebookPurpleImageActive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-purple@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive) (Purple)
        /// </summary>
        public const string OmenNotebookPurpleImageInactive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-purple@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active) (White)
        /// </summary>
        public const string OmenNotebookWhiteImageActive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-white@2x.png";
        /// <summary>
        /// Control Center icon for laptop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive) (White)
        /// </summary>
        public const string OmenNotebookWhiteImageInactive = OmenCommonUILibPath + "Assets/sidebar-notebook-active-white@2x.png";
        /// <summary>
        /// Control Center icon for desktop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string OmenDesktopImageActive = OmenCommonUILibPath + "Assets/sidebar-desktop-active@2x.png";
        /// <summary>
        /// Control Center icon for desktop and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string OmenDesktopImageInactive = OmenCommonUILibPath + "Assets/sidebar-desktop-active@2x.png";
        /// <summary>
        /// Control Center icon for home and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string HomeImageInactive = OmenCommonUILibPath + "Assets/home_inactive.png";
        /// <summary>
        /// Control Center icon for lighting and control window control center control window control center
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string LightingImageActive = OmenCommonUILibPath + "Assets/lighting-inactive.png";
        /// <summary>
        /// Control Center icon for lighting and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string LightingImageInactive = OmenCommonUILibPath + "Assets/lighting-inactive.png";
        /// <summary>
        /// Control Center icon for network booster and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string NetworkImageActive = OmenCommonUILibPath + "Assets/network-speed-inactive.png";
        /// <summary>
        /// Control Center icon for network booster and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string NetworkImageInactive = OmenCommonUILibPath + "Assets/network-speed-inactive.png";
        /// <summary>
        /// Control Center icon for overclocking and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string OverclockingImageActive = OmenCommonUILibPath + "Assets/overclocking-inactive.png";
        /// <summary>
        /// Control Center icon for overclocking and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string OverclockingImageInactive = OmenCommonUILibPath + "Assets/overclocking-inactive.png";
        /// <summary>
        /// Control Center icon for keyboard and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string KeyboardImageActive = OmenCommonUILibPath + "Assets/sidebar-keyboard-active@2x.png";
        /// <summary>
        /// Control Center icon for keyboard and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string KeyboardImageInactive = OmenCommonUILibPath + "Assets/sidebar-keyboard-active@2x.png";
        /// <summary>
        /// Control Center icon for headset and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string HeadsetImageActive = OmenCommonUILibPath + "Assets/sidebar-headset-active@2x.png";
        /// <summary>
        /// Control Center icon for headset and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string HeadsetImageInactive = OmenCommonUILibPath + "Assets/sidebar-headset-active@2x.png";
        /// <summary>
        /// Control Center icon for speaker and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string SpeakerImageActive = OmenCommonUILibPath + "Assets/icon_viper@3x.png";
        /// <summary>
        /// Control Center icon for speaker and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string SpeakerImageInactive = OmenCommonUILibPath + "Assets/icon_viper@3x.png";
        /// <summary>
        /// Control Center icon for OMEN Tracer Mouse
        /// </summary>
        public const string TracerImageHome = OmenCommonUILibPath + "Assets/HomeAssets/Omen_Tracer.png";
        /// <summary>
        /// Control Center icon for Omen Headset _ Mindframe__
        /// </summary>
        public const string MindframeImageHome = OmenCommonUILibPath + "Assets/HomeAssets/OMEN_Headset_MindFrame.png";
        /// <summary>
        /// Control Center icon for Daisy Mouse
        /// </summary>
        public const string DaisyMouseImageHome = OmenCommonUILibPath + "Assets/HomeAssets/Daisy_Mouse.png";
        /// <summary>
        /// Control Center icon for McCree Mouse
        /// </summary>
        public const string McCreeMouseImageHome = OmenCommonUILibPath + "Assets/HomeAssets/McCree_Mouse.png";
        /// <summary>
        /// Control Center icon for memoryLighting
        /// </summary>
        public const string FuryMemoryLightingImageHome = OmenCommonUILibPath + "Assets/HomeAssets/Kingston RAM.png";

        /// <summary>
        /// Control Center icon for mouse and control window control center control window control center
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string MouseImageActive = OmenCommonUILibPath + "Assets/sidebar-mouse-active.png";
        /// <summary>
        /// Control Center icon for mouse and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string MouseImageInactive = OmenCommonUILibPath + "Assets/sidebar-mouse-active@2x.png";
        /// <summary>
        /// Control Center icon for mouse pad and control window control center control window control center
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string MousePadImageActive = OmenCommonUILibPath + "Assets/sidebar-mousepad-active@2x.png";
        /// <summary>
        /// Control Center icon for mouse pad and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string MousePadImageInactive = OmenCommonUILibPath + "Assets/sidebar-mousepad-active@2x.png";
        /// <summary>
        /// Control Center icon for Outpost Mouse Pad and control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string MousePadHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Outpost_MousePad.png";
        /// <summary>
        /// Control Center icon for display and control window control center control window control center
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string DisplayImageActive = OmenCommonUILibPath + "Assets/sidebar-display-active.png";
        /// <summary>
        /// Control Center icon for display and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string DisplayImageInactive = OmenCommonUILibPath + "Assets/sidebar-display-active.png";
        /// <summary>
        /// Control Center icon for macros and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string MacrosImage = OmenCommonUILibPath + "Assets/overclocking-inactive.png";
        /// <summary>
        /// Control Center icon for update and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string UpdateImage = OmenCommonUILibPath + "Assets/update-inactive.png";
        /// <summary>
        /// Control Center icon for help and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string HelpImage = OmenCommonUILibPath + "Assets/help-inactive.png";
        /// <summary>
        /// Control Center icon for feedback and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (inactive)
        /// </summary>
        public const string FeedbackImage = OmenCommonUILibPath + "Assets/feedback.png";
        /// <summary>
        /// Control Center icon for accelerator and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string AcceleratorImageActive = OmenCommonUILibPath + "Assets/sidebar-accelerator-active@2x.png";
        /// <summary>
        /// Control Center feature star badge
        /// </summary>
        public const string FeatureStarBadge = OmenCommonUILibPath + "Assets/feature_badge.png";
        /// <summary>
        /// Control Center icon for Game Stream and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (in-active)
        /// </summary>
        public const string GameStreamImageInactive = OmenCommonUILibPath + "Assets/game_stream_active.png";
        /// <summary>
        /// Control Center icon for Game Stream and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string GameStreamImageActive = OmenCommonUILibPath + "Assets/game_stream_active.png";
        /// <summary>
        /// Game Stream Image Home Page Monitor
        /// </summary>
        public const string GameStreamImageHome = OmenCommonUILibPath + "Assets/HomeAssets/icon_game-stream.png";
        /// <summary>
        /// Game Stream Image Home Page Monitor for V2
        /// </summary>
        public const string GameStreamImageHomeV2 = OmenCommonUILibPath + "Assets/HomeAssets/img-remote-play.png";
        /// <summary>
        /// Control Center icon for Game Coaching and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (in-active)
        /// </summary>
        public const string GameCoachingImageInactive = OmenCommonUILibPath + "Assets/game_coaching_inactive.png";
        /// <summary>
        /// Control Center icon for Game Coaching and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string GameCoachingImageActive = OmenCommonUILibPath + "Assets/game_coaching_active.png";
        /// <summary>
        /// Game Coaching Image Home Page Monitor
        /// </summary>
        public const string GameCoachingImageHome = OmenCommonUILibPath + "Assets/HomeAssets/icon_coaching.png";
        /// <summary>
        /// Game Coaching 2.0 Image Home Page Monitor
        /// </summary>
        public const string GameCoachingImageHomeV2 = OmenCommonUILibPath + "Assets/HomeAssets/img-coaching-2.0.png";
        /// <summary>
        /// Control Center icon for My Games and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (in-active)
        /// </summary>
        public const string MyGamesImageInactive = OmenCommonUILibPath + "Assets/my-games.png";
        /// <summary>
        /// Control Center icon for My Games and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string MyGamesImageActive = OmenCommonUILibPath + "Assets/my-games.png";
        /// <summary>
        /// My Games Image Home Page Home_mygames
        /// </summary>
        public const string MyGamesImageHome = OmenCommonUILibPath + "Assets/HomeAssets/icon_mygames.png";
        /// <summary>
        /// My Games Image Home Page Home_mygames
        /// </summary>
        public const string MyGamesImageHomeV2 = OmenCommonUILibPath + "Assets/HomeAssets/img-mygames-2.0.png";
        /// <summary>
        /// Turing Image
        /// </summary>
        public const string TuringImageActive = OmenCommonUILibPath + "Assets/geforcertx-active@3x.png";
        /// <summary>
        /// Turing Image Home
        /// </summary>
        public const string TuringImageHome = OmenCommonUILibPath + "Assets/HomeAssets/img_gforce rtx.png";
        /// <summary>
        /// Rewards Image Home Page
        /// </summary>
        public const string RewardsImageHome = OmenCommonUILibPath + "Assets/HomeAssets/icon_rewards.png";
        /// <summary>
        /// Rewards Image Home Page for V2
        /// </summary>
        public const string RewardsImageHomeV2 = OmenCommonUILibPath + "Assets/HomeAssets/img-rewards-2.0.png";
        /// <summary>
        /// Control Center icon for Rewards and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (in-active)
        /// </summary>
        public const string RewardsImageInactive = OmenCommonUILibPath + "Assets/icon-game-rewards.png";
        /// <summary>
        /// Control Center icon for MyHome and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu
        /// </summary>
        public const string MyHomeImageActive = OmenCommonUILibPath + "Assets/icon_home.png";
        /// <summary>
        /// Control Center icon for MyHome and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (in-active)
        /// </summary>
        public const string MyHomeImageInactive = OmenCommonUILibPath + "Assets/icon_home.png";
        /// <summary>
        /// Control Center icon for Rewards and control window control center control window control center 
        /// overflow menu and control center sidebar overflow menu (active)
        /// </summary>
        public const string RewardsImageActive = OmenCommonUILibPath + "Assets/icon-game-rewards.png";
        /// <summary>
        /// Omen logo for QuickMenu BGImage
        /// </summary>
        public const string OmenBackgroundImage = OmenCommonUILibPath + "Assets/omen-control-bgd-dark.png";
        //For QuickMenu
        public const string SysPerfPinkCircle = OmenCommonUILibPath + "Assets/circle_pink.png";
        /// <summary>
        /// Quick menu performance circles, one image per colour. Each one is built from the shared
        /// prefix like every other asset here.
        /// </summary>
        public const string SysPerfPurpleCircle = OmenCommonUILibPath + "Assets/circle_purple.png";
        public const string SysPerfYellowCircle = OmenCommonUILibPath + "Assets/circle_yellow.png";
        public const string SysPerfBlueCircle = OmenCommonUILibPath + "Assets/circle_blue.png";

        /// <summary>
        /// Title bar button images. The V2 entry sits beside the original, so either title bar
        /// style can pick its own minimize image.
        /// </summary>
        public const string MinimizeImage = OmenCommonUILibPath + "Assets/Omen_Title_Bar_minimize.png";
        public const string MinimizeImageV2 = OmenCommonUILibPath + "Assets/icon_minimum_dark.png";
        /// <summary>
        /// Maximize and normalize images come as a pair. The title bar is expected to swap between
        /// them as the window state changes.
        /// </summary>
        public const string MaximizeImage = OmenCommonUILibPath + "Assets/icon_maximize.png";
        public const string NormalizeImage = OmenCommonUILibPath + "Assets/icon_normalize.png";
        public const string CloseImage = OmenCommonUILibPath + "Assets/Omen_Title_Bar_close.png";

        //For keyboard lighting gradients
        public const string GalaxyImgPath = OmenCommonUILibPath + "Assets/kb-lighting-galaxy-gradient.png";
        /// <summary>
        /// Keyboard lighting gradient and colour picker images. The file names carry the
        /// `kb-lighting` prefix, with the Unicorn and SysGradient entries as exceptions.
        /// </summary>
        public const string VolcanoImgPath = OmenCommonUILibPath + "Assets/kb-lighting-volcano-gradient.png";
        public const string JungleImgPath = OmenCommonUILibPath + "Assets/kb-lighting-jungle-gradient.png";
        public const string OceanImgPath = OmenCommonUILibPath + "Assets/kb-lighting-ocean-gradient.png";
        public const string UnicornImgPath = OmenCommonUILibPath + "Assets/unicorn_gradient@3x.png";
        public const string SysGradient1Path = OmenCommonUILibPath + "Assets/SysGradient1.png";
        public const string SysGradient2Path = OmenCommonUILibPath + "Assets/SysGradient2.png";
        public const string AddImgPath = OmenCommonUILibPath + "Assets/kb-lighting-add-color.png";
        public const string DeleteIconImgPath = OmenCommonUILibPath + "Assets/kb-lighting-delete-icon.png";
        /// <summary>
        /// Hue and brightness slider track images for the colour picker.
        /// </summary>
        public const string HueSliderImg = OmenCommonUILibPath + "Assets/kb-lighting-hue-gradient.png";
        public const string BrightSliderImg = OmenCommonUILibPath + "Assets/kb-lighting-gradient.png";
        /// <summary>
        /// Image shown in the picker when no colour is chosen.
        /// </summary>
        public const string ColorPickerNoColorImgPath = OmenCommonUILibPath + "Assets/kb-lighting-no-color.png";

        /// <summary>
        /// Standalone feature icons for light sync, memory and firmware updates.
        /// </summary>
        public const string LightSyncImage = OmenCommonUILibPath + "Assets/icon_light_sync.png";
        public const string FuryMemoryImageActive = OmenCommonUILibPath + "Assets/icon_omen_ram.png";
        public const string FirmwareUpdateImage = OmenCommonUILibPath + "Assets/icon_firmware_updates.png";

        //Omen and Hp Product Images
        public const string OmenProductImageActive = OmenCommonUILibPath + "Assets/img_omen_product.png";
        public const string OmenProductImageInactive = OmenCommonUILibPath + "Assets/img_omen_product@2x.png";

        /// <summary>
        /// Screen names for navigation start here. With `nameof` the value is exactly the
        /// identifier text. Renaming such a constant therefore also changes the string that is
        /// looked up, and the registered view name has to change with it.
        /// </summary>
        public const string HomeControl = nameof(HomeControl);
        public const string LightingControl = nameof(LightingControl);
        public const string DragonLightingControl = nameof(DragonLightingControl);
        public const string PerseusLightingControl = nameof(PerseusLightingControl);
        /// <summary>
        /// Unlike its neighbours, the value here is a literal that differs from the constant's
        /// name. Renaming this constant leaves the navigation target unchanged.
        /// </summary>
        public const string TyphonLightingControl = "TyphonLightingControlV2";
        public const string OverclockingControl = nameof(OverclockingControl);
        public const string OverclockingAMDControl = nameof(OverclockingAMDControl);
        public const string NetworkBoosterControl = nameof(NetworkBoosterControl);
        public const string KeyboardControl = nameof(KeyboardControl);
        public const string MacrosControl = nameof(MacrosControl);
        /// <summary>
        /// Literal value, not the identifier text. The name and the value differ in casing.
        /// </summary>
        public const string ISENControl = "IsenControl";
        /// <summary>
        /// The value is a settings screen name that shares nothing with the constant's name.
        /// </summary>
        public const string ISENSettings = "ClientSettings";
        public const string FourZoneControl = nameof(FourZoneControl);
        public const string PrivacyControl = nameof(PrivacyControl);
        public const string PerformanceControl = nameof(PerformanceControl);
        public const string PerformanceControlV2 = nameof(PerformanceControlV2);
        public const string FanControl = nameof(FanControl);
        public const string TracerLightingControl = nameof(TracerLightingControl);
        public const string LightSyncControl = nameof(LightSyncControl);
        public const string LightStudioControl = nameof(LightStudioControl);
        public const string AccessoryHeadsetLightingControl = nameof(AccessoryHeadsetLightingControl);
        public const string AccessoryHeadsetCoolingControl = nameof(AccessoryHeadsetCoolingControl);
        public const string AccessoryHeadsetZazuLightingControl = nameof(AccessoryHeadsetZazuLightingControl);
        public const string AccessoryHeadsetZazuCoolingControl = nameof(AccessoryHeadsetZazuCoolingControl);
        public const string AccessoryHeadsetZazuSettingsControl = nameof(AccessoryHeadsetZazuSettingsControl);
        public const string AccessoryHeadsetAudioLabControl = nameof(AccessoryHeadsetAudioLabControl);
        public const string AccessoryHeadsetZazuAudioLabControl = nameof(AccessoryHeadsetZazuAudioLabControl);
        public const string AccessoryHeadsetSombraAudioLabControl = nameof(AccessoryHeadsetSombraAudioLabControl);
        public const string AccessoryHeadsetFoghornAudioLabControl = nameof(AccessoryHeadsetFoghornAudioLabControl);
        public const string AccessorySpeakerViperAudioLabControl = nameof(AccessorySpeakerViperAudioLabControl);
        public const string AccessorySpeakerViperLightingControl = nameof(AccessorySpeakerViperLightingControl);
        /// <summary>
        /// Literal value without the "Accessory" and "Headset" words that appear in the name. The
        /// target view is registered under this shorter string.
        /// </summary>
        public const string AccessoryHeadsetPharahPowerControl = "PharahPowerControl";
        public const string AccessoryHeadsetPharahAudioLabControl = nameof(AccessoryHeadsetPharahAudioLabControl);
        public const string AccessoryHeadsetPharahLightingControl = nameof(AccessoryHeadsetPharahLightingControl);
        public const string AccessoryHeadsetPharahSettingsControl = nameof(AccessoryHeadsetPharahSettingsControl);
        public const string AccessoryKeyboardLightingControl = nameof(AccessoryKeyboardLightingControl);
        public const string AccessoryKeyboardLightingV2Control = nameof(AccessoryKeyboardLightingV2Control);
        public const string AccessoryMouseLightingControl = nameof(AccessoryMouseLightingControl);
        public const string AccessoryMouseLightingV2Control = nameof(AccessoryMouseLightingV2Control);
        public const string AccessoryKeyboardMacrosControl = nameof(AccessoryKeyboardMacrosControl);
        public const string AccessoryMouseMacroControl = nameof(AccessoryMouseMacroControl);
        public const string AccessoryMouseMacroV2Control = nameof(AccessoryMouseMacroV2Control);
        public const string MacroCreatorControl = nameof(MacroCreatorControl);
        public const string AccessoryMouseSettingControl = nameof(AccessoryMouseSettingControl);
        public const string AccessoryMousePadLightingControl = nameof(AccessoryMousePadLightingControl);
        /// <summary>
        /// The value names a V2 mouse setting view rather than anything matching the constant's
        /// name. Keep the literal if the constant is renamed.
        /// </summary>
        public const string McCreeSettingControl = "AccessoryMouseSettingV2Control";
        public const string McCreePowerControl = nameof(McCreePowerControl);
        public const string MacroAssignControl = nameof(MacroAssignControl);
        /// <summary>
        /// The three tutorial entries use literals without the "Accessory" word, and each version
        /// is a separate screen name.
        /// </summary>
        public const string AccessoryMacroTutorialControl = "MacroTutorialControl";
        public const string AccessoryMacroTutorialControlV2 = "MacroTutorialControlV2";
        public const string AccessoryMacroTutorialControlV3 = "MacroTutorialControlV3";
        public const string EulaControl = nameof(EulaControl);
        /// <summary>
        /// The game coaching screens are registered under shorter literals, one of them ending in
        /// "View" rather than "Control".
        /// </summary>
        public const string GameCoachingControl = "CoachingControl";
        public const string GameCoachingSettingsControl = "CoachingSettingsView";
        public const string GameLauncherControl = nameof(GameLauncherControl);
        public const string ImageGalleryControl = nameof(ImageGalleryControl);
        /// <summary>
        /// Literal value, shorter than the constant's name.
        /// </summary>
        public const string GameAwarenessControl = "AwarenessControl";
        public const string AutoOverclockingControl = nameof(AutoOverclockingControl);
        public const string AutoUnderVoltageControl = nameof(AutoUnderVoltageControl);
        public const string AutoOverclockingTutorialControl = nameof(AutoOverclockingTutorialControl);
        public const string AutoOverclockingGettingStartControl = nameof(AutoOverclockingGettingStartControl);
        public const string AutoOverclockingBenchmarkProgress = nameof(AutoOverclockingBenchmarkProgress);
        public const string AutoOverclockingConfirmOCControl = nameof(AutoOverclockingConfirmOCControl);
        public const string AutoOverclockingRunningOCControl = nameof(AutoOverclockingRunningOCControl);
        public const string AutoOverclockingPresetDeleteControl = nameof(AutoOverclockingPresetDeleteControl);
        public const string AutoOverclockingCreatePreset = nameof(AutoOverclockingCreatePreset);
        public const string DraxSettingControl = nameof(DraxSettingControl);
        public const string DraxSettingV2UI = nameof(DraxSettingV2UI);
        public const string DraxWindowMirrorControl = nameof(DraxWindowMirrorControl);
        public const string DraxLightingControl = nameof(DraxLightingControl);
        public const string DraxLightingV2UI = nameof(DraxLightingV2UI);
        public const string Lumiere2LightingControl = nameof(Lumiere2LightingControl);
        /// <summary>
        /// Both display constants at this line and two lines below map to view names that differ
        /// from their constants' names. The performance entry between them uses `nameof`.
        /// </summary>
        public const string AccessoryDisplayLightingControl = "KimuraLightingControl";
        public const string AccessoryDisplayPerformanceControl = nameof(AccessoryDisplayPerformanceControl);
        public const string AccessoryDisplayPictureControl = "KimuraPictureControl";
        public const string TuringLightingControl = nameof(TuringLightingControl);
        public const string DriverDetectControl = nameof(DriverDetectControl);
        public const string TurbulenceLightingControl = nameof(TurbulenceLightingControl);
        public const string TurbulencePerformanceControl = nameof(TurbulencePerformanceControl);
        public const string TurbulencePictureControl = nameof(TurbulencePictureControl);
        public const string RewardsV2 = nameof(RewardsV2);
        public const string CompletedRewards = nameof(CompletedRewards);
        public const string InProgressRewards = nameof(InProgressRewards);
        public const string NewRewards = nameof(NewRewards);
        /// <summary>
        /// The value is the name of a launch view, not the text of this constant's name.
        /// </summary>
        public const string MyHomeControl = "LaunchView";
        public const string FeedbackControl = nameof(FeedbackControl);
        public const string JawaLightingControl = nameof(JawaLightingControl);
        public const string JawaPictureControl = nameof(JawaPictureControl);
        public const string JawaDisplayControl = nameof(JawaDisplayControl);
        public const string EwokPictureControl = nameof(EwokPictureControl);
        public const string EwokDisplayControl = nameof(EwokDisplayControl);
        public const string EwokLightingControl = nameof(EwokLightingControl);
        public const string MemoryLightingControl = nameof(MemoryLightingControl);
        public const string OrisaLightingControl = nameof(OrisaLightingControl);
        public const string Daffy2LightingControl = nameof(Daffy2LightingControl);
        public const string Daffy2MacroControl = nameof(Daffy2MacroControl);
        public const string Daffy2SettingControl = nameof(Daffy2SettingControl);
        public const string Drake2LightingControl = nameof(Drake2LightingControl);
        public const string Drake2MacroControl = nameof(Drake2MacroControl);
        public const string Drake2SettingControl = nameof(Drake2SettingControl);
        public const string GraphicsSwitcherControl = nameof(GraphicsSwitcherControl);
        public const string WinstonPowerControl = nameof(WinstonPowerControl);
        public const string WinstonLightingControl = nameof(WinstonLightingControl);
        public const string WinstonMacroControl = nameof(WinstonMacroControl);
        public const string WinstonSettingControl = nameof(WinstonSettingControl);
        public const string Woody2MacroControl = nameof(Woody2MacroControl);
        public const string CirrusDisplayControl = nameof(CirrusDisplayControl);
        public const string CirrusPictureControl = nameof(CirrusPictureControl);
        public const string JolteonPowerControl = nameof(JolteonPowerControl);
        public const string JolteonLightingControl = nameof(JolteonLightingControl);
        public const string JolteonMacroControl = nameof(JolteonMacroControl);
        public const string JolteonSettingControl = nameof(JolteonSettingControl);
        public const string RathPictureControl = nameof(RathPictureControl);
        public const string RathDisplayControl = nameof(RathDisplayControl);
        /// <summary>
        /// This is a mutable static field, not a constant. Any code can reassign it, and a later
        /// read sees that change. Its value is the same text as its name.
        /// </summary>
        public static string FromMenu = "FromMenu";

        //Home Page Images
        public const string OmenProductHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/OMEN_Product.png";
        public const string HpProductHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/HP_Product.png";
        public const string CyprusHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Cyprus.png";
        public const string DRXHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/DRX.png";
        public const string DuskersHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Duskers.png";
        public const string DragonsHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Dragons.png";
        public const string GamoraHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Gamora.png";
        public const string HolmesGHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/HolmesG.png";
        public const string HurricaneHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Hurricane.png";
        public const string MarlinsHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Marlins.png";
        public const string MilosHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Milos.png";
        public const string PiratesHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Pirates.png";
        public const string SantoriniHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Santorini.png";
        public const string TracerHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Tracer.png";
        public const string TyphonHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Typhon.png";
        public const string StarmadeHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Starmade.png";
        public const string ValkyrieHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Valkyrie.png";
        public const string MallorcaHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Mallorca.png";
        public const string NimbatusHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Nimbatus.png";
        public const string JolteonHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Jolteon.png";
        public const string DaffyHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Daffy.png";
        public const string DrakeHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Drake.png";
        public const string JawaHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Jawa.png";
        public const string KimuraHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Kimura.png";
        public const string MeiMousePadHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Mei_MousePad.png";
        public const string OrisaHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Orisa.png";
        public const string OrisaPlusHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Orisa_Plus.png";
        public const string OrisaPremiumHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Orisa_Premium.png";
        public const string PerseusHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Perseus.png";
        public const string TurbulenceHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Turbulence.png";
        public const string WoodstockHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Woodstock.png";
        public const string Woody2HomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Woody2.png";
        public const string WinstonHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Winston.png";
        public const string ZazuHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Zazu.png";
        public const string SombraHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/img_sombra_headset@3x.png";
        public const string FoghornHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/img_foghorn_black_headset@3x.png";
        public const string PharahHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Pharah.png";
        public const string ViperHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/img_viper_speaker@3x.png";
        public const string CirrusHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Cirrus.png";
        public const string RathHomeImage = OmenCommonUILibPath + "Assets/HomeAssets/Rath.png";
        /// <summary>
        /// A navigation screen name placed among the image paths. Its value, from `nameof`, is its
        /// own identifier.
        /// </summary>
        public const string FirmwareUpdateControl = nameof(FirmwareUpdateControl);

        /// <summary>
        /// Platform icons for the home page.
        /// </summary>
        public const string AndroidImage = OmenCommonUILibPath + "Assets/HomeAssets/icon_android.png";
        public const string IosImage = OmenCommonUILibPath + "Assets/HomeAssets/icon_ios.png";
        public const string WinImage = OmenCommonUILibPath + "Assets/HomeAssets/icon_win.png";
        /// <summary>
        /// Third level menu icons, active set. Each active entry has a matching inactive entry in
        /// the block below, and the two sets differ only in file name.
        /// </summary>
        public const string PrioritizationImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_prioritization_active@2x.png";
        public const string SettingsImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_settings_active@2x.png";
        public const string CpuImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_cpu_active@2x.png";
        public const string PresetImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_preset_active@2x.png";
        public const string MemoryImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/memory_active.png";

        /// <summary>
        /// Inactive counterparts of the block above, listed in the same order.
        /// </summary>
        public const string PrioritizationImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_prioritization_inactive@2x.png";
        public const string SettingsImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_settings_inactive@2x.png";
        public const string CpuImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_cpu_inactive@2x.png";
        public const string PresetImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/icon_preset_inactive@2x.png";
        public const string MemoryImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/memory_inactive.png";


        /// <summary>
        /// Mode icons for the Tracer device, kept in their own subfolder under ThirdMenu.
        /// </summary>
        public const string TracerSleepModeImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/Tracer/sleep_mode_Active@3x.png";
        public const string TracerActiveModeImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/Tracer/active_mode_active@3x.png";
        public const string TracerSleepModeImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/Tracer/sleep_mode@3x.png";
        public const string TracerActiveModeImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/Tracer/active_mode@3x.png";
        /// <summary>
        /// Mode icons for the Dragon device, kept in their own subfolder under ThirdMenu.
        /// </summary>
        public const string DragonExteriorModeImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/Dragon/exterior_mode@3x.png";
        public const string DragonExteriorModeImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/Dragon/exterior_mode_active@3x.png";
        public const string DragonKeyboardModeImageActive = OmenCommonUILibPath + "Assets/ThirdMenu/Dragon/keyboard_mode_Active@3x.png";
        public const string DragonKeyboardModeImageInactive = OmenCommonUILibPath + "Assets/ThirdMenu/Dragon/keyboard_mode@3x.png";

        /// <summary>
        /// Help screen names. Like the screen names above, each value equals its identifier.
        /// </summary>
        public const string RewardsHelp = nameof(RewardsHelp);
        public const string GameLauncherHelp = nameof(GameLauncherHelp);
        public const string MyGamesHelp = nameof(MyGamesHelp);
        /// <summary>
        /// Literal value, the same text as the name.
        /// </summary>
        public const string GETGEAR = "GETGEAR";
        /// <summary>
        /// Mutable static fields, not constants, so they can be replaced at run time before a
        /// feedback mail is composed.
        /// </summary>
        public static string OmenCCFeedbackEmail = "zls.feedback@mail.example";
        /// <summary>
        /// The subject is already percent-encoded, with `%20` for each space. It is meant to go
        /// straight into a `mailto:` query. Encoding it again would turn each `%20` into `%2520`.
        /// </summary>
        public static string OmenCCFeedbackEmailSubject = "Z%20Light%20Space%20Feedback";

        /// <summary>
        /// Key text, in lower camel case, unlike the other names here.
        /// </summary>
        public const string USERNAME = "userName";
    }
}
