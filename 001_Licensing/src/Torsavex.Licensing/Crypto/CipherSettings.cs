using System;
using Torsavex.Licensing;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// A key profile of the fixed-k ECDSA scheme: its curve, its domain parameters,
/// the seed that gives k and the expected r of every signature (its label).
/// </summary>
internal abstract class CipherSettings
{
	public abstract ECDsaKeySize KeySize { get; }

	public abstract byte[] Seed { get; }

	public abstract ECCurve Curve { get; }

	public abstract ECDomainParameters Parameters { get; }

	public abstract string ExpectedSignature { get; }
}

/// <summary>
/// Picks the key profile of a key size, or of an encoded key by its length.
/// </summary>
internal static class KeyConverter
{
	public static CipherSettings Create(ECDsaKeySize keySize)
	{
		switch (keySize)
		{
			case ECDsaKeySize.KeySize112bit:
				return new Ecdsa112LicenseKey();
			case ECDsaKeySize.KeySize192bit:
				return new Ecdsa192LicenseKey();
			case ECDsaKeySize.KeySize256bit:
				return new Ecdsa256LicenseKey();
			case ECDsaKeySize.KeySize384bit:
				return new Ecdsa384LicenseKey();
			case ECDsaKeySize.KeySize521bit:
				return new Ecdsa521LicenseKey();
		}

		throw new ArgumentException("Unknown key size", "keySize");
	}

	/// <summary>
	/// Picks the profile of an encoded public key (a curve point).
	/// </summary>
	public static CipherSettings Create(byte[] publicKey)
	{
		int length = publicKey.Length;
		if (length == 28 || length == 29)
			return new Ecdsa112LicenseKey();
		if (length == 48 || length == 49)
			return new Ecdsa192LicenseKey();
		if (length == 64 || length == 65)
			return new Ecdsa256LicenseKey();
		if (length == 96 || length == 97)
			return new Ecdsa384LicenseKey();
		if (length >= 130 && length <= 133)
			return new Ecdsa521LicenseKey();

		throw new ArgumentException("Unknown public key length", "publicKey");
	}

	/// <summary>
	/// Picks the profile of an encoded private key (a signed big-endian integer below the curve order).
	/// </summary>
	public static CipherSettings CreateFromPrivateKey(byte[] privateKey)
	{
		int length = privateKey.Length;
		if (length > 0 && length <= 15)
			return new Ecdsa112LicenseKey();
		if (length > 15 && length <= 25)
			return new Ecdsa192LicenseKey();
		if (length > 25 && length <= 33)
			return new Ecdsa256LicenseKey();
		if (length > 33 && length <= 49)
			return new Ecdsa384LicenseKey();
		if (length > 49 && length <= 66)
			return new Ecdsa521LicenseKey();

		throw new ArgumentException("Unknown private key length", "privateKey");
	}
}

/// <summary>
/// A key pair encoded as Base32 text.
/// </summary>
internal sealed class GeneratedKeyPair
{
	public string PublicKey { get; set; }

	public string PrivateKey { get; set; }
}
