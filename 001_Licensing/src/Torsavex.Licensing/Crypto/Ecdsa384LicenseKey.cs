/*
 * Supplies 384-bit ECDSA settings for license checks. It looks up a named curve in the library's
 * table and copies its curve, generator, order and cofactor into domain parameters. The seed and
 * expected signature come from decoded strings, and every value is set once, in the constructor.
 */
using Torsavex;

using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class Ecdsa384LicenseKey : CipherSettings
{
	public Ecdsa384LicenseKey()
	{
		// Unlike the other seeds, this one comes from its own decoded value parsed as hexadecimal,
		// so its bytes differ from theirs.
		this.seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringDecoder.Decode(string.Empty, 62334), 16));
		this.expectedSignature = StringDecoder.Decode(string.Empty, 62297);
		// GetByName returns null for an unknown name, which would make the next line throw.
		X9ECParameters curveInfo = ECNamedCurveTable.GetByName(StringDecoder.Decode(string.Empty, 59282));
		this.curve = curveInfo.Curve;
		this.parameters = new ECDomainParameters(curveInfo.Curve, curveInfo.G, curveInfo.N, curveInfo.H);
	}

	public override ECDsaKeySize KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize384bit;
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
