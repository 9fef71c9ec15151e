/*
 * Calls Aurora.Global.Initialize before each test, then prints the directory properties Global
 * exposes.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class GlobalTests
	{
		[TestInitialize]
		public void Init()
		{
		    // Runs before each test, ahead of any read of Global's properties.
		    Aurora.Global.Initialize();
		}

		[TestMethod]
		public void TestProperties()
		{
			Console.WriteLine(Aurora.Global.ExecutingDirectory);
			Console.WriteLine(Aurora.Global.DefaultSettingsDirectory);
			Console.WriteLine(Aurora.Global.AppDataDirectory);
			Console.WriteLine(Aurora.Global.LogsDirectory);
		}

		public void TestLogLine()
		{
			Aurora.Global.LogLine(Aurora.Global.logger, "LogLine");
		}
	}
}
