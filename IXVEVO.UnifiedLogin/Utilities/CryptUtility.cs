using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Text;
using Windows.System.Profile;
using Windows.Storage.Streams;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public sealed class CryptUtility
    {
        /// <summary>
        /// Shared by every instance and filled lazily on first request, then kept for the life of
        /// the process.
        /// </summary>
        internal static byte[] _decrypt16bitkey;

        /// <summary>
        /// Decrypts the given encrypted data
        /// </summary>
        /// <param name="IV">Initialization vector</param>
        /// <param name="encryptedData">String to be decrypted</param>
        /// <returns>Returns 'string' containing decrypted data</returns>
        public string DecryptString([ReadOnlyArray] byte[] IV, string encryptedData)
        {
            try
            {
                //return string.Empty, if empty string is received in parameter 'encryptedData'
                if (string.IsNullOrEmpty(encryptedData))
                {
                    return string.Empty;
                }

                // Decrypt the data  
                byte[] dataDecrypted = ProtectedData.Unprotect(System.Convert.FromBase64String(encryptedData), IV, DataProtectionScope.CurrentUser);

                // Must use the same UTF-16 encoding that the encrypt step used.
                return Encoding.Unicode.GetString(dataDecrypted);
            }
            catch (Exception)
            {
                // Any failure, such as bad Base64, the wrong entropy or another user, gives an
                // empty string, so callers cannot tell a failure apart from empty input.
                return string.Empty;
            }
        }

        // Function to Encrypt the data  
        /// <summary>
        /// Encrypts the given data
        /// </summary>
        /// <param name="IV">Initialization vector</param>
        /// <param name="dataToEncrypt">String to be encrypted</param>
        public string EncryptString([ReadOnlyArray] byte[] IV, string dataToEncrypt)
        {
            try
            {
                // return string.Empty if data received in parameter 'dataToEncrypt' is empty
                if (string.IsNullOrEmpty(dataToEncrypt))
                {
                    return string.Empty;
                }

                    return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(dataToEncrypt), IV, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // Failures are swallowed and give an empty string, as in the decrypt method.
                return string.Empty;
            }
        }

        public byte[] GetDecrypt16bitKey()
        {
            if (_decrypt16bitkey == null)
            {
                LoadDecrypt16bitKey();
            }
            return _decrypt16bitkey;
        }

        private void LoadDecrypt16bitKey()
        {
            // take the first 16 bytes of hardwareID, padded with zeros if it is shorter
            var hardwareIdArray = GethardwareID();
            // The key is always exactly 16 bytes: a longer id is cut, and a shorter one is padded
            // with zero bytes at the end, so a 10 byte id keeps bytes 10 to 15 at zero.
            if (hardwareIdArray.Length >= 16)
            {
                _decrypt16bitkey = hardwareIdArray.Take(16).ToArray();
                return;
            }

            var tempKeyArray = new byte[16];
            Array.Copy(hardwareIdArray, tempKeyArray, hardwareIdArray.Length);
            _decrypt16bitkey = tempKeyArray;
        }

        /// <summary>
        /// Gets the hardwareID
        /// The hardwareID is the system identifier for the publisher.
        /// </summary>
        /// <returns>Return byte array containing hardwareID</returns>
        internal byte[] GethardwareID()
        {
            // The id stays the same for this publisher on the same device, so the key derived from
            // it is tied to the device.
            IBuffer id = SystemIdentification.GetSystemIdForPublisher().Id;
            DataReader dataReader = DataReader.FromBuffer(id);
            byte[] array = new byte[id.Length];
            dataReader.ReadBytes(array);
            return array;
        }
    }
}
