using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.OAuth.Utilities;
using IXVEVO.UnifiedLogin.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Tests
{
    [TestClass]
    public class CloudCallTests
    {
        private HttpListener _listener;
        private HttpStatusCode _status;
        private string _body;
        private string _requestPath;

        [TestInitialize]
        public void StartListener()
        {
            _listener = Loopback.Listen(out string url);
            IXVEVO.UnifiedLogin.Properties.Settings.Default.HostUrl = url.TrimEnd('/');
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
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
            Assert.AreEqual("/gamestream/api/session/validateGamerHandle", _requestPath);
            Assert.AreEqual("ok", response.Message);
        }

        [TestMethod]
        public void BadRequestFromValidationIsParsedAsErrorPayload()
        {
            var response = ValidateGamerHandle(HttpStatusCode.BadRequest,
                "{\"errorCode\":\"409\",\"message\":\"taken\",\"autoSuggestion\":[\"player1\",\"player2\"]}", out HttpStatusCode code);

            Assert.AreEqual(HttpStatusCode.BadRequest, code);
            Assert.AreEqual("409", response.ErrorCode);
            CollectionAssert.AreEqual(new[] { "player1", "player2" }, response.AutoSuggestion);
        }

        [TestMethod]
        public void OtherErrorStatusGivesDefault()
        {
            var response = ValidateGamerHandle(HttpStatusCode.InternalServerError, "{\"errorCode\":\"500\"}", out HttpStatusCode code);

            Assert.AreEqual(HttpStatusCode.InternalServerError, code);
            Assert.IsNull(response);
        }
    }

    [TestClass]
    public class TokenTests
    {
        private static string Jwt(string issuer, DateTime expiry)
        {
            string Encode(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            long exp = new DateTimeOffset(expiry).ToUnixTimeSeconds();
            return Encode("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Encode($"{{\"iss\":\"{issuer}\",\"exp\":{exp}}}") + ".";
        }

        [TestMethod]
        public void IssuerAndExpiryAreReadAndExpiryIsJudged()
        {
            string issuer = "", expiry = "";
            DateTime past = DateTime.UtcNow.AddHours(-1);

            HttpRequestHelper.IdentifyIssuerAndExpiry(Jwt("issuer.example", past), ref issuer, ref expiry);

            Assert.AreEqual("issuer.example", issuer);
            Assert.AreEqual(new DateTimeOffset(past).ToUnixTimeSeconds().ToString(), expiry);
            Assert.IsTrue(HttpRequestHelper.isTokenExpired(expiry));
            Assert.IsFalse(HttpRequestHelper.isTokenExpired(new DateTimeOffset(DateTime.UtcNow.AddHours(1)).ToUnixTimeSeconds().ToString()));
        }

        [TestMethod]
        public void ExpiredTokenOfAnotherIssuerIsLeftAlone()
        {
            string result = HttpRequestHelper.validateTokenAndRenew(Jwt("other.example", DateTime.UtcNow.AddHours(-1)), out string access, out string refresh);

            Assert.AreEqual("notExpired", result);
            Assert.AreEqual("", access);
            Assert.AreEqual("", refresh);
        }
    }

    [TestClass]
    public class UnifiedLoginRuleTests
    {
        [TestMethod]
        public void GamerHandleLengthIsValidated()
        {
            var validator = UnifiedAccountInfoValidator.Instance;

            Assert.AreEqual(IXVEVO.UnifiedLogin.Properties.Resources.ErrorMessage_Max_Length,
                validator.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle, new string('a', 21)));
            Assert.AreEqual(string.Empty, validator.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle, "player"));
        }

        [TestMethod]
        public void PersistedValueSurvivesNewInstance()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "persisted.data");
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                new PersistedStore().IsFriendWidgetPinned = true;
                // A fresh load reads the file, as the next start of the program does.
                var fresh = (PersistedData)Activator.CreateInstance(typeof(PersistedData), nonPublic: true);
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
            Assert.AreEqual(ServerStack.Production, AppServiceHelper.ParseServerStack(""));
            Assert.AreEqual(ServerStack.Staging, AppServiceHelper.ParseServerStack("Staging"));
        }

        [TestMethod]
        public void AvatarCategoryMapsToItsText()
        {
            Assert.AreEqual("Battle Royale", AvatarFilterNameConverter.Convert("BattleRoyale"));
            Assert.AreEqual("", AvatarFilterNameConverter.Convert("Unknown"));
        }
    }
}

namespace Tests
{
    [TestClass]
    public class UnifiedLoginSlipTests
    {
        [TestMethod]
        public async Task AvatarDownloadWaitsForSlowServer()
        {
            using var listener = Loopback.Listen(out string url);
            _ = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                await Task.Delay(300);
                context.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                context.Response.Close();
            });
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
        public async Task AutoRenewLockIsReleasedAfterFailedCheck()
        {
            new CommonStore().IsAutoRenewEnabled = true;
            try
            {
                // Signed out, the renewal check returns early.
                IXVEVO.UnifiedLogin.Services.RefreshTokenRenewalService.Instance.Start();
                await Task.Delay(1000);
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
