using System;
using System.Security.Cryptography;
using System.Text;

namespace Cryptographys
{
    /// <summary>Symmetric encryption of the program's own stored values (AES, key derived from the given pass phrase).</summary>
    public static class Cryptography
    {
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("TimeAttendance.Salt");

        static Aes Create(string key)
        {
            var aes = Aes.Create();
            using (var kdf = new Rfc2898DeriveBytes(key ?? "", Salt, 1000))
            {
                aes.Key = kdf.GetBytes(32);
                aes.IV = kdf.GetBytes(16);
            }
            return aes;
        }

        public static string Encrypt(string plainText, string key)
        {
            using (var aes = Create(key))
            using (var enc = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string cipherText, string key)
        {
            using (var aes = Create(key))
            using (var dec = aes.CreateDecryptor())
            {
                // A query string hands a "+" back as a space.
                byte[] data = Convert.FromBase64String((cipherText ?? "").Replace(' ', '+'));
                // Nothing decrypts to nothing (as on the framework; Mono's decryptor refuses an empty block): a data type without a connection string.
                if (data.Length == 0) return "";
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>The program's database connection string (Web.config keeps it in plain text here).</summary>
        public static string GetDecryptedConnectionString()
        {
            return System.Configuration.ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString;
        }
    }
}

namespace Cryptographys
{
    /// <summary>The same encryption under the name that the licence and settings pages call.</summary>
    public static class Encryption
    {
        public static string Encrypt(string plainText, string key) { return Cryptography.Encrypt(plainText, key); }

        public static string Decrypt(string cipherText, string key) { return Cryptography.Decrypt(cipherText, key); }
    }
}

/// <summary>The same encryption under the name that most callers use without importing its namespace.</summary>
public static class Encryption
{
    public static string Encrypt(string plainText, string key) { return Cryptographys.Cryptography.Encrypt(plainText, key); }

    public static string Decrypt(string cipherText, string key) { return Cryptographys.Cryptography.Decrypt(cipherText, key); }
}
