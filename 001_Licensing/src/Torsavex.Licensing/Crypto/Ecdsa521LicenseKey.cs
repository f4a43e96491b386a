/*
 * Supplies the CipherSettings for the 521-bit ECDSA key size. The constructor fills the seed,
 * expected signature, curve and domain parameters once, and the overriding properties return those
 * stored values.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class Ecdsa521LicenseKey : CipherSettings
{
	private byte[] seed;
	private ECCurve curve;
	private ECDomainParameters parameters;
	private string expectedSignature;

	public override ECDsaKeySize KeySize => ECDsaKeySize.KeySize521bit;
	public override byte[] Seed => seed;
	public override ECCurve Curve => curve;
	public override ECDomainParameters Parameters => parameters;
	public override string ExpectedSignature => expectedSignature;

	public Ecdsa521LicenseKey()
	{
		// The decoded text is parsed as hexadecimal, then turned into unsigned bytes, so no
		// leading sign byte is kept.
		seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringDecoder.GetString("", 59769), 16));
		expectedSignature = StringDecoder.GetString("", 63118);
		X9ECParameters namedCurve = ECNamedCurveTable.GetByName(StringDecoder.GetString("", 62509));
		curve = namedCurve.Curve;
		// Curve and parameters share one named-curve lookup.
		parameters = new ECDomainParameters(namedCurve.Curve, namedCurve.G, namedCurve.N, namedCurve.H);
	}
}
