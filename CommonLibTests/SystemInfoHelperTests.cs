/*
 * Smoke tests for SystemInfoHelper that print values to the test output instead of asserting them,
 * so each test fails only if reading the value throws.
 */
using CommonLib.SystemInfo;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Omen.OmenFourZoneLighting;
using System;

namespace CommonLibTests
{
    [TestClass]
    public class SystemInfoHelperTests
    {
        [TestMethod]
        public void TestSystemID()
        {
            Console.WriteLine(SystemInfoHelper.SystemID);
        }

        [TestMethod]
        public void TestPlatformInfo()
        {
            Console.WriteLine(SystemInfoHelper.PlatformInfo.Count);
        }

        [TestMethod]
        public void TestOmenPlatform()
        {
            Console.WriteLine(SystemInfoHelper.OmenPlatform.Name);
        }

        [TestMethod]
        public void TestGetKeyboardType()
        {
            var ktype = SystemInfoHelper.GetKeyboardType();
            // GetKeyboardType returns a nullable value. When it has none, the test prints nothing
            // and still passes.
            if (ktype.HasValue)
            {
                Console.WriteLine(ktype.ToString());
            }
        }
    }
}
