/// <summary>
/// Holds a fixed table of ASN.1 object identifiers as static fields, each built once when the class
/// is first used. Fragment01 is the root; some identifiers append a decoded suffix to it, and two
/// of those (Fragment06 and Fragment28) serve in turn as parents for their own groups. Each value
/// is the parent's text form joined to the result of StringDecoder.Decrypt, then parsed again by
/// the DerObjectIdentifier constructor. Static initializers run in textual order, so every parent
/// must be declared above the fields that read it.
/// </summary>
internal sealed class TextBuilder
{
	/// <summary>
	/// Root of the table: every other field depends on it directly or through Fragment06 or
	/// Fragment28. If this constructor throws, for example on text it cannot parse as an
	/// identifier, the runtime raises TypeInitializationException and the whole class stays
	/// unusable for the life of the process.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment01 = new DerObjectIdentifier(StringDecoder.Decrypt("", 62006));

	/// <summary>
	/// The parent's text form is joined to the decoded suffix, so the suffix must supply its own
	/// separator for the result to parse as one identifier.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment02 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 58440));

	public static readonly DerObjectIdentifier Fragment03 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 61524));

	public static readonly DerObjectIdentifier Fragment04 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 62901));

	public static readonly DerObjectIdentifier Fragment05 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 57710));

	/// <summary>
	/// Parent of Fragment07 through Fragment27, so it must stay above them.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment06 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 61087));

	/// <summary>
	/// If this line were moved above Fragment06, that field would still be null here. String
	/// concatenation treats null as empty, so only the suffix would be parsed and nothing would
	/// flag the change.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment07 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 61087));

	public static readonly DerObjectIdentifier Fragment08 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 62840));

	public static readonly DerObjectIdentifier Fragment09 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 57560));

	public static readonly DerObjectIdentifier Fragment10 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 59461));

	public static readonly DerObjectIdentifier Fragment11 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 63503));

	public static readonly DerObjectIdentifier Fragment12 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 61789));

	public static readonly DerObjectIdentifier Fragment13 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 63734));

	public static readonly DerObjectIdentifier Fragment14 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 62992));

	public static readonly DerObjectIdentifier Fragment15 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 59400));

	public static readonly DerObjectIdentifier Fragment16 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 57477));

	public static readonly DerObjectIdentifier Fragment17 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 61939));

	public static readonly DerObjectIdentifier Fragment18 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 58625));

	public static readonly DerObjectIdentifier Fragment19 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 61498));

	public static readonly DerObjectIdentifier Fragment20 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 61554));

	public static readonly DerObjectIdentifier Fragment21 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 60903));

	public static readonly DerObjectIdentifier Fragment22 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 60657));

	public static readonly DerObjectIdentifier Fragment23 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 62894));

	public static readonly DerObjectIdentifier Fragment24 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 62546));

	public static readonly DerObjectIdentifier Fragment25 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 58752));

	public static readonly DerObjectIdentifier Fragment26 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 59665));

	public static readonly DerObjectIdentifier Fragment27 = new DerObjectIdentifier(Fragment06 + StringDecoder.Decrypt("", 59083));

	/// <summary>
	/// Second-level parent for Fragment29 through Fragment32, and like Fragment06 it must precede
	/// its children.
	/// </summary>
	public static readonly DerObjectIdentifier Fragment28 = new DerObjectIdentifier(Fragment01 + StringDecoder.Decrypt("", 57560));

	public static readonly DerObjectIdentifier Fragment29 = new DerObjectIdentifier(Fragment28 + StringDecoder.Decrypt("", 61087));

	public static readonly DerObjectIdentifier Fragment30 = new DerObjectIdentifier(Fragment28 + StringDecoder.Decrypt("", 62840));

	public static readonly DerObjectIdentifier Fragment31 = new DerObjectIdentifier(Fragment28 + StringDecoder.Decrypt("", 57560));

	public static readonly DerObjectIdentifier Fragment32 = new DerObjectIdentifier(Fragment28 + StringDecoder.Decrypt("", 59461));

	/// <summary>
	/// The private constructor blocks instances; callers use only the static fields.
	/// </summary>
	private TextBuilder()
	{
	}
}
