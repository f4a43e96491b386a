using Torsavex.Licensing;

internal sealed class EcCurve112 : ILicenseSigningKey
{
    #region Constructors

    public EcCurve112()
    {
        EncodedCurve = BigNumberEncoder.Encode(new BigNumber("0240CA219FF9AFA441A744F76E4DE216B581B604D9"));
        curveName = "";

        var prime = new BigNumber("0230234566AA0FB2A8539AD32F0EE6A72FFA0713", 16);
        var a = new BigNumber("003956BC4A963453EA57EAB6C81EFF227C6A44AE", 16);
        var b = new BigNumber("003FE4997AE3E66D69EC37D80130BD4F656CB766", 16);
        var order = new BigNumber("0100000000000000D78C245862ACC8DEE353", 16);

        curve = new CompositeKey(prime, a, b);
        var generator = curve.DecodePoint(OidConverter.ToBytes("03F3983C7CB7D51E925DF5CE682BABFFC6F07846"));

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
