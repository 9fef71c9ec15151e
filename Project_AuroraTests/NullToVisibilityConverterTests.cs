/*
 * Checks NullToVisibilityConverter directly, outside any binding, with a fresh converter built
 * before each test and dropped after. As asserted here, null converts to Visibility.Visible and a
 * non-null value (true) converts to Collapsed.
 */
using System.Windows;
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class NullToVisibilityConverterTests
    {
        private NullToVisibilityConverter _converter;

        #region Test Initialize / Cleanup

        [TestInitialize]
        public void Init()
        {
            _converter = new NullToVisibilityConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _converter = null;
        }

        #endregion

        [TestMethod]
        public void TestConvert()
        {
            var result1 = _converter.Convert(null, typeof(Visibility), null, new System.Globalization.CultureInfo("en-US"));

            Assert.IsInstanceOfType(result1, typeof(Visibility));
            Assert.IsTrue((Visibility) result1 == Visibility.Visible);

            var result2 = _converter.Convert(true, typeof(Visibility), null, new System.Globalization.CultureInfo("en-US"));

            Assert.IsInstanceOfType(result2, typeof(Visibility));
            Assert.IsTrue((Visibility) result2 == Visibility.Collapsed);
        }

        [TestMethod]
        public void TestConvertBack()
        {
            // ConvertBack is only called, not checked; the test passes as long as it does not
            // throw.
            _converter.ConvertBack(Visibility.Visible, typeof(System.Nullable), null, new System.Globalization.CultureInfo("en-US"));
        }
    }
}
