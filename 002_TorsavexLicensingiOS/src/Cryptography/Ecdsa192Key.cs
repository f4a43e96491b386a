/// <summary>
/// Holds fixed 192-bit ECDSA material for ILicenseSigningKey. The constructor decodes literals once
/// into a seed, a signature string and a named curve, and the getters return these stored values.
/// </summary>
internal sealed class Ecdsa192Key : ILicenseSigningKey
{
	private byte[] seed;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string signatureR;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize192bit;

	public byte[] Seed => seed;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string SignatureR => signatureR;

	public Ecdsa192Key()
	{
		// The decoded text is parsed as a decimal integer and stored as its unsigned big-endian
		// bytes, with no leading sign byte.
		seed = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 58136)));
		signatureR = LiteralDecoder.DecodeLiteral("", 62140);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 57912));
		curve = record.Curve;
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
