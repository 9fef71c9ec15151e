/*
 * Pins down the exact output of two color-editor converters: DoubleToStringConverter in both
 * directions, and ColorToHexConverter, which turns an array of alpha and three channels into one
 * hex string and splits that string back.
 */
using Aurora.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;

namespace Project_AuroraTests
{
    [TestClass]
    public class ColorEditorConvertersTests
    {
        [TestMethod]
        public void TestDoubleToStringConverter()
        {
            var converter = new DoubleToStringConverter();
            var convert = converter.Convert(123.456, typeof(string), null, new CultureInfo("en-US"));
            Assert.IsInstanceOfType(convert, typeof(string));
            // The expected string is 123.456 times 100, rounded: 12345.6 becomes 12346.
            Assert.IsTrue(convert.Equals("12346"));

            var convertBack = converter.ConvertBack("12346", typeof(double), null, new CultureInfo("en-US"));
            Assert.IsInstanceOfType(convertBack, typeof(double));
            // On the way back, 12346 must become 123.46, so a round trip keeps two decimals; the
            // double is compared exactly with ==.
            Assert.IsTrue((double)convertBack == 123.46);
        }

        [TestMethod]
        public void TestColorToHexConverter_Convert()
        {
            var converter = new ColorToHexConverter();
            // Alpha is the double 1 and the channels are integers: 170, 187 and 204 are hex AA, BB
            // and CC, and alpha 1 is expected as FF.
            var convert = converter.Convert(new object[] { 1d, 170, 187, 204 }, typeof(string), null, new CultureInfo("en-US"));
            Assert.IsInstanceOfType(convert, typeof(string));
            Assert.IsTrue(convert.Equals("#FFAABBCC"));
        }

        [TestMethod]
        public void TestColorToHexConverter_ConvertBack()
        {
            var converter = new ColorToHexConverter();
            // The target types ask for alpha as a double and each channel as a decimal string,
            // which the asserts below check in order.
            var convertBack = converter.ConvertBack("#FFAABBCC", new System.Type[] { typeof(double), typeof(string), typeof(string), typeof(string) }, null, new CultureInfo("en-US"));
            Assert.IsInstanceOfType(convertBack[0], typeof(double));
            Assert.IsInstanceOfType(convertBack[1], typeof(string));
            Assert.IsInstanceOfType(convertBack[2], typeof(string));
            Assert.IsInstanceOfType(convertBack[3], typeof(string));
            Assert.IsTrue((double)convertBack[0] == 1d);
            Assert.IsTrue(convertBack[1].Equals("170"));
            Assert.IsTrue(convertBack[2].Equals("187"));
            Assert.IsTrue(convertBack[3].Equals("204"));
        }
    }
}
