using System.Security.Cryptography;

using Torsavex;

using Torsavex.Licensing;

internal sealed class Ecdsa256LicenseKey : CipherSettings
{
	public Ecdsa256LicenseKey()
	{
		this.data = KeyEncoder.Encode(new BigNumber(StringDecoder.Decode(string.Empty, 57549)));
		this.label = StringDecoder.Decode(string.Empty, 58545);
		CurveInfo curveInfo = CurveFactory.Parse(StringDecoder.Decode(string.Empty, 59265));
		this.point = curveInfo.Curve;
		this.keys = new CurveKeySet(curveInfo.Curve, curveInfo.Curve, curveInfo.Curve, curveInfo.Value);
	}

	public ECDsaKeySize Ecdsa256KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize256bit;
		}
	}

	public byte[] Ecdsa256Data
	{
		get
		{
			return this.data;
		}
	}

	public BaseNode Ecdsa256Point
	{
		get
		{
			return this.point;
		}
	}

	public CurveKeySet Ecdsa256Keys
	{
		get
		{
			return this.keys;
		}
	}

	public string Ecdsa256Label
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
