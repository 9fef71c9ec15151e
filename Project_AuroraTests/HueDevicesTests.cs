/*
 * Lifecycle and update tests for HueDevices. TestInitialize checks that Initialize reports
 * initialized at once. After a five-second run, Shutdown must clear that flag and leave the
 * private _monitorTask finished. Private members are reached through MSTest's PrivateObject, by
 * the names "_monitorTask" and "SetInitializeState", so renaming either breaks these tests at
 * runtime rather than at compile time. TestUpdateDevice covers both UpdateDevice overloads. The
 * DeviceKeys dictionary overload returns true even before Initialize. The DeviceColorComposition
 * overload returns false before Initialize and true after it. The tests from
 * TestIsKeyboardConnected onward only call a member on a fresh, uninitialized instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using Aurora.Devices;
using Aurora.Devices.Hue;
using Aurora.Hue;
using Aurora.Hue.Enums;
using CommonLib.Configs.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class HueDevicesTests
    {
        [TestMethod]
        public async Task TestInitialize()
        {
            HueDevices hueDevices = new HueDevices();
            hueDevices.Initialize();
            // The initialized flag must be true as soon as Initialize returns, before any
            // background work has had time to run.
            Assert.IsTrue(hueDevices.IsInitialized());
            // The delay gives the background monitoring five seconds to run before Shutdown is
            // exercised.
            await Task.Delay(5000);
            hueDevices.Shutdown();
            Assert.IsFalse(hueDevices.IsInitialized());
            // The private field is read through reflection by name, so the test depends on the
            // field being called "_monitorTask".
            var monitorTask = (Task)new PrivateObject(hueDevices).GetField("_monitorTask");
            // IsCompleted is also true for RanToCompletion, so this passes once the task has ended
            // in any final state.
            Assert.IsTrue(monitorTask.IsCompleted || monitorTask.Status == TaskStatus.RanToCompletion);
        }

        [TestMethod]
        public void TestShutdown()
        {
            HueDevices hueDevices = new HueDevices();
            // Shutdown without a prior Initialize must still leave IsInitialized false.
            hueDevices.Shutdown();
            Assert.IsFalse(hueDevices.IsInitialized());
        }

        [TestMethod]
        public void TestSetInitializeState()
        {
            HueInitConfig initConfig = new HueInitConfig
            {
                State = HueInitState.NotInitialized
            };
            HueDevices hueDevices = new HueDevices();
            PrivateObject po = new PrivateObject(hueDevices);
            // Every HueInitState value is applied in turn to the same initConfig. After each
            // private SetInitializeState call, State must equal the value just passed.
            foreach (var v in Enum.GetValues(typeof(HueInitState)))
            {
                var state = (HueInitState)v;
                po.Invoke("SetInitializeState", initConfig, state);
                Assert.IsTrue(initConfig.State == state);
            }
        }

        [TestMethod]
        public void TestUpdateDevice()
        {
            HueDevices hueDevices = new HueDevices();
            // The dictionary overload with an empty map must return true even though Initialize
            // was never called.
            Assert.IsTrue(hueDevices.UpdateDevice(new Dictionary<DeviceKeys, Color>(), new DoWorkEventArgs(null)));


            DeviceColorComposition data = new DeviceColorComposition
            {
                keyColors = new Dictionary<ZoneInfo, Color>()
            };
            // The composition overload must return false before Initialize.
            Assert.IsFalse(hueDevices.UpdateDevice(data, new DoWorkEventArgs(null)));
            hueDevices.Initialize();
            // The result is stored and Shutdown runs before the assertion, so the instance is shut
            // down even if the assert then fails.
            var ret = hueDevices.UpdateDevice(data, new DoWorkEventArgs(null));
            hueDevices.Shutdown();
            Assert.IsTrue(ret);
        }

        [TestMethod]
        public void TestIsKeyboardConnected()
        {
            var hueDevices = new HueDevices();
            hueDevices.IsKeyboardConnected();
        }

        [TestMethod]
        public void TestIsPeripheralConnected()
        {
            var hueDevices = new HueDevices();
            hueDevices.IsPeripheralConnected();
        }

        [TestMethod]
        public void TestReset()
        {
            var hueDevices = new HueDevices();
            hueDevices.Reset();
        }

        [TestMethod]
        public void TestIsConnected()
        {
            var hueDevices = new HueDevices();
            hueDevices.IsConnected();
        }

        [TestMethod]
        public void TestGetDeviceUpdatePerformance()
        {
            var hueDevices = new HueDevices();
            hueDevices.GetDeviceUpdatePerformance();
        }

        [TestMethod]
        public void TestGetDeviceDetails()
        {
            var hueDevices = new HueDevices();
            hueDevices.GetDeviceDetails();
        }

        [TestMethod]
        public void TestGetDeviceName()
        {
            var hueDevices = new HueDevices();
            hueDevices.GetDeviceName();
        }
    }
}
