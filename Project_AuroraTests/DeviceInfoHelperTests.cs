/*
 * Prints the count of DeviceInfoHelper.FeatureByte, so the test passes as long as reading the
 * property and its Count does not throw.
 */
using Aurora.Omen.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class DeviceInfoHelperTests
    {
        [TestMethod]
        public void TestProperties()
        {
            System.Console.WriteLine(DeviceInfoHelper.FeatureByte.Count);
        }
    }
}
