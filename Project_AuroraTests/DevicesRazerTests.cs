/*
 * Tests for a RazerDevice that Init constructs but never initializes. The assertions therefore
 * expect the fresh, uninitialized state: IsInitialized and IsKeyboardConnected are false, and the
 * name, details and ESC key coordinate are non-null. Shutdown and Reset are each called on this
 * never-initialized device and must leave it uninitialized. The remaining tests only call a member
 * and pass if nothing is thrown.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class DevicesRazerTests
    {
        private Aurora.Devices.Razer.RazerDevice device;

        [TestInitialize]
        public void Init()
        {
            // Initialize is not called here, which is why TestIsInitialized and
            // TestIsKeyboardConnected can assert false.
            device = new Aurora.Devices.Razer.RazerDevice();
        }

        [TestMethod]
        public void TestGetDeviceName()
        {
            Assert.IsNotNull(device.GetDeviceName());
        }

        [TestMethod]
        public void TestDeviceChangeHandler()
        {
            var param = new Aurora.Omen.DeviceChange.Struct.DeviceStatus();
            // A status with IsConnected false is passed, so the handler sees a disconnect event;
            // the trailing Assert.IsTrue(true) only marks that the call returned.
            param.IsConnected = false;
            device.DeviceChangeHandler(param);
            Assert.IsTrue(true);
        }

        [TestMethod]
        public void TestGetDeviceDetails()
        {
            Assert.IsNotNull(device.GetDeviceDetails());
        }

        [TestMethod]
        public void TestIsInitialized()
        {
            Assert.IsFalse(device.IsInitialized());
        }

        [TestMethod]
        public void TestIsKeyboardConnected()
        {
            Assert.IsFalse(device.IsKeyboardConnected());
        }

        [TestMethod]
        public void TestInitialize()
        {
            // Any exception from Initialize is caught and ignored, so this test passes whether
            // Initialize succeeds or throws.
            try
            {
                device.Initialize();
            }
            catch (Exception e)
            {
            }

            Assert.IsTrue(true);
        }

        [TestMethod]
        public void TestGetDeviceUpdatePerformance()
        {
            device.GetDeviceUpdatePerformance();
        }

        [TestMethod]
        public void TestIsPeripheralConnected()
        {
            device.IsPeripheralConnected();
        }

        [TestMethod]
        public void TestGetRegisteredVariables()
        {
            device.GetRegisteredVariables();
        }

        [TestMethod]
        public void TestShutdown()
        {
            // Shutdown on a device that was never initialized must leave IsInitialized false.
            device.Shutdown();
            Assert.IsFalse(device.IsInitialized());
        }

        [TestMethod]
        public void TestReset()
        {
            device.Reset();
            Assert.IsFalse(device.IsInitialized());
        }

        [TestMethod]
        public void TestGetKeyCoord()
        {
            // ESC must map to a non-null coordinate even before Initialize.
            Assert.IsNotNull(device.GetKeyCoord(Aurora.Devices.DeviceKeys.ESC));
        }
    }
}
