using System;
using System.Security.Cryptography;
using System.Text;
using Wexclipper.Helper;

namespace Wexclipper
{
    /// <summary>
    /// Encrypt and Decrypt use DPAPI with the current-user scope, so the Base64 text decrypts only
    /// for the same Windows user. Decrypt throws on text not made by Encrypt.
    /// </summary>
    static class Security
    {
        /// <summary>
        /// Encrypts the text for the current user (ProtectedData), as Base64.
        /// </summary>
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string encrypted)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The lower-case hex SHA-1 of the text's UTF-8 bytes.
        /// </summary>
        public static string Sha1(string text)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return DataConverter.ByteArrayToHexString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
