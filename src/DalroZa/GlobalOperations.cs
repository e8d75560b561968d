using System;
using System.Security.Cryptography;
using System.Text;

namespace ServerListenerScale
{
    public static class GlobalOperations
    {
        /// <summary>
        /// An ID of this machine, the same on every run: a hash of what .NET reports of it.
        /// </summary>
        public static string GetLicenseDemandID()
        {
            string machine = string.Join("|", Environment.MachineName, Environment.ProcessorCount, Environment.OSVersion, Environment.Is64BitOperatingSystem);
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(machine));
                return BitConverter.ToString(hash, 0, 12).Replace("-", "");
            }
        }

        /// <summary>
        /// AES with the given key and IV; the cipher text comes out as Base64.
        /// </summary>
        public static string EncryptString(string plainText, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string DecryptString(string cipherText, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
