internal sealed class Ecdsa384Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private BindingBase parameters;

	private Binding policy;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize384bit;

	public byte[] KeyBlob => keyBlob;

	public BindingBase Parameters => parameters;

	public Binding Policy => policy;

	public string Name => name;

	public Ecdsa384Key()
	{
		keyBlob = BigNumberEncoder.vwneivyqvmosggflxispplrxdmuiko(new BigNumber(LiteralDecoder.DecodeLiteral("", 61394), 16));
		name = LiteralDecoder.DecodeLiteral("", 63008);
		KeyRecord record = KeyRecordLoader.cm(LiteralDecoder.DecodeLiteral("", 59674));
		parameters = record.ideveqfqhxfsdrrapasfcunqyhfavf;
		policy = new Binding(record.ideveqfqhxfsdrrapasfcunqyhfavf, record.G, record.N, record.ideveqfqhxfsdrrapasfcunqyhfbvf);
	}
}
