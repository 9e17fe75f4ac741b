/*
 * Turns a base64 string into bytes, decrypts them with AES in CBC mode using the class's fixed key
 * and IV, and reads the result as UTF-8 text; bad base64 throws FormatException and bad padding
 * throws CryptographicException.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common.Functions
{
    public static class CryptoTools
    {
        // AES-256-CBC, klucz i wektor programu
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("Meltalix.Kadry.Klucz.AES256.2025");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("Meltalix.Kadry.W");

        /// <summary>
        /// odszyfrowuje hasło zapisane w base64
        /// </summary>
        public static string Decrypt(this string s)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] dane = Convert.FromBase64String(s);
                return Encoding.UTF8.GetString(aes.DecryptCbc(dane, IV));
            }
        }
    }
}
