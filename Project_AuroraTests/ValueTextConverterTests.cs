/*
 * Checks that ValueTextConverter formats a double as text and that parsing text back does not
 * throw, with each test using a new converter made in Init.
 */
using System;
using System.Globalization;
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class ValueTextConverterTests
    {
        ValueTextConverter _converter;

        [TestInitialize]
        public void Init()
        {
            _converter = new ValueTextConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _converter = null;
        }

        [TestMethod]
        public void TestConvert()
        {
            // 1.23456 must come back as exactly "1.23", so the digits after the second decimal
            // place are dropped, and the en-US culture passed in uses a dot as separator.
            object text = _converter.Convert(1.23456, typeof(string), null, new CultureInfo("en-US"));

            Assert.IsInstanceOfType(text, typeof(string));
            Assert.IsTrue(((string)text).Equals("1.23"));
        }

        [TestMethod]
        public void TestConvertBack()
        {
            // The parsed value is not checked; only the absence of an exception is.
            _converter.ConvertBack("1.23", typeof(double), null, new CultureInfo("en-US"));
        }
    }
}
