#region Using Directives

using System;
using System.Text;

using Torsavex.Licensing.Properties;

#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Methods for the provider key managemnt API.
	/// </summary>
	public static class StringEncrypter
	{
		#region Encrypt

		/// <summary>
		/// Encrypts a string with a key.
		/// </summary>
		/// <param name="self">The string to encrypt.</param>
		/// <param name="password">The password used to encrypt the unencrypted data.</param>
		/// <returns>A base64 string of characters.</returns>
		public static string Encrypt(this string self, string password)
		{
			if(password == null)
				throw new ArgumentNullException("password");

			SeededFnvHash hash = new SeededFnvHash(0);
			byte[] passwordBytes = UTF8Encoding.UTF8.GetBytes(password);
			hash.TransformFinalBlock(passwordBytes, 0, passwordBytes.Length);

			return s_symmetricCipher.Encrypt(self, hash.Hash);
		}

		/// <summary>
		/// Decrypts a base64 string with a key.
		/// </summary>
		/// <param name="self">The base64 string to decrypt.</param>
		/// <param name="password">The password used to encrypt the data.</param>
		/// <returns>The decrypted string.</returns>
		public static string Decrypt(this string self, string password)
		{
			if(password == null)
				throw new ArgumentNullException("password");

			SeededFnvHash hash = new SeededFnvHash(0);
			byte[] passwordBytes = UTF8Encoding.UTF8.GetBytes(password);
			hash.TransformFinalBlock(passwordBytes, 0, passwordBytes.Length);

			return s_symmetricCipher.Decrypt(self, hash.Hash);
		}

		/// <summary>
		/// Encrypts a string with a key.
		/// </summary>
		/// <param name="self">The string to encrypt.</param>
		/// <param name="password">The key used to encrypt the unencrypted data.</param>
		/// <returns>A base64 string of characters.</returns>
		public static string Encrypt(this string self, byte[] password)
		{
			if(password == null)
				throw new ArgumentNullException("password");

			SeededFnvHash hash = new SeededFnvHash(0);
			hash.TransformFinalBlock(password, 0, password.Length);

			return s_symmetricCipher.Encrypt(self, hash.Hash);
		}

		/// <summary>
		/// Decrypts a base64 string with a key.
		/// </summary>
		/// <param name="self">The base64 string to decrypt.</param>
		/// <param name="password">The key used to encrypt the data.</param>
		/// <returns>The decrypted string.</returns>
		public static string Decrypt(this string self, byte[] password)
		{
			if(password == null)
				throw new ArgumentNullException("password");

			SeededFnvHash hash = new SeededFnvHash(0);
			hash.TransformFinalBlock(password, 0, password.Length);

			return s_symmetricCipher.Decrypt(self, hash.Hash);
		}
		#endregion

		private static SymmetricCipher s_symmetricCipher = new SymmetricCipher();
	}
}
