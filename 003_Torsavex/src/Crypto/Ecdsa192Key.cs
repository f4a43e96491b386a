/*
 * Supplies a 192-bit curve by looking up a named SEC curve from a resource string. It copies that
 * curve's generator, order and cofactor into domain parameters exposed read-only. The work runs in
 * the constructor, so each new instance repeats the lookup.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class Ecdsa192Key : EcdsaKey {
    private byte[] seed;
    private ECCurve curve;
    private ECDomainParameters domainParameters;
    private string tag;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize192bit; } }
    public byte[] Seed { get { return seed; } }
    public ECCurve Curve { get { return curve; } }
    public ECDomainParameters Parameters { get { return domainParameters; } }
    public string Tag { get { return tag; } }
    public Ecdsa192Key() {
        // Uses the same seed resource and decimal parsing as the 112-bit and 256-bit keys.
        seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringResources.LookupString(15231)));
        tag = StringResources.LookupString(14972);

        var parameters = SecNamedCurves.GetByName(StringResources.LookupString(14966));
        curve = parameters.Curve;

        domainParameters = new ECDomainParameters(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
