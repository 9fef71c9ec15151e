/*
 * Keeps a single shared connection to a packaged Windows app service and turns the requests it
 * sends into Prism events. Open waits, then calls CachedConnection until a connection exists,
 * retrying after each failed open. Each new connection gets the request and closed handlers, and
 * when the service closes the handler drops the connection and runs Open again. Incoming requests
 * are routed by their Target entry to an account-update event or a login-status event on the
 * aggregator passed to SetEventAggregator, which must be set before any request arrives.
 */
using System;
using System.Linq;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using IXVEVO.UnifiedLogin.Events;
using Prism.Events;
using System.Threading.Tasks;
using System.Windows;
using Windows.ApplicationModel;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.Services;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using IXVEVO.UnifiedLogin.Events.Internal;

namespace IXVEVO.UnifiedLogin.Services
{
    public partial class UpdateNotificationService
    {
        /// <summary>
        /// The private constructor stops other instances, so every caller shares this one
        /// connection.
        /// </summary>
        public static UpdateNotificationService Instance { get; } = new UpdateNotificationService();

        private IEventAggregator _eventAggregator;
        private AppServiceConnection _connection;
        private static CommonStore store = new CommonStore();
        private CryptUtility crypter;
        private UpdateNotificationService() { crypter = new CryptUtility(); }
        private bool _registered = false;
        public bool IsConnected => _connection != null;

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }
        /// <summary>
        /// Returns a connection to the app service, opening it if necessary
        /// </summary>
        /// <returns></returns>
        private async Task<AppServiceConnection> CachedConnection()
        {
            if (_connection != null)
            {
                return _connection;
            }

            // Handlers are attached only to a freshly opened connection, so returning the cached
            // one never subscribes them twice.
            _connection = await MakeConnection();
            _connection.RequestReceived += ConnectionOnRequestReceived;
            _connection.ServiceClosed += ConnectionOnServiceClosed;

            return _connection;
        }

        /// <summary>
        /// Waits delay milliseconds first, then loops until IsConnected is true, pausing delay
        /// again after each failed attempt.
        /// </summary>
        public async Task Open(bool retry = true, int delay = ConstantsUnifiedLogin.RETRY_DELAY)
        {
            int retryDelay = delay;
            await Task.Delay(retryDelay);
            while (!IsConnected)
            {
                try
                {
                    await CachedConnection();
                }
                catch (Exception e)
                {
                    await Task.Delay(retryDelay);
                }
            }
        }
        /// <summary>
        /// Attempt to make a connection
        /// </summary>
        /// <returns></returns>
        private async Task<AppServiceConnection> MakeConnection()
        {
            var connection = new AppServiceConnection
            {
                AppServiceName = "omen.hp.ul.appservice",
                PackageFamilyName = "AD2F1837.OMENCommandCenter_v10z8vjag6ke6"
            };
            var status = await connection.OpenAsync();

            // A failed open disposes the new connection and throws, which Open catches before
            // retrying.
            if (status != AppServiceConnectionStatus.Success)
            {
                connection.Dispose();
                throw new Exception("Unable to connect to app service, status: " + status);
            }

            return connection;
        }

        /// <summary>
        /// Runs as async void because it is an event handler; after dropping the old connection it
        /// reopens with the standard retry delay.
        /// </summary>
        private async void ConnectionOnServiceClosed(AppServiceConnection sender, AppServiceClosedEventArgs args)
        {
            // This strategy immediately attempts to reconnect
            DisposeConnection();
            await Open(true, ConstantsUnifiedLogin.RETRY_DELAY);
        }


        private void ConnectionOnRequestReceived(AppServiceConnection sender,
            AppServiceRequestReceivedEventArgs args)
        {
            var message = args.Request.Message;
            var result = new ValueSet();

            // get arguments and action from the message
            var deferral = args.GetDeferral();
            // Other targets publish nothing, but the request is still completed below.
            var target = message["Target"] as String;
            if (target == "ACCOUNTINFO_UPDATE_TARGET")
            {
                _eventAggregator.GetEvent<UnifiedAppServiceAccountUpdateEvent>().Publish();

            }
            else if (target == "LOGIN_UPDATE_TARGET")
            {
                var status = message["Status"] as String;
                bool IsLoggedIn = false;

                // Only the exact string "loggedIn" counts as logged in; any other status, or a
                // non-string one, publishes false.
                if (status == "loggedIn") { IsLoggedIn = true;}

                _eventAggregator.GetEvent<AppServiceLoginStatusUpdateEvent>().Publish(IsLoggedIn);
            }
            try
            {
                var value = args.Request.Message;

            }
            finally
            {
                // Completing the deferral in finally releases the request even if code in the try
                // throws.
                deferral.Complete();
            }
        }

        public void CloseConnection()
        {
            DisposeConnection();
        }

        /// <summary>
        /// Both helpers fetch the key from crypter on each call and pass it with the text to the
        /// matching CryptUtility method.
        /// </summary>
        private string EncryptString(string stringToEncrypt)
        {
            byte[] cryptKey = crypter.GetDecrypt16bitKey();
            return crypter.EncryptString(cryptKey, stringToEncrypt);

        }
        private string DecryptString(string stringToDecrypt)
        {
            byte[] cryptKey = crypter.GetDecrypt16bitKey();
            return crypter.DecryptString(cryptKey, stringToDecrypt);

        }
    }
}
