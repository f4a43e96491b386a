internal sealed class Ecdsa384Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize384bit;

	public byte[] KeyBlob => keyBlob;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string Name => name;

	public Ecdsa384Key()
	{
		keyBlob = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 61394), 16));
		name = LiteralDecoder.DecodeLiteral("", 63008);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 59674));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
