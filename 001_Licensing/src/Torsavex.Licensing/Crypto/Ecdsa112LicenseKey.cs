using System.Security.Cryptography;

using Torsavex;

using Torsavex.Licensing;

internal sealed class Ecdsa112LicenseKey : CipherSettings
{
	public Ecdsa112LicenseKey()
	{
		this.data = KeyEncoder.Encode(new BigNumber(StringDecoder.Decode(string.Empty, 57549)));
		this.label = StringDecoder.Decode(string.Empty, 59514);
		BigNumber valueA = new BigNumber(StringDecoder.Decode(string.Empty, 62572), 16);
		BigNumber valueB = new BigNumber(StringDecoder.Decode(string.Empty, 62025), 16);
		BigNumber valueC = new BigNumber(StringDecoder.Decode(string.Empty, 57993), 16);
		BigNumber valueD = new BigNumber(StringDecoder.Decode(string.Empty, 59596), 16);
		this.point = new Binding(valueA, valueB, valueC);
		CurveScalar scalar = this.point.DecodePoint(KeyParser.Parse(StringDecoder.Decode(string.Empty, 60797)));
		this.keys = new CurveKeySet(this.point, scalar, valueD);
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

	public override BaseNode Curve
	{
		get
		{
			return this.point;
		}
	}

	public override CurveKeySet Parameters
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

	private BaseNode point;

	private CurveKeySet keys;

	private string label;
}
