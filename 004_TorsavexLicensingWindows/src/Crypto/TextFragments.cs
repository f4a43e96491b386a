/// <summary>
/// Holds fifty-eight DerObjectIdentifier values that the static constructor builds once, when the
/// type is first used, from strings returned by StringDecoder.Decrypt. Some are parsed straight
/// from a decoded string, while others take an already built field, turn it into text through
/// string concatenation, append a further decoded string and parse the result as a new identifier,
/// forming parent and child groups. Because children read their parent field, the order of
/// assignments in the static constructor matters. The fields are public static readonly, so callers
/// can only read them once initialization has finished.
/// </summary>
internal abstract class TextFragments
{
	/// <summary>
	/// Fragment01 to Fragment08 are roots parsed directly from one decoded string each; Fragment08
	/// then serves as the base text for Fragment09 to Fragment12.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment01;
	
	public static readonly DerObjectIdentifier Fragment02;
	
	public static readonly DerObjectIdentifier Fragment03;
	
	public static readonly DerObjectIdentifier Fragment04;
	
	public static readonly DerObjectIdentifier Fragment05;
	
	public static readonly DerObjectIdentifier Fragment06;
	
	public static readonly DerObjectIdentifier Fragment07;
	
	public static readonly DerObjectIdentifier Fragment08;
	
	public static readonly DerObjectIdentifier Fragment09;
	
	public static readonly DerObjectIdentifier Fragment10;
	
	public static readonly DerObjectIdentifier Fragment11;
	
	public static readonly DerObjectIdentifier Fragment12;
	
	/// <summary>
	/// Fragment13 is a root whose two direct children, Fragment14 and Fragment35, each become the
	/// base of a further group.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment13;
	
	/// <summary>
	/// Base of the largest group, Fragment15 to Fragment34, twenty children built on its text.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment14;
	
	public static readonly DerObjectIdentifier Fragment15;
	
	public static readonly DerObjectIdentifier Fragment16;
	
	public static readonly DerObjectIdentifier Fragment17;
	
	public static readonly DerObjectIdentifier Fragment18;
	
	public static readonly DerObjectIdentifier Fragment19;
	
	public static readonly DerObjectIdentifier Fragment20;
	
	public static readonly DerObjectIdentifier Fragment21;
	
	public static readonly DerObjectIdentifier Fragment22;
	
	public static readonly DerObjectIdentifier Fragment23;
	
	public static readonly DerObjectIdentifier Fragment24;
	
	public static readonly DerObjectIdentifier Fragment25;
	
	public static readonly DerObjectIdentifier Fragment26;
	
	public static readonly DerObjectIdentifier Fragment27;
	
	public static readonly DerObjectIdentifier Fragment28;
	
	public static readonly DerObjectIdentifier Fragment29;
	
	public static readonly DerObjectIdentifier Fragment30;
	
	public static readonly DerObjectIdentifier Fragment31;
	
	public static readonly DerObjectIdentifier Fragment32;
	
	public static readonly DerObjectIdentifier Fragment33;
	
	public static readonly DerObjectIdentifier Fragment34;
	
	/// <summary>
	/// Child of Fragment13 and base of Fragment36 to Fragment42.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment35;
	
	public static readonly DerObjectIdentifier Fragment36;
	
	public static readonly DerObjectIdentifier Fragment37;
	
	public static readonly DerObjectIdentifier Fragment38;
	
	public static readonly DerObjectIdentifier Fragment39;
	
	public static readonly DerObjectIdentifier Fragment40;
	
	public static readonly DerObjectIdentifier Fragment41;
	
	/// <summary>
	/// Fragment43, Fragment44 and Fragment49 are standalone roots; no other field is derived from
	/// them.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment42;
	
	public static readonly DerObjectIdentifier Fragment43;
	
	public static readonly DerObjectIdentifier Fragment44;
	
	/// <summary>
	/// Root and base of Fragment46 to Fragment48.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment45;
	
	public static readonly DerObjectIdentifier Fragment46;
	
	public static readonly DerObjectIdentifier Fragment47;
	
	public static readonly DerObjectIdentifier Fragment48;
	
	public static readonly DerObjectIdentifier Fragment49;
	
	/// <summary>
	/// Root and base of Fragment51 to Fragment58.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment50;
	
	public static readonly DerObjectIdentifier Fragment51;
	
	public static readonly DerObjectIdentifier Fragment52;
	
	public static readonly DerObjectIdentifier Fragment53;
	
	public static readonly DerObjectIdentifier Fragment54;
	
	public static readonly DerObjectIdentifier Fragment55;
	
	public static readonly DerObjectIdentifier Fragment56;
	
	public static readonly DerObjectIdentifier Fragment57;
	
	public static readonly DerObjectIdentifier Fragment58;
	
	/// <summary>
	/// Together with abstract, the protected constructor means only a derived class can create an
	/// instance; reading the static fields needs none.
	/// </summary>
	protected TextFragments()
	{
	}
	/// <summary>
	/// Runs once per application domain, before the first access to any field. If any call throws,
	/// for example when DerObjectIdentifier rejects a joined string as a malformed identifier, the
	/// runtime rethrows it as TypeInitializationException, and every later access to this type
	/// fails the same way.
	/// </summary>
	static TextFragments()
	{
		// Each root passes its own distinct numeric argument to Decrypt and parses the returned
		// text as a complete identifier.
		TextFragments.Fragment01 = new DerObjectIdentifier(StringDecoder.Decrypt("", 61458));
		TextFragments.Fragment02 = new DerObjectIdentifier(StringDecoder.Decrypt("", 63208));
		TextFragments.Fragment03 = new DerObjectIdentifier(StringDecoder.Decrypt("", 62654));
		TextFragments.Fragment04 = new DerObjectIdentifier(StringDecoder.Decrypt("", 58439));
		TextFragments.Fragment05 = new DerObjectIdentifier(StringDecoder.Decrypt("", 61595));
		TextFragments.Fragment06 = new DerObjectIdentifier(StringDecoder.Decrypt("", 59808));
		TextFragments.Fragment07 = new DerObjectIdentifier(StringDecoder.Decrypt("", 59158));
		TextFragments.Fragment08 = new DerObjectIdentifier(StringDecoder.Decrypt("", 59949));
		// Concatenating a DerObjectIdentifier with a string calls its ToString, which in
		// BouncyCastle yields the dotted identifier text. The decoded suffix is appended directly
		// with nothing in between, so the joined text must itself be a valid identifier or the
		// constructor throws. Fragment08 must already be assigned at this point.
		TextFragments.Fragment09 = new DerObjectIdentifier(TextFragments.Fragment08 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment10 = new DerObjectIdentifier(TextFragments.Fragment08 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment11 = new DerObjectIdentifier(TextFragments.Fragment08 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment12 = new DerObjectIdentifier(TextFragments.Fragment08 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment13 = new DerObjectIdentifier(StringDecoder.Decrypt("", 58027));
		// Built on Fragment13, so it must be assigned after Fragment13 and before any of
		// Fragment15 to Fragment34 reads it.
		TextFragments.Fragment14 = new DerObjectIdentifier(TextFragments.Fragment13 + StringDecoder.Decrypt("", 62010));
		// Arguments 61087, 62840, 57560 and 59461 recur, in that order, as the first four suffix
		// arguments under Fragment08, Fragment14, Fragment35 and Fragment50, so these groups
		// follow one shared pattern of Decrypt calls.
		TextFragments.Fragment15 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment16 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment17 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment18 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment19 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment20 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment21 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63734));
		TextFragments.Fragment22 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63271));
		TextFragments.Fragment23 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60210));
		TextFragments.Fragment24 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60856));
		TextFragments.Fragment25 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63028));
		TextFragments.Fragment26 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62003));
		TextFragments.Fragment27 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60964));
		TextFragments.Fragment28 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62692));
		TextFragments.Fragment29 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 58506));
		TextFragments.Fragment30 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60344));
		TextFragments.Fragment31 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 57942));
		TextFragments.Fragment32 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 59328));
		TextFragments.Fragment33 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 58108));
		TextFragments.Fragment34 = new DerObjectIdentifier(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62271));
		// Also a child of Fragment13, using argument 61087, the same one Fragment09 and Fragment15
		// use under other parents.
		TextFragments.Fragment35 = new DerObjectIdentifier(TextFragments.Fragment13 + StringDecoder.Decrypt("", 61087));
		// Under Fragment35 the sequence continues past the first four with 63503, 61789 and 63734,
		// matching Fragment19 to Fragment21 under Fragment14.
		TextFragments.Fragment36 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment37 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment38 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment39 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment40 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment41 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment42 = new DerObjectIdentifier(TextFragments.Fragment35 + StringDecoder.Decrypt("", 63734));
		TextFragments.Fragment43 = new DerObjectIdentifier(StringDecoder.Decrypt("", 62873));
		TextFragments.Fragment44 = new DerObjectIdentifier(StringDecoder.Decrypt("", 63364));
		TextFragments.Fragment45 = new DerObjectIdentifier(StringDecoder.Decrypt("", 57972));
		// Fragment45's group skips argument 61087. Its children use 62840, 57560 and 60344, the
		// last also used by Fragment30 under Fragment14.
		TextFragments.Fragment46 = new DerObjectIdentifier(TextFragments.Fragment45 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment47 = new DerObjectIdentifier(TextFragments.Fragment45 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment48 = new DerObjectIdentifier(TextFragments.Fragment45 + StringDecoder.Decrypt("", 60344));
		TextFragments.Fragment49 = new DerObjectIdentifier(StringDecoder.Decrypt("", 62121));
		TextFragments.Fragment50 = new DerObjectIdentifier(StringDecoder.Decrypt("", 62246));
		// Fragment50's eight children repeat the arguments of Fragment15 to Fragment22 one for
		// one, ending with 63271 just as Fragment22 does.
		TextFragments.Fragment51 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment52 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment53 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment54 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment55 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment56 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment57 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63734));
		// Last assignment. Nothing in the constructor reads Fragment58, so its position is free as
		// long as it comes after Fragment50.
		TextFragments.Fragment58 = new DerObjectIdentifier(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63271));
	}
}
