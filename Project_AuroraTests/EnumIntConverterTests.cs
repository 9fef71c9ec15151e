/*
 * Tests EnumIntConverter, which maps a ZoneSelectionMode value to its int value. ConvertBack is
 * only called, with no check on its result.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class EnumIntConverterTests
	{
		private IXVEVO.Omen.CommonUILib.Converter.EnumIntConverter _converter;

		[TestInitialize]
		public void Init()
		{
			_converter = new IXVEVO.Omen.CommonUILib.Converter.EnumIntConverter();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_converter = null;
		}

		[TestMethod]
		public void TestConvert()
		{
			// Contextual must convert to the int 2; the enum's Type object is passed as the
			// parameter.
			object ret = _converter.Convert(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Contextual, typeof(int),
				typeof(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode), new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(int));
			Assert.IsTrue((int)ret == 2);
		}

		[TestMethod]
		public void TestConvertBack()
		{
			// The result of converting 2 back is not checked, and the parameter is null.
			_converter.ConvertBack(2, typeof(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode), null, new System.Globalization.CultureInfo("en-US"));
		}
	}
}
