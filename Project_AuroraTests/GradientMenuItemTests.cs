/*
 * Checks that a GradientMenuItem can be built and given an empty GradientStopCollection without
 * throwing.
 */
using IXVEVO.Omen.CommonUILib.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class GradientMenuItemTests
	{
		[TestMethod]
		public void TestProperties()
		{
			GradientMenuItem  item = new GradientMenuItem();
			item.MenuGradientStops = new System.Windows.Media.GradientStopCollection();
		}
	}
}
