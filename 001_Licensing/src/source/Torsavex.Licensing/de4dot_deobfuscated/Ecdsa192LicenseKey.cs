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
		this.keys = new CurveKeySet(curveInfo.Curve, curveInfo.Curve, curveInfo.Curve, curveInfo.Value);
	}

	public ECDsaKeySize Ecdsa192KeySize
	{
		get
		{
			return ECDsaKeySize.KeySize192bit;
		}
	}

	public byte[] Ecdsa192Data
	{
		get
		{
			return this.data;
		}
	}

	public BaseNode Ecdsa192Point
	{
		get
		{
			return this.point;
		}
	}

	public CurveKeySet Ecdsa192Keys
	{
		get
		{
			return this.keys;
		}
	}

	public string Ecdsa192Label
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
