using Torsavex.Licensing;

internal sealed class Ecdsa112Key : EcdsaKey {
    private byte[] keyBytes;
    private BindingBase curve;
    private EcPoint basePoint;
    private string curveName;

    public ECDsaKeySize CurveKeySize { get { return ECDsaKeySize.KeySize112bit; } }
    public byte[] Seed { get { return keyBytes; } }
    public BindingBase Curve { get { return curve; } }
    public EcPoint Parameters { get { return basePoint; } }
    public string Tag { get { return curveName; } }
    public Ecdsa112Key() {
        keyBytes = BigNumberConverter.ToByteArray(new BigNumber(StringResources.LookupString(15231)));
        curveName = StringResources.LookupString(15064);

        var p = new BigNumber(StringResources.LookupString(15074), 16);
        var a = new BigNumber(StringResources.LookupString(15045), 16);
        var b = new BigNumber(StringResources.LookupString(14995), 16);
        var n = new BigNumber(StringResources.LookupString(15024), 16);
        curve = new Binding(p, a, b);
        var generatorPoint = curve.DecodePoint(PointDecoder.Decode(StringResources.LookupString(15105)));

        basePoint = new EcPoint(curve, generatorPoint, n);
    }
}
