using Torsavex.Licensing;

internal sealed class Ecdsa521LicenseKey : CipherSettings
{
	private byte[] keyBytes;
	private BaseNode publicParameters;
	private CurveKeySet publicPoint;
	private string label;

	public override ECDsaKeySize KeySize => ECDsaKeySize.KeySize521bit;
	public override byte[] Seed => keyBytes;
	public override BaseNode Curve => publicParameters;
	public override CurveKeySet Parameters => publicPoint;
	public override string ExpectedSignature => label;

	public Ecdsa521LicenseKey()
	{
		keyBytes = KeyEncoder.Encode(new BigNumber(StringDecoder.GetString("", 59769), 16));
		label = StringDecoder.GetString("", 63118);
		CurveInfo curve = CurveFactory.Parse(StringDecoder.GetString("", 62509));
		publicParameters = curve.Curve;
		publicPoint = new CurveKeySet(curve.Curve, curve.G, curve.N, curve.H);
	}
}
