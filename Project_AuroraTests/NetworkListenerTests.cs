/*
 * Round-trip tests for NetworkListener over named pipes. Each test starts a listener on one pipe
 * name and attaches a handler that deserializes the received JSON and compares it with the
 * constants. It then sends a config object with PipeUtils.ClientSendCommand and blocks up to 5
 * seconds on an AutoResetEvent that the handler sets. If the check in the handler throws, Set is
 * skipped, so the wait returns false and the test fails there. TestCtors only checks that two
 * constructors finish without throwing.
 */
using System;
using System.Threading;
using Aurora;
using Aurora.Hue;
using Aurora.Hue.Const;
using Aurora.Hue.Enums;
using Aurora.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;

namespace Project_AuroraTests
{
    [TestClass]
    public class NetworkListenerTests
    {
        private const string BridgeId = "ECB5FAFFFE1838DC";
        private const HueUserState UserState = HueUserState.register;
        private const HueInitState InitState = HueInitState.failed;

        /// <summary>
        /// Settings for reading what the listener receives. Auto type-name handling honours any
        /// $type info in the JSON, Replace rebuilds collections instead of adding to existing ones,
        /// and null values are skipped.
        /// </summary>
        private readonly JsonSerializerSettings DeserializeSettings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            TypeNameHandling = TypeNameHandling.Auto,
            NullValueHandling = NullValueHandling.Ignore
        };

        [TestMethod]
        public void TestHuePipeNameBg()
        {
            var callbackEvent = new AutoResetEvent(false);
            var listener = NetworkListener.WithPipeName(CommonConsts.HuePipeNameBg);

            Assert.IsTrue(listener.Start());

            // The handler is attached before the command is sent, since the send is what triggers
            // it.
            listener.CommandRecieved += (jsonString) =>
            {
                var config = JsonConvert.DeserializeObject<HueUserConfig>(jsonString, DeserializeSettings);

                Assert.IsTrue(config.BridgeId.Equals(BridgeId) && config.State == UserState);

                callbackEvent.Set();
            };

            var userConfig = new HueUserConfig(BridgeId, UserState);

            PipeUtils.ClientSendCommand(userConfig, CommonConsts.HuePipeNameBg);

            //Wait 5s
            Assert.IsTrue(callbackEvent.WaitOne(5000));
            
            // Stop is reached only when the wait succeeded; a failed assert above skips it.
            listener.Stop();
        }

        [TestMethod]
        public void TestHuePipeNameUI()
        {
            var callbackEvent = new AutoResetEvent(false);
            var listener = NetworkListener.WithPipeName(CommonConsts.HuePipeNameUI);

            Assert.IsTrue(listener.Start());

            listener.CommandRecieved += (jsonString) =>
            {
                var config = JsonConvert.DeserializeObject<HueInitConfig>(jsonString, DeserializeSettings);

                Assert.IsTrue(config.BridgeId.Equals(BridgeId) && config.State == InitState);

                callbackEvent.Set();
            };

            var initConfig = new HueInitConfig {BridgeId = BridgeId, State = InitState};

            PipeUtils.ClientSendCommand(initConfig, CommonConsts.HuePipeNameUI);

            //Wait 5s
            Assert.IsTrue(callbackEvent.WaitOne(5000));
            
            listener.Stop();
        }

        /// <summary>
        /// Only checks that the int and URL-string constructors complete without throwing; the
        /// instances are discarded.
        /// </summary>
        [TestMethod] public void TestCtors()
        {
            new NetworkListener(1234);
            new NetworkListener("http://localhost:1234/");
        }
    }
}
