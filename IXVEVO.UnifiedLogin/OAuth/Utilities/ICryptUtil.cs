using System.Security;

namespace IXVEVO.UnifiedLogin.OAuth.Utilities
{
    /// <summary>
    /// EncrptyString(key, null) does not compile because it matches both overloads; cast the null.
    /// The entropy bytes used to encrypt must be passed again to decrypt.
    /// </summary>
    public interface ICryptUtil
    {
        /// <summary>
        /// Data Protection API  encryption
        /// </summary>
        /// <param name="dataToEncrypt"></param>
        /// <returns></returns>
        string EncrptyString(byte[] key, SecureString dataToEncrypt);

        /// <summary>
        /// Data Protection API decrypt
        /// </summary>
        /// <param name="key"></param>
        /// <param name="encryptedString"></param>
        /// <returns></returns>
        SecureString DecrptyDataToSecureString(byte[] key, string encryptedString);

        /// <summary>
        /// Get 16 byte decrypt key
        /// </summary>
        /// <returns></returns>
        byte[] GetDecrpty16bitKey();

        /// <summary>
        /// Data Protection API encrypt
        /// </summary>
        /// <param name="IV"></param>
        /// <param name="dataToEncrypt"></param>
        /// <returns></returns>
        string EncrptyString(byte[] IV, string dataToEncrypt);


        /// <summary>
        /// Data Protection API decrypt
        /// </summary>
        /// <param name="key"></param>
        /// <param name="encryptedData"></param>
        /// <returns></returns>
        string DecrptyData(byte[] key, string encryptedData);
    }
}
