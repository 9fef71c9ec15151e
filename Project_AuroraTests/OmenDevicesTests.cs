/*
 * Exercises OmenDevices against whatever devices are present. Init creates and initializes an
 * instance before each test and TestCleanup shuts it down, so every test starts on an initialized
 * object. Most tests only call a query and discard the result. Only UpdateDevice has its return
 * value asserted, across both overloads and a repeated Initialize.
 */
using System.Collections.Generic;
using Aurora.Devices;
using Aurora.Devices.Omen;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenDevicesTests
    {
        private OmenDevices _omenDevices;

        #region Test Initialize / Cleanup

        [TestInitialize]
        public void Init()
        {
            _omenDevices = new OmenDevices();
            _omenDevices.Initialize();
        }

        [TestCleanup]
        public void TestCleanup()
        {
            _omenDevices.Shutdown();
            _omenDevices = null;
        }

        #endregion

        [TestMethod]
        public void TestGetDeviceDetails()
        {
            _ = _omenDevices.GetDeviceDetails();
        }

        [TestMethod]
        public void TestGetDeviceName()
        {
            _omenDevices.GetDeviceName();

            // Clears the public isInitialized flag by hand so GetDeviceName also runs down its
            // uninitialized path.
            _omenDevices.isInitialized = false;
            _omenDevices.GetDeviceName();
        }

        [TestMethod]
        public void TestGetDeviceUpdatePerformance()
        {
            _ = _omenDevices.GetDeviceUpdatePerformance();
        }

        [TestMethod]
        public void TestGetRegisteredVariables()
        {
            _omenDevices.GetRegisteredVariables();
        }

        [TestMethod]
        public void TestIsConnected()
        {
            _ = _omenDevices.IsConnected();
        }

        [TestMethod]
        public void TestIsInitialized()
        {
            _ = _omenDevices.IsInitialized();
        }

        [TestMethod]
        public void TestIsKeyboardConnected()
        {
            _ = _omenDevices.IsKeyboardConnected();
        }

        [TestMethod]
        public void TestIsPeripheralConnected()
        {
            _ = _omenDevices.IsPeripheralConnected();
        }

        [TestMethod]
        public void TestReset()
        {
            _omenDevices.Reset();
        }

        [TestMethod]
        public void TestUpdateDevice()
        {
            // An empty key-to-color map must still report success.
            Assert.IsTrue(_omenDevices.UpdateDevice(new Dictionary<DeviceKeys, System.Drawing.Color>(), new System.ComponentModel.DoWorkEventArgs(null), false));

            // The second overload takes a DeviceColorComposition; keyColors is set to an empty map
            // so the call gets an empty dictionary rather than null.
            var deviceColorComposition = new DeviceColorComposition()
            {
                keyColors = new Dictionary<CommonLib.Configs.Struct.ZoneInfo, System.Drawing.Color>()
            };

            Assert.IsTrue(_omenDevices.UpdateDevice(deviceColorComposition, new System.ComponentModel.DoWorkEventArgs(null), false));

            // Initialize runs a second time on an already initialized instance before UpdateDevice
            // is called again. Shutdown comes before the assert, so it runs whether or not the
            // assert fails.
            _omenDevices.Initialize();

            var result = _omenDevices.UpdateDevice(deviceColorComposition, new System.ComponentModel.DoWorkEventArgs(null), false);
            _omenDevices.Shutdown();

            Assert.IsTrue(result);
        }


    }
}
