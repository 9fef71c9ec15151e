/*
 * Checks two start-up steps with a private config folder: each test points XDG_CONFIG_HOME at a
 * new temporary folder and resets PublisherStorage before and after, then removes the folder. One
 * test reads the keyboard type back from storage; the other initialises the program and reads its
 * first log file.
 */
using System;
using System.IO;
using Aurora;
using CommonLib.DataStorage;
using CommonLib.SystemInfo;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Omen.OmenFourZoneLighting;

namespace Tests
{
    /// <summary>
    /// The parts of the program's start chain that run without WPF, in a private application data folder.
    /// </summary>
    [TestClass]
    public class ProgramStartTests
    {
        private string _appData;

        [TestInitialize]
        public void UsePrivateAppData()
        {
            _appData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            PublisherStorage.UnInit();
        }

        [TestCleanup]
        public void RemoveAppData()
        {
            PublisherStorage.UnInit();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        [TestMethod]
        public void KeyboardTypeComesFromStoredHelperResult()
        {
            // With nothing stored the type is null, not a default value.
            Assert.IsNull(SystemInfoHelper.GetKeyboardType());

            Storage.Write("KbType", (int)KeyboardType.Unsupported);
            // Resetting between the write and the read makes the second lookup go through storage
            // again, as at a new start.
            PublisherStorage.UnInit();

            Assert.AreEqual(KeyboardType.Unsupported, SystemInfoHelper.GetKeyboardType());
        }

        [TestMethod]
        public void InitializeMakesFoldersAndLogger()
        {
            Global.IsUI = true;
            Global.Initialize();
            Global.logger.Info("started");
            // Flushing first puts the line on disk before the file is read; the log folder is
            // expected at ZLightSpace/Logs under the private folder.
            NLog.LogManager.Flush();

            string logs = Path.Combine(_appData, "ZLightSpace", "Logs");
            Assert.IsTrue(Directory.Exists(logs));
            StringAssert.Contains(File.ReadAllText(Directory.GetFiles(logs)[0]), "started");
        }
    }
}
