/*
 * Tests BoolToVisibilityVisibleConverter with a new converter for each test. Convert must produce
 * a Visibility for both booleans, and ConvertBack of Visible only needs to complete.
 */
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class BoolToVisibilityVisibleConverterTests
    {
        private BoolToVisibilityVisibleConverter _converter;

        [TestInitialize]
        public void Init()
        {
            this._converter = new BoolToVisibilityVisibleConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            this._converter = null;
        }

        [TestMethod]
        public void TestConvert()
        {
            // Covering both inputs means a throw on either boolean fails the test; the specific
            // Visibility value is not asserted.
            Assert.IsInstanceOfType(this._converter.Convert(true, typeof(Visibility), null, new CultureInfo("en-US")), typeof(Visibility));
            Assert.IsInstanceOfType(this._converter.Convert(false, typeof(Visibility), null, new CultureInfo("en-US")), typeof(Visibility));
        }

        [TestMethod]
        public void TestConvertBack()
        {
            // ConvertBack's result is not inspected.
            this._converter.ConvertBack(Visibility.Visible, typeof(bool), null, new CultureInfo("en-US"));
        }
    }
}
