internal sealed class Ecdsa256Key : ILicenseSigningKey
{
	private byte[] keyBlob;

	private BindingBase parameters;

	private Binding policy;

	private string name;

	public Torsavex.Licensing.ECDsaKeySize KeySize => Torsavex.Licensing.ECDsaKeySize.KeySize256bit;

	public byte[] KeyBlob => keyBlob;

	public BindingBase Parameters => parameters;

	public Binding Policy => policy;

	public string Name => name;

	public Ecdsa256Key()
	{
		keyBlob = BigNumberEncoder.vwneivyqvmosggflxispplrxdmuiko(new BigNumber(LiteralDecoder.DecodeLiteral("", 58136)));
		name = LiteralDecoder.DecodeLiteral("", 59789);
		KeyRecord record = KeyRecordLoader.cm(LiteralDecoder.DecodeLiteral("", 61087));
		parameters = record.ideveqfqhxfsdrrapasfcunqyhfavf;
		policy = new Binding(record.ideveqfqhxfsdrrapasfcunqyhfavf, record.G, record.N, record.ideveqfqhxfsdrrapasfcunqyhfbvf);
	}
}
