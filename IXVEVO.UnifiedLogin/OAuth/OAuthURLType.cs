/*
 * The members are lower-case, so ToString yields exactly "code" or "token".
 */
namespace IXVEVO.UnifiedLogin.OAuth
{
	public enum OAuthURLType
	{
		code,
		token
	}
}
