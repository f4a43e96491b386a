/*
 * Encrypts and decrypts strings with AES in ECB mode and PKCS7 padding. Text is UTF-8 encoded, the
 * bytes pass through Process, and the ciphertext travels as Base64.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

internal sealed class TextCipher
{
	private readonly Encoding encoding;

	private readonly IBlockCipher blockCipher;

	/// <summary>
	/// Rebuilt on every Process call, so no key or buffered state from an earlier call carries
	/// over; Init re-keys the shared AesEngine.
	/// </summary>
	private PaddedBufferedBlockCipher transform;

	private IBlockCipherPadding padding;

	public TextCipher()
	{
		this.blockCipher = new AesEngine();
		this.padding = new Pkcs7Padding();
		this.encoding = Encoding.UTF8;
	}

	public string EncryptToBase64(string plainText, byte[] key)
	{
		// PKCS7 pads a 5-byte plaintext to one 16-byte block, which gives 24 Base64 characters; a
		// 16-byte plaintext gains a full padding block and yields 32 bytes.
		return Convert.ToBase64String(this.Process(true, this.encoding.GetBytes(plainText), key));
	}

	public string DecryptFromBase64(string cipherText, byte[] key)
	{
		byte[] bytes = this.Process(false, Convert.FromBase64String(cipherText), key);
		return this.encoding.GetString(bytes, 0, bytes.Length);
	}

	private byte[] Process(bool encrypt, byte[] input, byte[] key)
	{
		byte[] result;
		try
		{
			this.transform = ((this.padding != null) ? new PaddedBufferedBlockCipher(new EcbBlockCipher(this.blockCipher), this.padding) : new PaddedBufferedBlockCipher(new EcbBlockCipher(this.blockCipher)));
			this.transform.Init(encrypt, new KeyParameter(key));
			result = this.transform.DoFinal(input);
		}
		catch (CryptoException exception)
		{
			// Only the message survives; the original exception type and stack trace are dropped.
			throw new InvalidOperationException(exception.Message);
		}
		return result;
	}
}
