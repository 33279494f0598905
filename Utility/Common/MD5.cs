using System;
using System.Security.Cryptography;
using System.Text;

namespace Utility.Common
{
    /// <summary>
    /// Encrypts and decrypts text with TripleDES under the MD5 hash of a key, as Base64.
    /// </summary>
    public static class MD5
    {
        public static string EncryptString(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            byte[] data = Encoding.UTF8.GetBytes(text);
            using (TripleDES tdes = CreateAlgorithm(key))
            using (ICryptoTransform transform = tdes.CreateEncryptor())
            {
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptString(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
                return string.Empty;

            byte[] data = Convert.FromBase64String(cipherText);
            using (TripleDES tdes = CreateAlgorithm(key))
            using (ICryptoTransform transform = tdes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static TripleDES CreateAlgorithm(string key)
        {
            TripleDES tdes = TripleDES.Create();
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            return tdes;
        }
    }
}
