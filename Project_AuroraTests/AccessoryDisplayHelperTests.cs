/*
 * Smoke tests that call two AccessoryDisplayHelper methods through its Instance property; they
 * make no assertions, so each passes unless the call throws.
 */
using Aurora.Omen.DeviceChange;
using Aurora.Omen.Utilities;
using IXVEVO.Omen.CommonDataStructure.Enums;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;

namespace Project_AuroraTests
{
    [TestClass]
    public class AccessoryDisplayHelperTests
    {
        [TestMethod]
        public void TestUpdateList()
        {
            // An empty name list, together with Fullscreen and AUTO, checks that an update with no
            // entries completes.
            AccessoryDisplayHelper.Instance.UpdateList(new List<string>(), IXVEVO.Omen.CommonDataStructure.Enums.DisplayProductEnum.Fullscreen, DisplayOutputInterface.AUTO);
        }

        [TestMethod]
        public void TestUpdateConnectedDisplay()
        {
            AccessoryDisplayHelper.Instance.UpdateConnectedDisplay();
        }
    }
}
