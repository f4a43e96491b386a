/// <summary>
/// Holds a fixed table of 58 object identifiers that are built once, when the class is first used,
/// and then shared as read-only static fields. The static constructor makes every value with
/// LiteralDecoder.DecodeLiteral, which takes a literal and a number. Many entries are not decoded
/// whole: they are built by joining the text form of an entry made earlier with a newly decoded
/// piece. This gives a parent-and-child layout in which LookupKey08, LookupKey13, LookupKey14,
/// LookupKey35, LookupKey45 and LookupKey50 act as parents. Because of this, the order of
/// assignments matters.
/// </summary>
internal abstract class X9ObjectIdentifiers
{
	/// <summary>
	/// Each field is written only once, inside the static constructor, and is readonly after that.
	/// Until the constructor finishes, any field it has not yet reached reads as null.
	/// </summary>
	public static readonly DerObjectIdentifier LookupKey01;

	public static readonly DerObjectIdentifier LookupKey02;

	public static readonly DerObjectIdentifier LookupKey03;

	public static readonly DerObjectIdentifier LookupKey04;

	public static readonly DerObjectIdentifier LookupKey05;

	public static readonly DerObjectIdentifier LookupKey06;

	public static readonly DerObjectIdentifier LookupKey07;

	public static readonly DerObjectIdentifier LookupKey08;

	public static readonly DerObjectIdentifier LookupKey09;

	public static readonly DerObjectIdentifier LookupKey10;

	public static readonly DerObjectIdentifier LookupKey11;

	public static readonly DerObjectIdentifier LookupKey12;

	public static readonly DerObjectIdentifier LookupKey13;

	public static readonly DerObjectIdentifier LookupKey14;

	public static readonly DerObjectIdentifier LookupKey15;

	public static readonly DerObjectIdentifier LookupKey16;

	public static readonly DerObjectIdentifier LookupKey17;

	public static readonly DerObjectIdentifier LookupKey18;

	public static readonly DerObjectIdentifier LookupKey19;

	public static readonly DerObjectIdentifier LookupKey20;

	public static readonly DerObjectIdentifier LookupKey21;

	public static readonly DerObjectIdentifier LookupKey22;

	public static readonly DerObjectIdentifier LookupKey23;

	public static readonly DerObjectIdentifier LookupKey24;

	public static readonly DerObjectIdentifier LookupKey25;

	public static readonly DerObjectIdentifier LookupKey26;

	public static readonly DerObjectIdentifier LookupKey27;

	public static readonly DerObjectIdentifier LookupKey28;

	public static readonly DerObjectIdentifier LookupKey29;

	public static readonly DerObjectIdentifier LookupKey30;

	public static readonly DerObjectIdentifier LookupKey31;

	public static readonly DerObjectIdentifier LookupKey32;

	public static readonly DerObjectIdentifier LookupKey33;

	public static readonly DerObjectIdentifier LookupKey34;

	public static readonly DerObjectIdentifier LookupKey35;

	public static readonly DerObjectIdentifier LookupKey36;

	public static readonly DerObjectIdentifier LookupKey37;

	public static readonly DerObjectIdentifier LookupKey38;

	public static readonly DerObjectIdentifier LookupKey39;

	public static readonly DerObjectIdentifier LookupKey40;

	public static readonly DerObjectIdentifier LookupKey41;

	public static readonly DerObjectIdentifier LookupKey42;

	public static readonly DerObjectIdentifier LookupKey43;

	public static readonly DerObjectIdentifier LookupKey44;

	public static readonly DerObjectIdentifier LookupKey45;

	public static readonly DerObjectIdentifier LookupKey46;

	public static readonly DerObjectIdentifier LookupKey47;

	public static readonly DerObjectIdentifier LookupKey48;

	public static readonly DerObjectIdentifier LookupKey49;

	public static readonly DerObjectIdentifier LookupKey50;

	public static readonly DerObjectIdentifier LookupKey51;

	public static readonly DerObjectIdentifier LookupKey52;

	public static readonly DerObjectIdentifier LookupKey53;

	public static readonly DerObjectIdentifier LookupKey54;

	public static readonly DerObjectIdentifier LookupKey55;

	public static readonly DerObjectIdentifier LookupKey56;

	public static readonly DerObjectIdentifier LookupKey57;

	public static readonly DerObjectIdentifier LookupKey58;

	/// <summary>
	/// The class is abstract and this constructor is protected, so no instance can be created from
	/// outside. Derived classes can still be declared.
	/// </summary>
	protected X9ObjectIdentifiers()
	{
	}

	/// <summary>
	/// The runtime runs this constructor once, before the first access to any static field. If any
	/// DecodeLiteral or DerObjectIdentifier call here throws, the exception comes out as a
	/// TypeInitializationException. The type then stays unusable for the rest of the application
	/// domain.
	/// </summary>
	static X9ObjectIdentifiers()
	{
		// This entry stands alone and is built only from its own decoded text. No later line
		// refers to it.
		LookupKey01 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("الًحَ.س.پْأ.ّش’وَىْ.قُءً.ًكْبِؤَأ.فْذِؤَّء.زاٌى.ّضْௗي.ّؤًشْ.دِأًما.دُلٌى.فِ.نُ.صُلٌى.قْسئ.شْځس.ةاڕص.ٌَءِ.ؤًڕص", 58606));

		LookupKey02 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ػ.ػځ.ػٌِػ.ځػځ.ػٌځد.ػػځػ", 58517));
		LookupKey03 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ػ.ػځ.ػٌِػ.ځػځ.ػٌځد.ػػځػ", 61341));
		LookupKey04 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ؽ.ؽځ.ؽٌِؽ.ځؽځ.ؽٌځد.ؽؽځؽ", 59534));

		LookupKey05 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ٰأٲۯټټۊٝقڈےږټپپۉقٰ.ءَ.ؼہټۀ.ؽۿوسؼ.ٝۿقڈےږٝ.ؼٝقڈےږٝ.چِ.ؼٝقڈےږٝ.ثۃٰ.ؼٝقڈےږٝ.ؼٝقڈےږٝ.پچڇې", 60911));
		LookupKey06 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځپپٝۇےٚٝۊٝۉۀۯٌٌر.ٌػٙ.ٌؼّىٌَُّىٌَځاسٌسؾځاى.ڙ.ٌچځای.ڳ.ٌڕځاٌٵٵڽٌَڝٌڇځاځ..ځاسء", 62866));
		LookupKey07 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځپپٝۇےٚٝۊٝۉۀۯٌٌر.ٌػٙ.ٌؼّىٌَُّىٌَځاسٌسؾځاى.ڙ.ٌچځای.ڳ.ٌڕځاٌٵٵڽٌَڝٌڇځاځ..آُ.وځاءػ", 60125));

		LookupKey08 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 62261));
		// string.Concat(object, object) turns LookupKey08 into text with ToString and adds the
		// decoded piece straight after it. Concat inserts no separator, so any separator has to
		// come from the decoded piece itself.
		LookupKey09 = new DerObjectIdentifier(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey10 = new DerObjectIdentifier(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey11 = new DerObjectIdentifier(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey12 = new DerObjectIdentifier(string.Concat(LookupKey08, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey13 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 59620));

		LookupKey14 = new DerObjectIdentifier(string.Concat(LookupKey13, LiteralDecoder.DecodeLiteral("", 59454)));
		LookupKey15 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey16 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey17 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey18 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey19 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey20 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey21 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59932)));
		LookupKey22 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63244)));

		LookupKey23 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57723)));
		LookupKey24 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58994)));
		LookupKey25 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 62113)));

		LookupKey26 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63590)));
		LookupKey27 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 58089)));
		LookupKey28 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57515)));

		LookupKey29 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 61097)));
		LookupKey30 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 59575)));
		LookupKey31 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 57947)));

		LookupKey32 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63086)));
		LookupKey33 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 61840)));
		LookupKey34 = new DerObjectIdentifier(string.Concat(LookupKey14, LiteralDecoder.DecodeLiteral("", 63620)));

		LookupKey35 = new DerObjectIdentifier(string.Concat(LookupKey13, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey36 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey37 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey38 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey39 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey40 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey41 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey42 = new DerObjectIdentifier(string.Concat(LookupKey35, LiteralDecoder.DecodeLiteral("", 59932)));
		LookupKey43 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ؿ.ؿځ.ؿٌِؿ.ځؿځ.ؿٌځد.ؿؿځټ", 61483));

		LookupKey44 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ڭ.ڭڕځچٌۯكؾٌسىىٌأٌسًطڕ.٭ًڭخې.ڕپِ.ٔؽًچس.ٔځسؼ.ڭًسڭس.ڕسِؾنً.ًِ.ًۯًؼٸڅّچ.ًځسؼ.میاځ.ٌڝٌّىٌؼٌې.ذٌسآپراؼة.ؾٌسؾًأ.ءو.ؾَزً.ؽبپد.پحءة.ؿچً.وؿښ.ُقحّ.أٌس.اپ.ؾ.و", 61799));
		LookupKey45 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 59149));
		LookupKey46 = new DerObjectIdentifier(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey47 = new DerObjectIdentifier(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey48 = new DerObjectIdentifier(string.Concat(LookupKey45, LiteralDecoder.DecodeLiteral("", 59575)));
		// This entry stands alone. No other line builds on it.
		LookupKey49 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("", 58838));

		LookupKey50 = new DerObjectIdentifier(LiteralDecoder.DecodeLiteral("ٌټځ.ٌ٭ځ.ٌىؽ.ؽ.ټۏٌۅٌڑٌۅڭیڭٌۅڕؽورؼ.ؼڙټۢږ.ٌۅښصٌۏٌۢىځيٌؼٌاٌٌٌٌٌٌڒځىٌٌؼٌأٌَٔٔځوٌۅښۅىٌۏٌۢىځياًزٌۅښٌٌٌَۅڇِ.ٌؾٌٌۄۅۅٌځڕأًٌۅٌۢىځي.ٌځڕٸاًٌۅٌۢىځي.ٍۅئوسِ.ىۀۀ.ځۏى.ېې.ٓ٭ىځ..ټځٓٓىپصٌٌؽՁێ.يٌٌسػ", 58988));
		LookupKey51 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59123)));
		LookupKey52 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 63272)));

		LookupKey53 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 58266)));
		LookupKey54 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59337)));
		LookupKey55 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59945)));

		LookupKey56 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59644)));
		LookupKey57 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 59932)));
		// This is the last assignment. Once it has run, all 58 fields are non-null and the type is
		// fully initialised.
		LookupKey58 = new DerObjectIdentifier(string.Concat(LookupKey50, LiteralDecoder.DecodeLiteral("", 63244)));
	}
}
