using System;
using System.Text;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Provides string encrypter.
	/// </summary>
	public static class StringEncrypter
	{
		private static StringCipher cipher = new StringCipher();

		/// <summary>
		/// Encrypts the string with specified password.
		/// </summary>
		/// <param name="self">The string to encrypt.</param>
		/// <param name="password">The encryption password.</param>
		/// <returns>The encrypted string.</returns>
		public static string Encrypt(this string self, string password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}

			GuidHashAlgorithm k = new GuidHashAlgorithm(0);

			byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
			k.Initialize(passwordBytes, 0, passwordBytes.Length);

			return cipher.Encrypt(self, k.Key);
		}

		/// <summary>
		/// Decrypts the string with specified password.
		/// </summary>
		/// <param name="self">The string to decrypt.</param>
		/// <param name="password">The decryption password.</param>
		/// <returns>The decrypted string.</returns>
		public static string Decrypt(this string self, string password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}

			GuidHashAlgorithm k = new GuidHashAlgorithm(0);

			byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
			k.Initialize(passwordBytes, 0, passwordBytes.Length);

			return cipher.Decrypt(self, k.Key);
		}

		/// <summary>
		/// Encrypts the string with specified password.
		/// </summary>
		/// <param name="self">The string to encrypt.</param>
		/// <param name="password">The encryption password.</param>
		/// <returns>The encrypted string.</returns>
		public static string Encrypt(this string self, byte[] password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}

			GuidHashAlgorithm k = new GuidHashAlgorithm(0);

			k.Initialize(password, 0, password.Length);

			return cipher.Encrypt(self, k.Key);
		}

		/// <summary>
		/// Decrypts the string with specified password.
		/// </summary>
		/// <param name="self">The string to decrypt.</param>
		/// <param name="password">The decryption password.</param>
		/// <returns>The decrypted string.</returns>
		public static string Decrypt(this string self, byte[] password)
		{
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}

			GuidHashAlgorithm k = new GuidHashAlgorithm(0);

			k.Initialize(password, 0, password.Length);

			return cipher.Decrypt(self, k.Key);
		}
	}
}
