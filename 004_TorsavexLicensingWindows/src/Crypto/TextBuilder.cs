internal sealed class TextBuilder
{
	public static readonly TextFragment Fragment01 = new TextFragment(StringDecoder.Decrypt("", 62006));

	public static readonly TextFragment Fragment02 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 58440));

	public static readonly TextFragment Fragment03 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 61524));

	public static readonly TextFragment Fragment04 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 62901));

	public static readonly TextFragment Fragment05 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 57710));

	public static readonly TextFragment Fragment06 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 61087));

	public static readonly TextFragment Fragment07 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 61087));

	public static readonly TextFragment Fragment08 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 62840));

	public static readonly TextFragment Fragment09 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 57560));

	public static readonly TextFragment Fragment10 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 59461));

	public static readonly TextFragment Fragment11 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 63503));

	public static readonly TextFragment Fragment12 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 61789));

	public static readonly TextFragment Fragment13 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 63734));

	public static readonly TextFragment Fragment14 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 62992));

	public static readonly TextFragment Fragment15 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 59400));

	public static readonly TextFragment Fragment16 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 57477));

	public static readonly TextFragment Fragment17 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 61939));

	public static readonly TextFragment Fragment18 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 58625));

	public static readonly TextFragment Fragment19 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 61498));

	public static readonly TextFragment Fragment20 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 61554));

	public static readonly TextFragment Fragment21 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 60903));

	public static readonly TextFragment Fragment22 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 60657));

	public static readonly TextFragment Fragment23 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 62894));

	public static readonly TextFragment Fragment24 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 62546));

	public static readonly TextFragment Fragment25 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 58752));

	public static readonly TextFragment Fragment26 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 59665));

	public static readonly TextFragment Fragment27 = new TextFragment(Fragment06 + StringDecoder.Decrypt("", 59083));

	public static readonly TextFragment Fragment28 = new TextFragment(Fragment01 + StringDecoder.Decrypt("", 57560));

	public static readonly TextFragment Fragment29 = new TextFragment(Fragment28 + StringDecoder.Decrypt("", 61087));

	public static readonly TextFragment Fragment30 = new TextFragment(Fragment28 + StringDecoder.Decrypt("", 62840));

	public static readonly TextFragment Fragment31 = new TextFragment(Fragment28 + StringDecoder.Decrypt("", 57560));

	public static readonly TextFragment Fragment32 = new TextFragment(Fragment28 + StringDecoder.Decrypt("", 59461));

	private TextBuilder()
	{
	}
}
