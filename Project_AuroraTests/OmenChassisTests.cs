/*
 * Smoke tests for OmenChassis. The factory result may be null, so Shutdown is called through ?.,
 * and the private static GetZone is reached by PrivateType reflection with LOGOLights4. Only the
 * absence of exceptions is checked.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenChassisTests
    {
        [TestMethod]
        public void TestGetOmenChassis()
        {
            var omenChassis = OmenChassis.GetOmenChassis();
            omenChassis?.Shutdown();
        }

        [TestMethod]
        public void TestGetZone()
        {
            var omenChassis_acc = new PrivateType(typeof(OmenChassis));
            _ = omenChassis_acc.InvokeStatic("GetZone", DeviceKeys.LOGOLights4);
        }
    }
}
