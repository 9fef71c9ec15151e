/*
 * Keeps an access token in a SecureString and gives it back as plain text, either bare or prefixed
 * with a token type for an authorization header. The string constructor converts its argument
 * through CryptUtil and chains to the SecureString constructor, so both constructors end up
 * storing the same kind of value.
 */
using System.Security;

using IXVEVO.UnifiedLogin.OAuth.Utilities;
using IXVEVO.UnifiedLogin.Utilities;

namespace IXVEVO.UnifiedLogin.OAuth.Authentication.Auth
{
    public class BasicAuthorizationProvider : IAuthorizationProvider
    {
        private SecureString _token;
        private string _tokenType;
        
        public BasicAuthorizationProvider(string token, string tokenType = "") 
            : this(CryptUtil.ConvertStringToSecureString(token), tokenType) { }
        
        public BasicAuthorizationProvider(SecureString token, string tokenType = "")
        {
            _token = token;
            _tokenType = tokenType;
        }

        public string UserId { get; set; }
        public string UserName { get; set; }

        public string GetAuthHeader()
        {
            string token = CryptUtil.ConvertToUnsecureString(_token);

            // With an empty type the header is the bare token "abc"; with type "Bearer" it becomes
            // "Bearer abc", separated by one space.
            if(string.IsNullOrEmpty(_tokenType))
            {
                return token;
            }

            return _tokenType + " " + token;
        }

        public string GetToken()
        {
            return CryptUtil.ConvertToUnsecureString(_token);
        }
    }
}
