/*
 * Exercises ValueAngleConverter as a multi-value converter on a fresh instance per test. Convert
 * gets three doubles and must return a double. ConvertBack gets 360 with three target types and
 * only has to finish without throwing.
 */
using System;
using System.Globalization;
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class ValueAngleConverterTests
    {
        ValueAngleConverter _converter;

        [TestInitialize]
        public void Init()
        {
            _converter = new ValueAngleConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _converter = null;
        }

        [TestMethod]
        public void TestConvert()
        {
            // Only the type of the result is checked, not its value, so any double passes.
            object text = _converter.Convert(new object[] { 123d, 456d, 789d }, typeof(double), null, new CultureInfo("en-US"));
            Assert.IsInstanceOfType(text, typeof(double));
        }

        [TestMethod]
        public void TestConvertBack()
        {
            // The result is discarded; the test passes as long as ConvertBack does not throw.
            _converter.ConvertBack(360, new Type[] { typeof(double), typeof(double), typeof(double)}, null, new CultureInfo("en-US"));
        }
    }
}
