/*
 * Checks that HueDevice.UniqueDevice depends on the light Id. Two devices built from the same
 * bridge Id and the same light Id compare equal, and a different light Id on that bridge makes
 * them differ.
 */
using Aurora.Devices.Hue;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Q42.HueApi;

namespace Project_AuroraTests
{
    [TestClass]
    public class HueDeviceTests
    {
        /// <summary>
        /// One bridge Id is shared by all three devices, so the light Id is the only input that
        /// changes.
        /// </summary>
        private const string BridgeId = "ECB5FAFFFE000000";

        [TestMethod]
        public void TestUniqueDevice()
        {
            var device1 = new HueDevice(new BridgeConfig { BridgeId = BridgeId }, new Light { Id = "1" });
            var device2 = new HueDevice(new BridgeConfig { BridgeId = BridgeId }, new Light { Id = "1" });
            var device3 = new HueDevice(new BridgeConfig { BridgeId = BridgeId }, new Light { Id = "2" });
            // Equality here goes through Assert.AreEqual, so it relies on UniqueDevice's Equals
            // rather than on reference identity.
            Assert.AreEqual(device1.UniqueDevice, device2.UniqueDevice);
            Assert.AreNotEqual(device1.UniqueDevice, device3.UniqueDevice);
        }
    }
}
