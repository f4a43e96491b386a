using System.Collections;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

internal sealed class GostCurveTable
{
	internal static readonly System.Collections.IDictionary ValueTable;

	internal static readonly System.Collections.IDictionary HandlerMap;

	internal static readonly System.Collections.IDictionary TextTable;

	private GostCurveTable()
	{
	}

	static GostCurveTable()
	{
		BigInteger first;
		BigInteger order;
		FpCurve binding;
		ECDomainParameters keySet;

		ValueTable = new Hashtable();
		HandlerMap = new Hashtable();
		TextTable = new Hashtable();

		first = new BigInteger(StringDecoder.Decode("", 63377));
		order = new BigInteger(StringDecoder.Decode("", 60621));
		binding = new FpCurve(first, new BigInteger(StringDecoder.Decode("", 58426)), new BigInteger(StringDecoder.Decode("", 58926)));
		keySet = new ECDomainParameters(binding, binding.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 62965))), order);
		HandlerMap[CryptoProObjectIdentifiers.GostR3410x2001CryptoProA] = keySet;

		first = new BigInteger(StringDecoder.Decode("", 63377));
		order = new BigInteger(StringDecoder.Decode("", 60621));
		binding = new FpCurve(first, new BigInteger(StringDecoder.Decode("", 58426)), new BigInteger(StringDecoder.Decode("", 58926)));
		keySet = new ECDomainParameters(binding, binding.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 62965))), order);
		HandlerMap[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA] = keySet;

		first = new BigInteger(StringDecoder.Decode("", 58625));
		order = new BigInteger(StringDecoder.Decode("", 58431));
		binding = new FpCurve(first, new BigInteger(StringDecoder.Decode("", 61152)), new BigInteger(StringDecoder.Decode("", 63732)));
		keySet = new ECDomainParameters(binding, binding.CreatePoint(BigInteger.One, new BigInteger(StringDecoder.Decode("", 63712))), order);
		HandlerMap[CryptoProObjectIdentifiers.GostR3410x2001CryptoProB] = keySet;

		first = new BigInteger(StringDecoder.Decode("", 63343));
		order = new BigInteger(StringDecoder.Decode("", 61179));
		binding = new FpCurve(first, new BigInteger(StringDecoder.Decode("", 59646)), new BigInteger(StringDecoder.Decode("", 62771)));
		keySet = new ECDomainParameters(binding, binding.CreatePoint(BigInteger.Zero, new BigInteger(StringDecoder.Decode("", 62194))), order);
		HandlerMap[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB] = keySet;

		first = new BigInteger(StringDecoder.Decode("", 63343));
		order = new BigInteger(StringDecoder.Decode("", 61179));
		binding = new FpCurve(first, new BigInteger(StringDecoder.Decode("", 59646)), new BigInteger(StringDecoder.Decode("", 62771)));
		keySet = new ECDomainParameters(binding, binding.CreatePoint(BigInteger.Zero, new BigInteger(StringDecoder.Decode("", 62194))), order);
		HandlerMap[CryptoProObjectIdentifiers.GostR3410x2001CryptoProC] = keySet;

		ValueTable[StringDecoder.Decode("", 58453)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProA;
		ValueTable[StringDecoder.Decode("", 63577)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProB;
		ValueTable[StringDecoder.Decode("", 60654)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProC;
		ValueTable[StringDecoder.Decode("", 58668)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA;
		ValueTable[StringDecoder.Decode("", 63656)] = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB;

		TextTable[CryptoProObjectIdentifiers.GostR3410x2001CryptoProA] = StringDecoder.Decode("", 58453);
		TextTable[CryptoProObjectIdentifiers.GostR3410x2001CryptoProB] = StringDecoder.Decode("", 63577);
		TextTable[CryptoProObjectIdentifiers.GostR3410x2001CryptoProC] = StringDecoder.Decode("", 60654);
		TextTable[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA] = StringDecoder.Decode("", 58668);
		TextTable[CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB] = StringDecoder.Decode("", 63656);
	}

	public static ECDomainParameters GetCurveKeySet(DerObjectIdentifier key)
	{
		return (ECDomainParameters)HandlerMap[key];
	}
}
