/*
 * Allows three retries: ShouldRetry counts each call and returns false from the fourth call on,
 * and the count never resets.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    public class DefaultRetryPolicy : IRetryPolicy
    {
        private int MAX_RETRIES = 3;
        private int current_retries = 0;

        public DefaultRetryPolicy()
        {

        }

        public bool ShouldRetry()
        {
            current_retries++;

            if (current_retries > MAX_RETRIES)
            {
                return false;
            }

            return true;
        }
    }
}
