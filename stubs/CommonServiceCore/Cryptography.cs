// Stand-in for the maker's CommonServiceCore library, which no registry serves: AES-256 with a key
// derived from the password by PBKDF2 and a fresh random salt and IV on every call, so the same input
// encrypts to a new value each time. The result is Base64 of salt, IV and cipher text.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonServiceCore.Mechanics
{
    public static class Cryptography
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int Iterations = 100000;

        public static string Encrypt(string value, string password)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
            using Aes aes = Aes.Create();
            aes.Key = DeriveKey(password, salt);
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
            return Convert.ToBase64String([.. salt, .. aes.IV, .. cipher]);
        }

        public static string Decrypt(string value, string password)
        {
            byte[] stored = Convert.FromBase64String(value);
            using Aes aes = Aes.Create();
            aes.Key = DeriveKey(password, stored[..SaltSize]);
            byte[] plain = aes.DecryptCbc(stored[(SaltSize + IvSize)..], stored[SaltSize..(SaltSize + IvSize)]);
            return Encoding.UTF8.GetString(plain);
        }

        public static string Base64Encode(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        private static byte[] DeriveKey(string password, byte[] salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA256, 32);
        }
    }
}
