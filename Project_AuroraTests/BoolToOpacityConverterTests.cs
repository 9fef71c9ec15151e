/*
 * Tests BoolToOpacityConverter with a new converter for each test. Convert must return a double
 * for both true and false, while ConvertBack only has to complete without throwing.
 */
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class BoolToOpacityConverterTests
    {
        private BoolToOpacityConverter _converter;

        /// <summary>
        /// TestInitialize runs before every test method, so no converter state carries from one
        /// test to the next.
        /// </summary>
        [TestInitialize]
        public void Init()
        {
            this._converter = new BoolToOpacityConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            this._converter = null;
        }

        [TestMethod]
        public void TestConvert()
        {
            // Only the result type is checked; the opacity value itself is not asserted.
            Assert.IsInstanceOfType(this._converter.Convert(true, typeof(double), null, new CultureInfo("en-US")), typeof(double));
            Assert.IsInstanceOfType(this._converter.Convert(false, typeof(double), null, new CultureInfo("en-US")), typeof(double));
        }

        [TestMethod]
        public void TestConvertBack()
        {
            this._converter.ConvertBack(1d, typeof(bool), null, new CultureInfo("en-US"));
        }
    }
}
