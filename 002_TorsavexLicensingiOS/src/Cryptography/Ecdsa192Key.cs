internal sealed class Ecdsa192Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private BindingBase parameters;

	private Binding policy;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize192bit;

	public byte[] KeyBlob => keyBlob;

	public BindingBase Parameters => parameters;

	public Binding Policy => policy;

	public string Name => name;

	public Ecdsa192Key()
	{
		keyBlob = BigNumberEncoder.vwneivyqvmosggflxispplrxdmuiko(new BigNumber(LiteralDecoder.DecodeLiteral("", 58136)));
		name = LiteralDecoder.DecodeLiteral("", 62140);
		KeyRecord record = KeyRecordLoader.cm(LiteralDecoder.DecodeLiteral("", 57912));
		parameters = record.ideveqfqhxfsdrrapasfcunqyhfavf;
		policy = new Binding(record.ideveqfqhxfsdrrapasfcunqyhfavf, record.G, record.N, record.ideveqfqhxfsdrrapasfcunqyhfbvf);
	}
}
