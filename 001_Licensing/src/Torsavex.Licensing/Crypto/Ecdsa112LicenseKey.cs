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
		this.data = BigIntegers.AsUnsignedByteArray(new BigInteger(StringDecoder.Decode(string.Empty, 57549)));
		this.label = StringDecoder.Decode(string.Empty, 59514);
		BigInteger valueA = new BigInteger(StringDecoder.Decode(string.Empty, 62572), 16);
		BigInteger valueB = new BigInteger(StringDecoder.Decode(string.Empty, 62025), 16);
		BigInteger valueC = new BigInteger(StringDecoder.Decode(string.Empty, 57993), 16);
		BigInteger valueD = new BigInteger(StringDecoder.Decode(string.Empty, 59596), 16);
		this.point = new FpCurve(valueA, valueB, valueC);
		ECPoint scalar = this.point.DecodePoint(Hex.Decode(StringDecoder.Decode(string.Empty, 60797)));
		this.keys = new ECDomainParameters(this.point, scalar, valueD);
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
			return this.data;
		}
	}

	public override ECCurve Curve
	{
		get
		{
			return this.point;
		}
	}

	public override ECDomainParameters Parameters
	{
		get
		{
			return this.keys;
		}
	}

	public override string ExpectedSignature
	{
		get
		{
			return this.label;
		}
	}

	private byte[] data;

	private ECCurve point;

	private ECDomainParameters keys;

	private string label;
}
