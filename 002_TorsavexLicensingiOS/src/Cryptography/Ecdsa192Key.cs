internal sealed class Ecdsa192Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize192bit;

	public byte[] KeyBlob => keyBlob;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string Name => name;

	public Ecdsa192Key()
	{
		keyBlob = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 58136)));
		name = LiteralDecoder.DecodeLiteral("", 62140);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 57912));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
