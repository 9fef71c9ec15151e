/*
 * Reads and prints the static HardwareInfo properties, so the test fails only if one of these
 * getters throws.
 */
using System;
using Aurora.Omen.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class HardwareInfoTests
	{
		[TestMethod]
		public void TestProperties()
		{
			Console.WriteLine(HardwareInfo.ComputerSystem.Count);
			Console.WriteLine(HardwareInfo.CpuManufacturer);
			Console.WriteLine(HardwareInfo.CpuModel);
			Console.WriteLine(HardwareInfo.CpuName);
			Console.WriteLine(HardwareInfo.ProcessorNameString);
			// Printing Length means ProcessorNameParts must be non-null for the test to pass.
			Console.WriteLine(HardwareInfo.ProcessorNameParts.Length);
		}
	}
}
