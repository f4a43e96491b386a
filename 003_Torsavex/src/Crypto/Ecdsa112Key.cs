/*
 * Builds the smallest curve by hand from resource-held parameters instead of using a named curve,
 * then derives the domain parameters that callers read through the properties. The constructor
 * sets every field once, and the properties only expose them.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

internal sealed class Ecdsa112Key : EcdsaKey {
    private byte[] seed;
    private ECCurve curve;
    private ECDomainParameters domainParameters;
    private string tag;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize112bit; } }
    public byte[] Seed { get { return seed; } }
    public ECCurve Curve { get { return curve; } }
    public ECDomainParameters Parameters { get { return domainParameters; } }
    public string Tag { get { return tag; } }
    public Ecdsa112Key() {
        // The seed string is parsed as decimal because no radix is given, unlike Ecdsa384Key,
        // which parses its seed as hex.
        seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringResources.LookupString(15231)));
        tag = StringResources.LookupString(15064);

        var p = new BigInteger(StringResources.LookupString(15074), 16);
        var a = new BigInteger(StringResources.LookupString(15045), 16);
        var b = new BigInteger(StringResources.LookupString(14995), 16);
        var n = new BigInteger(StringResources.LookupString(15024), 16);
        curve = new FpCurve(p, a, b);
        // The generator is stored hex-encoded and must decode to a point on the curve just built
        // from p, a and b.
        var generatorPoint = curve.DecodePoint(Hex.Decode(StringResources.LookupString(15105)));

        domainParameters = new ECDomainParameters(curve, generatorPoint, n);
    }
}
