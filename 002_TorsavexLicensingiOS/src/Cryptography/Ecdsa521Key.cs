internal sealed class Ecdsa521Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private BindingBase parameters;

	private Binding policy;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize521bit;

	public byte[] KeyBlob => keyBlob;

	public BindingBase Parameters => parameters;

	public Binding Policy => policy;

	public string Name => name;

	public Ecdsa521Key()
	{
		keyBlob = BigNumberEncoder.vwneivyqvmosggflxispplrxdmuiko(new BigNumber(LiteralDecoder.DecodeLiteral("", 59249), 16));
		name = LiteralDecoder.DecodeLiteral("", 59227);
		KeyRecord record = KeyRecordLoader.cm(LiteralDecoder.DecodeLiteral("", 61719));
		parameters = record.ideveqfqhxfsdrrapasfcunqyhfavf;
		policy = new Binding(record.ideveqfqhxfsdrrapasfcunqyhfavf, record.G, record.N, record.ideveqfqhxfsdrrapasfcunqyhfbvf);
	}
}
