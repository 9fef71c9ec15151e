/*
 * Writes a FourZoneLightingData holding one random color through a MemoryMappedFileHelper, then
 * reads it back through the same helper instance and compares the color.
 */
using CommonLib.SharedMemory;
using CommonLib.SharedMemory.Struct;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Drawing;

namespace CommonLibTests
{
    [TestClass]
    public class MemoryMappedFileHelperTests
    {
        [TestMethod]
        public void TestWriteData()
        {
            var rand = new Random();
            var r = rand.Next(256);
            var g = rand.Next(256);
            var b = rand.Next(256);

            var tmpData = new FourZoneLightingData
            {
                FourZoneColors = new Color[] { Color.FromArgb(r, g, b) }
            };
            var fileHelper = new MemoryMappedFileHelper(typeof(FourZoneLightingData).Name, 10240);
            fileHelper.WriteData(tmpData);

            // Only index 0 is checked because the array was built with just that one element.
            Assert.IsTrue(fileHelper.ReadData<FourZoneLightingData>().FourZoneColors[0] == tmpData.FourZoneColors[0]);
        }
    }

}
