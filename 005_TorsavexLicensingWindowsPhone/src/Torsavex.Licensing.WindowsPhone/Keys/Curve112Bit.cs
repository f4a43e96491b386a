/*
 * Supplies the 112-bit key settings: it builds a prime-field curve from hex values looked up in
 * StringTable, decodes its base point, and pairs them with the order, a seed and an encoded value.
 * All of these are fixed in the constructor and returned unchanged by the overrides. CurveFactory
 * picks this class for the 112-bit size or for keys of 29 bytes or fewer.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

sealed class Curve112Bit : CryptoSettingsBase
{
	readonly byte[] _seed;
	
	readonly ECCurve _curve;
	
	readonly ECDomainParameters _parameters;
	
	readonly string _encodedValue;
	
	public override byte[] Seed
	{
		get { return _seed; }
	}
	
	public override ECCurve Curve
	{
		get { return _curve; }
	}
	
	public override ECDomainParameters Parameters
	{
		get { return _parameters; }
	}
	
	public override string EncodedValue
	{
		get { return _encodedValue; }
	}
	
	public Curve112Bit()
	{
		// The seed text is parsed in base 10, unlike the base-16 curve values below, and
		// AsUnsignedByteArray drops any leading sign byte.
		_seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringTable.Get("", 61931)));
		
		_encodedValue = StringTable.Get("", 57415);
		
		var q = new BigInteger(StringTable.Get("", 59112), 16);
		
		var a = new BigInteger(StringTable.Get("", 59831), 16);
		
		var b = new BigInteger(StringTable.Get("", 57663), 16);
		
		var n = new BigInteger(StringTable.Get("", 59855), 16);
		
		_curve = new FpCurve(q, a, b);
		// DecodePoint reads the bytes as coordinates of this curve, so the curve has to be built
		// first.
		var point = _curve.DecodePoint(Hex.Decode(StringTable.Get("", 60529)));
		_parameters = new ECDomainParameters(_curve, point, n);
	}
}
