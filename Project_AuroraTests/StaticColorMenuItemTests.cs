/*
 * Builds a StaticColorMenuItem and assigns an empty SolidColorBrush to its MenuBackground. The
 * test asserts nothing and passes as long as neither the construction nor the setter throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using IXVEVO.Omen.CommonUILib.Models;
using Aurora.Settings.Layers;
using Microsoft.VisualStudio.TestTools.UnitTesting.Logging;

namespace Project_AuroraTests
{
    [TestClass]
    public class StaticColorMenuItemTests
    {
        [TestMethod]
        public void TestProperties()
        {
            StaticColorMenuItem smi = new StaticColorMenuItem();

            smi.MenuBackground = new SolidColorBrush();
        }
    }
}
