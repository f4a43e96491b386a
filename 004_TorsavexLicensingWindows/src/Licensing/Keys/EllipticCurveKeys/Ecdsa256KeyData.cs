using Torsavex.Licensing;

/// <summary>
/// Built-in public ECDSA key data for 256-bit keys.
/// </summary>
internal sealed class Ecdsa256KeyData : CipherOptions
{
    private readonly byte[] _256FixedData;
    private readonly EcParameters _256FixedCurveData;
    private readonly EcCoordinates _256FixedKeyData;
    private readonly string _256FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize256bit;

    public byte[] KeyBlob => _256FixedData;
    public EcParameters KeyParams => _256FixedCurveData;
    public EcCoordinates KeyPoint => _256FixedKeyData;

    public string KeyLabel => _256FixedComment;

    public Ecdsa256KeyData()
    {
        KeyContext context = default(KeyContext);
        _256FixedData = KeyEncoder.Encode(new BigNumber(StringDecoder.Decrypt("", 63736)));
        _256FixedComment = StringDecoder.Decrypt("", 61375);
        context = KeyReader.Read(StringDecoder.Decrypt("", 61877));
        _256FixedCurveData = context.Parameters;
        _256FixedKeyData = new EcCoordinates(context.Parameters, context.G, context.N, context.Size);
    }
}
