/*
 * Gets the OmenSpeaker instance, which may be null, and shuts it down if present; the test passes
 * if neither call throws.
 */
using Aurora.Devices;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenSpeakerTests
    {
        [TestMethod]
        public void TestGetOmenSpeaker()
        {
            var omenSpeaker = OmenSpeaker.GetOmenSpeaker();
            omenSpeaker?.Shutdown();
        }
    }
}
