using System.Collections;

internal sealed class ResourceRegistry {
    internal static readonly IDictionary PrimaryTable;
    internal static readonly IDictionary SecondaryTable;
    internal static readonly IDictionary TertiaryTable;
    private ResourceRegistry() {
    }
    static ResourceRegistry() {
        BigInteger modulus = null;
        FpCurve key = null;
        ECDomainParameters binding = null;
        PrimaryTable = new Hashtable();
        SecondaryTable = new Hashtable();
        TertiaryTable = new Hashtable();

        BigInteger first = new BigInteger(LiteralDecoder.DecodeLiteral("", 59840));
        modulus = new BigInteger(LiteralDecoder.DecodeLiteral("", 57911));
        key = new FpCurve(first, new BigInteger(LiteralDecoder.DecodeLiteral("", 60266)), new BigInteger(LiteralDecoder.DecodeLiteral("", 57352)));
        binding = new ECDomainParameters(key, key.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 59726))), modulus);
        SecondaryTable[(object)StringTable3.Item15] = (object)binding;

        BigInteger second = new BigInteger(LiteralDecoder.DecodeLiteral("", 59840));
        modulus = new BigInteger(LiteralDecoder.DecodeLiteral("", 57911));
        key = new FpCurve(second, new BigInteger(LiteralDecoder.DecodeLiteral("", 60266)), new BigInteger(LiteralDecoder.DecodeLiteral("", 57352)));
        binding = new ECDomainParameters(key, key.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 59726))), modulus);
        SecondaryTable[(object)StringTable3.Item18] = (object)binding;

        BigInteger third = new BigInteger(LiteralDecoder.DecodeLiteral("", 59219));
        modulus = new BigInteger(LiteralDecoder.DecodeLiteral("", 58521));
        key = new FpCurve(third, new BigInteger(LiteralDecoder.DecodeLiteral("", 60494)), new BigInteger(LiteralDecoder.DecodeLiteral("", 58353)));
        binding = new ECDomainParameters(key, key.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 61705))), modulus);
        SecondaryTable[(object)StringTable3.Item16] = (object)binding;

        BigInteger fourth = new BigInteger(LiteralDecoder.DecodeLiteral("", 59054));
        modulus = new BigInteger(LiteralDecoder.DecodeLiteral("", 62901));
        key = new FpCurve(fourth, new BigInteger(LiteralDecoder.DecodeLiteral("", 61966)), new BigInteger(LiteralDecoder.DecodeLiteral("", 62110)));
        binding = new ECDomainParameters(key, key.CreatePoint(BigInteger.Zero, new BigInteger(LiteralDecoder.DecodeLiteral("", 62355))), modulus);
        SecondaryTable[(object)StringTable3.Item19] = (object)binding;

        BigInteger fifth = new BigInteger(LiteralDecoder.DecodeLiteral("", 59054));
        modulus = new BigInteger(LiteralDecoder.DecodeLiteral("", 62901));
        key = new FpCurve(fifth, new BigInteger(LiteralDecoder.DecodeLiteral("", 61966)), new BigInteger(LiteralDecoder.DecodeLiteral("", 62110)));
        binding = new ECDomainParameters(key, key.CreatePoint(BigInteger.Zero, new BigInteger(LiteralDecoder.DecodeLiteral("", 62355))), modulus);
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
    public static ECDomainParameters GetBinding(LookupKey lookupKey) {
        return (ECDomainParameters)SecondaryTable[(object)lookupKey];
    }
}
