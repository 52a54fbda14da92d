// Stand-in for the CryptLib AES helper: AES-CBC with PKCS7, key and iv taken as their UTF-8 bytes,
// cipher text as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace com.pakhee.common
{
    public class CryptLib
    {
        public string encrypt(string plainText, string key, string iv)
        {
            using (Aes aes = Create(key))
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), Encoding.UTF8.GetBytes(iv)));
        }

        public string decrypt(string cipherText, string key, string iv)
        {
            using (Aes aes = Create(key))
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), Encoding.UTF8.GetBytes(iv)));
        }

        static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            return aes;
        }
    }
}
