using Torsavex.Licensing;

internal sealed class Ecdsa384Key : EcdsaKey {
    private byte[] keyBytes;
    private BindingBase curve;
    private EcPoint basePoint;
    private string curveName;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize384bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public BindingBase Curve { get { return curve; } }
    public EcPoint Parameters { get { return basePoint; } }
    public string Tag { get { return curveName; } }
    public Ecdsa384Key() {
        keyBytes = BigNumberConverter.ToByteArray(new BigNumber(StringResources.LookupString(14820), 16));
        curveName = StringResources.LookupString(14708);

        var parameters = DomainParameterProvider.GetByName(StringResources.LookupString(14702));
        curve = parameters.Curve;

        basePoint = new EcPoint(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
