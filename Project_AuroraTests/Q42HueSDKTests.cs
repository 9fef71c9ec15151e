/*
 * Exercises the Q42HueSDK wrapper through instances made by its parameterless constructor, with
 * nothing set on them before each call. For every call the test checks the status code it returns
 * and, for queries, the payload that comes with it. Queries are expected to give Success1 with a
 * null or empty payload, and stream starts and stream queries to give Success2. The synchronous
 * streaming setters and the manual update are expected to return false. The private ParseHueResult
 * overloads are reached through PrivateObject reflection and are fed hand-built result collections
 * holding either one error entry or one success entry.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Aurora.Devices.Hue;
using Aurora.Settings;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Q42.HueApi.ColorConverters;
using Q42.HueApi.Models.Groups;

namespace Project_AuroraTests
{
    [TestClass]
    public class Q42HueSDKTests
    {
        /// <summary>
        /// Unique id passed to GetLightByUniqueId; the test expects no light back for it, so it
        /// serves only as an input string.
        /// </summary>
        private const string LightUniqueId = "00:17:88:01:06:0d:44:9e-0b";

        /// <summary>
        /// Integer brightness handed to SetBrightness, on a different scale from the 0-to-1 double
        /// used by the streaming setters.
        /// </summary>
        private const int MaxBrightness = 254;

        /// <summary>
        /// Full red in 0-255 channels, shared by SetColor and the three streaming colour tests; it
        /// is readonly rather than const because RGBColor is not a constant type.
        /// </summary>
        private readonly RGBColor Red = new RGBColor(255, 0, 0);
        /// <summary>
        /// Top of the double brightness scale taken by SetStreamingBrightness and
        /// SetStreamingState.
        /// </summary>
        private const double MaxStreamingBrightness = 1.0;

        [TestMethod]
        public void TestParseHueResult()
        {
            // PrivateObject lets the non-public ParseHueResult be invoked by name; the Type array
            // passed to Invoke selects the HueResults overload over the one taking delete results.
            PrivateObject obj = new PrivateObject(new Q42HueSDK());

            // A single result carrying only an error (type 3, resource not available) and a null
            // Success.
            HueResults hueResults = new HueResults
            {
                new DefaultHueResult
                {
                    Error = new ErrorResult
                    {
                        Address = "/lights/11/state",
                        Description = "resource, /lights/11/state, not available",
                        Type = 3
                    },
                    Success = null
                }
            };
            // For a result that carries an error, the expected code is Success0.
            Assert.IsTrue((Aurora.Hue.Enums.HueError)obj.Invoke("ParseHueResult", new[] { typeof(HueResults) }, new object[] { hueResults }) == Aurora.Hue.Enums.HueError.Success0);

            // Clearing the same collection means the second assertion sees only the new success
            // entry and not the earlier error.
            hueResults.Clear();
            hueResults.Add(new DefaultHueResult
            {
                Error = null,
                Success = new SuccessResult
                {
                    Id = null
                }
            });
            // A success entry with no error, even with a null Id, maps to None.
            Assert.IsTrue((Aurora.Hue.Enums.HueError)obj.Invoke("ParseHueResult", new[] { typeof(HueResults) }, new object[] { hueResults }) == Aurora.Hue.Enums.HueError.None);
        }
        /// <summary>
        /// Repeats the same mapping for the overload taking delete results, whose Success is a
        /// plain string rather than a SuccessResult.
        /// </summary>
        [TestMethod]
        public void TestParseHueResult_DeleteGroup()
        {
            PrivateObject obj = new PrivateObject(new Q42HueSDK());
            // The parameter type given to Invoke below must be exactly this
            // Collection<DeleteDefaultHueResult> type so that the delete overload is the one
            // chosen.
            var collection = new System.Collections.ObjectModel.Collection<DeleteDefaultHueResult>();

            collection.Add(new DeleteDefaultHueResult
            {
                Error = null,
                Success = "/groups/63 deleted"
            });

            // A success string with no error yields None, the same as in the HueResults case.
            Assert.IsTrue((Aurora.Hue.Enums.HueError)obj.Invoke("ParseHueResult", new[] { typeof(System.Collections.ObjectModel.Collection<DeleteDefaultHueResult>) }, new object[] { collection }) == Aurora.Hue.Enums.HueError.None);

            collection.Clear();
            collection.Add(new DeleteDefaultHueResult
            {
                Error = new ErrorResult
                {
                    Address = "/groups/63",
                    Description = "resource, /groups/63, not available",
                    Type = 3
                },
                Success = null
            });

            // An error entry yields Success0, again the same as the non-delete overload.
            Assert.IsTrue((Aurora.Hue.Enums.HueError)obj.Invoke("ParseHueResult", new[] { typeof(System.Collections.ObjectModel.Collection<DeleteDefaultHueResult>) }, new object[] { collection }) == Aurora.Hue.Enums.HueError.Success0);
        }

        [TestMethod]
        public async Task TestGetConfig()
        {
            var sdk = new Q42HueSDK();

            var result = await sdk.GetConfig();

            // GetConfig returns a tuple; a fresh instance gives Success1 with a null config in
            // Item2.
            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2 == null);
        }

        [TestMethod]
        public async Task TestGetGroups()
        {
            var sdk = new Q42HueSDK();

            // Both values of the bool argument are tried, and each expects Success1 with an empty
            // list; Count is read directly, so Item2 must not be null.
            var result = await sdk.GetGroups(true);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2.Count == 0);

            var result1 = await sdk.GetGroups(false);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result1.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result1.Item2.Count == 0);
        }

        [TestMethod]
        public async Task TestGetLights()
        {
            var sdk = new Q42HueSDK();

            // Four combinations of the bool flag and the optional id string are tried, and every
            // one expects Success1 with a non-null, empty list.
            var result = await sdk.GetLights(true);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2.Count == 0);

            var result1 = await sdk.GetLights(true, "1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result1.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result1.Item2.Count == 0);

            var result2 = await sdk.GetLights(false);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result2.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result2.Item2.Count == 0);

            var result3 = await sdk.GetLights(false, "1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result3.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result3.Item2.Count == 0);
        }

        [TestMethod]
        public async Task TestGetLightById()
        {
            var sdk = new Q42HueSDK();

            // Lookup by id string; a fresh instance reports Success1 and a null light.
            var result = await sdk.GetLightById("1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2 == null);
        }

        [TestMethod]
        public async Task TestGetLightByUniqueId()
        {
            var sdk = new Q42HueSDK();

            // Mirrors GetLightById: Success1 with a null result.
            var result = await sdk.GetLightByUniqueId(LightUniqueId);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2 == null);
        }

        [TestMethod]
        public async Task TestTurnOn()
        {
            var sdk = new Q42HueSDK();

            // Single-light commands return a bare code rather than a tuple; TurnOn, TurnOff,
            // SetBrightness and SetColor all expect Success1.
            var result = await sdk.TurnOn("1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestTurnOff()
        {
            var sdk = new Q42HueSDK();

            var result = await sdk.TurnOff("1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestSetBrightness()
        {
            var sdk = new Q42HueSDK();

            var result = await sdk.SetBrightness("1", MaxBrightness);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestSetColor()
        {
            var sdk = new Q42HueSDK();

            var result = await sdk.SetColor("1", Red);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestIsStreamBusy()
        {
            var sdk = new Q42HueSDK();

            // Stream queries expect Success2, unlike the Success1 of the plain light commands.
            var result = await sdk.IsStreamBusy();

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success2);
        }

        [TestMethod]
        public async Task TestIsStreamBusy_Filter()
        {
            var sdk = new Q42HueSDK();

            // The overload taking two strings expects the same Success2 as the unfiltered call.
            var result = await sdk.IsStreamBusy("ZLight_Space", "PC");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success2);
        }

        [TestMethod]
        public async Task TestStartStreaming()
        {
            var sdk = new Q42HueSDK();

            // The second call passes false for the optional bool; both forms expect Success2.
            var result = await sdk.StartStreaming("1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success2);

            var result1 = await sdk.StartStreaming("1", false);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result1 == Aurora.Hue.Enums.HueError.Success2);
        }

        [TestMethod]
        public async Task TestStartStreaming_Group()
        {
            var sdk = new Q42HueSDK();
            
            // This overload is given a default Group with no properties set; both bool forms still
            // expect Success2.
            var result = await sdk.StartStreaming(new Group());

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success2);

            var result1 = await sdk.StartStreaming(new Group(), false);

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result1 == Aurora.Hue.Enums.HueError.Success2);
        }

        [TestMethod]
        public void TestSetStreamingBrightness()
        {
            var sdk = new Q42HueSDK();

            // The streaming setters are synchronous and return bool; false is expected both
            // without and with the trailing light id.
            var result = sdk.SetStreamingBrightness(MaxStreamingBrightness);

            Assert.IsFalse(result);

            result = sdk.SetStreamingBrightness(MaxStreamingBrightness, "1");

            Assert.IsFalse(result);
        }

        [TestMethod]
        public void TestSetStreamingColor()
        {
            var sdk = new Q42HueSDK();
            // Colour-only setter: false in both forms.
            var result = sdk.SetStreamingColor(Red);
            Assert.IsFalse(result);

            result = sdk.SetStreamingColor(Red, "1");
            Assert.IsFalse(result);
        }

        [TestMethod]
        public void TestSetStreamingState()
        {
            var sdk = new Q42HueSDK();
            // Combined colour-and-brightness setter: false in both forms.
            var result = sdk.SetStreamingState(Red, MaxStreamingBrightness);
            Assert.IsFalse(result);

            result = sdk.SetStreamingState(Red, MaxStreamingBrightness, "1");
            Assert.IsFalse(result);
        }

        [TestMethod]
        public void TestManualUpdateStreaming()
        {
            var sdk = new Q42HueSDK();
            // With no stream started on this instance, a manual update is expected to return
            // false.
            var result = sdk.ManualUpdateStreaming();
            Assert.IsFalse(result);
        }

        [TestMethod]
        public async Task TestStopStreaming()
        {
            var sdk = new Q42HueSDK();
            
            // StopStreaming is async and, unlike StartStreaming, expects Success1, both without
            // and with a light id.
            var result = await sdk.StopStreaming();
            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);

            result = await sdk.StopStreaming("1");
            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestStartSearchingNewLights()
        {
            var sdk = new Q42HueSDK();

            // Starting a search for new lights expects Success1.
            var result = await sdk.StartSearchingNewLights();

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestGetEntertainmentArea()
        {
            var sdk = new Q42HueSDK();

            // Entertainment-area lookup by name gives Success1 and a null area.
            var result = await sdk.GetEntertainmentArea("ZLight Space");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result.Item1 == Aurora.Hue.Enums.HueError.Success1);
            Assert.IsTrue(result.Item2 == null);
        }

        [TestMethod]
        public async Task TestCreateEntertainmentArea()
        {
            var sdk = new Q42HueSDK();

            // Creating an area with an empty light list still expects Success1.
            var result = await sdk.CreateEntertainmentArea("ZLight Space", new List<string>());

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestUpdateEntertainmentArea()
        {
            var sdk = new Q42HueSDK();

            // Update overload taking a list of light ids, given an empty list.
            var result = await sdk.UpdateEntertainmentArea("ZLight Space", new List<string>());

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestUpdateEntertainmentArea_Locations()
        {
            var sdk = new Q42HueSDK();

            // Update overload taking an id-to-LightLocation map, given an empty map; it expects
            // Success1.
            var result = await sdk.UpdateEntertainmentArea("ZLight Space", new Dictionary<string, LightLocation>());

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestDeleteLightFromEntertainmentArea()
        {
            var sdk = new Q42HueSDK();

            // Removing light "1" from the named area expects Success1.
            var result = await sdk.DeleteLightFromEntertainmentArea("ZLight Space", "1");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }

        [TestMethod]
        public async Task TestDeleteEntertainmentArea()
        {
            var sdk = new Q42HueSDK();

            // Deleting the named area expects Success1.
            var result = await sdk.DeleteEntertainmentArea("ZLight Space");

            Assert.IsTrue((Aurora.Hue.Enums.HueError)result == Aurora.Hue.Enums.HueError.Success1);
        }
    }
}
