using Org.BouncyCastle.Math.EC;

sealed class CipherProfileA : CryptoSettingsBase
{
	byte[] key;
	public byte[] Key => this.key;

	ECCurve header;
	public ECCurve Header => this.header;

	CipherKeyTable table;
	public CipherKeyTable Table => this.table;

	string label;
	public string Label => this.label;

    public CipherProfileA()
    {
        this.key = BytesCodec.ToBytes(new BigNumber(StringTable.Get("BgIAAACkAABSU0ExAAgAAAEAAQA" + "FM8IFiu44nO9jmM03rHH57r0SP9B" + "V0dFMKhryDNTk1W9/595yI0gBCe" + "VIIWjISHGumPocZoQoXh68gzsZX" + "+v/ClwYAotiXaL/EIQyRwSEW2P/" + "J+rZVWadtCzT+KvN06FOXWLuW2" + "8S7dPtKqoT0dFMKhryDNTk1W9/5" + "95yI0gBCeYCQ==", 61411), 16));
        this.label = StringTable.Get("AQAB", 60001);
        CipherEntry entry = CommandRegistry.FindByName(StringTable.Get("", 57965));
        this.header = entry.Primary;
        this.table = new CipherKeyTable(entry.Primary, entry.G, entry.N, entry.H);
    }
}
