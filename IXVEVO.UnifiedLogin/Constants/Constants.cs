/*
 * Internal constants for account management, avatar image sizes, the friends widget's pinned key
 * and gamer handle error codes.
 */
namespace IXVEVO.UnifiedLogin.Constants
{
	internal class Constants
	{
		/// <summary>
		/// Account Management
		/// </summary>
		public const string AccountManagementDetailsRegion = "AccountManagementDetailsRegion";
		/// <summary>
		/// This is a static array, not a const, so any code in the assembly can change its elements
		/// at run time.
		/// </summary>
		public static int[] LogoutPorts = { 9080, 9081, 9082, 9083, 9084 };
		public static string DefaultAvatarImage = "AvatarDefaultImage";


		public static readonly string AvatarImageSizeLarge = "L";
		public static readonly string AvatarImageSizeMedium = "M";
		public static readonly string AvatarImageSizeSmall = "S";

		// Invalid Gamerhandles
		public const string InvalidEntryString = "InvalidEntry";

		// ErrorPage Constants
		public const string ModalErrorMessageKey = "ErrorMessage";

		// Avatar Page Variables
		public static readonly string AvatarNameModalKey = "AvatarName";

        // Friends List Variables
        public static readonly string IsFriendWidgetPinned = "IsFriendWidgetPinned";

        // Gamer Handle Error Codes
        public const string GamerHandleInvalidWordsErrorCode = "10001";
        /// <summary>
        /// The codes are strings, so a response code must be compared as text, for example "10002",
        /// not as a number.
        /// </summary>
        public const string GamerHandleMexLengthErrorCode = "10002";
        public const string GamerHandleNotUniqueErrorCode = "10003";

    }
}
