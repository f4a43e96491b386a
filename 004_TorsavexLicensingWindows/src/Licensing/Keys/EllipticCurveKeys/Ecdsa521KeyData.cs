/*
 * Holds the built-in 521-bit public ECDSA key data. The constructor decodes a hex key value and a
 * label, then resolves a named curve and its domain parameters, and the properties expose these
 * fixed values.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// Built-in public ECDSA key data for 521-bit keys.
/// </summary>
internal sealed class Ecdsa521KeyData : CipherOptions
{
    private readonly byte[] _521FixedData;
    private readonly ECCurve _521FixedCurveData;
    private readonly ECDomainParameters _521FixedDomainData;
    private readonly string _521FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize521bit;
    public byte[] KeyBlob => _521FixedData;
    public ECCurve Curve => _521FixedCurveData;
    public ECDomainParameters Domain => _521FixedDomainData;

    public string KeyLabel => _521FixedComment;

    public Ecdsa521KeyData()
    {
        X9ECParameters context = default(X9ECParameters);
        // ToByteArrayUnsigned drops leading zero bytes, so the blob can be shorter than the full
        // field size when the value starts with zeros.
        _521FixedData = new BigInteger(StringDecoder.Decrypt("", 60074), 16).ToByteArrayUnsigned();
        _521FixedComment = StringDecoder.Decrypt("", 60242);
        context = ECNamedCurveTable.GetByName(StringDecoder.Decrypt("", 61704));
        _521FixedCurveData = context.Curve;
        // The domain is rebuilt from only the curve, base point G, order N and cofactor H, so any
        // seed in the named parameters is left out.
        _521FixedDomainData = new ECDomainParameters(context.Curve, context.G, context.N, context.H);
    }
}
