using System.Collections;

internal sealed class ECGost3410NamedCurves {
    internal static readonly IDictionary ObjectIds;
    internal static readonly IDictionary Parameters;
    internal static readonly IDictionary Names;
    private ECGost3410NamedCurves() {
    }
    static ECGost3410NamedCurves() {
        BigInteger order = null;
        FpCurve curve = null;
        ECDomainParameters domainParameters = null;
        ObjectIds = new Hashtable();
        Parameters = new Hashtable();
        Names = new Hashtable();

        BigInteger first = new BigInteger(LiteralDecoder.DecodeLiteral("", 59840));
        order = new BigInteger(LiteralDecoder.DecodeLiteral("", 57911));
        curve = new FpCurve(first, new BigInteger(LiteralDecoder.DecodeLiteral("", 60266)), new BigInteger(LiteralDecoder.DecodeLiteral("", 57352)));
        domainParameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 59726))), order);
        Parameters[CryptoProObjectIdentifiers.Item15] = domainParameters;

        BigInteger second = new BigInteger(LiteralDecoder.DecodeLiteral("", 59840));
        order = new BigInteger(LiteralDecoder.DecodeLiteral("", 57911));
        curve = new FpCurve(second, new BigInteger(LiteralDecoder.DecodeLiteral("", 60266)), new BigInteger(LiteralDecoder.DecodeLiteral("", 57352)));
        domainParameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 59726))), order);
        Parameters[CryptoProObjectIdentifiers.Item18] = domainParameters;

        BigInteger third = new BigInteger(LiteralDecoder.DecodeLiteral("", 59219));
        order = new BigInteger(LiteralDecoder.DecodeLiteral("", 58521));
        curve = new FpCurve(third, new BigInteger(LiteralDecoder.DecodeLiteral("", 60494)), new BigInteger(LiteralDecoder.DecodeLiteral("", 58353)));
        domainParameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.One, new BigInteger(LiteralDecoder.DecodeLiteral("", 61705))), order);
        Parameters[CryptoProObjectIdentifiers.Item16] = domainParameters;

        BigInteger fourth = new BigInteger(LiteralDecoder.DecodeLiteral("", 59054));
        order = new BigInteger(LiteralDecoder.DecodeLiteral("", 62901));
        curve = new FpCurve(fourth, new BigInteger(LiteralDecoder.DecodeLiteral("", 61966)), new BigInteger(LiteralDecoder.DecodeLiteral("", 62110)));
        domainParameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(LiteralDecoder.DecodeLiteral("", 62355))), order);
        Parameters[CryptoProObjectIdentifiers.Item19] = domainParameters;

        BigInteger fifth = new BigInteger(LiteralDecoder.DecodeLiteral("", 59054));
        order = new BigInteger(LiteralDecoder.DecodeLiteral("", 62901));
        curve = new FpCurve(fifth, new BigInteger(LiteralDecoder.DecodeLiteral("", 61966)), new BigInteger(LiteralDecoder.DecodeLiteral("", 62110)));
        domainParameters = new ECDomainParameters(curve, curve.CreatePoint(BigInteger.Zero, new BigInteger(LiteralDecoder.DecodeLiteral("", 62355))), order);
        Parameters[CryptoProObjectIdentifiers.Item17] = domainParameters;

        ObjectIds[LiteralDecoder.DecodeLiteral("", 61972)] = CryptoProObjectIdentifiers.Item15;
        ObjectIds[LiteralDecoder.DecodeLiteral("", 63088)] = CryptoProObjectIdentifiers.Item16;
        ObjectIds[LiteralDecoder.DecodeLiteral("", 63728)] = CryptoProObjectIdentifiers.Item17;
        ObjectIds[LiteralDecoder.DecodeLiteral("", 58010)] = CryptoProObjectIdentifiers.Item18;
        ObjectIds[LiteralDecoder.DecodeLiteral("", 63428)] = CryptoProObjectIdentifiers.Item19;

        Names[CryptoProObjectIdentifiers.Item15] = LiteralDecoder.DecodeLiteral("", 61972);
        Names[CryptoProObjectIdentifiers.Item16] = LiteralDecoder.DecodeLiteral("", 63088);
        Names[CryptoProObjectIdentifiers.Item17] = LiteralDecoder.DecodeLiteral("", 63728);
        Names[CryptoProObjectIdentifiers.Item18] = LiteralDecoder.DecodeLiteral("", 58010);
        Names[CryptoProObjectIdentifiers.Item19] = LiteralDecoder.DecodeLiteral("", 63428);
    }
    public static ECDomainParameters GetByOid(DerObjectIdentifier oid) {
        return (ECDomainParameters)Parameters[oid];
    }
}
