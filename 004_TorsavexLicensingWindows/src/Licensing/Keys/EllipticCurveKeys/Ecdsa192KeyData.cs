using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// Built-in public ECDSA key data for 192-bit keys.
/// </summary>
internal sealed class Ecdsa192KeyData : CipherOptions
{
    private readonly byte[] _192FixedData;
    private readonly ECCurve _192FixedCurveData;
    private readonly ECDomainParameters _192FixedDomainData;
    private readonly string _192FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize192bit;
    public byte[] KeyBlob => _192FixedData;
    public ECCurve Curve => _192FixedCurveData;
    public ECDomainParameters Domain => _192FixedDomainData;

    public string KeyLabel => _192FixedComment;

    public Ecdsa192KeyData()
    {
        X9ECParameters context = default(X9ECParameters);
        _192FixedData = new BigInteger("5d49aa5a816a57bcc585894bac5c271a584ce77fa2ac6360", 16).ToByteArrayUnsigned();
        _192FixedComment = "AI2HVRT4U5Q4UUOJF6JXDL7HTTJK3OVUWYZNXPD7";
        context = ECNamedCurveTable.GetByName("secp192r1");
        _192FixedCurveData = context.Curve;
        _192FixedDomainData = new ECDomainParameters(context.Curve, context.G, context.N, context.H);
    }
}
