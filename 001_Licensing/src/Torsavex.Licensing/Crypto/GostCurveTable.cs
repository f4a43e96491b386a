using System.Collections;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

internal sealed class GostCurveTable
{
	internal static readonly System.Collections.IDictionary ObjectIds;

	internal static readonly System.Collections.IDictionary Parameters;

	internal static readonly System.Collections.IDictionary Names;

	private GostCurveTable()
	{
	}

	static GostCurveTable()
	{
		BigInteger prime;
		BigInteger order;
		FpCurve curve;
		ECDomainParameters parameters;

		ObjectIds = new Hashtable();
		Parameters = new Hashtable();
		Names = new Hashtable();

		prime = new BigInteger(StringDecoder.Decode("", 63377));
		order = new BigInteger(StringDecoder.Decode("", 60621));
		curve = new FpCurve(prime, new BigInteger(StringDecoder.Decode("", 58426)), new BigInteger(StringDecoder.Decode("", 58926)));
		parameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 62965))), order);
		Parameters[CryptoProObjectIdentifiers.GostR3410x2001CryptoProA] = parameters;

		prime = new BigInteger(StringDecoder.Decode("", 63377));
		order = new BigInteger(StringDecoder.Decode("", 60621));
		curve = new FpCurve(prime, new BigInteger(StringDecoder.Decode("", 58426)), new BigInteger(StringDecoder.Decode("", 58926)));
		parameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 62965))), order);
		Parameters[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA] = parameters;

		prime = new BigInteger(StringDecoder.Decode("", 58625));
		order = new BigInteger(StringDecoder.Decode("", 58431));
		curve = new FpCurve(prime, new BigInteger(StringDecoder.Decode("", 61152)), new BigInteger(StringDecoder.Decode("", 63732)));
		parameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 63712))), order);
		Parameters[CryptoProObjectIdentifiers.GostR3410x2001CryptoProB] = parameters;

		prime = new BigInteger(StringDecoder.Decode("", 63343));
		order = new BigInteger(StringDecoder.Decode("", 61179));
		curve = new FpCurve(prime, new BigInteger(StringDecoder.Decode("", 59646)), new BigInteger(StringDecoder.Decode("", 62771)));
		parameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(StringDecoder.Decode("", 62194))), order);
		Parameters[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB] = parameters;

		prime = new BigInteger(StringDecoder.Decode("", 63343));
		order = new BigInteger(StringDecoder.Decode("", 61179));
		curve = new FpCurve(prime, new BigInteger(StringDecoder.Decode("", 59646)), new BigInteger(StringDecoder.Decode("", 62771)));
		parameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(StringDecoder.Decode("", 62194))), order);
		Parameters[CryptoProObjectIdentifiers.GostR3410x2001CryptoProC] = parameters;

		ObjectIds[StringDecoder.Decode("", 58453)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProA;
		ObjectIds[StringDecoder.Decode("", 63577)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProB;
		ObjectIds[StringDecoder.Decode("", 60654)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProC;
		ObjectIds[StringDecoder.Decode("", 58668)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA;
		ObjectIds[StringDecoder.Decode("", 63656)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB;

		Names[CryptoProObjectIdentifiers.GostR3410x2001CryptoProA] = StringDecoder.Decode("", 58453);
		Names[CryptoProObjectIdentifiers.GostR3410x2001CryptoProB] = StringDecoder.Decode("", 63577);
		Names[CryptoProObjectIdentifiers.GostR3410x2001CryptoProC] = StringDecoder.Decode("", 60654);
		Names[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA] = StringDecoder.Decode("", 58668);
		Names[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB] = StringDecoder.Decode("", 63656);
	}

	public static ECDomainParameters GetByOid(DerObjectIdentifier key)
	{
		return (ECDomainParameters)Parameters[key];
	}
}
