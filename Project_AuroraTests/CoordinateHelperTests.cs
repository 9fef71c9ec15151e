/*
 * Calls CoordinateHelper.TranslateRect with fixed numbers and two new UIElements that are in no
 * visual tree; the test passes if no exception is thrown.
 */
using Aurora.Omen.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class CoordinateHelperTests
    {
        [TestMethod]
        public void TestTranslateRect()
        {
            CoordinateHelper.TranslateRect(100, 200, 300, 400, new UIElement(), new UIElement());
        }
    }
}
