using Torsavex.Licensing;

/// <summary>
/// Built-in public ECDSA key data for 112-bit keys.
/// </summary>
internal sealed class Ecdsa112KeyData : CipherOptions
{
    private readonly byte[] _112FixedData;
    private readonly EcParameters _112FixedCurveData;
    private readonly EcCoordinates _112FixedKeyData;
    private readonly string _112FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize112bit;
    public byte[] KeyBlob => _112FixedData;
    public EcParameters KeyParams => _112FixedCurveData;
    public EcCoordinates KeyPoint => _112FixedKeyData;

    public string KeyLabel => _112FixedComment;

    public Ecdsa112KeyData()
    {
        KeyContext context = default(KeyContext);
        _112FixedData = KeyEncoder.Encode(new BigNumber("6c2347114da62f836b8c50cd7e53", 16));
        _112FixedComment = "FJKMXUHAMD6BCJQEFS2T7YB";
        context = KeyReader.Read("secp112r1");
        _112FixedCurveData = context.Parameters;
        _112FixedKeyData = new EcCoordinates(context.Parameters, context.G, context.N, context.Size);
    }
}
