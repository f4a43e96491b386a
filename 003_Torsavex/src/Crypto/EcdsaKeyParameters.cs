internal sealed class EcdsaKeyParameters : EcdsaKey
{

    private byte[] keyBytes;
    private BindingBase curve;
    private EcPoint encoder;
    private string label;
    public Torsavex.Licensing.ECDsaKeySize CurveKeySize { get { return Torsavex.Licensing.ECDsaKeySize.KeySize521bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public BindingBase Curve { get { return curve; } }
    public EcPoint Parameters { get { return encoder; } }
    public string Tag { get { return label; } }

    public EcdsaKeyParameters()
    {
        DomainParameters parameters = default(DomainParameters);
        keyBytes = BigNumberConverter.ToByteArray(new BigNumber(StringResources.LookupString(14596), 16));
        label = StringResources.LookupString(16334);
        parameters = DomainParameterProvider.GetByName(StringResources.LookupString(16376));
        curve = parameters.Curve;
        encoder = new EcPoint(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
