/*
 * Supplies the 256-bit key settings by looking up a named curve entry through CommandRegistry and
 * copying its curve, base point, order and cofactor into ECDomainParameters. The seed and encoded
 * value are set alongside, all in the constructor. CurveFactory picks this class for the 256-bit
 * size or for keys of 50 to 65 bytes.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;

sealed class Curve256Bit : CryptoSettingsBase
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
	
	public Curve256Bit()
	{
		// This is the same decimal seed lookup as in the other curve classes.
		_seed = BigIntegers.AsUnsignedByteArray(new BigInteger(StringTable.Get("", 61931)));
		
		_encodedValue = StringTable.Get("", 61701);
		
		var entry = CommandRegistry.FindByName(StringTable.Get("", 62463));
		
		_curve = entry.Curve;
		// The cofactor comes from the entry, as in the 192-bit class.
		_parameters = new ECDomainParameters(entry.Curve, entry.G, entry.N, entry.H);
	}
}
