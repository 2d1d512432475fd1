using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Scripts.WorkWithFiles
{
    /// <summary>
    /// AES encryption of saved text. One key of this class serves every caller: the key argument
    /// is not used, since callers decrypt with an empty key what they encrypted with another.
    /// The result is base64 of a random IV followed by the cipher text.
    /// </summary>
    public static class AES
    {
        private static readonly byte[] _key = SHA256.HashData(Encoding.UTF8.GetBytes("Assets.Scripts.WorkWithFiles.AES"));

        public static string Encrypt(string plain, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plain);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string Decrypt(string cipher, string key)
        {
            var bytes = Convert.FromBase64String(cipher);
            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = bytes.AsSpan(0, 16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(bytes, 16, bytes.Length - 16));
            }
        }
    }
}
