/*
 * Smoke tests for ColorUtils, with a new instance per test. One calls IsColorChanged with the
 * headset cord key, pure red and false; the other calls ClearOldColors. Each passes unless its
 * call throws.
 */
using Aurora.Devices;
using Aurora.Omen.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;

namespace Project_AuroraTests
{
    [TestClass]
    public class ColorUtilsTests
    {
        private ColorUtils _colorUtils;

        [TestInitialize]
        public void Init()
        {
            this._colorUtils = new ColorUtils();
        }

        [TestCleanup]
        public void Cleanup()
        {
            this._colorUtils = null;
        }

        [TestMethod]
        public void TestIsColorChanged()
        {
            // The returned value is not asserted.
            this._colorUtils.IsColorChanged(DeviceKeys.OMEN_HEADSET_CORD, Color.FromArgb(255, 0, 0), false);
        }

        [TestMethod]
        public void TestClearOldColors()
        {
            this._colorUtils.ClearOldColors();
        }
    }
}
