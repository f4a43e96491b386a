using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// Built-in public ECDSA key data for 112-bit keys.
/// </summary>
internal sealed class Ecdsa112KeyData : CipherOptions
{
    private readonly byte[] _112FixedData;
    private readonly ECCurve _112FixedCurveData;
    private readonly ECDomainParameters _112FixedDomainData;
    private readonly string _112FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize112bit;
    public byte[] KeyBlob => _112FixedData;
    public ECCurve Curve => _112FixedCurveData;
    public ECDomainParameters Domain => _112FixedDomainData;

    public string KeyLabel => _112FixedComment;

    public Ecdsa112KeyData()
    {
        X9ECParameters context = default(X9ECParameters);
        _112FixedData = new BigInteger("6c2347114da62f836b8c50cd7e53", 16).ToByteArrayUnsigned();
        _112FixedComment = "FJKMXUHAMD6BCJQEFS2T7YB";
        context = ECNamedCurveTable.GetByName("secp112r1");
        _112FixedCurveData = context.Curve;
        _112FixedDomainData = new ECDomainParameters(context.Curve, context.G, context.N, context.H);
    }
}
