/*
 * Tests for KeyboardLayoutManager. Init calls LoadDefault and then Initialize on a fresh manager
 * before each test, so every test starts from the default layout. Most tests only call a method or
 * print a property and pass if nothing is thrown. The static PixelToByte conversion is called in
 * both its int and double forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aurora.Omen.DeviceChange.Enum;
using Aurora.Settings;
using Aurora.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class KeyboardLayoutManagerTests
	{
		private KeyboardLayoutManager _kbLayoutManager;

		[TestInitialize]
		public void Init()
		{
			_kbLayoutManager = new KeyboardLayoutManager();
			// LoadDefault is called before Initialize, so Initialize works on the default layout.
			_kbLayoutManager.LoadDefault();
			_kbLayoutManager.Initialize();
		}

		[TestCleanup]
		public void Cleanup()
		{
			_kbLayoutManager = null;
		}

		[TestMethod]
		public void TestGetDefaultPosByDeviceConst()
		{
			// The argument is the description string of the Firefly RGB device-type enum value,
			// obtained through EnumUtils.GetDescription.
			_kbLayoutManager.GetDefaultPosByDeviceConst(EnumUtils.GetDescription(OlsDeviceType.OMEN_Lighting_Device_Firefly_RGB));
		}

		[TestMethod]
		public void TestLoadNone()
		{
			_kbLayoutManager.LoadNone();
		}

		[TestMethod]
		public void TestSetKeyboardColors()
		{
			// The cast decides which SetKeyboardColors overload receives the null argument.
			_kbLayoutManager.SetKeyboardColors((Dictionary<string, Color>)null);
		}

		[TestMethod]
		public void TestProperties()
		{
			Console.WriteLine(_kbLayoutManager.KeyText);
			Console.WriteLine(_kbLayoutManager.AbstractVirtualKeyboard);
			// Keycaps must be non-null after Init, or reading Count throws.
			Console.WriteLine(_kbLayoutManager.Keycaps.Count);
			Console.WriteLine(_kbLayoutManager.Loaded_Localization);
		}

		[TestMethod]
		public void TestPixelToByte()
		{
			// The int overload; the result is not checked.
			KeyboardLayoutManager.PixelToByte(123);
		}

		[TestMethod]
		public void TestPixelToByte_double()
		{
			// Passing 123.456 selects the double overload of the same conversion.
			KeyboardLayoutManager.PixelToByte(123.456);
		}
	}
}
