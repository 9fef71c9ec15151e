/*
 * Smoke tests for OmenFourZoneLighting. The factory result may be null, hence ?. on Shutdown. The
 * static SetColorData is given four colors, and GetDeviceName is called on a directly constructed
 * instance. Nothing is asserted.
 */
using System.Drawing;
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenFourZoneLightingTests
    {
        [TestMethod]
        public void TestGetOmenFourZoneLighting()
        {
            var omenFourZoneLighting = OmenFourZoneLighting.GetOmenFourZoneLighting();
            omenFourZoneLighting?.Shutdown();
        }

        [TestMethod]
        public void TestSetColorData()
        {
            OmenFourZoneLighting.SetColorData(new Color[4] { Color.DarkGray, Color.Black, Color.Black, Color.DarkGray});
        }

        [TestMethod]
        public void TestGetDeviceName()
        {
            var omenFourZoneLighting = new OmenFourZoneLighting();

            _ = omenFourZoneLighting.GetDeviceName();
        }
    }
}
