/*
 * Smoke tests for the two static OmenKeyboard factories, whose results may be null and are shut
 * down through ?. GetKeyboardLanguage is also called with "Modena". No result is checked.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenKeyboardTests
    {
        [TestMethod]
        public void TestGetPlatformKeyboard()
        {
            var omenKeyboard = OmenKeyboard.GetPlatformKeyboard();
            omenKeyboard?.Shutdown();
        }

        [TestMethod]
        public void TestGetOmenKeyboard()
        {
            var omenKeyboard = OmenKeyboard.GetOmenKeyboard();
            omenKeyboard?.Shutdown();
        }

        [TestMethod]
        public void TestGetKeyboardLanguage()
        {
            _ = OmenKeyboard.GetKeyboardLanguage("Modena");
        }
    }
}
