using Org.BouncyCastle.Math.EC;

sealed class Curve112Bit : CryptoSettingsBase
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
	
	public Curve112Bit()
	{
		_keyBytes = BytesCodec.ToByteArray(new BigNumber(StringTable.Get("", 61931)));
		
		_curveName = StringTable.Get("", 57415);
		
		var a = new BigNumber(StringTable.Get("", 59112), 16);
		
		var b = new BigNumber(StringTable.Get("", 59831), 16);
		
		var p = new BigNumber(StringTable.Get("", 57663), 16);
		
		var q = new BigNumber(StringTable.Get("", 59855), 16);
		
		_domain = new FpCurve(a, b, p);
		var point = _domain.DecodePoint(ByteConverter.FromString(StringTable.Get("", 60529)));
		_keyPair = new CipherKeyTable(_domain, point, q);
	}
}
