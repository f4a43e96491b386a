internal sealed class EcdsaKeyParameters : EcdsaKey
{

    private byte[] keyBytes;
    private BindingBase curve;
    private EcPoint encoder;
    private string label;
    public Torsavex.Licensing.ECDsaKeySize CurveKeySize { get { return Torsavex.Licensing.ECDsaKeySize.KeySize521bit; } }
    public byte[] KeyBytes { get { return keyBytes; } }
    public BindingBase Curve { get { return curve; } }
    public EcPoint Encoder { get { return encoder; } }
    public string Label { get { return label; } }

    public EcdsaKeyParameters()
    {
        DomainParameters parameters = default(DomainParameters);
        keyBytes = BigNumberConverter.gfrkfcbwgpysxmaeduwatdqdfwraas(new BigNumber(StringResources.LookupString(14596), 16));
        label = StringResources.LookupString(16334);
        parameters = DomainParameterProvider.ce(StringResources.LookupString(16376));
        curve = parameters.xonbvqsnxxrjkqthlkreveqmwdrkpd;
        encoder = new EcPoint(parameters.xonbvqsnxxrjkqthlkreveqmwdrkpd, parameters.xonbvqsnxxrjkqthlkreveqmwdrkpd, parameters.xonbvqsnxxrjkqthlkreveqmwdrkpd, parameters.xonbvqsnxxrjkqthlkreveqmwdrlpd);
    }
}
