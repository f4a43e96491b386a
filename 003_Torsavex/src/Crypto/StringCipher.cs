using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// Encrypts and decrypts text with a block cipher.
/// </summary>
internal sealed class StringCipher
{
	#region Fields

	private readonly Encoding _stringEncoding;
	private readonly IBlockCipher _engine;
	private PaddedBufferedBlockCipher _cipher;
	private IBlockCipherPadding _padding;

	#endregion

	#region Methods

	/// <summary>
	/// Initializes a new instance of the <see cref="StringCipher"/> class.
	/// </summary>
	public StringCipher()
	{
		_engine = new AesEngine();
		_padding = new Pkcs7Padding();
		_stringEncoding = Encoding.UTF8;
	}

	/// <summary>
	/// Encrypts the data.
	/// </summary>
	/// <param name="text">The text data to encrypt.</param>
	/// <param name="key">The key bytes.</param>
	/// <returns>Base-64 encrypted text.</returns>
	public string Encrypt(string text, byte[] key)
	{
		byte[] bytes = EncryptBytes(true, _stringEncoding.GetBytes(text), key);
		return Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Decrypts the data.
	/// </summary>
	/// <param name="encrypted">Encrypted value as base-64 text.</param>
	/// <param name="key">The key bytes.</param>
	/// <returns>Decrypted text.</returns>
	public string Decrypt(string encrypted, byte[] key)
	{
		byte[] bytes = EncryptBytes(false, Convert.FromBase64String(encrypted), key);
		return _stringEncoding.GetString(bytes, 0, bytes.Length);
	}

	private byte[] EncryptBytes(bool encrypt, byte[] input, byte[] key)
	{
		byte[] result;
		try
		{
			_cipher = _padding == null ? new PaddedBufferedBlockCipher(new EcbBlockCipher(_engine)) : new PaddedBufferedBlockCipher(new EcbBlockCipher(_engine), _padding);
			_cipher.Init(encrypt, new KeyParameter(key));
			result = _cipher.DoFinal(input);
		}
		catch (CryptoException x)
		{
			throw new InvalidOperationException(x.Message);
		}
		return result;
	}

	#endregion
}
