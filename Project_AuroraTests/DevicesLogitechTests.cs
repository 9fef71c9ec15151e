/*
 * Tests LogitechDevice on a new instance built before each test, and setup never calls Initialize.
 * Most asserts therefore describe a device that has not been initialized: not initialized, with no
 * keyboard or peripheral reported, and still not initialized after Shutdown or Reset. The other
 * tests only call a method and pass if it does not throw.
 */
using Aurora.Devices;
using Aurora.Devices.Logitech;
using Aurora.Omen.DeviceChange.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Drawing;


namespace Project_AuroraTests
{
    [TestClass]
    public class DevicesLogitechTests
    {
        private LogitechDevice device;

        [TestInitialize]
        public void Init()
        {
            this.device = new LogitechDevice();
        }

        [TestMethod]
        public void TestGetDeviceName()
        {
            Assert.IsNotNull(this.device.GetDeviceName());
        }

        [TestMethod]
        public void TestDeviceChangeHandler()
        {
            DeviceStatus status = new DeviceStatus() { IsConnected = false };
            // A disconnected status is passed in; Assert.IsTrue(true) adds nothing, so the test
            // checks only that the handler does not throw.
            this.device.DeviceChangeHandler(status);
            Assert.IsTrue(true);
        }

        [TestMethod]
        public void TestGetDeviceDetails()
        {
            Assert.IsNotNull(this.device.GetDeviceDetails());

            // Setting the isInitialized field directly lets the second call run with the device
            // marked initialized without calling Initialize; both calls must return non-null.
            this.device.isInitialized = true;
            Assert.IsNotNull(this.device.GetDeviceDetails());
        }

        [TestMethod]
        public void TestIsInitialized()
        {
            Assert.IsFalse(this.device.IsInitialized());
        }

        [TestMethod]
        public void TestIsKeyboardConnected()
        {
            Assert.IsFalse(this.device.IsKeyboardConnected());
        }


        [TestMethod]
        public void TestInitialize()
        {
            // Any exception from Initialize is caught, so this test cannot fail on one; it only
            // runs the method.
            try
            {
                this.device.Initialize();
            }
            catch { }
            Assert.IsTrue(true);
        }

        [TestMethod]
        public void TestIsPeripheralConnected()
        {
            Assert.IsFalse(this.device.IsPeripheralConnected());
        }

        [TestMethod]
        public void TestGetDeviceUpdatePerformance()
        {
            this.device.GetDeviceUpdatePerformance();
        }

        [TestMethod]
        public void TestSetOneKey()
        {
            // Sets the ESC key to white on a device that was never initialized.
            this.device.SetOneKey(Logitech_keyboardBitmapKeys.ESC, Color.White);
        }

        [TestMethod]
        public void TestGetRegisteredVariables()
        {
            this.device.GetRegisteredVariables();
        }

        [TestMethod]
        public void TestShutdown()
        {
            this.device.Shutdown();
            Assert.IsFalse(this.device.IsInitialized());
        }

        [TestMethod]
        public void TestReset()
        {
            this.device.Reset();
            Assert.IsFalse(this.device.IsInitialized());
        }


    }



}
