/*
 * Smoke tests for Aurora.Devices.DeviceManager. Each test gets a new manager that Init builds and
 * initializes, and Cleanup shuts it down and then disposes it. So every call runs on a manager
 * that was already initialized. Most tests only make one call and pass if no exception escapes;
 * none of them check a return value.
 */
using System.Collections.Generic;
using System.Drawing;
using CommonLib.Configs.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class DeviceManagerTests
    {
        /// <summary>
        /// A new instance is created for every test by Init, so no state carries over between test
        /// methods.
        /// </summary>
        private Aurora.Devices.DeviceManager _deviceManager;

        [TestInitialize]
        public void Init()
        {
            _deviceManager = new Aurora.Devices.DeviceManager();
            _deviceManager.Initialize();
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Shutdown runs before Dispose, undoing in reverse the Initialize done in Init.
            _deviceManager.Shutdown();
            _deviceManager.Dispose();
        }

        [TestMethod]
        public void TestRegisterVariables()
        {
            _deviceManager.RegisterVariables();
        }

        [TestMethod]
        public void TestInitializeOnce()
        {
            _deviceManager.InitializeOnce();
        }

        [TestMethod]
        public void TestAnyInitialized()
        {
            _deviceManager.AnyInitialized();
        }

        [TestMethod]
        public void TestGetInitializedDevices()
        {
            _deviceManager.GetInitializedDevices();
        }

        [TestMethod]
        public void TestResetDevices()
        {
            _deviceManager.ResetDevices();
        }

        [TestMethod]
        public void TestGetDevices()
        {
            _deviceManager.GetDevices();
        }

        [TestMethod]
        public void TestUpdateDevice()
        {
            var composition = new Aurora.Devices.DeviceColorComposition();
            // keyColors gets an empty dictionary, so the composition carries no zone colors; the
            // test only requires UpdateDevices to return without throwing.
            composition.keyColors = new Dictionary<ZoneInfo, Color>();
            _deviceManager.UpdateDevices(composition, true);
        }
    }
}
