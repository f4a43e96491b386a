namespace Torsavex.Licensing
{
    using System;
    using System.Text;

    /// <summary>
    /// Defines extensions to encrypt strings between Torsavex and other parties.
    /// </summary>
    public static class StringEncrypter
    {
        /// <summary>
        /// Encrypts the string.
        /// </summary>
        /// <param name="self">The string.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static String Encrypt(this String self, String password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var key = new Digest(0);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            key.AddEntropy(passwordBytes, 0, passwordBytes.Length);

            return cipher.Encrypt(self, key.EncryptionDataset);
        }
        
        /// <summary>
        /// Decrypts the string.
        /// </summary>
        /// <param name="self">The string.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static String Decrypt(this String self, String password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var key = new Digest(0);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            key.AddEntropy(passwordBytes, 0, passwordBytes.Length);

            return cipher.Decrypt(self, key.EncryptionDataset);
        }
        
        /// <summary>
        /// Encrypts the string.
        /// </summary>
        /// <param name="self">The string.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static String Encrypt(this String self, Byte[] password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var key = new Digest(0);
            key.AddEntropy(password, 0, password.Length);

            return cipher.Encrypt(self, key.EncryptionDataset);
        }

        /// <summary>
        /// Decrypts the string.
        /// </summary>
        /// <param name="self">The string.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static String Decrypt(this String self, Byte[] password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            var key = new Digest(0);
            key.AddEntropy(password, 0, password.Length);

            return cipher.Decrypt(self, key.EncryptionDataset);
        }

        static StringCipher cipher = new StringCipher();
    }
}
