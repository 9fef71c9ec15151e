/*
 * Prints the four directory paths exposed by Logger to the test output; with no assertions, the
 * test fails only if reading a property throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

namespace ZLightSpaceHelperTest
{
    [TestClass]
    public class LoggerTests
    {
        [TestMethod]
        public void TestProperties()
        {
            Console.WriteLine(ZLightSpaceHelper.Logger.ExecutingDirectory);
            Console.WriteLine(ZLightSpaceHelper.Logger.DefaultSettingsDirectory);
            Console.WriteLine(ZLightSpaceHelper.Logger.AppDataDirectory);
            Console.WriteLine(ZLightSpaceHelper.Logger.LogsDirectory);
        }
    }
}
