/*
 * Checks only that OmenKeys.GetKey handles DeviceKeys.DELETE without throwing; the result is
 * discarded.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenKeysTests
    {
        [TestMethod]
        public void TestGetKey()
        {
            _ = OmenKeys.GetKey(DeviceKeys.DELETE);
        }
    }
}
