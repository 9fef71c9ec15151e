/*
 * Writes one entry with a random color through LightStudioStorage's static WriteData for
 * ZLightingData, reads it back with ReadData, and checks that the copy matches. The read must come
 * after the write in the same method for the comparison to mean anything.
 */
using CommonLib.SharedMemory;
using CommonLib.SharedMemory.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Drawing;
using System.Linq;

namespace CommonLibTests
{
    [TestClass]
    public class LightStudioStorageTests
    {
        [TestMethod]
        public void TestWriteData()
        {
            var rand = new Random();
            var r = rand.Next(256);
            var g = rand.Next(256);
            var b = rand.Next(256);
            // Next(256) excludes 256, so each channel falls in 0 to 255, and each run tests a
            // different color.
            var c = Color.FromArgb(r, g, b);

            var tmpData = new ZLightingData
            {
                keyColors = new System.Collections.Generic.Dictionary<string, System.Drawing.Color>
                {
                    {"WriteData", c }
                }
            };

            LightStudioStorage<ZLightingData>.WriteData(tmpData);

            var readData = LightStudioStorage<ZLightingData>.ReadData();
            Assert.IsTrue(readData.keyColors.Keys.First() == tmpData.keyColors.Keys.First());
            Assert.IsTrue(readData.keyColors.Values.First() == tmpData.keyColors.Values.First());
        }
    }
}
