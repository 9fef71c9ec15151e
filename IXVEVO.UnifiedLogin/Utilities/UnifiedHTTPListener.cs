/*
 * Runs a loopback HTTP listener that receives the browser redirect at the end of sign-in, sign-up
 * or sign-out. ListenerHandler records the option, binds a port through startListener, gives that
 * port to the client config and opens the authorization or logout URL in the default browser.
 * StartListening runs a background loop in which NonblockingListener accepts one request at a time
 * and ListenerCallback handles it. A login redirect has its error, code and state checked before
 * CompleteLogin takes over, and a sign-out redirect goes to completeSignOut. Both write an HTML
 * page to the browser, update the login status through AppServiceHelper and call StopListening,
 * which cancels the loop and closes the listener.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.OAuth;
using Prism.Events;
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class UnifiedHTTPListener
    {
        #region Declarations and Definitions

        private IEventAggregator _eventAggregator;
        private BaseOAuthClient _clientConfig;
        /// <summary>
        /// Supplies IsOCC and the sign-out analytics fields and receives the logged-out state; the
        /// constructor reads the server stack from a separate instance.
        /// </summary>
        CommonStore store = new CommonStore();

        /// <summary>
        /// Random value sent in the browser URL and compared with the state of the redirect; the
        /// last value generated before the browser opens is the one checked.
        /// </summary>
        string state;
        int port;
        /// <summary>
        /// Set once http.Start succeeds and cleared by StopListening; startListener stops trying
        /// ports when it is true.
        /// </summary>
        bool foundPort;
        HttpListener http;
        /// <summary>
        /// Cancelled by StopListening to end the accept loop and to make ListenerCallback ignore
        /// any later completion.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        CancellationToken _cancellationToken;

        //Requested option: sign in, sign up or sign out
        string loginOption;
        #endregion

        #region Public Methods

        #region Constructor
        public UnifiedHTTPListener(IEventAggregator eventAggregator)
        {
            // Without HttpListener support, the constructor returns before setting any field, so
            // http, _eventAggregator and _clientConfig remain null.
            if (!HttpListener.IsSupported)
            {
                return;
            }

            http = new HttpListener();
            _eventAggregator = eventAggregator;
            port = ConstantsUnifiedLogin.DEFAULT_PORT;

            CommonStore CS = new CommonStore();


            _clientConfig = new HPIDClientConfig(CS.CurrentServerStack, "us", "en", false);
        }
        public void SetEventAggrigator(IEventAggregator eventAggrigator)
        {
            _eventAggregator = eventAggrigator;
        }

        #endregion constructor

        //method to return the hpID url to use the browser
        private string GetHpidUrl()
        {
            // Regenerates state, overwriting the value ListenerHandler just made, so the value
            // embedded here is the one checked later.
            state = HttpUtil.RandomNumberBase64urlEncoding(32);

            // Uses the port given to the client config through SetPort in ListenerHandler, so the
            // redirect targets the bound port.
            String redirect_uri = String.Format("http://localhost:{0}/login", _clientConfig.Port);


            // The result has no prompt parameter, which ListenerHandler appends; max_age=28800 is
            // eight hours in seconds.
            return _clientConfig.HPBPAuthUrl() + "?response_type=code"
                            + "&client_id=" + _clientConfig.ClientID
                            + "&redirect_uri=" + redirect_uri
                            + "&scope=" + _clientConfig.Scope
                            + "&state=" + HttpUtility.UrlEncode(state)
                            + "&max_age=28800"
                            + "&acr_values=" + "urn:hpbp:hpid";
        }

        //Method to start HttpLister, check the available port and opening the browser to sign in
        public void ListenerHandler(String option)
        {
            // Assigned before startListener, which reads it to decide whether sign-out needs a new
            // HttpListener.
            loginOption = option;
            state = HttpUtil.RandomNumberBase64urlEncoding(32);
            string url = "";
            startListener(port);

            // startListener may move past a busy port, so SetPort follows it to give the client
            // config the port actually bound.
            _clientConfig.SetPort(port);

            // signUp gives the authorization URL plus &prompt=consent&target=create, and signIn or
            // any other value gives &prompt=consent. signOut uses the logout URL with its
            // post-logout redirect and the state instead.
            if (option != "signOut")
            {
                //Generating an opaque authorization url
                url = GetHpidUrl();
            }

            if (option == "signOut")
            {

                url = _clientConfig.GetLogoutUrl() + "?post_logout_redirect_uri=" + _clientConfig.GetEncodedRedirectUrl() + "&state=" + HttpUtility.UrlEncode(state);
            }
            else if (option == "signUp")
            {
                url += "&prompt=consent&target=create";
            }
            else
            {
                url += "&prompt=consent";
            }

            try
            {
                // Shell execution opens the URL in the default browser; a failure is only logged,
                // and the listener keeps running.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                UNIFIEDEventSource.Log.Error("Error starting external browser: " + e.Message);
            }
        }



        public void StartListening(int port)
        {
            // Each call makes a new token source, so a token cancelled by an earlier StopListening
            // does not stop the new loop.
            _cancellationTokenSource = new CancellationTokenSource();
            _cancellationToken = _cancellationTokenSource.Token;
            http.Prefixes.Add(setListenerRedirectURI(port));

            try
            {

                // If Start throws, foundPort stays false and startListener replaces this listener
                // before trying another port.
                http.Start();
            }
            catch (Exception e)
            {
                UNIFIEDEventSource.Log.Error("Error starting HTTPListener: " + e.Message);
                return;
            }

            foundPort = true;

            // Each iteration blocks on one request, and exceptions are swallowed so the loop keeps
            // accepting until cancellation. The token passed to Task.Run only matters if it is
            // cancelled before the task starts.
            Task.Run(() =>
            {
                while (true)
                {


                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    try
                    {
                        NonblockingListener();
                    }
                    catch (Exception)
                    {
                    }
                }
            }, _cancellationToken);
        }

        public void StopListening()
        {
            // Cancelling first makes ListenerCallback(null) return at its first check without
            // touching the null result, and makes any later callback do the same.
            _cancellationTokenSource.Cancel();

            ListenerCallback(null);
            foundPort = false;
            http.Close();
        }

        public void NonblockingListener()
        {
            // Blocks the loop thread until the pending accept completes, so at most one accept is
            // outstanding; ListenerCallback runs as its callback.
            var result = http.BeginGetContext(new AsyncCallback(ListenerCallback), http);
            result.AsyncWaitHandle.WaitOne();
        }

        public void ListenerCallback(IAsyncResult result)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            http = (HttpListener)result.AsyncState;
            HttpListenerContext context = http.EndGetContext(result);
            var request = context.Request;
            try
            {

                // True only when no option was set; the request gets a 404 on a pool thread and
                // the listener stays open.
                if (string.Equals(loginOption, null))
                {
                    UNIFIEDEventSource.Log.Error("Error: no login option specified!");
                    Task.Run(() => {
                        ReturnNotFound(context);
                    });
                }
                else if (loginOption == "signOut")
                {
                    UNIFIEDEventSource.Log.Info("Complete logout process");
                    // completeSignOut is async void, so this call returns at its first await and
                    // the rest finishes on its own.
                    completeSignOut(context);
                }
                else
                {
                    // A provider error publishes its error_description, or an empty string when
                    // there is none.
                    if (context.Request.QueryString.Get("error") != null)
                    {
                        String error = context.Request.QueryString.Get("error");
                        String errorDescription = context.Request.QueryString.Get("error_description");
                        UNIFIEDEventSource.Log.Error("Error during login: " + error + ", description: " + errorDescription);
                        _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Publish(string.IsNullOrEmpty(errorDescription) ? "" : errorDescription);
                        // The attempt has ended: the browser gets its answer and the port is freed.
                        context.Response.Close();
                        StopListening();
                        return;
                    }

                    if ((context.Request.QueryString.Get("code") == null) || (context.Request.QueryString.Get("state") == null))
                    {
                        UNIFIEDEventSource.Log.Error("Error during login: fields missing");
                        // Answered, but the listener keeps waiting for the real redirect.
                        context.Response.Close();
                        return;
                    }

                    // A state that differs from the one sent rejects the redirect with a fixed
                    // message.
                    if (context.Request.QueryString.Get("state") != state)
                    {
                        UNIFIEDEventSource.Log.Error("Error during login: request not made by app");
                        _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Publish("Mismatch in HPID state parameter.");
                        context.Response.Close();
                        StopListening();
                        return;
                    }

                    //Hide transition modal
                    _eventAggregator.GetEvent<TransitionModalStateChangedEvent>().Publish(false);
                    String token = context.Request.QueryString.Get("code");

                    //saving the authetication token in the client config object.
                    _clientConfig.SetAuthCode(token);

                    UNIFIEDEventSource.Log.Info("Complete login process");
                    // The callback does not wait for the token exchange; CompleteLogin writes the
                    // browser page and stops the listener itself.
                    Task.Run<Task>(() => CompleteLogin(context));
                }


            }
            catch (HttpListenerException)
            {
            }
            // Reached after the 404, sign-out and successful-login paths. The early returns, and
            // any exception other than HttpListenerException, skip it.
            if (store.IsOCC)
            {
                _ = Windows.System.Launcher.LaunchUriAsync(new Uri("omenapplication:"));
            }


        }

        private string setListenerRedirectURI(int port)
        {

            // The prefix uses the IPv4 loopback address and ends in a slash, as HttpListener
            // prefixes must.
            return String.Format("http://{0}:{1}/", IPAddress.Loopback, port);
        }

        public async Task CompleteLogin(HttpListenerContext context)
        {
            var response = context.Response;

            // Read in configuration tokens, and set thread variables for 
            // userId, userName, and accessToken
            if (_clientConfig.GetToken())
            {
                // On success the account info is saved in the background, and LoginCompletedEvent
                // is published before the browser page is written.
                var accResult = _clientConfig.GetAccountInfo();
                _ = Task.Run(async () => { return await AppServiceHelper.SetAccountInfo(accResult).ConfigureAwait(false); });
                _eventAggregator.GetEvent<LoginCompletedEvent>().Publish(accResult);

                // Fixed page that wraps the localized success text from resources.
                String responseString = "<html><head><meta http-equiv='Content - Type' content='text / html; charset = utf - 8'><meta http-equiv='refresh' content='-10;url=https://www.gaming.example/'><link rel='icon' href='data:; base64,iVBORw0KGgo = '></head><body style=\"background-color:white; color:#1B1B1B;font-size:18px;text-align:center;line-height:27px;padding-top:115px;font-weight:300;vertical-align:middle;font-family:IXVEVO Simplified\">" + Properties.Resources.LoginSuccessful + "</body></html>";
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(responseString);
                response.AddHeader("Content-Type", "text/html; charset=UTF-8");
                // The length is set from the UTF-8 byte count before writing, because HttpListener
                // sends the headers on the first write.
                response.ContentLength64 = buffer.Length;
                try
                {
                    UNIFIEDEventSource.Log.Info("CompleteLogin: write browser response");
                    await context.Response.OutputStream.WriteAsync(buffer, 0, buffer.Length);

                    context.Response.OutputStream.Close();
                    context.Response.Close();
                    UNIFIEDEventSource.Log.Info("CompleteLogin: done with browser response");
                }
                catch (Exception)
                {
                    
                }

                UNIFIEDEventSource.Log.Info("CompleteLogin: notify login status: logged in");
                _ = Task.Run(async () => { return await AppServiceHelper.LoginStatusUpdateNotification(true).ConfigureAwait(false); });

                _clientConfig.State = "done";


            }

            else
            {
                // Without a token, the logged-out status is stored and waited for, and the change
                // is then announced in the background.
                UNIFIEDEventSource.Log.Error("Error logging in: unable to get token. Set login status: logged out");
                // Error handling
                await AppServiceHelper.SetLoginStatus(false, "").ConfigureAwait(false);
                _ = Task.Run(async () => { return await AppServiceHelper.LoginStatusUpdateNotification(false).ConfigureAwait(false); });

            }

            // Stop the http listener
            if (http.IsListening)
            {
                // Runs for both outcomes; the IsListening check skips the call when the listener
                // was already stopped.
                StopListening();
            }
        }

        
        public void ReturnNotFound(HttpListenerContext context)
        {
            // Answers with 404 and an empty body. The null-conditional accesses only guard the log
            // text, and any exception is logged rather than thrown.
            HttpListenerResponse response = null;
            try
            {
                UNIFIEDEventSource.Log.Info("Returning 404 for " + context?.Request?.RawUrl);
                response = context.Response;
                response.StatusCode = (int)System.Net.HttpStatusCode.NotFound;
                response.StatusDescription = "Not Found";
                response.ContentLength64 = 0;
                UNIFIEDEventSource.Log.Info("Closing response for " + context?.Request?.RawUrl);
                response.Close();

                UNIFIEDEventSource.Log.Info("Response closed for " + context?.Request?.RawUrl);
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("Exception " + ex?.Message + " for " + context?.Request?.RawUrl);
            }
        }

        public async void completeSignOut(HttpListenerContext context)
        {

            var response = context.Response;
            // Construct a response.
            String responseString = "<html><head><meta http-equiv='Content - Type' content='text / html; charset = utf - 8'><meta http-equiv='refresh' content='-10;url=https://www.gaming.example/'><link rel='icon' href='data:; base64,iVBORw0KGgo = '></head><body style=\"background-color:white; color:#1B1B1B;font-size:18px;text-align:center;line-height:27px;padding-top:115px;font-weight:300;vertical-align:middle;font-family:IXVEVO Simplified\">" + Properties.Resources.LogoutSuccessful + "</body></html>";
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(responseString);
            response.ContentLength64 = buffer.Length;
            response.AddHeader("Content-Type", "text/html; charset=UTF-8");

            //Checking if action flag(errro) is true
            if (context.Request.QueryString.Get("error") != null)
            {
                UNIFIEDEventSource.Log.Error("completeSignOut: Logout query string shows an error. Cloud logout unsuccessful.");

                // An error in the redirect only adds a failure log and analytics event; the same
                // success page and logged-out handling follow.
                SendAnalytics("errorsignout unsuccessful");
            }

            // Send the response
            try
            {
                // Whether or not the write succeeds, the finally block stops the listener before
                // the logged-out status is stored.
                await context.Response.OutputStream.WriteAsync(buffer, 0, buffer.Length);
                context.Response.OutputStream.Close();
                context.Response.Close();
            }
            catch (Exception)
            {
                UNIFIEDEventSource.Log.Error("completeSignOut: Logout error during response output.");
            }
            finally
            {
                // Clean up
                if (http.IsListening)
                {
                    StopListening();
                }
            }

            UNIFIEDEventSource.Log.Info("completeSignOut: call app serv to set login status: logged out");
            // Awaited, so the stored status is logged out before the notification and
            // SignedOutEvent go out.
            await AppServiceHelper.SetLoginStatus(false, "").ConfigureAwait(false);

            UNIFIEDEventSource.Log.Info("completeSignOut: call app serv to notify of logged out status");
            _ = Task.Run(async () => { return await AppServiceHelper.LoginStatusUpdateNotification(false).ConfigureAwait(false); });

            // ChangePassword sends "success - ChangePassword", while an empty, null or unknown
            // type sends "success - System Error".
            switch (store.AnalyticsSignOutType)
            {
                case "SignOutAttempt":
                    SendAnalytics("success - " + store.AnalyticsSignOutType);
                    break;
                case "ChangePassword":
                    SendAnalytics("success - " + store.AnalyticsSignOutType);
                    break;
                case "RemoveClient":
                    SendAnalytics("success - " + store.AnalyticsSignOutType);
                    break;
                default:
                    SendAnalytics("success - System Error");
                    break;
            }
            
            UNIFIEDEventSource.Log.Info("completeSignOut: Logout successful.  Notifying UI components.");
            _eventAggregator.GetEvent<SignedOutEvent>().Publish();
            
            // Resetting the type makes a later sign-out without a new type report System Error.
            store.AnalyticsSignOutType = "";
            store.IsLoggedIn = false;
        }

        /// <summary>
        /// Tries ports 9080 to 9084, each at most once, starting at localport. A failed start
        /// leaves foundPort false and moves to the next port on a fresh listener; with all five
        /// busy the method returns with foundPort still false.
        /// </summary>
        void startListener(int localport)
        {
            if(string.Equals(loginOption, "signOut"))
            {
                // A closed HttpListener cannot start again, so sign-out begins with a new one
                // rather than one closed by an earlier StopListening.
                http = new HttpListener();
            }
            port = localport;
            for (int attempt = 0; !foundPort && attempt < 5; attempt++)
            {

                try
                {
                    if (!http.IsListening)
                        StartListening(port);
                }
                catch (Exception e)
                {
                    UNIFIEDEventSource.Log.Error("Error adding HTTPListener prefix: " + e.Message);
                }
                if (!foundPort)
                {
                    // A listener whose Start failed still holds that port's prefix, so the next
                    // port gets a fresh listener.
                    http = new HttpListener();

                    // A failure at MAX_RETRY_PORT wraps to DEFAULT_PORT for the next attempt.
                    if (port < ConstantsUnifiedLogin.MAX_RETRY_PORT)
                    {
                        port++;
                    }
                    else
                        port = ConstantsUnifiedLogin.DEFAULT_PORT;
                }
            }
        }

        /// <summary>
        /// Sends sign-out analytics
        /// </summary>
        /// <param name="AnalyticsData"></param>
        internal virtual void SendAnalytics(string AnalyticsData)
        {

            try
            {
                // The analytics call is not awaited; only exceptions thrown synchronously by
                // SignOut reach the empty catch.
                _ = store.AnalyticsTrackEvent.SignOut(AnalyticsData).ConfigureAwait(false);
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
