/*
 * Encrypts UTF-8 text with AES under a caller-supplied key and returns Base64; Decrypt reverses
 * both steps. Both share Transform, which builds a new padded block cipher on each call and stores
 * it in the _cipher field.
 */
using System;
using System.Text;

internal sealed class SymmetricCipher
{
	private readonly Encoding _encoding;
	private readonly IBlockCipher _keyProvider;
	private PaddedBufferedBlockCipher _cipher;
	private IBlockCipherPadding _keyWrapper;

	public SymmetricCipher ()
	{
		_keyProvider = new AesEngine ();
		_encoding = Encoding.UTF8;
		_keyWrapper = new ISO10126d2Padding ();
	}

	//
	//Given string and key, encrypt and convert to Base64 string
	//
	public string Encrypt(string text, byte[] key)
	{ 
		return Convert.ToBase64String(Transform(true, _encoding.GetBytes(text), key)); 
	}
	//
	//Convert given base64 string into string and decrypt
	//
	public string Decrypt(string text, byte[] key)
	{
		byte[] resultBytes = Transform(false, Convert.FromBase64String(text), key);
		return _encoding.GetString(resultBytes, 0, resultBytes.Length);
	}
	//
	//Encryption and decryption
	//
	private byte[] Transform(bool encrypt, byte[] data, byte[] key)
	{
		try
		{
			// Padding is ISO 10126-2 as set in the constructor; PKCS7 is used only when
			// _keyWrapper is null.
			_cipher = (_keyWrapper == null) ? new PaddedBufferedBlockCipher(_keyProvider, new Pkcs7Padding()) : new PaddedBufferedBlockCipher(_keyProvider, _keyWrapper);
			_cipher.Init(encrypt, new KeyParameter(key));
			return _cipher.DoFinal(data);
		}
		catch (CryptoException e)
		{
			// Crypto failures, such as bad padding during decryption, surface as
			// InvalidOperationException carrying only the original message.
			throw new InvalidOperationException(e.Message);
		}
	}
}
