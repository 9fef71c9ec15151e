using System;
using Aurora;
using HP.TutorialsModule.ViewModels;
using IXVEVO.SideMenuModule.Models;

namespace ZLightSpace_ui
{
    /// <summary>
    /// Handlers of the side menu's click commands (hooked in MainWindow.UpdateSideMenuButton); each
    /// gets the clicked menu's name in ClickEventArgs.Data. Of these menus only Help has a button in
    /// the side menu; a click on any other is only logged.
    /// </summary>
    public static class SideMenuUtils
    {
        public static void HomeButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        public static void RewardsButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        public static void CoachingButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        public static void MygameButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        public static void RemoteplayButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        /// <summary>
        /// Opens the tutorial as a help call.
        /// </summary>
        public static void HelpButtonClick(object sender, EventArgs e)
        {
            if (LogClick(e))
            {
                new HelpControlViewModel().ShowTutorial();
            }
        }

        public static void FeedbackButtonClick(object sender, EventArgs e)
        {
            LogClick(e);
        }

        /// <summary>
        /// False when the event does not come from a click.
        /// </summary>
        private static bool LogClick(EventArgs e)
        {
            if (!(e is ClickEventArgs click))
            {
                return false;
            }
            Global.logger?.Info($"Side menu: {click.Data} clicked");
            return true;
        }
    }
}
