using Torsavex.Licensing;

internal sealed class Ecdsa256Key : EcdsaKey {
    private byte[] keyBytes;
    private BindingBase curve;
    private EcPoint basePoint;
    private string curveName;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize256bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public BindingBase Curve { get { return curve; } }
    public EcPoint Parameters { get { return basePoint; } }
    public string Tag { get { return curveName; } }
    public Ecdsa256Key() {
        keyBytes = BigNumberConverter.ToByteArray(new BigNumber(StringResources.LookupString(15231)));
        curveName = StringResources.LookupString(14890);

        var parameters = DomainParameterProvider.GetByName(StringResources.LookupString(14884));
        curve = parameters.Curve;

        basePoint = new EcPoint(parameters.Curve, parameters.G, parameters.N, parameters.H);
    }
}
