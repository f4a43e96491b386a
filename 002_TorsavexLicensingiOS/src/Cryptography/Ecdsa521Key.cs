internal sealed class Ecdsa521Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize521bit;

	public byte[] KeyBlob => keyBlob;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string Name => name;

	public Ecdsa521Key()
	{
		keyBlob = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 59249), 16));
		name = LiteralDecoder.DecodeLiteral("", 59227);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 61719));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
