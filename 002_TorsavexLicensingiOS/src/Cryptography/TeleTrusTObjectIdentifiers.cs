/*
 * Builds a fixed tree of 28 object identifiers once, in the static constructor, and exposes them
 * as static read-only fields for callers to read. Segment01 is the root; every other identifier is
 * made by appending a decoded suffix to the string form of an earlier field, so the fields form
 * parent and child branches.
 */
using System.Runtime.CompilerServices;

internal sealed class TeleTrusTObjectIdentifiers
{
	/// <summary>
	/// Root of the tree; its text comes from a single decoded literal with no parent prefix.
	/// </summary>
	public static readonly DerObjectIdentifier Segment01;

	public static readonly DerObjectIdentifier Segment02;

	public static readonly DerObjectIdentifier Segment03;

	public static readonly DerObjectIdentifier Segment04;

	/// <summary>
	/// Parent of Segment06, Segment07 and Segment08.
	/// </summary>
	public static readonly DerObjectIdentifier Segment05;

	public static readonly DerObjectIdentifier Segment06;

	public static readonly DerObjectIdentifier Segment07;

	public static readonly DerObjectIdentifier Segment08;

	public static readonly DerObjectIdentifier Segment09;

	public static readonly DerObjectIdentifier Segment10;

	public static readonly DerObjectIdentifier Segment11;

	public static readonly DerObjectIdentifier Segment12;

	public static readonly DerObjectIdentifier Segment13;

	/// <summary>
	/// Deepest parent: Segment15 to Segment28 all hang under it, three levels below Segment01.
	/// </summary>
	public static readonly DerObjectIdentifier Segment14;

	public static readonly DerObjectIdentifier Segment15;

	public static readonly DerObjectIdentifier Segment16;

	public static readonly DerObjectIdentifier Segment17;

	public static readonly DerObjectIdentifier Segment18;

	public static readonly DerObjectIdentifier Segment19;

	public static readonly DerObjectIdentifier Segment20;

	public static readonly DerObjectIdentifier Segment21;

	public static readonly DerObjectIdentifier Segment22;

	public static readonly DerObjectIdentifier Segment23;

	public static readonly DerObjectIdentifier Segment24;

	public static readonly DerObjectIdentifier Segment25;

	public static readonly DerObjectIdentifier Segment26;

	public static readonly DerObjectIdentifier Segment27;

	public static readonly DerObjectIdentifier Segment28;

	/// <summary>
	/// Private, so no instance can be made; everything is reached through the static fields.
	/// </summary>
	private TeleTrusTObjectIdentifiers()
	{
	}

	/// <summary>
	/// Runs once, before any field is first used. Assignment order matters: each child concatenates
	/// an already-built parent, and C# turns a null object into an empty string during
	/// concatenation, so moving a child above its parent would silently drop the prefix rather than
	/// throw.
	/// </summary>
	static TeleTrusTObjectIdentifiers()
	{
		Segment01 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 62213));
		Segment02 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 58746));
		Segment03 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 60052));
		Segment04 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 58076));
		Segment05 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 58634));
		// The same decoder call can recur under different parents, as with 63272 here and for
		// Segment11 and Segment16, so the branch is set by the parent, not by the number.
		Segment06 = new DerObjectIdentifier(Segment05 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment07 = new DerObjectIdentifier(Segment05 + LiteralDecoder.DecodeLiteral("", 58266));
		Segment08 = new DerObjectIdentifier(Segment05 + LiteralDecoder.DecodeLiteral("", 59337));
		Segment09 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 60853));
		// Segment10 and Segment11 branch from Segment09, not from the root.
		Segment10 = new DerObjectIdentifier(Segment09 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment11 = new DerObjectIdentifier(Segment09 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment12 = new DerObjectIdentifier(Segment01 + LiteralDecoder.DecodeLiteral("", 60556));
		// Segment13 and Segment14 each extend the line above, so Segment14's text carries
		// Segment12's and Segment13's prefixes in turn.
		Segment13 = new DerObjectIdentifier(Segment12 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment14 = new DerObjectIdentifier(Segment13 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment15 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 59123));
		// From here on every field extends Segment14, not Segment15, so they are siblings of
		// Segment15.
		Segment16 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment17 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 58266));
		Segment18 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 59337));
		Segment19 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 59945));
		Segment20 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 59644));
		Segment21 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 59932));
		Segment22 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 63244));
		Segment23 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 57723));
		Segment24 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 58994));
		Segment25 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 62113));
		Segment26 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 63590));
		Segment27 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 58089));
		// Last sibling under Segment14; any new one must also be assigned after Segment14.
		Segment28 = new DerObjectIdentifier(Segment14 + LiteralDecoder.DecodeLiteral("", 57515));
	}
}
