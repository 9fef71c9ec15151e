/*
 * Checks that CircularSliderHeler.GetAngleR returns Math.PI for the point (0, 1) with a second
 * argument of 0.
 */
using IXVEVO.Omen.CommonUILib;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class CircularSliderHelperTests
    {
        [TestMethod]
        public void TestGetAngleR()
        {
            // The == comparison needs an exact match, so any floating-point drift from Math.PI
            // fails the test.
            Assert.IsTrue(CircularSliderHeler.GetAngleR(new Point(0, 1), 0) == Math.PI);
        }
    }
}
