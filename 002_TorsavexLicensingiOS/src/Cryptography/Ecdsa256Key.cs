internal sealed class Ecdsa256Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize256bit;

	public byte[] KeyBlob => keyBlob;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string Name => name;

	public Ecdsa256Key()
	{
		keyBlob = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 58136)));
		name = LiteralDecoder.DecodeLiteral("", 59789);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 61087));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
