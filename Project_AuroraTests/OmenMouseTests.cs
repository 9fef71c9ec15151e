/*
 * Smoke tests for OmenMouse. The factory result may be null and is shut down through ?. The
 * private static GetMouseLightingZone is reached by reflection through PrivateType with
 * MouseScrollWheel.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenMouseTests
    {
        [TestMethod]
        public void TestGetOmenMouse()
        {
            var omenMouse = OmenMouse.GetOmenMouse();
            omenMouse?.Shutdown();
        }

        [TestMethod]
        public void TestGetMouseLightingZone()
        {
            var omenMouse_acc = new PrivateType(typeof(OmenMouse));
            _ = omenMouse_acc.InvokeStatic("GetMouseLightingZone", DeviceKeys.MouseScrollWheel);
        }
    }
}
