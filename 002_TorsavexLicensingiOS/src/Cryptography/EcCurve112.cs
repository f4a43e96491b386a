using Torsavex.Licensing;

internal sealed class EcCurve112 : ILicenseSigningKey
{
    #region Constructors

    public EcCurve112()
    {
        EncodedCurve = BigNumberEncoder.Encode(new BigNumber(LiteralDecoder.DecodeLiteral("", 58136)));
        curveName = "TTYLD5QCUVQS2AX2IYFC3ID";

        var prime = new BigNumber("DB7C2ABF62E35E668076BEAD208B", 16);
        var a = new BigNumber("DB7C2ABF62E35E668076BEAD2088", 16);
        var b = new BigNumber("659EF8BA043916EEDE8911702B22", 16);
        var order = new BigNumber("DB7C2ABF62E35E7628DFAC6561C5", 16);

        curve = new CompositeKey(prime, a, b);
        var generator = curve.DecodePoint(OidConverter.ToBytes("0209487239995A5EE76B55F9C2F098"));

        domainParameters = new Binding(curve, generator, order);
    }

    #endregion

    #region Properties

    public ECDsaKeySize KeySize
    {
        get { return ECDsaKeySize.KeySize112bit; }
    }

    public byte[] KeyBlob
    {
        get { return EncodedCurve; }
    }

    public BindingBase Parameters
    {
        get { return curve; }
    }

    public Binding Policy
    {
        get { return domainParameters; }
    }

    public string Name
    {
        get { return curveName; }
    }
    #endregion
    #region variables

    private byte[] EncodedCurve;
    private BindingBase curve;
    private Binding domainParameters;
    private string curveName;
    #endregion
}
