/*
 * Encrypts and decrypts strings with Windows DPAPI for the current user, passing the caller's byte
 * array as extra entropy and carrying ciphertext as Base64 text. Separately, it derives a 16-byte
 * key from the machine's publisher-scoped system ID. That key is cached on first request in a
 * static field shared by all instances.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Text;
using Windows.Storage.Streams;

namespace IXVEVO.Omen.AppService
{
    public class CryptUtility
    {
        internal static byte[] _decrypt16bitkey;
         /// <summary>
         /// Reverses EncryptString and needs the same IV bytes and the same Windows user. A wrong
         /// IV, bad Base64 or another user's data ends in the catch, so failure and empty input
         /// both give an empty string.
         /// </summary>
         public string DecryptString([ReadOnlyArray] byte[] IV, string encryptedData)
        {
            try
            {
                if (string.IsNullOrEmpty(encryptedData))
                {
                    return string.Empty;
                }
                byte[] ciphertext = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), IV, DataProtectionScope.CurrentUser);
                // Unicode here is UTF-16, matching the encoding EncryptString uses.
                return Encoding.Unicode.GetString(ciphertext);
            }
            catch (Exception ex)
            {
                Aurora.Global.logger?.Error("Failed decryption: " + ex.Message);
                return string.Empty;
            }
        }

        public  string EncryptString([ReadOnlyArray] byte[] IV, string dataToEncrypt)
        {
            try
            {
                if (string.IsNullOrEmpty(dataToEncrypt))
                {
                    return string.Empty;
                }
                var data = Encoding.Unicode.GetBytes(dataToEncrypt);
                // CurrentUser scope ties the ciphertext to this Windows account.
                byte[] ciphertext = ProtectedData.Protect(data, IV, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(ciphertext);
            }
            catch (Exception e)
            {
                Aurora.Global.logger?.Error("Failed encryption: " + e.Message);
                return string.Empty;
            }
        }

 
        /// <summary>
        /// Loads the key once. Later calls return the same cached array, not a copy.
        /// </summary>
        public  byte[] GetDecrypt16bitKey()
        {
            if (_decrypt16bitkey == null)
            {
                LoadDecrypt16bitKey();
            }
            return _decrypt16bitkey;
        }


        private  void LoadDecrypt16bitKey()
        {
            byte[] hardwareId = GethardwareID();
            // An ID of 16 bytes or more is cut to its first 16. A shorter one, say 10 bytes, is
            // copied into a 16-byte array whose last 6 bytes stay zero.
            if (hardwareId.Length >= 16)
            {
                _decrypt16bitkey = hardwareId.Take(16).ToArray();
            }
            else
            {
                byte[] hardwareIdCopy = new byte[16];
                Array.Copy(hardwareId, hardwareIdCopy, hardwareId.Length);
                _decrypt16bitkey = hardwareIdCopy;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply other ID bytes to the key derivation.
        /// </summary>
        public  virtual byte[] GethardwareID()
        {

            var systemIdentificationInfo = Windows.System.Profile.SystemIdentification.GetSystemIdForPublisher();
            Aurora.Global.logger.Info(systemIdentificationInfo.Id.ToString() ?? "");

            IBuffer id = systemIdentificationInfo.Id;
            // The WinRT buffer is read into a managed array of the same length.
            DataReader reader = DataReader.FromBuffer(id);
            byte[] bytes = new byte[id.Length];
            reader.ReadBytes(bytes);
            return bytes;
        }

    }

}
