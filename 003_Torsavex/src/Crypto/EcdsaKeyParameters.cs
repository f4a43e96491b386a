using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

internal sealed class EcdsaKeyParameters : EcdsaKey
{

    private byte[] keyBytes;
    private ECCurve curve;
    private ECDomainParameters encoder;
    private string label;
    public Torsavex.Licensing.ECDsaKeySize CurveKeySize { get { return Torsavex.Licensing.ECDsaKeySize.KeySize521bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public ECCurve Curve { get { return curve; } }
    public ECDomainParameters Parameters { get { return encoder; } }
    public string Tag { get { return label; } }

    public EcdsaKeyParameters()
    {
        X9ECParameters parameters = default(X9ECParameters);
        keyBytes = BigIntegers.AsUnsignedByteArray(new BigInteger(StringResources.LookupString(14596), 16));
        label = StringResources.LookupString(16334);
        parameters = SecNamedCurves.GetByName(StringResources.LookupString(16376));
        curve = parameters.Curve;
        encoder = new ECDomainParameters(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
