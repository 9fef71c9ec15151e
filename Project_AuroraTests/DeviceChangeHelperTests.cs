/*
 * Tests the static DeviceChangeHelper. Several methods are only called to confirm they do not
 * throw. IsOmen, IsHp and IsRazer are checked against description strings taken from OlsDeviceType
 * members through EnumUtils.GetDescription. All calls go to static members, so any state those
 * members keep lasts for the whole test run, not for one test.
 */
using Aurora.Omen.DeviceChange;
using IXVEVO.Omen.Foundation.Device;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Aurora.Omen.DeviceChange.Struct;
using Aurora.Omen.Models;
using System;
using IXVEVO.Omen.CommonDataStructure.Enums.GenericDeviceEnums;
using Aurora.Omen.DeviceChange.Enum;
using Aurora.Utils;

namespace Project_AuroraTests
{
    [TestClass]
    public class DeviceChangeHelperTests
    {
        /// <summary>
        /// This empty callback matches the signature RegisterEvent takes, so registration can be
        /// exercised without reacting to any DeviceStatus.
        /// </summary>
        private void DeviceChangeHandler(DeviceStatus status)
        {

        }

        [TestMethod]
        public void TestGetConnectedDevice()
        {
            // The return values of these lookups are ignored; the tests only require that each
            // call completes without an exception.
            DeviceChangeHelper.GetConnectedDevice();
        }

        [TestMethod]
        public void TestGetGhostDevice()
        {
            DeviceChangeHelper.GetGhostDevice();
        }

        [TestMethod]
        public void TestGetGenericDevice()
        {
            DeviceChangeHelper.GetGenericDevice();
        }

        [TestMethod]
        public void TestRegisterEvent()
        {
            // Passing the method group registers this handler, and the test never unregisters it.
            DeviceChangeHelper.RegisterEvent(DeviceChangeHandler);
        }

        [TestMethod]
        public void TestGetAllDisplayAttached()
        {
            DeviceChangeHelper.GetAllDisplayAttached();
        }

        [TestMethod]
        public void TestUpdateConnectedDisplay()
        {
            // Starting with Unknown makes the first call with an accessory that is not a monitor.
            Accessory accessory = new Accessory() { Type = GenericDeviceType.Unknown };
            DeviceChangeHelper.UpdateConnectedDisplay(accessory, true);

            // The same Accessory object is reused with Type changed to Monitor, and the flag stays
            // true in both calls.
            accessory.Type = GenericDeviceType.Monitor;
            DeviceChangeHelper.UpdateConnectedDisplay(accessory, true);
        }

        [TestMethod]
        public void TestIsOmen()
        {
            // Each argument is the description text of an OlsDeviceType member, so these
            // assertions depend on the descriptions attached to the enum as well as on IsOmen
            // itself.
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_1F41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_2D41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_2F41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_3B41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_3A41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_2E41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_3E41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_4441)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_4E41)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10001)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10002)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10003)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10004)));

            // The HpAccessory members are checked with IsHp rather than IsOmen; the order of the
            // listed members does not affect the result.
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60001)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60002)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60003)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60005)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60004)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60006)));
            Assert.IsTrue(DeviceChangeHelper.IsHp(EnumUtils.GetDescription(OlsDeviceType.HpAccessory_60008)));

            // Two more Omen accessories must pass, and the Razer description that follows is the
            // one negative case IsOmen must reject.
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10005)));
            Assert.IsTrue(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10006)));
            Assert.IsFalse(DeviceChangeHelper.IsOmen(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_3005C)));
        }

        [TestMethod]
        public void TestIsRazer()
        {
            // All six Razer descriptions must be recognised.
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_3005C)));
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_30084)));
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_3006C)));
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_30067)));
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_30086)));
            Assert.IsTrue(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.RazerDevice_30088)));

            // For the negative cases, one Omen laptop description and one Omen accessory
            // description must not count as Razer.
            Assert.IsFalse(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.OmenLaptop_1F41)));
            Assert.IsFalse(DeviceChangeHelper.IsRazer(EnumUtils.GetDescription(OlsDeviceType.OmenAccessory_10001)));
        }

        [TestMethod]
        public void TestSetActiveUserAccountValue()
        {
            // Each of these setters is called with true, and nothing is read back afterwards.
            DeviceChangeHelper.SetActiveUserAccountValue(true);
        }

        [TestMethod]
        public void TestSetForcedColorChangeValue()
        {
            DeviceChangeHelper.SetForcedColorChangeValue(true);
        }

        [TestMethod]
        public void TestSetRunOnceValue()
        {
            DeviceChangeHelper.SetRunOnceValue(true);
        }
    }
}
