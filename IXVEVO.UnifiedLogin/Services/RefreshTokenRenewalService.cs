/*
 * Keeps a login token renewed before it expires, through one shared instance. Start runs under a
 * semaphore, so only the first caller after a stop sets up: it picks a lead time by server stack
 * and launches a check on the thread pool. Each check reads the current token, works out how long
 * to wait until the lead time before expiry, and either renews at once or arms a one-shot timer
 * whose callback runs the check again. A successful renewal schedules the next check from the new
 * access token, and a failed one retries after RETRY_INTERVAL. Stop halts the timer and clears
 * started.
 */
using IXVEVO.UnifiedLogin.Utilities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace IXVEVO.UnifiedLogin.Services
{
    public class RefreshTokenRenewalService
    {

        /// <summary>
        /// Held across the started test and set, so two concurrent Start calls cannot both pass the
        /// check.
        /// </summary>
        private static SemaphoreSlim _sem = new SemaphoreSlim(1);
        public static RefreshTokenRenewalService Instance { get; } = new RefreshTokenRenewalService();
        private bool started = false;
        private System.Timers.Timer timer;
        private double threshold;
        private CommonStore store = new CommonStore();
        private RefreshTokenRenewalService() { }
        public void Start()
        {
            try
            {
                _sem.Wait();

                if (started)
                {
                    return;
                }

                started = true;

                // The threshold is fixed for the whole loop at Start. In production it is 300000
                // ms, so renewal is aimed five minutes before expiry; elsewhere it is 90000 ms.
                if (store.CurrentServerStack == ServerStack.Production)
                {
                    UNIFIEDEventSource.Log.Info("RefreshTokenRenewalService:Start: use prod interval");
                    threshold = Constants.PRODUCTION_THRESHOLD;
                }
                else
                {
                    UNIFIEDEventSource.Log.Info("RefreshTokenRenewalService:Start: use staging interval");
                    threshold = Constants.STAGING_THRESHOLD;
                }

                // The check is not awaited, so Start returns, and releases the semaphore, before
                // any token is read.
                _ = Task.Run(async () =>
                {
                    await CheckRefresh();
                }).ConfigureAwait(false);
            }
            finally
            {
                _sem.Release();
            }
        }

        /// <summary>
        /// Clears started so that a check already in progress arms no new timer, and a later Start
        /// can begin a fresh loop.
        /// </summary>
        public void Stop()
        {
            if (timer != null) timer.Stop();
            started = false;
        }

        #region internal helper
        /// <summary>
        /// Reads the current token and decides whether to renew now or later. Without a token it
        /// schedules nothing and clears started, so the loop ends until Start runs again.
        /// </summary>
        private async Task CheckRefresh()
        {
            // The auto-renew lock is held for the whole check and released on every exit,
            // including the early return and an exception.
            HttpRequestHelper.AutoRenewLock();
            try
            {
                await CheckRefreshLocked();
            }
            finally
            {
                HttpRequestHelper.AutoRenewRelease();
            }
        }

        private async Task CheckRefreshLocked()
        {
            await AppServiceHelper.InitAppServiceConnection(true);

            string token = await AppServiceHelper.GetLoginStatus();
            if (string.IsNullOrEmpty(token))
            {
                UNIFIEDEventSource.Log.Info("RefreshTokenRenewalService:checkRefresh: not logged in");
                started = false;
                return;
            }

            string issuer;
            double interval;
            CalculateTimeRemaining(token, out issuer, out interval);

            // Only tokens from HPBP_ISSUER are scheduled. Any other issuer, or none, arms no
            // timer, so no further check runs from this path.
            if (!string.IsNullOrEmpty(issuer) && issuer == ConstantsUnifiedLogin.HPBP_ISSUER)
            {
                if (interval == 0)
                {
                    UNIFIEDEventSource.Log.Info("RefreshTokenRenewalService:checkRefresh: update refresh token now.");
                    RenewRefreshToken(token);
                }
                else
                {
                    UNIFIEDEventSource.Log.Info($"RefreshTokenRenewalService:checkRefresh: schedule update refresh token for {interval} ms");
                    StartRefreshTimer(interval);
                }
            }
            else
            {
                UNIFIEDEventSource.Log.Info("RefreshTokenRenewalService:checkRefresh: unknown issuer for token");
            }
        }
        private void StartRefreshTimer(double interval)
        {
            // AutoReset is false, so each timer fires once. Each check or renewal arms the next
            // one, unless Stop ran while it was in progress; a new timer replaces any earlier
            // one, so a Start during a running check leaves a single loop.
            if (!started)
            {
                return;
            }
            timer?.Stop();
            timer = new System.Timers.Timer();
            timer.Interval = interval;
            timer.Elapsed += RefreshTokenCallback;
            timer.AutoReset = false;
            timer.Start();
        }

        private void RefreshTokenCallback(object sender, System.Timers.ElapsedEventArgs e)
        {
            _ = Task.Run(async () =>
            {
                await CheckRefresh();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Renews synchronously through validateTokenAndRenew. On the exact status success, the
        /// next check is timed from the new access token's expiry; on any other status it retries
        /// after 15000 ms.
        /// </summary>
        private void RenewRefreshToken(string token)
        {
            UNIFIEDEventSource.Log.Info($"++++++++++++++++++++++++++++++ RefreshTokenRenewalService:RenewRefreshToken: ");
            string status, newAccessToken, newRefreshToken;

            status = HttpRequestHelper.validateTokenAndRenew(
                token, out newAccessToken, out newRefreshToken, true);

            if (status == "success")
            {
                UNIFIEDEventSource.Log.Info("RenewRefreshToken Refresh token status:" + status);

                string issuer;
                double interval;
                CalculateTimeRemaining(newAccessToken, out issuer, out interval);

                UNIFIEDEventSource.Log.Info($"RefreshTokenRenewalService:checkRefresh: schedule update refresh token for {interval} ms");
                StartRefreshTimer(interval);
            }
            else
            {
                UNIFIEDEventSource.Log.Info("RenewRefreshToken Refresh token status:" + status);
                StartRefreshTimer(Constants.RETRY_INTERVAL);
            }
        }

        /// <summary>
        /// Returns the milliseconds to wait before renewing, never negative. For example, in
        /// production with 600000 ms left the result is 600000 − 300000 = 300000, and with 240000
        /// ms left it is 0, meaning renew now. For an issuer other than HPBP_ISSUER, issuer is
        /// returned as found and timeRemaining stays 0.
        /// </summary>
        public void CalculateTimeRemaining(string token, out string issuer, out double timeRemaining)
        {
            timeRemaining = 0;
            issuer = string.Empty;
            string tokenExpiry = string.Empty;
            HttpRequestHelper.IdentifyIssuerAndExpiry(token, ref issuer, ref tokenExpiry);

            if(!string.IsNullOrEmpty(issuer) && issuer == ConstantsUnifiedLogin.HPBP_ISSUER)
            {
                // The expiry string must parse as a long; otherwise long.Parse throws and the
                // exception leaves the check.
                var tokenDt = HttpRequestHelper.FromUnixTimestamp(long.Parse(tokenExpiry));

                var now = DateTime.UtcNow;
                int result = DateTime.Compare(tokenDt, now);
                timeRemaining = tokenDt.Subtract(now).TotalMilliseconds;

                UNIFIEDEventSource.Log.Info($"RefreshTokenRenewalService:CalculateTimeRemaining: time remaining: {timeRemaining}ms");

                // result <= 0 catches a token that has already expired, and the second test
                // catches one that expires within the threshold.
                if (result <= 0 || timeRemaining <= threshold)
                {
                    timeRemaining = 0;
                }
                else
                {
                    timeRemaining = timeRemaining - threshold;
                }
            }
        }
        #endregion
    }
}
