using System;
using System.Text;

internal sealed class TextCipher
{
	private readonly Encoding encoding;

	private readonly KeyDerivation keyDerivation;

	private CipherTransform transform;

	private CipherOptions2 options;

	public TextCipher()
	{
		this.keyDerivation = new KeySchedule();
		this.options = new CipherState();
		this.encoding = Encoding.UTF8;
	}

	public string EncryptToBase64(string plainText, byte[] key)
	{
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
			this.transform = ((this.options != null) ? new CipherTransform(this.keyDerivation, this.options) : new CipherTransform(this.keyDerivation));
			this.transform.setKey(encrypt, new CipherInput(key));
			result = this.transform.processBytes(input);
		}
		catch (CipherException exception)
		{
			throw new InvalidOperationException(exception.Message);
		}
		return result;
	}
}
