internal abstract class KeyTable
{
	public static readonly TextFragment BaseKey;
	public static readonly TextFragment CacheKey1;
	public static readonly TextFragment CacheKey2;
	public static readonly TextFragment CacheKey3;
	public static readonly TextFragment CacheKey4;
	public static readonly TextFragment CacheKey5;
	public static readonly TextFragment CacheKey6;
	public static readonly TextFragment CacheKey7;
	public static readonly TextFragment CacheKey8;
	public static readonly TextFragment CacheKey9;
	public static readonly TextFragment CacheKey10;
	public static readonly TextFragment CacheKey11;
	public static readonly TextFragment CacheKey12;
	public static readonly TextFragment CacheKey13;
	public static readonly TextFragment CacheKey14;
	public static readonly TextFragment CacheKey15;
	public static readonly TextFragment CacheKey16;
	public static readonly TextFragment CacheKey17;
	public static readonly TextFragment CacheKey18;
	public static readonly TextFragment CacheKey19;
	public static readonly TextFragment CacheKey20;
	public static readonly TextFragment CacheKey21;
	public static readonly TextFragment CacheKey22;
	public static readonly TextFragment CacheKey23;
	public static readonly TextFragment CacheKey24;
	public static readonly TextFragment CacheKey25;
	public static readonly TextFragment CacheKey26;
	public static readonly TextFragment CacheKey27;
	public static readonly TextFragment CacheKey28;
	public static readonly TextFragment CacheKey29;
	public static readonly TextFragment CacheKey30;
	public static readonly TextFragment CacheKey31;
	public static readonly TextFragment CacheKey32;
	public static readonly TextFragment CacheKey33;

	static KeyTable()
	{
		BaseKey = new TextFragment(StringDecoder.Decrypt("", 58635));
		CacheKey1 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61087)));
		CacheKey2 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 62840)));
		CacheKey3 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 57560)));
		CacheKey4 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 59461)));
		CacheKey5 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 63503)));
		CacheKey6 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61789)));
		CacheKey7 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 63734)));
		CacheKey8 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 63271)));
		CacheKey9 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 60210)));
		CacheKey10 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 60856)));
		CacheKey11 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58506)));
		CacheKey12 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 60344)));
		CacheKey13 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 57942)));
		CacheKey14 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 59400)));
		CacheKey15 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 57477)));
		CacheKey16 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61939)));
		CacheKey17 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58625)));
		CacheKey18 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61498)));
		CacheKey19 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61554)));
		CacheKey20 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 57965)));
		CacheKey21 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58580)));
		CacheKey22 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61770)));
		CacheKey23 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61649)));
		CacheKey24 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 63060)));
		CacheKey25 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58732)));
		CacheKey26 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 59488)));
		CacheKey27 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 59062)));
		CacheKey28 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58070)));
		CacheKey29 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 61600)));
		CacheKey30 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 58035)));
		CacheKey31 = new TextFragment(string.Concat(BaseKey, StringDecoder.Decrypt("", 59050)));
		CacheKey32 = TextFragments.Fragment36;
		CacheKey33 = TextFragments.Fragment42;
	}
}
internal abstract class DefaultKeys
{
	public static readonly TextFragment DefaultKeyOne = new TextFragment(StringDecoder.Decrypt("", 61920));

	public static readonly TextFragment DefaultKeyTwo = new TextFragment(StringDecoder.Decrypt("", 57879));

	public static readonly TextFragment DefaultKeyThree = new TextFragment(StringDecoder.Decrypt("", 59712));

	public static readonly TextFragment DefaultKeyFour = new TextFragment(StringDecoder.Decrypt("", 62702));
}
