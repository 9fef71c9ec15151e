/*
 * Wraps the Windows Data Protection API (ProtectedData, CurrentUser scope) for strings and byte
 * arrays, and adds AES-CBC helpers and Shamir share recombination. The string methods take their
 * entropy from the caller and exchange the protected bytes as base64. The byte-array methods use a
 * 16-byte entropy value built from the publisher-scoped system ID, which is read once and cached
 * in a static field. Empty input and failed decryption both come back as empty results, not
 * exceptions. Helpers convert between string and SecureString, and GetSecret turns share strings
 * into a SecureString.
 */
using Moserware.Algebra;
using Moserware.Numerics;
using Moserware.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Windows.System.Profile;

namespace IXVEVO.UnifiedLogin.OAuth.Utilities
{
    public class CryptUtil : ICryptUtil
    {
        /// <summary>
        /// Static, so every instance shares it. It stays null until the first GetDecrpty16bitKey
        /// call and is then kept for the life of the process.
        /// </summary>
        internal static byte[] _decrypt16bitkey = null;
        /// <summary>
        /// Convert a string to secure string
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <returns></returns>
        public static SecureString ConvertStringToSecureString(string stringToConvert)
        {
            if (stringToConvert != null)
            {
                // Null input gives null, but "" gives an empty SecureString.
                return ConvertByteArrayToSecureString(stringToConvert.ToCharArray());
            }
            return null;
        }

        /// <summary>
        /// Method to convert byte array to secure string
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <returns></returns>
        public static SecureString ConvertByteArrayToSecureString(char[] stringToConvert)
        {
            if (stringToConvert != null)
            {
                SecureString ss = new SecureString();
                foreach (var c in stringToConvert)
                {
                    ss.AppendChar(c);
                }
                return ss;
            }
            return null;
        }

        /// <summary>
        /// Method to convert secure string to normal string
        /// </summary>
        /// <param name="securePassword"></param>
        /// <returns></returns>
        public static string ConvertToUnsecureString(SecureString securePassword)
        {
            // Both a null and a zero-length SecureString give null here, not "".
            if (securePassword == null || securePassword.Length <= 0)
            {
                return null;
            }

            var unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Runs even if the copy into a managed string throws, and it zeroes the unmanaged
                // Unicode copy before freeing it.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// To get SHA256 string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetHashSha256(string input)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            SHA256Managed hashstring = new SHA256Managed();
            byte[] hash = hashstring.ComputeHash(bytes);
            StringBuilder stringBuilder = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                // x2 writes each byte of the 32-byte hash as two lower-case hex digits (0x0a
                // becomes "0a"), so the result is always 64 characters. A null input throws from
                // GetBytes.
                stringBuilder.AppendFormat("{0:x2}", b);
            }
            return stringBuilder.ToString();
        }

        #region ICryptUtil

        public string EncrptyString(byte[] key, SecureString dataToEncrypt)
        {
            // A null or empty SecureString becomes null, which the string overload turns into
            // string.Empty.
            return EncrptyString(key, ConvertToUnsecureString(dataToEncrypt));
        }

        public SecureString DecrptyDataToSecureString(byte[] key, string encryptedString)
        {
            string decryptedData = DecrptyData(key, encryptedString);
            // Empty input and any decryption failure both give "", so the caller gets an empty
            // SecureString and cannot tell the two cases apart.
            if (string.IsNullOrEmpty(decryptedData))
            {
                return new SecureString();
            }

            return ConvertStringToSecureString(decryptedData);
        }


        /// <summary>
        /// AES encryption
        /// </summary>
        /// <param name="plain"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static byte[] EncryptAes(byte[] plain, byte[] key, byte[] iv)
        {
            byte[] encrypted;
            using (Aes aesEncryption = Aes.Create())
            {
                aesEncryption.KeySize = 256;
                aesEncryption.BlockSize = 128;
                aesEncryption.Mode = CipherMode.CBC; //Turn on CBC

                // The key length must be one that AES accepts, or this assignment throws.
                aesEncryption.Key = key;
                // A null iv becomes 128 / 8 = 16 zero bytes. DecryptAes does the same, so both
                // sides must pass null or the same IV.
                if (iv == null)
                {
                    iv = new byte[aesEncryption.BlockSize/8];
                    Array.Clear(iv, 0, iv.Length);
                }

                aesEncryption.IV = iv;
                ICryptoTransform encryptor =  aesEncryption.CreateEncryptor(aesEncryption.Key,aesEncryption.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(plain,0,plain.Length);
                        // Closing the CryptoStream writes the last padded block (PKCS7 by
                        // default), so ToArray must come after it. For example, 20 plain bytes
                        // give 32 cipher bytes.
                        csEncrypt.Close();
                    }
                    encrypted = msEncrypt.ToArray();
                }
            }
            return encrypted;
        }

        /// <summary>
        /// AES Decryption
        /// </summary>
        /// <param name="cipher"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static byte[] DecryptAes(byte[] cipher, byte[] key, byte[] iv)
        {
            byte[] decrypted;
            using (Aes aesEncryption = Aes.Create())
            {
                aesEncryption.KeySize = 256;
                aesEncryption.BlockSize = 128;
                aesEncryption.Mode = CipherMode.CBC; //Turn on CBC

                aesEncryption.Key = key;
                if (iv == null)
                {
                    iv = new byte[aesEncryption.BlockSize / 8];
                    Array.Clear(iv, 0, iv.Length);
                }

                aesEncryption.IV = iv;
                ICryptoTransform decryptor = aesEncryption.CreateDecryptor(aesEncryption.Key, aesEncryption.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, decryptor, CryptoStreamMode.Write))
                    {
                        // Key, IV and mode must match those used in EncryptAes. A mismatch can
                        // show up as a padding error when the stream closes.
                        csEncrypt.Write(cipher, 0, cipher.Length);
                        csEncrypt.Close();
                    }
                    decrypted = msEncrypt.ToArray();
                }
            }
            return decrypted;
        }

        public string EncrptyString(byte[] IV, string dataToEncrypt)
        {
            if (string.IsNullOrEmpty(dataToEncrypt))
            {
                return string.Empty;
            }
            // The IV argument is passed to DPAPI as optional entropy, and DecrptyData must get the
            // same bytes. Encoding.Unicode is UTF-16, so a 3-character string is 6 bytes before
            // protection.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(dataToEncrypt), IV, DataProtectionScope.CurrentUser));
        }

        public string DecrptyData(byte[] key, string encryptedData)
        {
            try
            {
                if (string.IsNullOrEmpty(encryptedData))
                {
                    return string.Empty;
                }
                // The key is used as DPAPI entropy. Data protected by another Windows user, or
                // with different entropy, fails here and goes to the catch.
                byte[] output = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), key, DataProtectionScope.CurrentUser);
                return Encoding.Unicode.GetString(output);
            }
            catch
            {
                // Any failure, such as bad base64 or wrong entropy, returns "", the same as empty
                // input.
                return string.Empty;
            }
        }

        public byte[] EncryptData(byte[] dataToEncrypt)
        {
            try
            {
                // Uses the cached hardware-derived value as entropy, so data can only be
                // unprotected where this user and this system ID match.
                var iv16bit = GetDecrpty16bitKey();
                return ProtectedData.Protect(dataToEncrypt, iv16bit, DataProtectionScope.CurrentUser);
            }
            catch
            {
                // On failure a zero-length array is returned, the same result DecryptData gives
                // when it fails.
                return new byte[0];
            }
        }

        public byte[] DecryptData(byte[] dataToDecrpyt)
        {
            try
            {
                var key16bit = GetDecrpty16bitKey();
                return ProtectedData.Unprotect(dataToDecrpyt, key16bit, DataProtectionScope.CurrentUser);
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Reads the hardware ID lazily on the first call, then returns the cached array on later
        /// calls.
        /// </summary>
        public byte[] GetDecrpty16bitKey()
        {
            if (_decrypt16bitkey == null)
            {
                LoadDecrpty16bitKey();
            }
            return _decrypt16bitkey;
        }

        private void LoadDecrpty16bitKey()
        {
            // Always yields exactly 16 bytes. A 20-byte ID keeps its first 16 bytes. A 13-byte ID
            // keeps bytes 0 to 12, and bytes 13 to 15 stay zero.
            var keyByte = GethardwareId();
            // pad length to 16 byte (when hardware id comes in 13 byte on windows 10 in some PC)
            if (keyByte.Length >= 16)
            {
                _decrypt16bitkey = keyByte.Take(16).ToArray();
            }
            else
            {
                // the rest is padded with 0
                var result = new byte[16];
                Array.Copy(keyByte, result, keyByte.Length);
                _decrypt16bitkey = result;
            }
        }

        /// <summary>
        /// Virtual, so a derived class can supply the bytes that become the entropy key.
        /// </summary>
        internal virtual byte[] GethardwareId()
        {
            // Copies the publisher-scoped system ID buffer into a byte array of the same length.
            var token = SystemIdentification.GetSystemIdForPublisher();
            var dataReader = Windows.Storage.Streams.DataReader.FromBuffer(token.Id);
            byte[] bytes = new byte[token.Id.Length];
            dataReader.ReadBytes(bytes);
            return bytes;
        }

        #endregion

        #region Shamir secret sharing
        /// <summary>
        /// Matches an optional prefix (two hex checksum digits, one hex share-type digit, then a
        /// hyphen), then a decimal x, a hyphen and a hex y. The groups are named checksum,
        /// shareType, x and y.
        /// </summary>
        private static readonly string CombinSharsRegexPattern = "((?<checksum>([0-9a-fA-F]{2}))(?<shareType>[0-9a-fA-F])-)?(?<x>[0-9]+)-(?<y>[0-9a-fA-F]+)";

        public static SecureString GetSecret(List<string> shares)
        {
            return ConvertStringToSecureString(CombinShars(shares));
        }

        private static string CombinShars(List<string> shares)
        {
            try
            {
                var testShares = shares.Select(share =>
                {
                    // A share with no match yields "", which is then handed to SecretShare.Parse.
                    var testShare2 = Regex.Match(share, CombinSharsRegexPattern).Value;
                    return testShare2;
                }).Select(SecretShare.Parse);
                // The LINQ pipeline is lazy, so parsing happens during this call, inside the try.
                return CombinShars(testShares);
            }
            catch
            {
                // Any failure returns "", and GetSecret then returns an empty SecureString rather
                // than null.
                return String.Empty;
            }
        }
        private static string CombinShars(IEnumerable<SecretShare> shares)
        {
            // Lagrange interpolation at x = 0 gives the polynomial's constant term, which is the
            // shared secret as a big integer.
            BigInteger passwordBigInt = LagrangeInterpolator.EvaluateAtZero(shares.Select(s => s.Point)).PolynomialValue;

            // descramble the password
            var diffuser = new Moserware.Security.Cryptography.SsssDiffuser();
            // Unscrambles using the byte length of the interpolated value. The result is then
            // taken as unsigned big-endian bytes and decoded as UTF-8.
            var origBigInt = diffuser.Unscramble(passwordBigInt, passwordBigInt.ToByteArray().Length);
            // convert it back to bytes
            var origBytes = origBigInt.ToUnsignedBigEndianBytes();
            // convert it back to a string
            var actualString = Encoding.UTF8.GetString(origBytes);

            return actualString;
        }
        #endregion

    }
}
