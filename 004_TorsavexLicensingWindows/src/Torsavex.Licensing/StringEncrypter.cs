using System;
using System.Text;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Provides extension methods for encrypting and decrypting strings.
    /// </summary>
    public static class StringEncrypter
    {
        static TextCipher textCipher = new TextCipher();

        /// <summary>
        /// Encrypts the given string with the given password.
        /// </summary>
        /// <param name="self">The string to encrypt.</param>
        /// <param name="password">The password for encryption.</param>
        /// <returns>Encrypted string</returns>
        public static string Encrypt(this string self, string password) {
            if (password == null)
                throw new ArgumentNullException("password");

            var keyHash = new KeyedCipher(0);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            keyHash.Seed(passwordBytes, 0, passwordBytes.Length);
            return textCipher.EncryptToBase64(self, keyHash.Buffer);
        }

        /// <summary>
        /// Decrypts the given string with the given password.
        /// </summary>
        /// <param name="self">The string to decrypt.</param>
        /// <param name="password">The password for decryption.</param>
        /// <returns>Decrypted string</returns>
        public static string Decrypt(this string self, string password) {
            if (password == null)
                throw new ArgumentNullException("password");

            var keyHash = new KeyedCipher(0);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            keyHash.Seed(passwordBytes, 0, passwordBytes.Length);
            return textCipher.DecryptFromBase64(self, keyHash.Buffer);
        }

        /// <summary>
        /// Encrypts the given string with the given password.
        /// </summary>
        /// <param name="self">The string to encrypt.</param>
        /// <param name="password">Array of bytes that represent the password for encryption.</param>
        /// <returns>Encrypted string</returns>
        public static string Encrypt(this string self, byte[] password) {
            if (password == null)
                throw new ArgumentNullException("password");

            var keyHash = new KeyedCipher(0);
            keyHash.Seed(password, 0, password.Length);
            return textCipher.EncryptToBase64(self, keyHash.Buffer);
        }

        /// <summary>
        /// Decrypts the given string with the given password.
        /// </summary>
        /// <param name="self">The string to decrypt.</param>
        /// <param name="password">Array of bytes that represent the password for decryption.</param>
        /// <returns> Decrypted string.</returns>
        public static string Decrypt(this string self, byte[] password) {
            if (password == null)
                throw new ArgumentNullException("password");

            var keyHash = new KeyedCipher(0);
            keyHash.Seed(password, 0, password.Length);
            return textCipher.DecryptFromBase64(self, keyHash.Buffer);
        }
    }

}
