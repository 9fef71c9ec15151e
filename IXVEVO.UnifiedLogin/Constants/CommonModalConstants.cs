/*
 * Shared literals for the common modal dialogs: sizes, close-button visibility, region names and
 * parameter keys, which the sending and receiving sides must use with exactly these values.
 */
using System;
using System.Windows;

namespace IXVEVO.UnifiedLogin.Constants
{
    public class CommonModalConstants
    {
        // Error Modal
        public const int CloseIconRowHeight = 32;
        public const int ErrorModalWidth = 448;
        public const int ErrorModalHeight = 550;
        /// <summary>
        /// In WPF, Hidden (unlike Collapsed) still keeps the close button's space, so the 32-high
        /// close row stays in the layout.
        /// </summary>
        public const Visibility ErrorModalCloseVisibility = Visibility.Hidden;

        // BaseView
        public const String BaseModalRegionName = "BaseModalRegion";
        public const string ViewParamsKey = "ViewEnum";

        /// <summary>
        /// Has the same value as Constants.ModalErrorMessageKey, so either name reads the same
        /// parameter entry.
        /// </summary>
        public const string ModalErrorMessageKey = "ErrorMessage";

        // SignOut Modal
        public const int SignOutModalWidth = 488;
        public const int SignOutModalHeight = 288;
        public const Visibility SignOutModalCloseVisibility = Visibility.Hidden;

        // Avatar Modal
        public const int ChooseAvatarModalWidth = 700;
        public const int ChooseAvatarModalHeight = 700;
        public const Visibility ChooseAvatarModalCloseVisibility = Visibility.Visible;
        public const string AvatarBottomRegionName = "AvatarBottomRegion";

        // Privacy Settings Modal
        public const string PrivacySettingsContentRegion = "PrivacySettingsContentRegion";
    }
}
