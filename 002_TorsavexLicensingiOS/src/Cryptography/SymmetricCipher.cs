using System;
using System.Text;

internal sealed class SymmetricCipher
{
	private readonly Encoding _encoding;
	private readonly IStreamCipher _keyProvider;
	private BlockCipher _cipher;
	private IKeyWrapper _keyWrapper;

	public SymmetricCipher ()
	{
		_keyProvider = new DefaultKeyProvider ();
		_encoding = Encoding.UTF8;
		_keyWrapper = new RandomInitVector ();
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
			_cipher = (_keyWrapper == null) ? new BlockCipher(_keyProvider) : new BlockCipher(_keyProvider, _keyWrapper);
			_cipher.Init(encrypt, new KeyParameters(key));
			return _cipher.Process(data);
		}
		catch (CryptoException e)
		{
			throw new InvalidOperationException(e.Message);
		}
	}
}
