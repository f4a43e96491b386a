/// <summary>
/// Holds twenty-one shared DerObjectIdentifier values as public static read-only fields, which
/// callers read through the type name; the class is abstract, so it is never instantiated. The
/// static constructor fills every field in one pass, building each one from the value that
/// LiteralDecoder.DecodeLiteral returns for a literal and an integer argument. Because the fields
/// are readonly, that constructor is the only place they are assigned, and the runtime runs it
/// once, before the first read of any field.
/// </summary>
abstract class CryptoProObjectIdentifiers
{
	/// <summary>
	/// Builds the fields in order from Item01 to Item21. If any DecodeLiteral call or
	/// DerObjectIdentifier constructor throws, type initialisation fails, and every later access to
	/// any field of this class throws TypeInitializationException, not only the field being built.
	/// </summary>
	static CryptoProObjectIdentifiers()
	{
		Item01 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 62680));
		Item02 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀崀攀崀攀", 62088));
		Item03 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀己玀削愀", 58012));
		Item04 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("愀欻攀攤五砠", 57612));
		Item05 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("愀欻", 58357));
		Item06 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀損漰춃唀漀刀昀永", 57730));
		Item07 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀欻愀永", 63733));
		Item08 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀汻操", 59384));
		Item09 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀昻", 61728));
		Item10 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("愀欻創上", 58038));
		Item11 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("愀欻攤五渠", 61752));
		Item12 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀焀琀最砀碀帀刀甀渀甀眀가琀琀眀看", 63323));
		Item13 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("愀欻琀昀紀", 63269));
		Item14 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("昀筀", 58786));
		Item15 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀崀甀丰崀崀", 60721));
		Item16 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀奢攤一歧圧堐字圧圯", 60902));
		Item17 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀奢攤一歧圧堐字圪垣", 60842));
		Item18 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("揀欻攤二唗圤坧圫地堣堯垭", 63324));
		Item19 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀合大故擄奤毤妤墤夵奤妤墤夵奤", 57841));
		Item20 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("昀上紀她夤她妤媡嬵坣妤丣埦", 63324));
		Item21 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("暀余季妤墤夵妤墤嬵奤墒奭墤坥妤", 57841));
	}

	/// <summary>
	/// Each field is null until the static constructor has run, but C# runs that constructor before
	/// any of these fields can be read from outside the class.
	/// </summary>
	public static readonly DerObjectIdentifier Item01;

	public static readonly DerObjectIdentifier Item02;

	public static readonly DerObjectIdentifier Item03;

	public static readonly DerObjectIdentifier Item04;

	public static readonly DerObjectIdentifier Item05;

	public static readonly DerObjectIdentifier Item06;

	public static readonly DerObjectIdentifier Item07;

	public static readonly DerObjectIdentifier Item08;

	public static readonly DerObjectIdentifier Item09;

	public static readonly DerObjectIdentifier Item10;

	public static readonly DerObjectIdentifier Item11;

	public static readonly DerObjectIdentifier Item12;

	public static readonly DerObjectIdentifier Item13;

	public static readonly DerObjectIdentifier Item14;

	public static readonly DerObjectIdentifier Item15;

	public static readonly DerObjectIdentifier Item16;

	public static readonly DerObjectIdentifier Item17;

	public static readonly DerObjectIdentifier Item18;

	public static readonly DerObjectIdentifier Item19;

	public static readonly DerObjectIdentifier Item20;

	public static readonly DerObjectIdentifier Item21;
}
