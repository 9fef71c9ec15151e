/*
 * Tests IntBoolConverter. Convert returns true only when the int value equals the parameter.
 * ConvertBack is only called, with no check on its result.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class IntBoolConverterTests
	{
		private IXVEVO.Omen.CommonUILib.Converter.IntBoolConverter _converter;

		[TestInitialize]
		public void Init()
		{
			_converter = new IXVEVO.Omen.CommonUILib.Converter.IntBoolConverter();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_converter = null;
		}

		[TestMethod]
		public void TestConvert()
		{
			// 123 against parameter 123 is equal, so the result must be a boxed true.
			object ret = _converter.Convert(123, typeof(bool), 123, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsTrue((bool)ret);

			// 123 against parameter 456 differs, so the result must be a boxed false.
			ret = _converter.Convert(123, typeof(bool), 456, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsFalse((bool)ret);
		}

		[TestMethod]
		public void TestConvertBack()
		{
			// Converting true back with parameter 123 and target int; the return value is not
			// checked.
			_converter.ConvertBack(true, typeof(int), 123, new System.Globalization.CultureInfo("en-US"));
		}
	}
}
