internal abstract class X9ObjectIdentifiers
{
	public static readonly LookupKey LookupKey01;

	public static readonly LookupKey LookupKey02;

	public static readonly LookupKey LookupKey03;

	public static readonly LookupKey LookupKey04;

	public static readonly LookupKey LookupKey05;

	public static readonly LookupKey LookupKey06;

	public static readonly LookupKey LookupKey07;

	public static readonly LookupKey LookupKey08;

	public static readonly LookupKey LookupKey09;

	public static readonly LookupKey LookupKey10;

	public static readonly LookupKey LookupKey11;

	public static readonly LookupKey LookupKey12;

	public static readonly LookupKey LookupKey13;

	public static readonly LookupKey LookupKey14;

	public static readonly LookupKey LookupKey15;

	public static readonly LookupKey LookupKey16;

	public static readonly LookupKey LookupKey17;

	public static readonly LookupKey LookupKey18;

	public static readonly LookupKey LookupKey19;

	public static readonly LookupKey LookupKey20;

	public static readonly LookupKey LookupKey21;

	public static readonly LookupKey LookupKey22;

	public static readonly LookupKey LookupKey23;

	public static readonly LookupKey LookupKey24;

	public static readonly LookupKey LookupKey25;

	public static readonly LookupKey LookupKey26;

	public static readonly LookupKey LookupKey27;

	public static readonly LookupKey LookupKey28;

	public static readonly LookupKey LookupKey29;

	public static readonly LookupKey LookupKey30;

	public static readonly LookupKey LookupKey31;

	public static readonly LookupKey LookupKey32;

	public static readonly LookupKey LookupKey33;

	public static readonly LookupKey LookupKey34;

	public static readonly LookupKey LookupKey35;

	public static readonly LookupKey LookupKey36;

	public static readonly LookupKey LookupKey37;

	public static readonly LookupKey LookupKey38;

	public static readonly LookupKey LookupKey39;

	public static readonly LookupKey LookupKey40;

	public static readonly LookupKey LookupKey41;

	public static readonly LookupKey LookupKey42;

	public static readonly LookupKey LookupKey43;

	public static readonly LookupKey LookupKey44;

	public static readonly LookupKey LookupKey45;

	public static readonly LookupKey LookupKey46;

	public static readonly LookupKey LookupKey47;

	public static readonly LookupKey LookupKey48;

	public static readonly LookupKey LookupKey49;

	public static readonly LookupKey LookupKey50;

	public static readonly LookupKey LookupKey51;

	public static readonly LookupKey LookupKey52;

	public static readonly LookupKey LookupKey53;

	public static readonly LookupKey LookupKey54;

	public static readonly LookupKey LookupKey55;

	public static readonly LookupKey LookupKey56;

	public static readonly LookupKey LookupKey57;

	public static readonly LookupKey LookupKey58;

	protected X9ObjectIdentifiers()
	{
	}

	static X9ObjectIdentifiers()
	{
		LookupKey01 = new LookupKey(LiteralDecoder.DecodeLiteral("الًحَ.س.پْأ.ّش’وَىْ.قُءً.ًكْبِؤَأ.فْذِؤَّء.زاٌى.ّضْௗي.ّؤًشْ.دِأًما.دُلٌى.فِ.نُ.صُلٌى.قْسئ.شْځس.ةاڕص.ٌَءِ.ؤًڕص", 58606));

		LookupKey02 = new LookupKey(LiteralDecoder.DecodeLiteral("ػ.ػځ.ػٌِػ.ځػځ.ػٌځد.ػػځػ", 58517));
		LookupKey03 = new LookupKey(LiteralDecoder.DecodeLiteral("ػ.ػځ.ػٌِػ.ځػځ.ػٌځد.ػػځػ", 61341));
		LookupKey04 = new LookupKey(LiteralDecoder.DecodeLiteral("ؽ.ؽځ.ؽٌِؽ.ځؽځ.ؽٌځد.ؽؽځؽ", 59534));

		LookupKey05 = new LookupKey(LiteralDecoder.DecodeLiteral("ٰأٲۯټټۊٝقڈےږټپپۉقٰ.ءَ.ؼہټۀ.ؽۿوسؼ.ٝۿقڈےږٝ.ؼٝقڈےږٝ.چِ.ؼٝقڈےږٝ.ثۃٰ.ؼٝقڈےږٝ.ؼٝقڈےږٝ.پچڇې", 60911));
		LookupKey06 = new LookupKey(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځپپٝۇےٚٝۊٝۉۀۯٌٌر.ٌػٙ.ٌؼّىٌَُّىٌَځاسٌسؾځاى.ڙ.ٌچځای.ڳ.ٌڕځاٌٵٵڽٌَڝٌڇځاځ..ځاسء", 62866));
		LookupKey07 = new LookupKey(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځپپٝۇےٚٝۊٝۉۀۯٌٌر.ٌػٙ.ٌؼّىٌَُّىٌَځاسٌسؾځاى.ڙ.ٌچځای.ڳ.ٌڕځاٌٵٵڽٌَڝٌڇځاځ..آُ.وځاءػ", 60125));

		LookupKey08 = new LookupKey(LiteralDecoder.DecodeLiteral("", 62261));
		LookupKey09 = new LookupKey(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey10 = new LookupKey(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey11 = new LookupKey(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey12 = new LookupKey(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey13 = new LookupKey(LiteralDecoder.DecodeLiteral("", 59620));

		LookupKey14 = new LookupKey(string.Concat(LookupKey13, LiteralDecoder.DecodeLiteral("", 59454)));
		LookupKey15 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey16 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey17 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey18 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey19 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey20 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey21 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59932)));
		LookupKey22 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63244)));

		LookupKey23 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57723)));
		LookupKey24 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58994)));
		LookupKey25 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 62113)));

		LookupKey26 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63590)));
		LookupKey27 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58089)));
		LookupKey28 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57515)));

		LookupKey29 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 61097)));
		LookupKey30 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59575)));
		LookupKey31 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57947)));

		LookupKey32 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63086)));
		LookupKey33 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 61840)));
		LookupKey34 = new LookupKey(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63620)));

		LookupKey35 = new LookupKey(string.Concat(LookupKey13, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey36 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey37 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey38 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey39 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey40 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey41 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey42 = new LookupKey(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59932)));
		LookupKey43 = new LookupKey(LiteralDecoder.DecodeLiteral("ؿ.ؿځ.ؿٌِؿ.ځؿځ.ؿٌځد.ؿؿځټ", 61483));

		LookupKey44 = new LookupKey(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځچٌۯكؾٌسىىٌأٌسًطڕ.٭ًڭخې.ڕپِ.ٔؽًچس.ٔځسؼ.ڭًسڭس.ڕسِؾنً.ًِ.ًۯًؼٸڅّچ.ًځسؼ.میاځ.ٌڝٌّىٌؼٌې.ذٌسآپراؼة.ؾٌسؾًأ.ءو.ؾَزً.ؽبپد.پحءة.ؿچً.وؿښ.ُقحّ.أٌس.اپ.ؾ.و", 61799));
		LookupKey45 = new LookupKey(LiteralDecoder.DecodeLiteral("", 59149));
		LookupKey46 = new LookupKey(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey47 = new LookupKey(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey48 = new LookupKey(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 59575)));
		LookupKey49 = new LookupKey(LiteralDecoder.DecodeLiteral("", 58838));

		LookupKey50 = new LookupKey(LiteralDecoder.DecodeLiteral("ٌټځ.ٌ٭ځ.ٌىؽ.ؽ.ټۏٌۅٌڑٌۅڭیڭٌۅڕؽورؼ.ؼڙټۢږ.ٌۅښصٌۏٌۢىځيٌؼٌاٌٌٌٌٌٌڒځىٌٌؼٌأٌَٔٔځوٌۅښۅىٌۏٌۢىځياًزٌۅښٌٌٌَۅڇِ.ٌؾٌٌۄۅۅٌځڕأًٌۅٌۢىځي.ٌځڕٸاًٌۅٌۢىځي.ٍۅئوسِ.ىۀۀ.ځۏى.ېې.ٓ٭ىځ..ټځٓٓىپصٌٌؽՁێ.يٌٌسػ", 58988));
		LookupKey51 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey52 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey53 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey54 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey55 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey56 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey57 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59932)));
		LookupKey58 = new LookupKey(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 63244)));
	}
}
