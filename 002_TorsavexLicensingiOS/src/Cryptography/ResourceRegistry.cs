using System.Collections;

internal sealed class ResourceRegistry {
    internal static readonly IDictionary PrimaryTable;
    internal static readonly IDictionary SecondaryTable;
    internal static readonly IDictionary TertiaryTable;
    private ResourceRegistry() {
    }
    static ResourceRegistry() {
        BigNumber modulus = null;
        CompositeKey key = null;
        Binding binding = null;
        PrimaryTable = TableFactory.bz();
        SecondaryTable = TableFactory.bz();
        TertiaryTable = TableFactory.bz();

        BigNumber first = new BigNumber(LiteralDecoder.DecodeLiteral("", 59840));
        modulus = new BigNumber(LiteralDecoder.DecodeLiteral("", 57911));
        key = new CompositeKey(first, new BigNumber(LiteralDecoder.DecodeLiteral("", 60266)), new BigNumber(LiteralDecoder.DecodeLiteral("", 57352)));
        binding = new Binding((BindingBase)key, key.ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber.sbanjlwlrsqohhsrqxxuwddancdymw, new BigNumber(LiteralDecoder.DecodeLiteral("", 59726)), false), modulus);
        SecondaryTable[(object)StringTable3.Item15] = (object)binding;

        BigNumber second = new BigNumber(LiteralDecoder.DecodeLiteral("", 59840));
        modulus = new BigNumber(LiteralDecoder.DecodeLiteral("", 57911));
        key = new CompositeKey(second, new BigNumber(LiteralDecoder.DecodeLiteral("", 60266)), new BigNumber(LiteralDecoder.DecodeLiteral("", 57352)));
        binding = new Binding((BindingBase)key, key.ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber.sbanjlwlrsqohhsrqxxuwddancdymw, new BigNumber(LiteralDecoder.DecodeLiteral("", 59726)), false), modulus);
        SecondaryTable[(object)StringTable3.Item18] = (object)binding;

        BigNumber third = new BigNumber(LiteralDecoder.DecodeLiteral("", 59219));
        modulus = new BigNumber(LiteralDecoder.DecodeLiteral("", 58521));
        key = new CompositeKey(third, new BigNumber(LiteralDecoder.DecodeLiteral("", 60494)), new BigNumber(LiteralDecoder.DecodeLiteral("", 58353)));
        binding = new Binding((BindingBase)key, key.ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber.sbanjlwlrsqohhsrqxxuwddancdymw, new BigNumber(LiteralDecoder.DecodeLiteral("", 61705)), false), modulus);
        SecondaryTable[(object)StringTable3.Item16] = (object)binding;

        BigNumber fourth = new BigNumber(LiteralDecoder.DecodeLiteral("", 59054));
        modulus = new BigNumber(LiteralDecoder.DecodeLiteral("", 62901));
        key = new CompositeKey(fourth, new BigNumber(LiteralDecoder.DecodeLiteral("", 61966)), new BigNumber(LiteralDecoder.DecodeLiteral("", 62110)));
        binding = new Binding((BindingBase)key, key.ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber.sbanjlwlrsqohhsrqxxuwddancdxmw, new BigNumber(LiteralDecoder.DecodeLiteral("", 62355)), false), modulus);
        SecondaryTable[(object)StringTable3.Item19] = (object)binding;

        BigNumber fifth = new BigNumber(LiteralDecoder.DecodeLiteral("", 59054));
        modulus = new BigNumber(LiteralDecoder.DecodeLiteral("", 62901));
        key = new CompositeKey(fifth, new BigNumber(LiteralDecoder.DecodeLiteral("", 61966)), new BigNumber(LiteralDecoder.DecodeLiteral("", 62110)));
        binding = new Binding((BindingBase)key, key.ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber.sbanjlwlrsqohhsrqxxuwddancdxmw, new BigNumber(LiteralDecoder.DecodeLiteral("", 62355)), false), modulus);
        SecondaryTable[(object)StringTable3.Item17] = (object)binding;

        PrimaryTable[(object)LiteralDecoder.DecodeLiteral("", 61972)] = (object)StringTable3.Item15;
        PrimaryTable[(object)LiteralDecoder.DecodeLiteral("", 63088)] = (object)StringTable3.Item16;
        PrimaryTable[(object)LiteralDecoder.DecodeLiteral("", 63728)] = (object)StringTable3.Item17;
        PrimaryTable[(object)LiteralDecoder.DecodeLiteral("", 58010)] = (object)StringTable3.Item18;
        PrimaryTable[(object)LiteralDecoder.DecodeLiteral("", 63428)] = (object)StringTable3.Item19;

        TertiaryTable[(object)StringTable3.Item15] = (object)LiteralDecoder.DecodeLiteral("", 61972);
        TertiaryTable[(object)StringTable3.Item16] = (object)LiteralDecoder.DecodeLiteral("", 63088);
        TertiaryTable[(object)StringTable3.Item17] = (object)LiteralDecoder.DecodeLiteral("", 63728);
        TertiaryTable[(object)StringTable3.Item18] = (object)LiteralDecoder.DecodeLiteral("", 58010);
        TertiaryTable[(object)StringTable3.Item19] = (object)LiteralDecoder.DecodeLiteral("", 63428);
    }
    public static Binding GetBinding(LookupKey lookupKey) {
        return (Binding)SecondaryTable[(object)lookupKey];
    }
}
