/// <summary>
/// Holds fixed 384-bit ECDSA material for ILicenseSigningKey. Its constructor decodes the seed,
/// signature string and curve name into stored fields, and the getters expose them.
/// </summary>
internal sealed class Ecdsa384Key : ILicenseSigningKey
{
	private byte[] seed;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string signatureR;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize384bit;

	public byte[] Seed => seed;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string SignatureR => signatureR;

	public Ecdsa384Key()
	{
		// Parsed as base 16 here, unlike the 192- and 256-bit classes, which read their seed text
		// as decimal.
		seed = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 61394), 16));
		signatureR = LiteralDecoder.DecodeLiteral("", 63008);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 59674));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
