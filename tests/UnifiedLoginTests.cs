/*
 * Tests the unified login library against loopback HTTP listeners and temporary files.
 * CloudCallTests answers every request with a status and body taken from shared fields, to check
 * request paths, JSON parsing, HEAD requests and downloads; TokenTests builds unsigned JWTs to
 * check how issuer and expiry are read and judged. UnifiedLoginRuleTests covers field validation,
 * persisted settings, server-stack parsing, the error view and avatar names.
 * UnifiedLoginServiceTests covers image downloads from slow or dropping servers, the sign-in
 * listener on ports 9080 to 9084, and token renewal, which it watches through an EventSource
 * listener.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DryIoc;
using SetErrorMessageEvent = IXVEVO.UnifiedLogin.Events.Internal.SetErrorMessageEvent;
using SetErrorToDefualtEvent = IXVEVO.UnifiedLogin.Events.Internal.SetErrorToDefualtEvent;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.OAuth.Utilities;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.ViewModels;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Prism.Events;

namespace Tests
{
    [TestClass]
    public class CloudCallTests
    {
        private HttpListener _listener;
        /// <summary>
        /// Status and body for every response in the current test; tests set them before the call
        /// and the loop reads them per request.
        /// </summary>
        private HttpStatusCode _status;
        private string _body;
        /// <summary>
        /// Written by the loop for each request and read once the synchronous call has returned.
        /// </summary>
        private string _requestPath;
        private string _url;

        [TestInitialize]
        public void StartListener()
        {
            _listener = Loopback.Listen(out _url);
            // Points the host setting at the listener without its trailing slash; the asserted
            // request paths are then joined on after it.
            IXVEVO.UnifiedLogin.Properties.Settings.Default.HostUrl = _url.TrimEnd('/');
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    // Recorded before the response is sent, so the path is already set when the
                    // caller gets its answer.
                    _requestPath = context.Request.Url.AbsolutePath;
                    context.Response.StatusCode = (int)_status;
                    byte[] bytes = Encoding.UTF8.GetBytes(_body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        [TestCleanup]
        public void StopListener()
        {
            _listener.Close();
        }

        /// <summary>
        /// Sends one validation post through the login's own request builder and gives back the
        /// parsed body, with the HTTP status in responseCode.
        /// </summary>
        private GamerHandleErrorResponse ValidateGamerHandle(HttpStatusCode status, string body, out HttpStatusCode responseCode)
        {
            _status = status;
            _body = body;
            var config = new HPIDClientConfig(ServerStack.Production, isTest: true);
            var settings = new SettingsManager(ServerStack.Production);
            HttpRequestBuilder request = config.HPIDRequestBuidler(settings.SessionManagementGamerHandleValidationUrl);
            return HttpRequestHelper.PostData<GamerHandleErrorResponse>(request, "{\"gamerHandle\":\"player\"}", out responseCode);
        }

        [TestMethod]
        public void SuccessBodyIsParsedIntoResponse()
        {
            var response = ValidateGamerHandle(HttpStatusCode.OK, "{\"errorCode\":\"0\",\"message\":\"ok\"}", out HttpStatusCode code);

            Assert.AreEqual(HttpStatusCode.OK, code);
            // Only the host comes from the setting; the request path must be exactly this.
            Assert.AreEqual("/gamestream/api/session/validateGamerHandle", _requestPath);
            Assert.AreEqual("ok", response.Message);
        }

        [TestMethod]
        public void BadRequestFromValidationIsParsedAsErrorPayload()
        {
            // A 400 still has its body parsed, so the error code and the suggested handles reach
            // the caller.
            var response = ValidateGamerHandle(HttpStatusCode.BadRequest,
                "{\"errorCode\":\"409\",\"message\":\"taken\",\"autoSuggestion\":[\"player1\",\"player2\"]}", out HttpStatusCode code);

            Assert.AreEqual(HttpStatusCode.BadRequest, code);
            Assert.AreEqual("409", response.ErrorCode);
            CollectionAssert.AreEqual(new[] { "player1", "player2" }, response.AutoSuggestion);
        }

        [TestMethod]
        public void OtherErrorStatusGivesDefault()
        {
            // Any other error status gives null, even though the body here is valid JSON.
            var response = ValidateGamerHandle(HttpStatusCode.InternalServerError, "{\"errorCode\":\"500\"}", out HttpStatusCode code);

            Assert.AreEqual(HttpStatusCode.InternalServerError, code);
            Assert.IsNull(response);
        }

        [TestMethod]
        public async Task EmptyAvatarMetadataLeavesTheImageHostAsItWas()
        {
            _status = HttpStatusCode.OK;
            // An empty list of metadata must leave CloudfrontUrl at the value it held before the
            // call.
            _body = "[]";
            var store = new CommonStore();
            string host = store.CloudfrontUrl;

            await new HPIDClientConfig(ServerStack.Production, isTest: true).GetAvatarImageMetadata();

            Assert.AreEqual(host, store.CloudfrontUrl);
        }

        [TestMethod]
        public void HeadResponseIsReadableByTheCaller()
        {
            // A 200 with an empty body; the response is handed back open, and the using disposes
            // it.
            _status = HttpStatusCode.OK;
            _body = "";

            using HttpWebResponse response = HttpRequestHelper.HeadRequest(new HttpRequestBuilder { Endpoint = _url });

            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
        }

        /// <summary>
        /// The host hands in its logger; these calls only need one that accepts the lines.
        /// </summary>
        private sealed class NoLogger : IHttpLogger
        {
            public void LogReponse(HttpRequestBuilder builder, WebHeaderCollection headers, HttpStatusCode httpStatusCode, string msg = "", HttpLogLevel httpLogLevel = HttpLogLevel.Info) { }
            public void LogHttpExcepton(HttpRequestBuilder builder, Exception exception, string msg = "", HttpLogLevel httpLogLevel = HttpLogLevel.Error) { }
            public void Info(string msg) { }
        }

        [TestMethod]
        public async Task DownloadsReplaceEarlierFiles()
        {
            _status = HttpStatusCode.OK;
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The icon download joins the folder and the part's name with a backslash.
            string a = folder + @"\a.png", ba = folder + @"\ba.png";
            try
            {
                _body = "file";
                string single = Path.Combine(folder, "single.bin");
                // Downloading twice to one path checks that the second download replaces the file
                // rather than failing or appending, leaving just "file".
                for (int i = 0; i < 2; i++)
                    await HttpRequestHelper.DownloadSingleFileToDisk(new HttpRequestBuilder { Endpoint = _url, Logger = new NoLogger() }, single);
                Assert.AreEqual("file", File.ReadAllText(single));

                // Old contents are written first so the asserts prove the multipart download
                // replaced them.
                File.WriteAllText(a, "old");
                File.WriteAllText(ba, "old");
                // A multipart body with boundary b and two parts, a.png and ba.png, each expected
                // in its own file.
                _body = "--b\r\nContent-Disposition: form-data; name=\"a\"; filename=\"a.png\"\r\n\r\nnew-a\r\n"
                      + "--b\r\nContent-Disposition: form-data; name=\"ba\"; filename=\"ba.png\"\r\n\r\nnew-ba\r\n--b--\r\n";
                Assert.IsTrue(await HttpRequestHelper.DownloadIconsFromServer(new HttpRequestBuilder { Endpoint = _url, Logger = new NoLogger() }, folder));
                Assert.AreEqual("new-a", File.ReadAllText(a));
                Assert.AreEqual("new-ba", File.ReadAllText(ba));
            }
            finally
            {
                // The icon files are deleted on their own because, where backslash is not a path
                // separator, the joined names sit beside the folder rather than inside it.
                Directory.Delete(folder, true);
                File.Delete(a);
                File.Delete(ba);
            }
        }
    }

    [TestClass]
    public class TokenTests
    {
        private static string Jwt(string issuer, DateTime expiry)
        {
            // Base64url without padding, as JWT parts use: '+' and '/' become '-' and '_' and
            // trailing '=' is dropped.
            string Encode(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            long exp = new DateTimeOffset(expiry).ToUnixTimeSeconds();
            // The header names alg none and the third part is empty, so the token ends in a dot
            // and only its claims matter.
            return Encode("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Encode($"{{\"iss\":\"{issuer}\",\"exp\":{exp}}}") + ".";
        }

        [TestMethod]
        public void IssuerAndExpiryAreReadAndExpiryIsJudged()
        {
            // Both ref strings start empty and are filled from the claims; expiry comes back as
            // the exp seconds in text form.
            string issuer = "", expiry = "";
            DateTime past = DateTime.UtcNow.AddHours(-1);

            HttpRequestHelper.IdentifyIssuerAndExpiry(Jwt("issuer.example", past), ref issuer, ref expiry);

            Assert.AreEqual("issuer.example", issuer);
            Assert.AreEqual(new DateTimeOffset(past).ToUnixTimeSeconds().ToString(), expiry);
            // An hour in the past and an hour ahead leave a clear margin either side of now.
            Assert.IsTrue(HttpRequestHelper.isTokenExpired(expiry));
            Assert.IsFalse(HttpRequestHelper.isTokenExpired(new DateTimeOffset(DateTime.UtcNow.AddHours(1)).ToUnixTimeSeconds().ToString()));
        }

        [TestMethod]
        public void ExpiredTokenOfAnotherIssuerIsLeftAlone()
        {
            // An expired token from this issuer is reported as notExpired, with both out tokens
            // set to empty.
            string result = HttpRequestHelper.validateTokenAndRenew(Jwt("other.example", DateTime.UtcNow.AddHours(-1)), out string access, out string refresh);

            Assert.AreEqual("notExpired", result);
            Assert.AreEqual("", access);
            Assert.AreEqual("", refresh);
        }

        [TestMethod]
        public void ClearedProviderHasNoToken()
        {
            // Built with a token, a type and a refresh token, so HasToken starts true before
            // ClearData.
            var provider = new AuthProvider(Jwt("issuer.example", DateTime.UtcNow.AddHours(1)), "Bearer", "refresh");
            Assert.IsTrue(provider.HasToken);

            provider.ClearData();

            Assert.IsFalse(provider.HasToken);
        }
    }

    [TestClass]
    public class UnifiedLoginRuleTests
    {
        [TestMethod]
        public void GamerHandleLengthIsValidated()
        {
            var validator = UnifiedAccountInfoValidator.Instance;

            // Twenty-one characters give the max-length message while the six of "player" give an
            // empty string, so the limit lies below 21.
            Assert.AreEqual(IXVEVO.UnifiedLogin.Properties.Resources.ErrorMessage_Max_Length,
                validator.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle, new string('a', 21)));
            Assert.AreEqual(string.Empty, validator.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle, "player"));
        }

        [TestMethod]
        public void PersistedValueSurvivesNewInstance()
        {
            // The file sits in the user's real LocalApplicationData, so its earlier contents are
            // saved here and put back, or the file removed, in finally.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "persisted.data");
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                new PersistedStore().IsFriendWidgetPinned = true;
                // A fresh load reads the file, as the next start of the program does.
                var fresh = (PersistedData)Activator.CreateInstance(typeof(PersistedData), nonPublic: true);
                // Both the lookup and the value read must be true.
                Assert.IsTrue(fresh.GetData(IXVEVO.UnifiedLogin.Constants.Constants.IsFriendWidgetPinned, out bool pinned) && pinned);
            }
            finally
            {
                if (before == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, before);
            }
        }

        [TestMethod]
        public void ServerStackIsParsedFromItsName()
        {
            // An empty name gives Production; Staging is parsed from its exact name.
            Assert.AreEqual(ServerStack.Production, AppServiceHelper.ParseServerStack(""));
            Assert.AreEqual(ServerStack.Staging, AppServiceHelper.ParseServerStack("Staging"));
        }

        [TestMethod]
        public void LoginErrorViewShowsThePublishedCodeAndMessage()
        {
            var aggregator = new EventAggregator();
            // Auto concrete-type resolution lets the container build LoginErrorViewModel with the
            // registered aggregator injected, without registering the view model itself.
            var container = new Container(Rules.Default.WithAutoConcreteTypeResolution());
            container.RegisterInstance<IEventAggregator>(aggregator);
            // The login control sets the cache up with the same aggregator.
            HPLoginDataCache.Instance.SetUpEventAggregator(aggregator);
            var errorView = container.Resolve<LoginErrorViewModel>();

            // The view only has to contain the code 500 in ErrorText, but must show the message
            // exactly as ErrorMessage.
            aggregator.GetEvent<SetErrorMessageEvent>().Publish(new IXVEVO.UnifiedLogin.Events.Internal.ErrorMessageEventParameters("500", "Service down"));

            StringAssert.Contains(errorView.ErrorText, "500");
            Assert.AreEqual("Service down", errorView.ErrorMessage);
        }

        [TestMethod]
        public void AvatarCategoryMapsToItsText()
        {
            // A known category gets its display text with spaces; an unknown one gives an empty
            // string, not the input.
            Assert.AreEqual("Battle Royale", AvatarFilterNameConverter.Convert("BattleRoyale"));
            Assert.AreEqual("", AvatarFilterNameConverter.Convert("Unknown"));
        }
    }

    [TestClass]
    public class UnifiedLoginServiceTests
    {
        [TestMethod]
        public async Task AvatarDownloadWaitsForSlowServer()
        {
            // The listener answers one request after 300 ms, so the download has to wait out the
            // delay instead of failing.
            using var listener = Loopback.Listen(out string url);
            _ = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                await Task.Delay(300);
                context.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                context.Response.Close();
            });
            // Downloads go under HPOmenServices in LocalApplicationData; the folder is removed
            // whole only when this test created it, otherwise just the one file.
            string services = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices");
            bool existed = Directory.Exists(services);
            string name = Guid.NewGuid() + ".png";
            try
            {
                Assert.IsTrue(await NetworkImageCache.DownloadAvatarImage(url, name));
            }
            finally
            {
                // The cache joins its folder and the file name with a backslash.
                if (existed)
                    File.Delete(Path.Combine(services, "AvatarImageCache") + @"\" + name);
                else
                    Directory.Delete(services, true);
            }
        }

        [TestMethod]
        public async Task FailedDownloadLeavesNoPartialFileAndTheNextOneWrites()
        {
            using var listener = Loopback.Listen(out string url);
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    // Every response promises 6 bytes and sends 3; for /broken/ paths it then
                    // aborts, so the client gets a cut-off body, and other paths get the last 3
                    // bytes.
                    context.Response.ContentLength64 = 6;
                    context.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                    if (context.Request.Url.AbsolutePath.StartsWith("/broken/"))
                    {
                        // The connection drops halfway through the body.
                        context.Response.Abort();
                        continue;
                    }
                    context.Response.OutputStream.Write(new byte[] { 4, 5, 6 }, 0, 3);
                    context.Response.Close();
                }
            });
            string services = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices");
            bool existed = Directory.Exists(services);
            string avatar = Guid.NewGuid() + ".png", image = Guid.NewGuid() + ".png";
            // Ends in a backslash so file names can be appended the way the cache joins them.
            string cache = Path.Combine(services, "AvatarImageCache") + @"\";
            try
            {
                // The broken download fails, by its result or by the read error it passes on.
                try { Assert.IsFalse(await NetworkImageCache.DownloadAvatarImage(url + "broken/", avatar)); }
                catch (IOException) { }
                // No partial file may remain after the broken download, and a good one to the same
                // name then writes all 6 bytes.
                Assert.IsFalse(File.Exists(cache + avatar));
                Assert.IsTrue(await NetworkImageCache.DownloadAvatarImage(url + "good/", avatar));
                CollectionAssert.AreEqual(new byte[] { 1, 2, 3, 4, 5, 6 }, File.ReadAllBytes(cache + avatar));

                // The same file name is fetched under both URL prefixes; only the good one may be
                // cached, and ImageIsCached is asked by URL.
                await NetworkImageCache.HitAsync(url + "broken/" + image, "");
                Assert.IsFalse(NetworkImageCache.ImageIsCached(url + "broken/" + image));
                await NetworkImageCache.HitAsync(url + "good/" + image, "");
                CollectionAssert.AreEqual(new byte[] { 1, 2, 3, 4, 5, 6 }, File.ReadAllBytes(cache + image));
            }
            finally
            {
                File.Delete(cache + avatar);
                File.Delete(cache + image);
                if (!existed)
                    Directory.Delete(services, true);
            }
        }

        [TestMethod]
        public async Task SignInListenerGivesUpWhenEveryPortIsBusy()
        {
            var busy = new System.Collections.Generic.List<TcpListener>();
            try
            {
                // Takes ports 9080 to 9084 on loopback where it can; a port already held elsewhere
                // is busy anyway, so the SocketException is ignored.
                for (int port = 9080; port <= 9084; port++)
                {
                    var taken = new TcpListener(IPAddress.Loopback, port);
                    try { taken.Start(); busy.Add(taken); } catch (SocketException) { }
                }
                // Runs on a worker so a handler that keeps retrying cannot block the test; it must
                // finish within 10 seconds.
                var signIn = Task.Run(() => new UnifiedHTTPListener(new EventAggregator()).ListenerHandler("signIn"));

                Assert.AreSame(signIn, await Task.WhenAny(signIn, Task.Delay(10000)), "the listener still cycles the ports");
            }
            finally
            {
                busy.ForEach(taken => taken.Stop());
            }
        }

        [TestMethod]
        public async Task CancelledSignInIsAnsweredAndFreesThePort()
        {
            var aggregator = new EventAggregator();
            string published = null;
            // Records the text the test expects this event to carry, the error_description sent
            // below.
            aggregator.GetEvent<SetErrorToDefualtEvent>().Subscribe(error => published = error);
            // The call returns without blocking here, leaving the listener on one of ports 9080 to
            // 9084; the loop below tries them in order until one answers.
            new UnifiedHTTPListener(aggregator).ListenerHandler("signIn");

            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            int port = 9080;
            HttpResponseMessage answer = null;
            // port is incremented after the request that answers too, so the answering port is
            // port - 1; an answer on 9081 leaves port at 9082.
            for (; answer == null && port <= 9084; port++)
            {
                try { answer = await client.GetAsync($"http://127.0.0.1:{port}/login?error=access_denied&error_description=cancelled"); }
                catch (HttpRequestException) { }
            }

            Assert.IsNotNull(answer);
            Assert.AreEqual("cancelled", published);
            // The listener stops right after answering, so the port soon refuses connections.
            bool refused = false;
            // Up to 50 tries, 100 ms apart after each accepted connection, give the listener about
            // five seconds to release the port.
            for (int i = 0; i < 50 && !refused; i++)
            {
                try { using var probe = new TcpClient(); await probe.ConnectAsync(IPAddress.Loopback, port - 1); await Task.Delay(100); }
                catch (SocketException) { refused = true; }
            }
            Assert.IsTrue(refused, "the port is still bound");
        }

        /// <summary>
        /// Collects the first payload of every event at Informational or above from the source
        /// named IXVEVO-UnifiedLogin; the renewal tests read it to see which branch ran.
        /// </summary>
        private sealed class UnifiedLog : EventListener
        {
            public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();

            protected override void OnEventSourceCreated(EventSource eventSource)
            {
                if (eventSource.Name == "IXVEVO-UnifiedLogin")
                    EnableEvents(eventSource, EventLevel.Informational);
            }

            protected override void OnEventWritten(EventWrittenEventArgs eventData)
            {
                Messages.Add(eventData.Payload[0] as string);
            }
        }

        /// <summary>
        /// Takes messages until one contains the text, waiting up to 10 seconds for each; gives
        /// false once 10 seconds pass with nothing new. Messages read on the way are used up.
        /// </summary>
        private static bool Logged(UnifiedLog log, string text)
        {
            while (log.Messages.TryTake(out string message, 10000))
            {
                if (message.Contains(text))
                    return true;
            }
            return false;
        }

        [TestMethod]
        public void RenewalStartsAgainAfterASignedOutCheck()
        {
            // The listener must exist before Start, or the events of that call would not be
            // caught.
            using var log = new UnifiedLog();
            var renewal = IXVEVO.UnifiedLogin.Services.RefreshTokenRenewalService.Instance;

            // Both starts must each log the signed-out check; the second search only sees messages
            // after the first match.
            renewal.Start();
            Assert.IsTrue(Logged(log, "checkRefresh: not logged in"));
            // The user signs in and the login menu starts renewal again.
            renewal.Start();

            Assert.IsTrue(Logged(log, "checkRefresh: not logged in"), "the second start ran no check");
        }

        [TestMethod]
        public async Task AutoRenewLockIsReleasedAfterFailedCheck()
        {
            // Turns auto-renew on through the store; finally turns it off so later tests start
            // without it.
            new CommonStore().IsAutoRenewEnabled = true;
            try
            {
                // Signed out, the renewal check returns early.
                IXVEVO.UnifiedLogin.Services.RefreshTokenRenewalService.Instance.Start();
                await Task.Delay(1000);
                // Two checks in a row, each allowed 10 seconds; the second would hang if the first
                // left the auto-renew lock held.
                for (int i = 0; i < 2; i++)
                {
                    Task check = Task.Run(() => HttpRequestHelper.checkTokenAndRenew());
                    Assert.AreSame(check, await Task.WhenAny(check, Task.Delay(10000)), "auto-renew lock still held");
                }
            }
            finally
            {
                new CommonStore().IsAutoRenewEnabled = false;
            }
        }
    }
}
