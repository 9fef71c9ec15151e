/*
 * Tests EnumBoolConverter with ZoneSelectionMode values. Convert returns a bool that is true when
 * the value equals the parameter and false otherwise. ConvertBack turns true plus a parameter back
 * into that enum value.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class EnumBoolConverterTests
	{
		private IXVEVO.Omen.CommonUILib.Converter.EnumBoolConverter _converter;

		[TestInitialize]
		public void Init()
		{
			_converter = new IXVEVO.Omen.CommonUILib.Converter.EnumBoolConverter();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_converter = null;
		}

		[TestMethod]
		public void TestConvert()
		{
			// Value Primary and parameter Primary match, so the result must be a boxed true.
			object ret = _converter.Convert(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Primary,
				typeof(bool), IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Primary,
				new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsTrue((bool)ret);

			// Value Primary against parameter Secondary do not match, so the result must be a
			// boxed false.
			ret = _converter.Convert(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Primary, typeof(bool),
				IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Secondary, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsFalse((bool)ret);
		}

		[TestMethod]
		public void TestConvertBack()
		{
			// Converting true back with parameter Primary must yield ZoneSelectionMode.Primary,
			// the enum type requested as targetType.
			var ret = _converter.ConvertBack(true, typeof(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode),
				IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Primary, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode));
			Assert.IsTrue((IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode)ret ==
						  IXVEVO.Omen.CommonDataStructure.Enums.ZoneSelectionMode.Primary);
		}
	}
}
