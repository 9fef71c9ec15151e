/*
 * Holds the side menu's switches and click commands as static members, so one set serves every
 * SideMenu instance. Each isSupport property stores its flag. Then, if a view model has registered
 * itself in sideMenuViewModel, the property asks it to rebuild its button lists, so toggling a
 * flag after the menu exists changes what is built. The view model hands the static click commands
 * to menu items as it builds them. Code that reacts to a button subscribes to that command's
 * CanExecuteChanged event.
 */
using IXVEVO.SideMenuModule.ViewModels;
using IXVEVO.OmenShareCommonLib;
using IXVEVO.SideMenuModule.Models;
using IXVEVO;

namespace IXVEVO.SideMenuModule
{
    public class SideMenuCommand
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        public static SideMenuViewModel sideMenuViewModel = null;

        /// <summary>
        /// APP版本
        /// </summary>
        public static string AppVersion = "0.0.0.0";

        /// <summary>
        /// Hone按键显示与否（首页）
        /// </summary>
        public static bool _homeButtonisSupport = true;
        /// <summary>
        /// The public field above can be written directly; that stores the flag without the refresh
        /// this setter performs, and the same holds for every flag below.
        /// </summary>
        public static bool HomeButtonisSupport
        {
            get { return _homeButtonisSupport; }
            set
            {
                _homeButtonisSupport = value;
                // This holds whichever SideMenuViewModel was constructed last, since each
                // constructor overwrites it; before any is built, the refresh is skipped and the
                // flag is only stored.
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// Rewards (奖励)
        /// </summary>
        public static bool _rewardsButtonisSupport = false;
        /// <summary>
        /// Defaults differ: Rewards, Coaching and Remoteplay start off, while the remaining flags
        /// start on.
        /// </summary>
        public static bool RewardsButtonisSupport
        {
            get { return _rewardsButtonisSupport; }
            set
            {
                // There is no equality check, so assigning the current value still rebuilds both
                // lists.
                _rewardsButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// Coaching(I-Model训练)
        /// </summary>
        public static bool _coachingButtonisSupport = false;
        public static bool CoachingButtonisSupport
        {
            get { return _coachingButtonisSupport; }
            set
            {
                _coachingButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 我的游戏
        /// </summary>
        public static bool _mygameButtonisSupport = true;
        public static bool  MygameButtonisSupport
        {
            get { return _mygameButtonisSupport; }
            set
            {
                _mygameButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 远程游戏
        /// </summary>
        public static bool _remoteplayButtonisSupport = false;
        public static bool RemoteplayButtonisSupport
        {
            get { return _remoteplayButtonisSupport; }
            set
            {
                _remoteplayButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 隐私协议
        /// </summary>
        public static bool _privacyButtonisSupport = true;
        public static bool PrivacyButtonisSupport
        {
            get { return _privacyButtonisSupport; }
            set
            {
                _privacyButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        public static bool _helpButtonisSupport = true;
        public static bool HelpButtonisSupport
        {
            get { return _helpButtonisSupport; }
            set
            {
                // The flag is stored before the refresh because GetSideMenuBottomButtonCollection
                // reads HelpButtonisSupport back into the Help item's MenuVisibility.
                _helpButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 关于
        /// </summary>
        public static bool _aboutButtonisSupport = true;
        public static bool AboutButtonisSupport
        {
            get { return _aboutButtonisSupport; }
            set
            {
                // Likewise read back as the About item's MenuVisibility during the rebuild.
                _aboutButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }

        /// <summary>
        /// 反馈
        /// </summary>
        public static bool _feedbackButtonisSupport = true;
        public static bool FeedbackButtonisSupport
        {
            get { return _feedbackButtonisSupport; }
            set
            {
                _feedbackButtonisSupport = value;
                if (sideMenuViewModel != null)
                    sideMenuViewModel.RefreshSideMenuButton();
            }
        }


        /// <summary>
        /// 菜单按键
        /// </summary>
        public static ClickCommand HomeButtonClickCommand = new ClickCommand();
        /// <summary>
        /// These commands, like the Home one above, are single static instances, so every menu in
        /// the process hands out the same object, and a handler added to one receives its clicks
        /// from all of them.
        /// </summary>
        public static ClickCommand RewardsButtonClickCommand = new ClickCommand();
        public static ClickCommand CoachingButtonClickCommand = new ClickCommand();
        public static ClickCommand MygameButtonClickCommand = new ClickCommand();
        public static ClickCommand RemoteplayButtonClickCommand = new ClickCommand();
        public static ClickCommand PrivacyButtonClickCommand = new ClickCommand();
        /// <summary>
        /// Given to the Help item by the view model; its subscribers receive whatever parameter
        /// Execute is called with, wrapped in ClickEventArgs.
        /// </summary>
        public static ClickCommand HelpButtonClickCommand = new ClickCommand();
        /// <summary>
        /// Given to the About item, whose MenuData holds the version string.
        /// </summary>
        public static ClickCommand AboutButtonClickCommand = new ClickCommand();
        public static ClickCommand FeedbackButtonClickCommand = new ClickCommand();
    }
}
