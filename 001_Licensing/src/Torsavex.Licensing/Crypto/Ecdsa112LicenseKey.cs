/*
 * Supplies fixed 112-bit ECDSA settings for license checks. The constructor builds a prime-field
 * curve from hex-parsed p, a and b, decodes its base point, and packages curve, point and order n
 * as domain parameters, beside a seed and an expected signature string.
 */
using Torsavex;

using Torsavex.Licensing;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

internal sealed class Ecdsa112LicenseKey : CipherSettings
{
	public Ecdsa112LicenseKey()
	{
		// The decoded text is parsed as a base-10 integer, then turned into unsigned big-endian
		// bytes with no leading sign byte.
		this.seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringDecoder.Decode(string.Empty, 57549)));
		this.expectedSignature = StringDecoder.Decode(string.Empty, 59514);
		BigInteger p = new BigInteger(StringDecoder.Decode(string.Empty, 62572), 16);
		BigInteger a = new BigInteger(StringDecoder.Decode(string.Empty, 62025), 16);
		BigInteger b = new BigInteger(StringDecoder.Decode(string.Empty, 57993), 16);
		BigInteger n = new BigInteger(StringDecoder.Decode(string.Empty, 59596), 16);
		this.curve = new FpCurve(p, a, b);
		// DecodePoint reads a SEC-encoded point, compressed or uncompressed, against this curve.
		ECPoint g = this.curve.DecodePoint(Hex.Decode(StringDecoder.Decode(string.Empty, 60797)));
		// No cofactor is passed here, so the library takes it as one.
		this.parameters = new ECDomainParameters(this.curve, g, n);
	}

	public override ECDsaKeySize KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize112bit;
		}
	}

	public override byte[] Seed
	{
		get
		{
			return this.seed;
		}
	}

	public override ECCurve Curve
	{
		get
		{
			return this.curve;
		}
	}

	public override ECDomainParameters Parameters
	{
		get
		{
			return this.parameters;
		}
	}

	public override string ExpectedSignature
	{
		get
		{
			return this.expectedSignature;
		}
	}

	private byte[] seed;

	private ECCurve curve;

	private ECDomainParameters parameters;

	private string expectedSignature;
}
