using System;
using Torsavex.Licensing;

/// <summary>
/// Picks the ECDSA key profile of a key size, or of an encoded public key.
/// </summary>
internal static class CurveFactory
{
	public static CipherOptions Create(ECDsaKeySize keySize)
	{
		switch (keySize)
		{
			case ECDsaKeySize.KeySize112bit: return new Ecdsa112KeyData();
			case ECDsaKeySize.KeySize192bit: return new Ecdsa192KeyData();
			case ECDsaKeySize.KeySize256bit: return new Ecdsa256KeyData();
			case ECDsaKeySize.KeySize384bit: return new Ecdsa384KeyData();
			case ECDsaKeySize.KeySize521bit: return new Ecdsa521KeyData();
			default: throw new ArgumentOutOfRangeException("keySize");
		}
	}

	public static CipherOptions Create(byte[] publicKey)
	{
		// An encoded point holds one byte of kind, then x and y: its length gives the field size.
		int fieldBytes = (publicKey.Length - 1) / 2;
		switch (fieldBytes)
		{
			case 14: return new Ecdsa112KeyData();
			case 24: return new Ecdsa192KeyData();
			case 32: return new Ecdsa256KeyData();
			case 48: return new Ecdsa384KeyData();
			case 66: return new Ecdsa521KeyData();
			default: throw new ArgumentException("Unknown public key size.", "publicKey");
		}
	}
}
