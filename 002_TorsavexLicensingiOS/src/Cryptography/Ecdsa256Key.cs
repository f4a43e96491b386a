/// <summary>
/// Holds fixed 256-bit ECDSA material for ILicenseSigningKey. The constructor builds the seed,
/// signature string, curve and domain parameters, and the getters return them unchanged.
/// </summary>
internal sealed class Ecdsa256Key : ILicenseSigningKey
{
	private byte[] seed;

	private ECCurve curve;

	private ECDomainParameters domainParameters;

	private string signatureR;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize256bit;

	public byte[] Seed => seed;

	public ECCurve Curve => curve;

	public ECDomainParameters DomainParameters => domainParameters;

	public string SignatureR => signatureR;

	public Ecdsa256Key()
	{
		// Uses the same literal and decimal parse as Ecdsa192Key, so both classes hold an
		// identical seed.
		seed = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 58136)));
		signatureR = LiteralDecoder.DecodeLiteral("", 59789);
		X9ECParameters record = ECNamedCurveTable.GetByName(LiteralDecoder.DecodeLiteral("", 61087));
		curve = record.Curve;
		// The domain parameters bundle the named curve with its base point G, order N and cofactor
		// H.
		domainParameters = new ECDomainParameters(record.Curve, record.G, record.N, record.H);
	}
}
