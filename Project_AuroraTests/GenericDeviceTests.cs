/*
 * Sets every initializer property of a GenericDevice and prints DeviceTypeString; the test passes
 * if nothing throws.
 */
using System;
using Aurora.Omen.DeviceChange.Enum;
using Aurora.Omen.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class GenericDeviceTests
	{
		[TestMethod]
		public void TestProperties()
		{
			GenericDevice dev = new GenericDevice
			{
				DeviceType = OlsDeviceType.Generic_Mouse,
				DeviceName = "DeviceName",
				OGHConfigureSupport = false,
				Pid = "1234",
				MenuData = "MenuData",
				Type = IXVEVO.Omen.CommonDataStructure.Enums.GenericDeviceEnums.GenericDeviceType.AlienwareMouse
			};
			// DeviceTypeString is only read and written to the console; its value is not asserted.
			Console.WriteLine(dev.DeviceTypeString);
		}
	}
}
