using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class Ecdsa521Key : EcdsaKey
{

    private byte[] seed;
    private ECCurve curve;
    private ECDomainParameters domainParameters;
    private string tag;
    public Torsavex.Licensing.ECDsaKeySize CurveKeySize { get { return Torsavex.Licensing.ECDsaKeySize.KeySize521bit; } }
    public byte[] Seed { get { return seed; } }
    public ECCurve Curve { get { return curve; } }
    public ECDomainParameters Parameters { get { return domainParameters; } }
    public string Tag { get { return tag; } }

    public Ecdsa521Key()
    {
        seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringResources.LookupString(14596), 16));
        tag = StringResources.LookupString(16334);
        X9ECParameters parameters = SecNamedCurves.GetByName(StringResources.LookupString(16376));
        curve = parameters.Curve;
        domainParameters = new ECDomainParameters(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
