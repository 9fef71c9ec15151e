/*
 * Gets the OmenMousePad instance, which may be null, and shuts it down if present; passing means
 * neither call threw.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenMousePadTests
    {
        [TestMethod]
        public void TestGetOmenMousePad()
        {
            var omenMousePad = OmenMousePad.GetOmenMousePad();
            omenMousePad?.Shutdown();
        }
    }
}
