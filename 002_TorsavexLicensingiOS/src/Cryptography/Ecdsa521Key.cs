/// <summary>
/// Holds fixed 521-bit ECDSA material for ILicenseSigningKey. All fields are set once in the
/// constructor, and the getters return them without further work.
/// </summary>
internal sealed class Ecdsa521Key : ILicenseSigningKey
{
	private byte[] seed;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string signatureR;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize521bit;

	public byte[] Seed => seed;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string SignatureR => signatureR;

	public Ecdsa521Key()
	{
		seed = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 59249), 16));
		signatureR = LiteralDecoder.DecodeLiteral("", 59227);
		// Bouncy Castle returns null for an unknown curve name, so the next line would then throw
		// a NullReferenceException.
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 61719));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
