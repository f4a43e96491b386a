using Torsavex.Licensing;

/// <summary>
/// Built-in public ECDSA key data for 521-bit keys.
/// </summary>
internal sealed class Ecdsa521KeyData : CipherOptions
{
    private readonly byte[] _521FixedData;
    private readonly EcParameters _521FixedCurveData;
    private readonly EcCoordinates _521FixedKeyData;
    private readonly string _521FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize521bit;
    public byte[] KeyBlob => _521FixedData;
    public EcParameters KeyParams => _521FixedCurveData;
    public EcCoordinates KeyPoint => _521FixedKeyData;

    public string KeyLabel => _521FixedComment;

    public Ecdsa521KeyData()
    {
        KeyContext context = default(KeyContext);
        _521FixedData = KeyEncoder.Encode(new BigNumber(StringDecoder.Decrypt("", 60074), 16));
        _521FixedComment = StringDecoder.Decrypt("", 60242);
        context = KeyReader.Read(StringDecoder.Decrypt("", 61704));
        _521FixedCurveData = context.Parameters;
        _521FixedKeyData = new EcCoordinates(context.Parameters, context.G, context.N, context.Size);
    }
}
