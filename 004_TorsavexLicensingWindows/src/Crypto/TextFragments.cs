internal abstract class TextFragments
{
	public static readonly TextFragment Fragment01;
	
	public static readonly TextFragment Fragment02;
	
	public static readonly TextFragment Fragment03;
	
	public static readonly TextFragment Fragment04;
	
	public static readonly TextFragment Fragment05;
	
	public static readonly TextFragment Fragment06;
	
	public static readonly TextFragment Fragment07;
	
	public static readonly TextFragment Fragment08;
	
	public static readonly TextFragment Fragment09;
	
	public static readonly TextFragment Fragment10;
	
	public static readonly TextFragment Fragment11;
	
	public static readonly TextFragment Fragment12;
	
	public static readonly TextFragment Fragment13;
	
	public static readonly TextFragment Fragment14;
	
	public static readonly TextFragment Fragment15;
	
	public static readonly TextFragment Fragment16;
	
	public static readonly TextFragment Fragment17;
	
	public static readonly TextFragment Fragment18;
	
	public static readonly TextFragment Fragment19;
	
	public static readonly TextFragment Fragment20;
	
	public static readonly TextFragment Fragment21;
	
	public static readonly TextFragment Fragment22;
	
	public static readonly TextFragment Fragment23;
	
	public static readonly TextFragment Fragment24;
	
	public static readonly TextFragment Fragment25;
	
	public static readonly TextFragment Fragment26;
	
	public static readonly TextFragment Fragment27;
	
	public static readonly TextFragment Fragment28;
	
	public static readonly TextFragment Fragment29;
	
	public static readonly TextFragment Fragment30;
	
	public static readonly TextFragment Fragment31;
	
	public static readonly TextFragment Fragment32;
	
	public static readonly TextFragment Fragment33;
	
	public static readonly TextFragment Fragment34;
	
	public static readonly TextFragment Fragment35;
	
	public static readonly TextFragment Fragment36;
	
	public static readonly TextFragment Fragment37;
	
	public static readonly TextFragment Fragment38;
	
	public static readonly TextFragment Fragment39;
	
	public static readonly TextFragment Fragment40;
	
	public static readonly TextFragment Fragment41;
	
	public static readonly TextFragment Fragment42;
	
	public static readonly TextFragment Fragment43;
	
	public static readonly TextFragment Fragment44;
	
	public static readonly TextFragment Fragment45;
	
	public static readonly TextFragment Fragment46;
	
	public static readonly TextFragment Fragment47;
	
	public static readonly TextFragment Fragment48;
	
	public static readonly TextFragment Fragment49;
	
	public static readonly TextFragment Fragment50;
	
	public static readonly TextFragment Fragment51;
	
	public static readonly TextFragment Fragment52;
	
	public static readonly TextFragment Fragment53;
	
	public static readonly TextFragment Fragment54;
	
	public static readonly TextFragment Fragment55;
	
	public static readonly TextFragment Fragment56;
	
	public static readonly TextFragment Fragment57;
	
	public static readonly TextFragment Fragment58;
	
	protected TextFragments()
	{
	}
	static TextFragments()
	{
		TextFragments.Fragment01 = new TextFragment(StringDecoder.Decrypt("", 61458));
		TextFragments.Fragment02 = new TextFragment(StringDecoder.Decrypt("", 63208));
		TextFragments.Fragment03 = new TextFragment(StringDecoder.Decrypt("", 62654));
		TextFragments.Fragment04 = new TextFragment(StringDecoder.Decrypt("", 58439));
		TextFragments.Fragment05 = new TextFragment(StringDecoder.Decrypt("", 61595));
		TextFragments.Fragment06 = new TextFragment(StringDecoder.Decrypt("", 59808));
		TextFragments.Fragment07 = new TextFragment(StringDecoder.Decrypt("", 59158));
		TextFragments.Fragment08 = new TextFragment(StringDecoder.Decrypt("", 59949));
		TextFragments.Fragment09 = new TextFragment(TextFragments.Fragment08 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment10 = new TextFragment(TextFragments.Fragment08 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment11 = new TextFragment(TextFragments.Fragment08 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment12 = new TextFragment(TextFragments.Fragment08 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment13 = new TextFragment(StringDecoder.Decrypt("", 58027));
		TextFragments.Fragment14 = new TextFragment(TextFragments.Fragment13 + StringDecoder.Decrypt("", 62010));
		TextFragments.Fragment15 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment16 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment17 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment18 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment19 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment20 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment21 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63734));
		TextFragments.Fragment22 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63271));
		TextFragments.Fragment23 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60210));
		TextFragments.Fragment24 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60856));
		TextFragments.Fragment25 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 63028));
		TextFragments.Fragment26 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62003));
		TextFragments.Fragment27 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60964));
		TextFragments.Fragment28 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62692));
		TextFragments.Fragment29 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 58506));
		TextFragments.Fragment30 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 60344));
		TextFragments.Fragment31 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 57942));
		TextFragments.Fragment32 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 59328));
		TextFragments.Fragment33 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 58108));
		TextFragments.Fragment34 = new TextFragment(TextFragments.Fragment14 + StringDecoder.Decrypt("", 62271));
		TextFragments.Fragment35 = new TextFragment(TextFragments.Fragment13 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment36 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment37 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment38 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment39 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment40 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment41 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment42 = new TextFragment(TextFragments.Fragment35 + StringDecoder.Decrypt("", 63734));
		TextFragments.Fragment43 = new TextFragment(StringDecoder.Decrypt("", 62873));
		TextFragments.Fragment44 = new TextFragment(StringDecoder.Decrypt("", 63364));
		TextFragments.Fragment45 = new TextFragment(StringDecoder.Decrypt("", 57972));
		TextFragments.Fragment46 = new TextFragment(TextFragments.Fragment45 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment47 = new TextFragment(TextFragments.Fragment45 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment48 = new TextFragment(TextFragments.Fragment45 + StringDecoder.Decrypt("", 60344));
		TextFragments.Fragment49 = new TextFragment(StringDecoder.Decrypt("", 62121));
		TextFragments.Fragment50 = new TextFragment(StringDecoder.Decrypt("", 62246));
		TextFragments.Fragment51 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 61087));
		TextFragments.Fragment52 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 62840));
		TextFragments.Fragment53 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 57560));
		TextFragments.Fragment54 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 59461));
		TextFragments.Fragment55 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63503));
		TextFragments.Fragment56 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 61789));
		TextFragments.Fragment57 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63734));
		TextFragments.Fragment58 = new TextFragment(TextFragments.Fragment50 + StringDecoder.Decrypt("", 63271));
	}
}
