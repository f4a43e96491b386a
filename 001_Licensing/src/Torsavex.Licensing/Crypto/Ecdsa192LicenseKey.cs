using System.Security.Cryptography;

using Torsavex;

using Torsavex.Licensing;

internal sealed class Ecdsa192LicenseKey : CipherSettings
{
	public Ecdsa192LicenseKey()
	{
		this.data = KeyEncoder.Encode(new BigNumber(StringDecoder.Decode(string.Empty, 57549)));
		this.label = StringDecoder.Decode(string.Empty, 60333);
		CurveInfo curveInfo = CurveFactory.Parse(StringDecoder.Decode(string.Empty, 58106));
		this.point = curveInfo.Curve;
		this.keys = new CurveKeySet(curveInfo.Curve, curveInfo.G, curveInfo.N, curveInfo.H);
	}

	public override ECDsaKeySize KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize192bit;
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
