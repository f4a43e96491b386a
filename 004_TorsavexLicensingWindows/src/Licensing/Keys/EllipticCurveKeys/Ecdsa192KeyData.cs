using Torsavex.Licensing;

/// <summary>
/// Built-in public ECDSA key data for 192-bit keys.
/// </summary>
internal sealed class Ecdsa192KeyData : CipherOptions
{
    private readonly byte[] _192FixedData;
    private readonly EcParameters _192FixedCurveData;
    private readonly EcCoordinates _192FixedKeyData;
    private readonly string _192FixedComment;

    public ECDsaKeySize KeySize => ECDsaKeySize.KeySize192bit;
    public byte[] KeyBlob => _192FixedData;
    public EcParameters KeyParams => _192FixedCurveData;
    public EcCoordinates KeyPoint => _192FixedKeyData;

    public string KeyLabel => _192FixedComment;

    public Ecdsa192KeyData()
    {
        KeyContext context = default(KeyContext);
        _192FixedData = KeyEncoder.Encode(new BigNumber("5d49aa5a816a57bcc585894bac5c271a584ce77fa2ac6360", 16));
        _192FixedComment = "AI2HVRT4U5Q4UUOJF6JXDL7HTTJK3OVUWYZNXPD7";
        context = KeyReader.Read("secp192r1");
        _192FixedCurveData = context.Parameters;
        _192FixedKeyData = new EcCoordinates(context.Parameters, context.G, context.N, context.Size);
    }
}
