internal sealed class LookupTables
{
	internal static readonly System.Collections.IDictionary ValueTable;

	internal static readonly System.Collections.IDictionary HandlerMap;

	internal static readonly System.Collections.IDictionary TextTable;

	private LookupTables()
	{
	}

	static LookupTables()
	{
		BigNumber first;
		BigNumber order;
		Binding binding;
		CurveKeySet keySet;

		ValueTable = DictionaryFactory.Create();
		HandlerMap = DictionaryFactory.Create();
		TextTable = DictionaryFactory.Create();

		first = new BigNumber(StringDecoder.Decode("", 63377));
		order = new BigNumber(StringDecoder.Decode("", 60621));
		binding = new Binding(first, new BigNumber(StringDecoder.Decode("", 58426)), new BigNumber(StringDecoder.Decode("", 58926)));
		keySet = new CurveKeySet(binding, binding.CreatePoint(BigNumber.ConstantB, new BigNumber(StringDecoder.Decode("", 62965)), false), order);
		HandlerMap[KeyTableBase.TertiaryKeyP] = keySet;

		first = new BigNumber(StringDecoder.Decode("", 63377));
		order = new BigNumber(StringDecoder.Decode("", 60621));
		binding = new Binding(first, new BigNumber(StringDecoder.Decode("", 58426)), new BigNumber(StringDecoder.Decode("", 58926)));
		keySet = new CurveKeySet(binding, binding.CreatePoint(BigNumber.ConstantB, new BigNumber(StringDecoder.Decode("", 62965)), false), order);
		HandlerMap[KeyTableBase.TertiaryKeyS] = keySet;

		first = new BigNumber(StringDecoder.Decode("", 58625));
		order = new BigNumber(StringDecoder.Decode("", 58431));
		binding = new Binding(first, new BigNumber(StringDecoder.Decode("", 61152)), new BigNumber(StringDecoder.Decode("", 63732)));
		keySet = new CurveKeySet(binding, binding.CreatePoint(BigNumber.ConstantB, new BigNumber(StringDecoder.Decode("", 63712)), false), order);
		HandlerMap[KeyTableBase.TertiaryKeyQ] = keySet;

		first = new BigNumber(StringDecoder.Decode("", 63343));
		order = new BigNumber(StringDecoder.Decode("", 61179));
		binding = new Binding(first, new BigNumber(StringDecoder.Decode("", 59646)), new BigNumber(StringDecoder.Decode("", 62771)));
		keySet = new CurveKeySet(binding, binding.CreatePoint(BigNumber.ConstantA, new BigNumber(StringDecoder.Decode("", 62194)), false), order);
		HandlerMap[KeyTableBase.TertiaryKeyT] = keySet;

		first = new BigNumber(StringDecoder.Decode("", 63343));
		order = new BigNumber(StringDecoder.Decode("", 61179));
		binding = new Binding(first, new BigNumber(StringDecoder.Decode("", 59646)), new BigNumber(StringDecoder.Decode("", 62771)));
		keySet = new CurveKeySet(binding, binding.CreatePoint(BigNumber.ConstantA, new BigNumber(StringDecoder.Decode("", 62194)), false), order);
		HandlerMap[KeyTableBase.TertiaryKeyR] = keySet;

		ValueTable[StringDecoder.Decode("", 58453)] = KeyTableBase.TertiaryKeyP;
		ValueTable[StringDecoder.Decode("", 63577)] = KeyTableBase.TertiaryKeyQ;
		ValueTable[StringDecoder.Decode("", 60654)] = KeyTableBase.TertiaryKeyR;
		ValueTable[StringDecoder.Decode("", 58668)] = KeyTableBase.TertiaryKeyS;
		ValueTable[StringDecoder.Decode("", 63656)] = KeyTableBase.TertiaryKeyT;

		TextTable[KeyTableBase.TertiaryKeyP] = StringDecoder.Decode("", 58453);
		TextTable[KeyTableBase.TertiaryKeyQ] = StringDecoder.Decode("", 63577);
		TextTable[KeyTableBase.TertiaryKeyR] = StringDecoder.Decode("", 60654);
		TextTable[KeyTableBase.TertiaryKeyS] = StringDecoder.Decode("", 58668);
		TextTable[KeyTableBase.TertiaryKeyT] = StringDecoder.Decode("", 63656);
	}

	public static CurveKeySet GetCurveKeySet(EncodedString key)
	{
		return (CurveKeySet)HandlerMap[key];
	}
}
