internal sealed class LicenseSigner
{
    private RandomBytesSource random;

    private CryptoSettingsBase keyPair;

    public CryptoSettingsBase KeyPair => keyPair;

    public LicenseSigner(CryptoSettingsBase settings)
    {
        random = new RandomBytesSource();
        keyPair = settings;
    }

    public GeneratedKeyPair CreateLicense()
    {
        LicenseState state = new LicenseState();
        LicenseContext2 context = new LicenseContext2(keyPair.yogaoerbteqycaeimpjiivfyavhxpm, random);
        state.vlrgtpsypvdjkgflhfwtmdumgsqbbq(context);
        XmlNode pair = state.vlrgtpsypvdjkgflhfwtmdumgsqbbr();
        GeneratedKeyPair result = default(GeneratedKeyPair);
        Base32Codec codec = new Base32Codec();
        LicenseEnvelope publicPart = (LicenseEnvelope)pair.gxuorhhfbjiclswixlvgbciskgnsiu;
        LicenseDocument privatePart = (LicenseDocument)pair.gxuorhhfbjiclswixlvgbciskgnriu;
        result.pijwjaevddwdtkmwsqxtruquhxokdh = codec.Encode(publicPart.hnrkqgctspvtiybwhgmvhgrjlljcis.be());
        result.pijwjaevddwdtkmwsqxtruquhxojdh = codec.Encode(privatePart.yftpkspyvgpryakxhtdygsstfbchsl.iaqhenkdikueiaqrlpxtgvvqcrffap());
        return result;
    }

    public byte[] SignData(string key, byte[] data)
    {
        if (key == null)
        {
            throw new global::System.ArgumentNullException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 59413));
        }
        if (key.Length == 0)
        {
            throw new global::System.ArgumentException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 59413));
        }
        Base32Codec codec = new Base32Codec();
        LicenseEnvelope envelope = new LicenseEnvelope(new BigNumber(codec.Decode(key)), keyPair.yogaoerbteqycaeimpjiivfyavhxpm);
        byte[][] seed = new byte[1][];
        seed[0] = keyPair.yogaoerbteqycaeimpjiivfyavhxpk;
        RandomBytesSource seedRandom = ByteArrayRandom.Concatenate(seed);
        SignedLicense signed = new SignedLicense(envelope, seedRandom);
        SignatureProcessor processor = new SignatureProcessor();
        processor.qyvhgtipueybefuovtmrikefuxofya(true, signed);
        BigNumber[] signature = processor.qyvhgtipueybefuovtmrikefuxofyb(data);
        string publicKey = codec.Encode(signature[0].be());
        if (publicKey != keyPair.yogaoerbteqycaeimpjiivfyavhxpn)
        {
            throw new global::System.InvalidOperationException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 58962));
        }
        return signature[1].be();
    }

    public bool VerifyData(string key, byte[] data, byte[] signature)
    {
        if (key == null)
        {
            throw new global::System.ArgumentNullException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 63146));
        }
        if (key.Length == 0)
        {
            throw new global::System.ArgumentException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 63146));
        }
        if (data == null)
        {
            throw new global::System.ArgumentNullException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 62362));
        }
        if (signature == null)
        {
            throw new global::System.ArgumentNullException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 57449));
        }
        Base32Codec codec = new Base32Codec();
        LicenseDocument document = new LicenseDocument(keyPair.yogaoerbteqycaeimpjiivfyavhxpl.DecodePoint(codec.Decode(key)), keyPair.yogaoerbteqycaeimpjiivfyavhxpm);
        SignatureProcessor processor = new SignatureProcessor();
        processor.qyvhgtipueybefuovtmrikefuxofya(false, document);
        return processor.qyvhgtipueybefuovtmrikefuxofyc(data, new BigNumber(codec.Decode(keyPair.yogaoerbteqycaeimpjiivfyavhxpn)), new BigNumber(signature));
    }
}
internal sealed class ByteArrayRandom : RandomBytesSource
{
    private byte[] data;

    private int position;

    private ByteArrayRandom(byte[] a)
    {
        data = a;
    }

    public static ByteArrayRandom Concatenate(params byte[][] a)
    {
        global::System.IO.MemoryStream o = new global::System.IO.MemoryStream();
        int i = 0;
        while (i != a.Length)
        {
            try
            {
                byte[] array = a[i];
                o.Write(array, 0, array.Length);
            }
            catch (global::System.IO.IOException)
            {
                throw new global::System.ArgumentException(StringTable.iadtepvlqnrmxrroufjucbjgfdwkye("", 63480));
            }
            i++;
        }
        return new ByteArrayRandom(o.ToArray());
    }

    public override void NextBytes(byte[] buf)
    {
        global::System.Array.Copy(data, position, buf, 0, buf.Length);
        position += buf.Length;
    }

    public override void NextBytes(byte[] buf, int off, int len)
    {
        global::System.Array.Copy(data, position, buf, off, len);
        position += len;
    }
}
