using System;
using Torsavex.Licensing;

static class CurveFactory
{
	/// <summary>
	/// Creates the curve settings for the given key size.
	/// </summary>
	public static CryptoSettingsBase CreateCurve(ECDsaKeySize keySize)
	{
		switch (keySize) {
			case ECDsaKeySize.KeySize112bit:
				return new Curve112Bit();
			case ECDsaKeySize.KeySize192bit:
				return new Curve192Bit();
			case ECDsaKeySize.KeySize256bit:
				return new Curve256Bit();
			case ECDsaKeySize.KeySize384bit:
				return new CipherProfileA();
			case ECDsaKeySize.KeySize521bit:
				return new CipherProfileB();
			default:
				throw new ArgumentException(StringTable.Get("", 59323));
		}
	}
	
	/// <summary>
	/// Creates the curve settings that match the length of the given key.
	/// </summary>
	public static CryptoSettingsBase CreateCurve(byte[] key)
	{
		int length = key.Length;
		
		if (length <= 29)
			return new Curve112Bit();
		if (length <= 49)
			return new Curve192Bit();
		if (length <= 65)
			return new Curve256Bit();
		if (length <= 97)
			return new CipherProfileA();
		if (length <= 133)
			return new CipherProfileB();
		
		throw new ArgumentException(StringTable.Get("", 59323));
	}
}
