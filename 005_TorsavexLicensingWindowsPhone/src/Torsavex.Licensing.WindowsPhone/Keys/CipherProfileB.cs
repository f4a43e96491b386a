using Org.BouncyCastle.Math.EC;

sealed class CipherProfileB : CryptoSettingsBase
{
    byte[] key;
    ECCurve header;
    CipherKeyTable table;
    string label;

    public byte[] Key
    {
        get
        {
            return this.key;
        }
    }

    public ECCurve Header
    {
        get
        {
            return this.header;
        }
    }

    public CipherKeyTable Table
    {
        get
        {
            return this.table;
        }
    }

    public string Label
    {
        get
        {
            return this.label;
        }
    }

    public CipherProfileB()
    {
        this.key = BytesCodec.ToBytes(new BigNumber(StringTable.Get("", 62380), 16));
        this.label = StringTable.Get("", 59037);
        CipherEntry entry = CommandRegistry.FindByName(StringTable.Get("", 58559));
        this.header = entry.Primary;
        this.table = new CipherKeyTable(entry.Primary, entry.G, entry.N, entry.H);
    }
}
