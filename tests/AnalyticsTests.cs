/*
 * Runs the analytics library end to end against a loopback HTTP listener. Before each test the
 * ANALYTICS_COLLECT_URL variable is pointed at the listener's /collect path, and a background loop
 * puts every posted body, URL-decoded, into a blocking collection that NextHit drains with a
 * timeout. Create builds a library over a fresh temporary folder, with country and embargo
 * callbacks and a dispatch period; StartAndTrack opts in or out, starts it and tracks one event.
 * Tests then look for parameter pairs such as ec= and ea= in a hit, or for no hit within a short
 * wait.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Tests
{
    /// <summary>
    /// The analytics SDK against a loopback collect listener that the stand-in's setting points at.
    /// </summary>
    [TestClass]
    public class AnalyticsTests
    {
        private HttpListener _listener;
        /// <summary>
        /// The listener loop adds to this and NextHit takes from it; each element is one posted
        /// body.
        /// </summary>
        private readonly BlockingCollection<string> _hits = new BlockingCollection<string>();
        private string _folder;

        [TestInitialize]
        public void StartListener()
        {
            _listener = Loopback.Listen(out string url);
            Environment.SetEnvironmentVariable("ANALYTICS_COLLECT_URL", url + "collect");
            Task.Run(async () =>
            {
                // Close in cleanup ends the loop; the pending GetContextAsync then faults inside
                // the task that nobody awaits, so that error never reaches the test.
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        // Decoding first lets the asserts match plain pairs such as el=Keyboard.
                        _hits.Add(WebUtility.UrlDecode(reader.ReadToEnd()));
                    }
                    context.Response.Close();
                }
            });
            // A new folder per test keeps the library's files apart; cleanup deletes it with
            // everything in it.
            _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        [TestCleanup]
        public void StopListener()
        {
            _listener.Close();
            Directory.Delete(_folder, true);
        }

        private AnalyticsLibrary Create(string country = "US", bool embargo = false, TimeSpan? dispatchPeriod = null)
        {
            // The country and embargo answers come from async callbacks, so each test chooses what
            // the library is told; a null period becomes zero.
            var providerArgs = new AnalyticsProviderArgs("app", "App", "1.0.0.0", () => Task.FromResult(country),
                () => Task.FromResult(embargo), "UA-TEST", dispatchPeriod ?? TimeSpan.Zero);
            return new AnalyticsLibrary(new AnalyticsLibraryArgs(providerArgs, _folder), null) { OmenLoadingCompleted = true };
        }

        private async Task<AnalyticsLibrary> StartAndTrack(bool optIn, string country = "US", bool embargo = false, TimeSpan? dispatchPeriod = null)
        {
            var library = Create(country, embargo, dispatchPeriod);
            library.AnalyticsOptIn(optIn);
            await library.Start(1920, 1080, optIn);
            await library.TrackEvent(Guid.NewGuid().ToString(), "Launch", "DeviceInfo", "Keyboard", 1);
            return library;
        }

        private string NextHit(int milliseconds = 5000)
        {
            // Null means nothing arrived within the wait; for example NextHit(1000) gives up after
            // one second.
            return _hits.TryTake(out string hit, milliseconds) ? hit : null;
        }

        [TestMethod]
        public async Task OptedInEventReachesCollectorWithItsCategoryActionAndLabel()
        {
            var library = await StartAndTrack(optIn: true);

            string hit = NextHit();
            Assert.IsNotNull(hit);
            StringAssert.Contains(hit, "t=event");
            StringAssert.Contains(hit, "ec=Launch");
            StringAssert.Contains(hit, "ea=DeviceInfo");
            StringAssert.Contains(hit, "el=Keyboard");
            await library.Close();
        }

        [TestMethod]
        public async Task NothingIsSentWhenOptedOutBlockedOrEmbargoed()
        {
            var optedOut = await StartAndTrack(optIn: false);
            await optedOut.Close();
            var blockedCountry = await StartAndTrack(optIn: true, country: "DE");
            await blockedCountry.Close();
            var embargoed = await StartAndTrack(optIn: true, embargo: true);
            await embargoed.Close();

            // All three libraries have run before this single check, so a hit from any one of them
            // fails it.
            Assert.IsNull(NextHit(1000));
        }

        [TestMethod]
        public async Task ConsentEventIsSentWhileOptedOut()
        {
            var library = Create();
            library.AnalyticsOptIn(false);
            await library.Start(1920, 1080, false);

            await library.TrackEventConsent(Guid.NewGuid().ToString(), "Consent", "GamingServicesConsent", "ON", 0);

            string hit = NextHit();
            Assert.IsNotNull(hit);
            StringAssert.Contains(hit, "ea=GamingServicesConsent");
            await library.Close();
        }

        [TestMethod]
        public async Task ClosingFlushesQueuedHits()
        {
            // An hour-long dispatch period keeps the hit queued, so none arrives within half a
            // second; only Close can send it, which the last assert checks.
            var library = await StartAndTrack(optIn: true, dispatchPeriod: TimeSpan.FromHours(1));
            Assert.IsNull(NextHit(500));

            await library.Close();

            StringAssert.Contains(NextHit(), "ea=DeviceInfo");
        }
    }
}
