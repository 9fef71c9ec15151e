/*
 * Tests for the OmenHwndSourceHook singleton, with Init run before each test and DeInit after.
 * Each test registers or unregisters the empty DeviceChangeHandler and checks only that the call
 * does not throw. Unregister is called for a handler never registered in that test, so it covers
 * the not-found case.
 */
using Aurora.Omen;
using Aurora.Omen.DeviceChange.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenHwndSourceHookTests
    {
        /// <summary>
        /// Empty handler that only gives the register calls a method to pass.
        /// </summary>
        private static void DeviceChangeHandler(DeviceChangeEventObject obj)
        {
        }

        #region Test Initialize / Cleanup

        [TestInitialize]
        public void Init()
        {
            OmenHwndSourceHook.Instance.Init();
        }

        [TestCleanup]
        public void Cleanup()
        {
            OmenHwndSourceHook.Instance.DeInit();
        }

        #endregion

        [TestMethod]
        public void TestRegisterDeviceChangeEvent()
        {
            OmenHwndSourceHook.Instance.RegisterDeviceChangeEvent(DeviceChangeHandler);
        }

        [TestMethod]
        public void TestUnRegisterDeviceChangeEvent()
        {
            OmenHwndSourceHook.Instance.UnRegisterDeviceChangeEvent(DeviceChangeHandler);
        }
    }
}
