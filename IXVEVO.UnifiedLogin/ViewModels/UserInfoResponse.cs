/*
 * Plain holder pairing a success flag with a response body; they default to false and an empty
 * string.
 */
namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class UserInfoResponse
    {
        public UserInfoResponse(bool inResult = false, string inResponseBody = "")
        {
            Result = inResult;
            ResponseBody = inResponseBody;
        }

        public bool Result { get; set; }
        public string ResponseBody { get; set; }
    }
}
