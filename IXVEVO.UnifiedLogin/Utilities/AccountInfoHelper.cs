namespace IXVEVO.UnifiedLogin.Utilities
{
    using System.Threading.Tasks;
    using Windows.ApplicationModel;
    using IXVEVO.UnifiedLogin.OAuth;
    using System.Security.AccessControl;
    using IXVEVO.UnifiedLogin.Utilities;

    /// <summary>
    /// Helper class for the AccountInfo UWP includes all the static methods regarding the HPID oAuth.
    /// </summary>
    public class AccountInfoHelper
    {
        /// <summary>
        /// Gets the account information, and checks the id tokens returned.
        /// </summary>
        /// <returns>returns an instance of the account Information.</returns>
        public static async Task<AccountInfo> GetAccountInfo()
        {
            AccountInfo accountInfo = null;
            CommonStore store = new CommonStore();
            string token = await AppServiceHelper.GetLoginStatus();
            // Only an exact empty string skips the profile lookup; a null token is not equal to ""
            // and still reaches GetUserManagementInfo.
            if (token != "")
            {
                // Get user management info
                accountInfo = await new HPIDClientConfig(store.CurrentServerStack, "us", "en", false).GetUserManagementInfo(token, true);
            }

            // Falls back to the app service when there was no token or the lookup returned null.
            // The fallback gets the token just read, which may be empty.
            if (accountInfo == null)
            {
                accountInfo = await AppServiceHelper.GetAccountInfo();
                if (accountInfo != null)
                {
                    accountInfo.Token = token;
                }
            }

            return accountInfo;
        }

        public static async Task<SetUserInfoResponse> SetAccountInfo(AccountInfo info)
        {
            CommonStore store = new CommonStore();
            string token = await AppServiceHelper.GetLoginStatus();
            SetUserInfoResponse res = new SetUserInfoResponse();

            // With an empty token no request is sent, and a default-constructed response is
            // returned.
            if (token != "")
            {
                // Set user management info
                res = await new HPIDClientConfig(store.CurrentServerStack, "us", "en", false).SetUserManagementInfo(token, info.FirstName, info.LastName, info.UserName, info.GamerHandle, info.AvatarId);
            }

            return res;
        }
    }
}
