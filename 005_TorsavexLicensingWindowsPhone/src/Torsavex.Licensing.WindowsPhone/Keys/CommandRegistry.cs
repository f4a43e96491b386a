/*
 * Keeps a static registry that links names, object identifiers and the decoder objects that
 * produce each CipherEntry. The static constructor fills three hashtables through Register, one
 * call per entry, before any lookup can run. FindByName turns a name into an identifier and hands
 * it to FindByType, which asks the registered decoder for its Entry. Create is the hex-to-integer
 * helper the profile classes use for their parameters, and MapCode is a separate fixed lookup from
 * one integer code to another.
 */
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities.Encoders;

internal sealed partial class CommandRegistry {
	/// <summary>
	/// Maps name to identifier, with keys stored exactly as they were registered.
	/// </summary>
	private static readonly global::System.Collections.IDictionary byName;
	private static readonly global::System.Collections.IDictionary byType;
	/// <summary>
	/// Reverse map from identifier back to name, filled in step with byName.
	/// </summary>
	private static readonly global::System.Collections.IDictionary typeNames;
	private CommandRegistry()
	{
	}
	private static BigInteger Create(string text)
	{
		// Sign 1 reads the bytes as an unsigned big-endian magnitude, so hex "FF" gives 255 rather
		// than -1. Text that is not valid hex makes Hex.Decode throw.
		return new BigInteger(1, Hex.Decode(text));
	}
	private static void Register(string name, DerObjectIdentifier handler, DecoderBase decoder)
	{
		// Hashtable.Add throws on a duplicate key, so every name and every identifier must be
		// unique. A duplicate would make the static constructor fail, and every later use of
		// CommandRegistry would then throw TypeInitializationException.
		byName.Add(name, handler);
		typeNames.Add(handler, name);
		byType.Add(handler, decoder);
	}
	static CommandRegistry()
	{
		byName = new global::System.Collections.Hashtable();
		byType = new global::System.Collections.Hashtable();
		typeNames = new global::System.Collections.Hashtable();
		Register(StringTable.Get("", 59730), LicenseKeys.AltKeyW, CommandRegistry.BasicLicenseBuilder.BasicInstance);
		Register(StringTable.Get("", 58144), LicenseKeys.AltKeyX, CommandRegistry.ExtendedLicenseBuilder.ExtendedInstance);
		Register(StringTable.Get("", 61196), LicenseKeys.KeyK, CommandRegistry.TrialLicenseBuilder.TrialInstance);
		Register(StringTable.Get("", 61463), LicenseKeys.KeyL, CommandRegistry.StandardLicenseBuilder.StandardInstance);
		Register(StringTable.Get("", 59484), LicenseKeys.AltKeyZ, CommandRegistry.DefaultLicenseBuilder.DefaultInstance);
		Register(StringTable.Get("", 63343), LicenseKeys.AltKeyY, CommandRegistry.EntryH.Instance);
		Register(StringTable.Get("", 59686), LicenseKeys.KeyM, CommandRegistry.EntryI.Instance);
		Register(StringTable.Get("", 62739), LicenseKeys.KeyN, CommandRegistry.EntryJ.Instance);
		Register(StringTable.Get("", 62579), LicenseKeys.KeyW, CommandRegistry.EntryK.Instance);
		Register(StringTable.Get("", 59750), LicenseKeys.KeyO, CommandRegistry.EntryL.Instance);
		Register(StringTable.Get("", 58965), LicenseKeys.KeyP, CommandRegistry.EntryM.Instance);
		Register(StringTable.Get("", 60020), LicenseKeys.KeyA, CommandRegistry.EntryN.Instance);
		Register(StringTable.Get("", 62463), LicenseKeys.KeyX, CommandRegistry.EntryO.Instance);
		Register(StringTable.Get("", 57965), LicenseKeys.KeyQ, CommandRegistry.EntryP.Instance);
		Register(StringTable.Get("", 58559), LicenseKeys.KeyR, CommandRegistry.EntryQ.Instance);
		Register(StringTable.Get("", 59400), LicenseKeys.AltKeyU, CommandRegistry.EntryR.Instance);
		Register(StringTable.Get("", 63412), LicenseKeys.AltKeyV, CommandRegistry.EntryS.Instance);
		Register(StringTable.Get("", 58592), LicenseKeys.KeyE, CommandRegistry.EntryT.Instance);
		Register(StringTable.Get("", 58182), LicenseKeys.KeyF, CommandRegistry.EntryU.Instance);
		Register(StringTable.Get("", 57659), LicenseKeys.AltKeyR, CommandRegistry.EntryV.Instance);
		Register(StringTable.Get("", 60050), LicenseKeys.AltKeyS, CommandRegistry.EntryW.Instance);
		Register(StringTable.Get("", 60872), LicenseKeys.KeyB, CommandRegistry.EntryX.Instance);
		Register(StringTable.Get("", 62675), LicenseKeys.KeyG, CommandRegistry.PrimaryProfile.PrimaryInstance);
		Register(StringTable.Get("", 60518), LicenseKeys.KeyH, CommandRegistry.SecondaryProfile.SecondaryInstance);
		Register(StringTable.Get("", 62162), LicenseKeys.KeyI, CommandRegistry.TertiaryProfile.TertiaryInstance);
		Register(StringTable.Get("", 57957), LicenseKeys.KeyJ, CommandRegistry.QuaternaryProfile.QuaternaryInstance);
		Register(StringTable.Get("", 58124), LicenseKeys.AltKeyT, CommandRegistry.EmptyProfile.FirstInstance);
		Register(StringTable.Get("", 60199), LicenseKeys.KeyC, CommandRegistry.SecondDecoder.SecondInstance);
		Register(StringTable.Get("", 63267), LicenseKeys.KeyD, CommandRegistry.ThirdDecoder.ThirdInstance);
		Register(StringTable.Get("", 63088), LicenseKeys.KeyS, CommandRegistry.CodeSource.FourthInstance);
		Register(StringTable.Get("", 59567), LicenseKeys.KeyT, CommandRegistry.EmptyDecoder.Instance);
		Register(StringTable.Get("", 62646), LicenseKeys.KeyU, CommandRegistry.DecoderH.Instance);
		Register(StringTable.Get("", 57496), LicenseKeys.KeyV, CommandRegistry.DecoderI.Instance);
	}
	public static CipherEntry FindByName(string name)
	{
		// The query is lowercased before the lookup, so a name registered with uppercase letters
		// can never be found. A null name throws, and an unknown name gives null from the indexer,
		// which this method returns.
		DerObjectIdentifier handler = (DerObjectIdentifier)byName[name.ToLowerInvariant()];
		if (handler != null)
		{
			return FindByType(handler);
		}
		return null;
	}
	public static CipherEntry FindByType(DerObjectIdentifier handler)
	{
		// A null handler makes the Hashtable indexer throw ArgumentNullException. An unregistered
		// handler gives null, and this method returns null too.
		DecoderBase decoder = (DecoderBase)byType[handler];
		if (decoder != null)
		{
			return decoder.Entry;
		}
		return null;
	}
	internal static int MapCode(int code)
	{
		// There are twelve listed input codes, and every other value gives -1, including gaps such
		// as 120. For example, 117 gives 10 and 128 gives -251.
		switch (code)
		{
		case 117:
			return 10;
		case 118:
			return 243;
		case 119:
			return -20;
		case 124:
			return 245;
		case 126:
			return 251;
		case 127:
			return 252;
		case 128:
			return -251;
		case 129:
			return -249;
		case 130:
			return 248;
		case 131:
			return -253;
		case 134:
			return -252;
		case 135:
			return -250;
		default:
			return -1;
		}
	}
}
