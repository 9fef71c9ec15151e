/*
 * Checks that SelectionBoxItemToStringConverter turns a LayerHandlerEntry into a string, using a
 * fresh converter created before each test and dropped after it. The Convert test expects the
 * result to equal the entry's fourth constructor argument. The ConvertBack test passes as long as
 * the call does not throw.
 */
using System;
using System.Globalization;
using IXVEVO.Omen.CommonUILib.Converter;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Windows.Media;
using Aurora.Profiles;

namespace Project_AuroraTests
{
    [TestClass]
    public class SelectionBoxItemToStringConverterTests
    {
        SelectionBoxItemToStringConverter _converter;

        [TestInitialize]
        public void Init()
        {
            _converter = new SelectionBoxItemToStringConverter();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _converter = null;
        }

        [TestMethod]
        public void TestConvert()
        {
            // Only "effectIcon" matters to the assertion below; key and title hold other text, so
            // a match cannot come from them.
            var layerHandler = new LayerHandlerEntry("key", "title", typeof(Nullable), "effectIcon", (DrawingImage)null);

            object text = _converter.Convert(layerHandler, typeof(string), null, new CultureInfo("en-US"));

            Assert.IsInstanceOfType(text, typeof(string));
            Assert.IsTrue(text.Equals("effectIcon"));
        }

        [TestMethod]
        public void TestConvertBack()
        {
            // There is no assertion, so the test passes as long as ConvertBack does not throw.
            var text = _converter.ConvertBack("effectIcon", typeof(LayerHandlerEntry), null, new CultureInfo("en-US"));
        }
    }
}
