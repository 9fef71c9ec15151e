/*
 * Holds the signed-in user's profile fields and the access and refresh tokens used to authorize
 * requests. Every backing field is static, so all AuthProvider instances share one session. The
 * token constructor replaces the tokens seen through every existing instance, and ClearData clears
 * them for all of them. Tokens are kept as SecureString and converted back to plain strings on
 * each read. IsAuthenticated depends only on UserId and HasToken only on the access token, so the
 * two are set independently.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.Threading;
using IXVEVO.UnifiedLogin.OAuth.Utilities;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class AuthProvider : IAuthorizationProvider
    {

        /// <summary>
        /// Static and shared by every instance; it is set only by the token constructor and cleared
        /// by ClearData.
        /// </summary>
        private static SecureString _accesToken { get; set; }
        private static String _userId { get; set; }
        private static String _userName { get; set; }
        private static String _firstName { get; set; }
        private static String _aliasName { get; set; }
        private static String _identityProvider { get; set; }
        private static String _gamerHandle { get; set; }
        private static SecureString _refreshToken { get; set; }
        private static String _avatarId { get; set; }
        private static String _avatarName { get; set; }
       

      

        private static ReaderWriterLockSlim _readWriteLock = new ReaderWriterLockSlim();

        public String UserId
        {
            get
            {   return _userId;
                
            }
            set { _userId = value; }
        }

        public String UserName
        {
            get {
                return _userName;
            }
            set { _userName = value; }
        }

        public String FirstName
        {
            get
            {
                return _firstName;
            }
            set { _firstName = value; }
        }

        public String AliasName
        {
            get
            {
                return _aliasName;
            }
            set { _aliasName = value; }
        }

        public String IdentityProvider
        {
            get
            {
                return _identityProvider;
            }
            set { _identityProvider = value; }
        }

        public String GamerHandle {
            get
            {   return _gamerHandle;
                
            }
            set { _gamerHandle = value; }
        }

        public String AvatarId
        {
            get
            {    return _avatarId;
                
            }
            set { _avatarId = value; }
        }

        public String AvatarName
        {
            get
            {
                return _avatarName;
               
            }
            set { _avatarName = value; }
        }


        /// <summary>
        /// Creates a view on the shared session without changing it, so its values are whatever an
        /// earlier instance or setter stored.
        /// </summary>
        public AuthProvider()
        {
           
        }

        public AuthProvider(string accessToken, string tokenType, string refreshToken, bool saveToAppSvc=false)
        {
            // StackFrame(1) names the method that called this constructor, for the log.
            UNIFIEDEventSource.Log.Info("AuthProvider stack: " + new StackFrame(1, true).GetMethod().Name);

            UNIFIEDEventSource.Log.Info(String.Format("AuthProvider, save:{0}", saveToAppSvc));

            _accesToken = CryptUtil.ConvertStringToSecureString(accessToken);
            _refreshToken = CryptUtil.ConvertStringToSecureString(refreshToken);

            if (saveToAppSvc) // Save login token to AppService. if saveToAppSvc is false, caller must call AppServiceHelper.SetLoginStatus, AppServiceHelper.SetRefreshToken separately!
            {
                UNIFIEDEventSource.Log.Info(String.Format("AuthProvider, writing accTok and refreshTok to Appservice.save:{0}", saveToAppSvc));

                // Both writes start before any waiting, so they run concurrently. The constructor
                // then blocks until both finish, and GetResult rethrows a failure from either one
                // to the caller.
                var tasks = new List<Task>();
                tasks.Add(AppServiceHelper.SetLoginStatus(true, accessToken));
                tasks.Add(AppServiceHelper.SetRefreshToken(refreshToken));

                Task.Run(async () =>
                {
                    await Task.WhenAll(tasks).ConfigureAwait(false);
                }).ConfigureAwait(true).GetAwaiter().GetResult();
            }
        }

        public String GetAuthHeader()
        {
            // An access token abc gives "Bearer abc".
            return "Bearer " + CryptUtil.ConvertToUnsecureString(_accesToken);
        }

        public String GetToken()
        {
            return CryptUtil.ConvertToUnsecureString(_accesToken);
        }

        public String GetRefreshToken()
        {
            return CryptUtil.ConvertToUnsecureString(_refreshToken);
        }

        public bool IsAuthenticated
        {
            // Signed in means a non-empty UserId, whether or not a token is stored.
            get { return !String.IsNullOrEmpty(UserId); }
        }

        public bool HasToken
        {
            get
            {
                // No token is stored after ClearData or when the parameterless constructor was
                // used alone.
                return _accesToken != null && _accesToken.Length > 0;
            }
        }

        public void ClearData()
        {
            // Afterwards both IsAuthenticated and HasToken are false. The refresh token,
            // FirstName, AliasName, GamerHandle and the avatar fields keep their values.
            _accesToken = null;
            _userId = null;
            _userName = null;
            _identityProvider = null;
        }
    }

    
}
