/*
 * Builds elliptic-curve domain parameters over prime fields and stores them by key name in
 * BindingMap, alongside a two-way mapping between decoded strings and the same key names. The
 * static constructor fills all three tables once, before any member is used. GetBinding is the
 * lookup that callers use to get a curve's parameters from an identifier.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

internal sealed class LookupTables
{
	/// <summary>
	/// Maps a decoded string to its key name; ValueMap holds the reverse direction.
	/// </summary>
	internal static readonly System.Collections.IDictionary TypeNameMap;
	internal static readonly System.Collections.IDictionary BindingMap;
	internal static readonly System.Collections.IDictionary ValueMap;

	/// <summary>
	/// The constructor is private, so the class is used only through its static members.
	/// </summary>
	private LookupTables()
	{
	}

	static LookupTables()
	{
		TypeNameMap = new System.Collections.Hashtable();
		BindingMap = new System.Collections.Hashtable();
		ValueMap = new System.Collections.Hashtable();

		// operand becomes the field prime q of the curve, and parameter becomes the order n passed
		// to ECDomainParameters.
		BigInteger operand = new BigInteger(StringTable.Decode("", 60924));
		BigInteger parameter = new BigInteger(StringTable.Decode("", 58585));
		// FpCurve(q, a, b) describes y² = x³ + ax + b mod q, with a and b decoded here.
		FpCurve curve = new FpCurve(operand, new BigInteger(StringTable.Decode("", 60363)), new BigInteger(StringTable.Decode("", 61811)));
		// The base point has x = 1 and a decoded y.
		ECDomainParameters table = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringTable.Decode("", 59309))), parameter);
		BindingMap[KeyNames.First] = table;

		// These are the same decode arguments as the First block, so Fourth gets equal parameters
		// held in a separate object.
		operand = new BigInteger(StringTable.Decode("", 60924));
		parameter = new BigInteger(StringTable.Decode("", 58585));
		curve = new FpCurve(operand, new BigInteger(StringTable.Decode("", 60363)), new BigInteger(StringTable.Decode("", 61811)));
		table = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringTable.Decode("", 59309))), parameter);
		BindingMap[KeyNames.Fourth] = table;

		operand = new BigInteger(StringTable.Decode("", 61294));
		parameter = new BigInteger(StringTable.Decode("", 59035));
		curve = new FpCurve(operand, new BigInteger(StringTable.Decode("", 59704)), new BigInteger(StringTable.Decode("", 61016)));
		table = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(StringTable.Decode("", 62630))), parameter);
		BindingMap[KeyNames.Second] = table;

		operand = new BigInteger(StringTable.Decode("", 58173));
		parameter = new BigInteger(StringTable.Decode("", 58878));
		curve = new FpCurve(operand, new BigInteger(StringTable.Decode("", 58080)), new BigInteger(StringTable.Decode("", 60063)));
		// This base point uses x = 0 rather than x = 1.
		table = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(StringTable.Decode("", 58172))), parameter);
		BindingMap[KeyNames.Fifth] = table;

		// Third repeats the Fifth arguments.
		operand = new BigInteger(StringTable.Decode("", 58173));
		parameter = new BigInteger(StringTable.Decode("", 58878));
		curve = new FpCurve(operand, new BigInteger(StringTable.Decode("", 58080)), new BigInteger(StringTable.Decode("", 60063)));
		table = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(StringTable.Decode("", 58172))), parameter);
		BindingMap[KeyNames.Third] = table;

		// Both maps use the same five decode arguments, so each one inverts the other.
		TypeNameMap[StringTable.Decode("", 61960)] = KeyNames.First;
		TypeNameMap[StringTable.Decode("", 59693)] = KeyNames.Second;
		TypeNameMap[StringTable.Decode("", 63034)] = KeyNames.Third;
		TypeNameMap[StringTable.Decode("", 58230)] = KeyNames.Fourth;
		TypeNameMap[StringTable.Decode("", 60152)] = KeyNames.Fifth;

		ValueMap[KeyNames.First] = StringTable.Decode("", 61960);
		ValueMap[KeyNames.Second] = StringTable.Decode("", 59693);
		ValueMap[KeyNames.Third] = StringTable.Decode("", 63034);
		ValueMap[KeyNames.Fourth] = StringTable.Decode("", 58230);
		ValueMap[KeyNames.Fifth] = StringTable.Decode("", 60152);
	}

	/// <summary>
	/// Hashtable returns null for a missing key, so an unknown identifier yields null rather than
	/// throwing.
	/// </summary>
	public static ECDomainParameters GetBinding(DerObjectIdentifier oid)
	{
		return (ECDomainParameters)LookupTables.BindingMap[oid];
	}
}
