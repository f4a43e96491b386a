/*
 * Builds the elliptic-curve domain used for the 112-bit key size from a prime-field curve, a
 * generator point and the group order. It also holds a seed byte array and a signature string.
 * Each instance computes these once in its constructor and exposes them through read-only
 * ILicenseSigningKey properties.
 */
using Torsavex.Licensing;

internal sealed class EcCurve112 : ILicenseSigningKey
{
    #region Constructors

    public EcCurve112()
    {
        // AsUnsignedByteArray returns the big-endian bytes of the value with no leading sign byte.
        seed = BigIntegers.AsUnsignedByteArray(new BigInteger(LiteralDecoder.DecodeLiteral("", 58136)));
        signatureR = "TTYLD5QCUVQS2AX2IYFC3ID";

        var prime = new BigInteger("DB7C2ABF62E35E668076BEAD208B", 16);
        var a = new BigInteger("DB7C2ABF62E35E668076BEAD2088", 16);
        var b = new BigInteger("659EF8BA043916EEDE8911702B22", 16);
        var order = new BigInteger("DB7C2ABF62E35E7628DFAC6561C5", 16);

        curve = new FpCurve(prime, a, b);
        // The leading 02 byte marks a compressed point encoding, which DecodePoint can only
        // resolve against an existing curve, so curve must be assigned first.
        var generator = curve.DecodePoint(Hex.Decode("0209487239995A5EE76B55F9C2F098"));

        domainParameters = new ECDomainParameters(curve, generator, order);
    }

    #endregion

    #region Properties

    public ECDsaKeySize KeySize
    {
        // Fixed value, and EcCurveFactory maps KeySize112bit back to this class.
        get { return ECDsaKeySize.KeySize112bit; }
    }

    public byte[] Seed
    {
        get { return seed; }
    }

    public ECCurve Curve
    {
        get { return curve; }
    }

    public ECDomainParameters DomainParameters
    {
        get { return domainParameters; }
    }

    public string SignatureR
    {
        get { return signatureR; }
    }
    #endregion
    #region variables

    private byte[] seed;
    private ECCurve curve;
    private ECDomainParameters domainParameters;
    private string signatureR;
    #endregion
}
