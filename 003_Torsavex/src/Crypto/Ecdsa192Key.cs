using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class Ecdsa192Key : EcdsaKey {
    private byte[] keyBytes;
    private ECCurve curve;
    private ECDomainParameters basePoint;
    private string curveName;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize192bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public ECCurve Curve { get { return curve; } }
    public ECDomainParameters Parameters { get { return basePoint; } }
    public string Tag { get { return curveName; } }
    public Ecdsa192Key() {
        keyBytes = BigIntegers.AsUnsignedByteArray(new BigInteger(StringResources.LookupString(15231)));
        curveName = StringResources.LookupString(14972);

        var parameters = SecNamedCurves.GetByName(StringResources.LookupString(14966));
        curve = parameters.Curve;

        basePoint = new ECDomainParameters(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
