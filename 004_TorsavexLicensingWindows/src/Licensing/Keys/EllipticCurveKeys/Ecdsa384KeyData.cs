/*
 * Holds the built-in 384-bit public ECDSA key data in the same way as the 256-bit class. The
 * constructor fills four readonly fields once, and the properties only hand them out.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// Built-in public ECDSA key data for 384-bit keys.
/// </summary>
internal sealed class Ecdsa384KeyData : CipherOptions
{
    private readonly byte[] _384FixedData;
    private readonly ECCurve _384FixedCurveData;
    private readonly ECDomainParameters _384FixedDomainData;
    private readonly string _384FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize384bit;
    public byte[] KeyBlob => _384FixedData;
    public ECCurve Curve => _384FixedCurveData;
    public ECDomainParameters Domain => _384FixedDomainData;

    public string KeyLabel => _384FixedComment;

    public Ecdsa384KeyData()
    {
        X9ECParameters context = default(X9ECParameters);
        // The decoded text is read as hexadecimal (radix 16), unlike the 256-bit class, before
        // conversion to unsigned big-endian bytes.
        _384FixedData = new BigInteger(StringDecoder.Decrypt("", 62559), 16).ToByteArrayUnsigned();
        _384FixedComment = StringDecoder.Decrypt("", 60260);
        // GetByName returns null for an unknown name, so reading context.Curve would then throw
        // and construction fails.
        context = ECNamedCurveTable.GetByName(StringDecoder.Decrypt("", 62483));
        _384FixedCurveData = context.Curve;
        _384FixedDomainData = new ECDomainParameters(context.Curve, context.G, context.N, context.H);
    }
}
