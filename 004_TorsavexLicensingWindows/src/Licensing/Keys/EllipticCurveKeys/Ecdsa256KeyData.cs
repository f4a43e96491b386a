/*
 * Holds the built-in 256-bit public ECDSA key data. The constructor decodes a key value and a
 * label, then looks up a named curve. Read-only properties expose the results unchanged for the
 * life of the instance.
 */
using Torsavex.Licensing;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

/// <summary>
/// Built-in public ECDSA key data for 256-bit keys.
/// </summary>
internal sealed class Ecdsa256KeyData : CipherOptions
{
    private readonly byte[] _256FixedData;
    private readonly ECCurve _256FixedCurveData;
    private readonly ECDomainParameters _256FixedDomainData;
    private readonly string _256FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize256bit;

    /// <summary>
    /// Returns the stored array itself, so a caller that writes into it changes the key for this
    /// instance.
    /// </summary>
    public byte[] KeyBlob => _256FixedData;
    public ECCurve Curve => _256FixedCurveData;
    public ECDomainParameters Domain => _256FixedDomainData;

    public string KeyLabel => _256FixedComment;

    public Ecdsa256KeyData()
    {
        X9ECParameters context = default(X9ECParameters);
        // Parsed with BigInteger's default base 10, then ToByteArrayUnsigned gives the big-endian
        // magnitude with no sign byte.
        _256FixedData = new BigInteger(StringDecoder.Decrypt("", 63736)).ToByteArrayUnsigned();
        _256FixedComment = StringDecoder.Decrypt("", 61375);
        context = ECNamedCurveTable.GetByName(StringDecoder.Decrypt("", 61877));
        _256FixedCurveData = context.Curve;
        _256FixedDomainData = new ECDomainParameters(context.Curve, context.G, context.N, context.H);
    }
}
