/*
 * Carries an error code and message, both set by the constructor and settable afterwards.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
	public class ErrorMessageEventParameters
	{
		public string ErrorCode { get; set; }

		public string ErrorMessage { get; set; }

		public ErrorMessageEventParameters(string code, string message)
		{
			this.ErrorCode = code;
			this.ErrorMessage = message;
		}
	}
}
