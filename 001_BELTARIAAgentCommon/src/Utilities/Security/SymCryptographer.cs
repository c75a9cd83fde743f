/*
 * Encrypts and decrypts strings with the Windows Data Protection API at machine scope, and passes
 * the cipher bytes around as Base64 text. Data protected on one machine can be unprotected only on
 * that same machine. Both methods catch every exception and return an empty string instead.
 */
using System;
using System.Text;

namespace BELTARIA.Agent.Common.Utilities.Security
{
    /// <summary>
    /// Symmetric Cryptographer
    /// </summary>
    public sealed class SymCryptographer : Cryptographer
    {
        #region implement Cryptographer

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="clearText">待加密文字</param>
        /// <returns>加密后字符串</returns>
        public string Encrypt(string clearText)
        {
            try
            {
                byte[] __src = Encoding.UTF8.GetBytes(clearText);
                // The same optional entropy array is passed to Unprotect below; the two must match
                // or decryption fails.
                byte[] __resultByte = System.Security.Cryptography.ProtectedData.Protect(
                    __src, new byte[1], System.Security.Cryptography.DataProtectionScope.LocalMachine);
                string __resultStr = Convert.ToBase64String(__resultByte);
                return __resultStr;
            }
            catch
            {
                // Any failure, including a null clearText, returns an empty string instead of
                // throwing.
                return "";
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="cipherText">密文字符串</param>
        /// <returns>明文字符串</returns>
        public string Decrypt(string cipherText)
        {
            try
            {
                // Text that is not valid Base64, or was protected on another machine, fails here
                // and yields an empty string.
                byte[] __src = Convert.FromBase64String(cipherText);
                byte[] __resultByte = System.Security.Cryptography.ProtectedData.Unprotect(
                    __src, new byte[1], System.Security.Cryptography.DataProtectionScope.LocalMachine);
                string __resultStr = Encoding.UTF8.GetString(__resultByte);
                return __resultStr;
            }
            catch
            {
                return "";
            }
        }

        #endregion
    }
}
