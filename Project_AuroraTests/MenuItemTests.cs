/*
 * Sets every exposed property of a MenuItem once: strings, bools, a ClickCommand, a WPF Style and
 * an ambient-light brush type. None of the values are read back, so the test passes as long as no
 * setter throws.
 */
using Aurora.EffectsEngine;
using Aurora.Omen.Command;
using IXVEVO.Omen.CommonUILib.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class MenuItemTests
	{
		[TestMethod]
		public void TestProperties()
		{
			MenuItem item = new MenuItem();
			item.BadgeImage = "BadgeImage";
            item.MenuName = "MenuName";
            item.HomeImage = "HomeImage";
            item.MenuImage = "MenuImage";
            item.MenuImagePressed = "MenuImagePressed";
            item.MenuData = "MenuData";
            // MenuCommand takes a command object, while MenuObjCommand below is given a plain
            // string.
            item.MenuCommand = new ClickCommand();
            item.MenuObjCommand = "MenuObjCommand";
            item.MenuStyle = new System.Windows.Style();
            item.MenuEnabled = true;
            item.MenuChecked = true;
            item.MenuVisibility = true;
            item.MenuGroupName = "MenuGroupName";
            item.MenuAutomationId = "MenuAutomationId";
            item.NewVisibility = true;
            item.IsPrime = true;
            item.LoginRequired = true;
            item.MenuDescription = "MenuDescription";
            // The brush type comes from EffectBrush.BrushType in the effects engine.
            item.MenuBrushType = EffectBrush.BrushType.AmbientLight;

        }
	}
}
