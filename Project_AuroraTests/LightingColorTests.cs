/*
 * Checks that LightingColor.FromColor copies the red, green and blue channels of a
 * System.Drawing.Color unchanged into r, g and b.
 */
using System;
using System.Drawing;
using Aurora.Devices.Omen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class LightingColorTests
	{
		[TestMethod]
		public void TestFromColor()
		{
			Random rand = new Random();
			// Next(256) yields values from 0 to 255, the full byte range of a channel, and each
			// run tests a new random color.
			int red = rand.Next(256);
			int green = rand.Next(256);
			int blue = rand.Next(256);
			LightingColor lightingColor = LightingColor.FromColor(Color.FromArgb(red, green, blue));
			Assert.IsTrue(lightingColor.r == red);
			Assert.IsTrue(lightingColor.g == green);
			Assert.IsTrue(lightingColor.b == blue);
		}
	}
}
