using Org.BouncyCastle.Math.EC;

sealed class Curve256Bit : CryptoSettingsBase
{
	readonly byte[] _keyBytes;
	
	readonly ECCurve _domain;
	
	readonly CipherKeyTable _keyPair;
	
	readonly string _curveName;
	
	public byte[] KeyBytes
	{
		get { return _keyBytes; }
	}
	
	public ECCurve Domain
	{
		get { return _domain; }
	}
	
	public CipherKeyTable KeyPair
	{
		get { return _keyPair; }
	}
	
	public string CurveName
	{
		get { return _curveName; }
	}
	
	public Curve256Bit()
	{
		_keyBytes = BytesCodec.ToByteArray(new BigNumber(StringTable.Get("", 61931)));
		
		_curveName = StringTable.Get("", 61701);
		
		var entry = CommandRegistry.FindByName(StringTable.Get("", 62463));
		
		_domain = entry.Primary;
		_keyPair = new CipherKeyTable(entry.Primary, entry.G, entry.N, entry.H);
	}
}
