/*
 * Checks DataProtectionHelper round-tripping and tamper detection for a fixed message.
 */
using System;
using Aurora.Generic.Utilities;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
	[TestClass]
	public class GenericUtilitiesTests
	{
		[TestMethod]
		public void TestDataProtectionHelper()
		{
			// Encrypting and then decrypting must give back the exact original string, including
			// the embedded newline.
			byte[] encryptedData = DataProtectionHelper.EncryptData("Hello, Hello, Hello:\nIs There Anybody In There?");
			Assert.IsTrue(DataProtectionHelper.DecryptData(encryptedData).Equals("Hello, Hello, Hello:\nIs There Anybody In There?"));
			// Byte flips build up across iterations: XOR 255 inverts every bit (0x0F becomes
			// 0xF0), and on pass i bytes 0 through i are inverted. Each altered buffer must make
			// DecryptData return null.
			for (int index = 0; index < encryptedData.Length; index++)
			{
			    encryptedData[index] = (byte)(encryptedData[index] ^ 255);
			    Assert.IsTrue(DataProtectionHelper.DecryptData(encryptedData) == null);
			}
		}
	}
}
