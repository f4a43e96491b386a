/*
 * Chooses the ILicenseSigningKey implementation for a curve, either from an ECDsaKeySize value or
 * from the byte length of key data, and returns a new instance on each call. The two length tables
 * use different scales: CreateCurveByLength takes lengths of about two coordinates, and
 * CreateCurveByIdentifier takes lengths of about one. Any value that matches no case throws
 * ArgumentException.
 */
using System;
using Torsavex.Licensing;

internal static class EcCurveFactory
{
	public static ILicenseSigningKey CreateCurve(ECDsaKeySize keySize)
	{
		// Each call constructs a new key object, so its curve parameters are rebuilt every time.
		switch (keySize)
		{
			case ECDsaKeySize.KeySize112bit:
				return new EcCurve112();
			case ECDsaKeySize.KeySize192bit:
				return new Ecdsa192Key();
			case ECDsaKeySize.KeySize256bit:
				return new Ecdsa256Key();
			case ECDsaKeySize.KeySize384bit:
				return new Ecdsa384Key();
			case ECDsaKeySize.KeySize521bit:
				return new Ecdsa521Key();
			default:
				throw new ArgumentException("Unknown certificate type");
		}
	}

    /// <summary>
    /// Creates the curve that matches the length of an encoded key.
    /// </summary>
    /// <param name="publicKey">The encoded key.</param>
    /// <returns>The matching curve.</returns>
    public static ILicenseSigningKey CreateCurveByLength(byte[] publicKey)
    {
        // Each curve accepts twice its coordinate size, with or without one extra leading byte.
        // For 112-bit that is 2 × 14 = 28 or 29. For 521-bit it is 130 to 133, which covers 65- or
        // 66-byte coordinates. A null array throws NullReferenceException here.
        switch (publicKey.Length)
        {
            case 28:
            case 29:
                return new EcCurve112();
            case 48:
            case 49:
                return new Ecdsa192Key();
            case 64:
            case 65:
                return new Ecdsa256Key();
            case 96:
            case 97:
                return new Ecdsa384Key();
            case 130:
            case 131:
            case 132:
            case 133:
                return new Ecdsa521Key();
            default:
                throw new ArgumentException("Unknown certificate type");
        }

    }

    /// <summary>
    /// Creates the curve that matches the length of the given key data.
    /// </summary>
    /// <param name="key">The key data.</param>
    /// <returns>The matching curve.</returns>
    public static ILicenseSigningKey CreateCurveByIdentifier(byte[] key)
    {
        // Here the length is one coordinate's size, for example 14 or 15 for 112-bit. The same
        // length can mean a different curve than in CreateCurveByLength, since 48 selects 384-bit
        // here but 192-bit there.
        switch (key.Length)
        {
            case 14:
            case 15:
                return new EcCurve112();
            case 24:
            case 25:
                return new Ecdsa192Key();
            case 32:
            case 33:
                return new Ecdsa256Key();
            case 48:
            case 49:
                return new Ecdsa384Key();
            case 65:
            case 66:
                return new Ecdsa521Key();
            default:
                throw new ArgumentException("Unknown certificate type");
        }

    }
}
