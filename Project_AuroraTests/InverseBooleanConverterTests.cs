/*
 * Tests InverseBooleanConverter. Convert must return the logical negation of a bool: true gives
 * false and false gives true. ConvertBack is called once with no assertion.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class InverseBooleanConverterTests
	{
		private IXVEVO.Omen.CommonUILib.Converter.InverseBooleanConverter _converter;

		[TestInitialize]
		public void Init()
		{
			_converter = new IXVEVO.Omen.CommonUILib.Converter.InverseBooleanConverter();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_converter = null;
		}

		[TestMethod]
		public void TestConvert()
		{
			// A null parameter is passed, so negating must not depend on the converter parameter.
			object ret = _converter.Convert(true, typeof(bool), null, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsFalse((bool)ret);

			// The reverse case, false, must come back as true, confirming the result is a negation
			// rather than a constant.
			ret = _converter.Convert(false, typeof(bool), null, new System.Globalization.CultureInfo("en-US"));
			Assert.IsInstanceOfType(ret, typeof(bool));
			Assert.IsTrue((bool)ret);
		}

		[TestMethod]
		public void TestConvertBack()
		{
			// The target type is int while the value is bool; only the absence of an exception is
			// tested.
			_converter.ConvertBack(true, typeof(int), null, new System.Globalization.CultureInfo("en-US"));
		}
	}
}
