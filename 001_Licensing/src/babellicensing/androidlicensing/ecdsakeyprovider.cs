using Torsavex.Licensing;

internal sealed class LicenseKeyInfo : CipherSettings
{
	private byte[] keyBytes;
	private BaseNode publicParameters;
	private CurveKeySet publicPoint;
	private string label;

	public ECDsaKeySize KeySize => ECDsaKeySize.KeySize521bit;
	public byte[] KeyBytes => keyBytes;
	public BaseNode PublicParameters => publicParameters;
	public CurveKeySet PublicPoint => publicPoint;
	public string Label => label;

	public LicenseKeyInfo()
	{
		keyBytes = KeyEncoder.Encode(new BigNumber(StringDecoder.GetString("", 59769), 16));
		label = StringDecoder.GetString("", 63118);
		CurveInfo curve = CurveFactory.GetByName(StringDecoder.GetString("", 62509));
		publicParameters = curve.Curve;
		publicPoint = new CurveKeySet(curve.Curve, curve.Curve, curve.Curve, curve.BasePoint);
	}
}
