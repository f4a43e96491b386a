using Torsavex.Licensing;

/// <summary>
/// Built-in public ECDSA key data for 384-bit keys.
/// </summary>
internal sealed class Ecdsa384KeyData : CipherOptions
{
    private readonly byte[] _384FixedData;
    private readonly EcParameters _384FixedCurveData;
    private readonly EcCoordinates _384FixedKeyData;
    private readonly string _384FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize384bit;
    public byte[] KeyBlob => _384FixedData;
    public EcParameters KeyParams => _384FixedCurveData;
    public EcCoordinates KeyPoint => _384FixedKeyData;

    public string KeyLabel => _384FixedComment;

    public Ecdsa384KeyData()
    {
        KeyContext context = default(KeyContext);
        _384FixedData = KeyEncoder.Encode(new BigNumber(StringDecoder.Decrypt("", 62559), 16));
        _384FixedComment = StringDecoder.Decrypt("", 60260);
        context = KeyReader.Read(StringDecoder.Decrypt("", 62483));
        _384FixedCurveData = context.Parameters;
        _384FixedKeyData = new EcCoordinates(context.Parameters, context.G, context.N, context.Size);
    }
}
