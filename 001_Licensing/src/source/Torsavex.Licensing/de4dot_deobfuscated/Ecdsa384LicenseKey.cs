using System.Security.Cryptography;

using Torsavex;

using Torsavex.Licensing;

internal sealed class Ecdsa384LicenseKey : CipherSettings
{
	public Ecdsa384LicenseKey()
	{
		this.data = KeyEncoder.Encode(new BigNumber(StringDecoder.Decode(string.Empty, 62334), 16));
		this.label = StringDecoder.Decode(string.Empty, 62297);
		CurveInfo curveInfo = CurveFactory.Parse(StringDecoder.Decode(string.Empty, 59282));
		this.point = curveInfo.Curve;
		this.keys = new CurveKeySet(curveInfo.Curve, curveInfo.Curve, curveInfo.Curve, curveInfo.Value);
	}

	public ECDsaKeySize Ecdsa384KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize384bit;
		}
	}

	public byte[] Ecdsa384Data
	{
		get
		{
			return this.data;
		}
	}

	public BaseNode Ecdsa384Point
	{
		get
		{
			return this.point;
		}
	}

	public CurveKeySet Ecdsa384Keys
	{
		get
		{
			return this.keys;
		}
	}

	public string Ecdsa384Label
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
