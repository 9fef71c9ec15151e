/*
 * Sets each ComboBoxMenuItem property once to a sample value; nothing is read back, so the test
 * passes if no setter throws.
 */
using IXVEVO.Omen.CommonUILib.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class ComboBoxMenuItemTests
    {
        [TestMethod]
        public void TestProperties()
        {
            ComboBoxMenuItem obj = new ComboBoxMenuItem();
            obj.MenuItemContainerStyle = new Style();
            obj.MenuItemsSource = new ObservableCollection<IMenuItem>();
            obj.MenuSelectedItem = new MenuItem();
            // MenuItemsSource was just set to an empty collection, so the setter must accept index
            // 111 with no items present.
            obj.MenuSelectedIndex = 111;
            obj.MenuPlacement = PlacementMode.Top;
            obj.MenuWidth = 222;
            obj.MenuHeight = 333;
        }
    }
}
