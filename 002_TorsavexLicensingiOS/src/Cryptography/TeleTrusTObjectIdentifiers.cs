using System.Runtime.CompilerServices;

internal sealed class TeleTrusTObjectIdentifiers
{
	public static readonly LookupKey Segment01;

	public static readonly LookupKey Segment02;

	public static readonly LookupKey Segment03;

	public static readonly LookupKey Segment04;

	public static readonly LookupKey Segment05;

	public static readonly LookupKey Segment06;

	public static readonly LookupKey Segment07;

	public static readonly LookupKey Segment08;

	public static readonly LookupKey Segment09;

	public static readonly LookupKey Segment10;

	public static readonly LookupKey Segment11;

	public static readonly LookupKey Segment12;

	public static readonly LookupKey Segment13;

	public static readonly LookupKey Segment14;

	public static readonly LookupKey Segment15;

	public static readonly LookupKey Segment16;

	public static readonly LookupKey Segment17;

	public static readonly LookupKey Segment18;

	public static readonly LookupKey Segment19;

	public static readonly LookupKey Segment20;

	public static readonly LookupKey Segment21;

	public static readonly LookupKey Segment22;

	public static readonly LookupKey Segment23;

	public static readonly LookupKey Segment24;

	public static readonly LookupKey Segment25;

	public static readonly LookupKey Segment26;

	public static readonly LookupKey Segment27;

	public static readonly LookupKey Segment28;

	private TeleTrusTObjectIdentifiers()
	{
	}

	static TeleTrusTObjectIdentifiers()
	{
		Segment01 = new LookupKey(LiteralDecoder.DecodeLiteral("", 62213));
		Segment02 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 58746));
		Segment03 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 60052));
		Segment04 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 58076));
		Segment05 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 58634));
		Segment06 = new LookupKey(Segment05 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment07 = new LookupKey(Segment05 + LiteralDecoder.DecodeLiteral("", 58266));
		Segment08 = new LookupKey(Segment05 + LiteralDecoder.DecodeLiteral("", 59337));
		Segment09 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 60853));
		Segment10 = new LookupKey(Segment09 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment11 = new LookupKey(Segment09 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment12 = new LookupKey(Segment01 + LiteralDecoder.DecodeLiteral("", 60556));
		Segment13 = new LookupKey(Segment12 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment14 = new LookupKey(Segment13 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment15 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 59123));
		Segment16 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 63272));
		Segment17 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 58266));
		Segment18 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 59337));
		Segment19 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 59945));
		Segment20 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 59644));
		Segment21 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 59932));
		Segment22 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 63244));
		Segment23 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 57723));
		Segment24 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 58994));
		Segment25 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 62113));
		Segment26 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 63590));
		Segment27 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 58089));
		Segment28 = new LookupKey(Segment14 + LiteralDecoder.DecodeLiteral("", 57515));
	}
}
