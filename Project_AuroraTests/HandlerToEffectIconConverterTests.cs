/*
 * Tests HandlerToEffectIconConverter. Convert must turn an AmbilightLayerHandler instance into a
 * string. ConvertBack is called with a component resource path and its result is not checked.
 */
using System;
using Aurora.Settings.Layers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class HandlerToEffectIconConverterTests
	{
		private IXVEVO.Omen.CommonUILib.Converter.HandlerToEffectIconConverter _converter;

		[TestInitialize]
		public void Init()
		{
			_converter = new IXVEVO.Omen.CommonUILib.Converter.HandlerToEffectIconConverter();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_converter = null;
		}

		[TestMethod]
		public void TestConvert()
		{
			// Only the result's type, string, is asserted, not its content.
			Assert.IsInstanceOfType(_converter.Convert(new AmbilightLayerHandler(), typeof(string), null,
				new System.Globalization.CultureInfo("en-US")), typeof(string));
		}

		[TestMethod]
		public void TestConvertBack()
		{
			// The input is a component resource path string, and the requested target type is
			// AmbilightLayerHandler.
			_converter.ConvertBack("/Aurora;component/Resources/icon-ambient.png", typeof(AmbilightLayerHandler), null,
				new System.Globalization.CultureInfo("en-US"));
		}
	}
}
