/// <summary>
/// Builds a fixed set of ASN.1 object identifiers once, when the class is first used, and exposes
/// them as read-only static fields. BaseKey is decoded first. CacheKey1 through CacheKey31 are each
/// a new identifier whose text is BaseKey's text followed by a separately decoded suffix.
/// CacheKey32 and CacheKey33 are not built here; they are taken from TextFragments. The class is
/// abstract and has only static members, so callers read the fields directly and never create an
/// instance.
/// </summary>
internal abstract class KeyTable
{
	public static readonly DerObjectIdentifier BaseKey;
	public static readonly DerObjectIdentifier CacheKey1;
	public static readonly DerObjectIdentifier CacheKey2;
	public static readonly DerObjectIdentifier CacheKey3;
	public static readonly DerObjectIdentifier CacheKey4;
	public static readonly DerObjectIdentifier CacheKey5;
	public static readonly DerObjectIdentifier CacheKey6;
	public static readonly DerObjectIdentifier CacheKey7;
	public static readonly DerObjectIdentifier CacheKey8;
	public static readonly DerObjectIdentifier CacheKey9;
	public static readonly DerObjectIdentifier CacheKey10;
	public static readonly DerObjectIdentifier CacheKey11;
	public static readonly DerObjectIdentifier CacheKey12;
	public static readonly DerObjectIdentifier CacheKey13;
	public static readonly DerObjectIdentifier CacheKey14;
	public static readonly DerObjectIdentifier CacheKey15;
	public static readonly DerObjectIdentifier CacheKey16;
	public static readonly DerObjectIdentifier CacheKey17;
	public static readonly DerObjectIdentifier CacheKey18;
	public static readonly DerObjectIdentifier CacheKey19;
	public static readonly DerObjectIdentifier CacheKey20;
	public static readonly DerObjectIdentifier CacheKey21;
	public static readonly DerObjectIdentifier CacheKey22;
	public static readonly DerObjectIdentifier CacheKey23;
	public static readonly DerObjectIdentifier CacheKey24;
	public static readonly DerObjectIdentifier CacheKey25;
	public static readonly DerObjectIdentifier CacheKey26;
	public static readonly DerObjectIdentifier CacheKey27;
	public static readonly DerObjectIdentifier CacheKey28;
	public static readonly DerObjectIdentifier CacheKey29;
	public static readonly DerObjectIdentifier CacheKey30;
	public static readonly DerObjectIdentifier CacheKey31;
	public static readonly DerObjectIdentifier CacheKey32;
	public static readonly DerObjectIdentifier CacheKey33;

	/// <summary>
	/// The runtime runs this constructor once, before the first access to any field. If Decrypt or
	/// the DerObjectIdentifier constructor throws on a value, the exception surfaces as a
	/// TypeInitializationException. The class then stays unusable for the rest of the application
	/// domain, so a bad entry here breaks every identifier in the table, not just one.
	/// </summary>
	static KeyTable()
	{
		// BaseKey must be assigned before the lines below it. string.Concat(object, object) treats
		// a null argument as an empty string, so moving this line later would silently drop the
		// prefix instead of failing.
		BaseKey = new DerObjectIdentifier(StringDecoder.Decrypt("", 58635));
		// string.Concat calls BaseKey.ToString(), which for a DerObjectIdentifier is its
		// dotted-decimal text. The joined string is then parsed again into a new identifier, so
		// the suffix must make the result a valid identifier or the constructor throws.
		CacheKey1 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61087)));
		CacheKey2 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 62840)));
		CacheKey3 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 57560)));
		CacheKey4 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 59461)));
		CacheKey5 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 63503)));
		CacheKey6 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61789)));
		CacheKey7 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 63734)));
		CacheKey8 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 63271)));
		CacheKey9 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 60210)));
		CacheKey10 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 60856)));
		CacheKey11 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58506)));
		CacheKey12 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 60344)));
		CacheKey13 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 57942)));
		CacheKey14 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 59400)));
		CacheKey15 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 57477)));
		CacheKey16 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61939)));
		CacheKey17 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58625)));
		CacheKey18 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61498)));
		CacheKey19 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61554)));
		CacheKey20 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 57965)));
		CacheKey21 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58580)));
		CacheKey22 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61770)));
		CacheKey23 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61649)));
		CacheKey24 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 63060)));
		CacheKey25 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58732)));
		CacheKey26 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 59488)));
		CacheKey27 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 59062)));
		CacheKey28 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58070)));
		CacheKey29 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 61600)));
		CacheKey30 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 58035)));
		CacheKey31 = new DerObjectIdentifier(string.Concat(BaseKey, StringDecoder.Decrypt("", 59050)));
		// These two break the prefix pattern. They reuse the existing identifier objects held by
		// TextFragments, so they depend on that class initializing successfully when this line
		// runs.
		CacheKey32 = TextFragments.Fragment36;
		CacheKey33 = TextFragments.Fragment42;
	}
}
/// <summary>
/// Holds four more identifiers that are built from their own decoded strings rather than from
/// KeyTable.BaseKey. This class is also abstract and has only static members. Its field
/// initializers run in textual order the first time any of its fields is accessed.
/// </summary>
internal abstract class DefaultKeys
{
	/// <summary>
	/// Each initializer decodes and parses on its own. An invalid value throws during type
	/// initialization and makes all four fields unavailable, not only the one that failed.
	/// </summary>
	public static readonly DerObjectIdentifier DefaultKeyOne = new DerObjectIdentifier(StringDecoder.Decrypt("", 61920));

	public static readonly DerObjectIdentifier DefaultKeyTwo = new DerObjectIdentifier(StringDecoder.Decrypt("", 57879));

	public static readonly DerObjectIdentifier DefaultKeyThree = new DerObjectIdentifier(StringDecoder.Decrypt("", 59712));

	public static readonly DerObjectIdentifier DefaultKeyFour = new DerObjectIdentifier(StringDecoder.Decrypt("", 62702));
}
