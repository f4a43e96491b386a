/*
 * Fills three lookup tables once, in the static constructor: names to keys, keys back to names,
 * and keys to prime-field elliptic-curve domain parameters, which GetEvaluator reads.
 * CreateEvaluator builds each domain from decimal strings fetched from StringResources by id. A
 * missing id or a non-numeric string therefore makes type initialization fail.
 */
using System.Collections;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;

internal sealed class ProviderCatalog
{
    /// <summary>
    /// Maps names to keys; SettingsRegistry below holds the same five pairs reversed.
    /// </summary>
    internal static readonly IDictionary PrimaryRegistry;
    internal static readonly IDictionary EvaluatorRegistry;
    internal static readonly IDictionary SettingsRegistry;

    private ProviderCatalog()
    {
    }

    static ProviderCatalog()
    {
        PrimaryRegistry = CollectionFactory.CreateDictionary();
        EvaluatorRegistry = CollectionFactory.CreateDictionary();
        SettingsRegistry = CollectionFactory.CreateDictionary();

        // Arguments repeat in pairs, so two pairs of keys each map to separate but equal parameter
        // objects; the fifth argument is the base point's x coordinate.
        EvaluatorRegistry[KeyConstants.KeyText15] = CreateEvaluator(47654, 47544, 47433, 47607, BigInteger.One, 47167);
        EvaluatorRegistry[KeyConstants.KeyText18] = CreateEvaluator(47654, 47544, 47433, 47607, BigInteger.One, 47167);
        EvaluatorRegistry[KeyConstants.KeyText16] = CreateEvaluator(17418, 47982, 47920, 48092, BigInteger.One, 47810);
        EvaluatorRegistry[KeyConstants.KeyText19] = CreateEvaluator(47402, 47246, 47184, 47356, BigInteger.Zero, 47764);
        EvaluatorRegistry[KeyConstants.KeyText17] = CreateEvaluator(47402, 47246, 47184, 47356, BigInteger.Zero, 47764);

        PrimaryRegistry[StringResources.LookupString(47194)] = KeyConstants.KeyText15;
        PrimaryRegistry[StringResources.LookupString(47445)] = KeyConstants.KeyText16;
        PrimaryRegistry[StringResources.LookupString(17491)] = KeyConstants.KeyText17;
        PrimaryRegistry[StringResources.LookupString(17448)] = KeyConstants.KeyText18;
        PrimaryRegistry[StringResources.LookupString(49089)] = KeyConstants.KeyText19;

        SettingsRegistry[KeyConstants.KeyText15] = StringResources.LookupString(47194);
        SettingsRegistry[KeyConstants.KeyText16] = StringResources.LookupString(47445);
        SettingsRegistry[KeyConstants.KeyText17] = StringResources.LookupString(17491);
        SettingsRegistry[KeyConstants.KeyText18] = StringResources.LookupString(17448);
        SettingsRegistry[KeyConstants.KeyText19] = StringResources.LookupString(49089);
    }

    /// <summary>
    /// The ids give, in order, the field prime, the curve coefficients a and b, the group order,
    /// and the base point's y coordinate; x comes from selector.
    /// </summary>
    private static ECDomainParameters CreateEvaluator(int firstId, int secondId, int thirdId, int orderId, BigInteger selector, int pointId)
    {
        BigInteger first = new BigInteger(StringResources.LookupString(firstId));
        BigInteger order = new BigInteger(StringResources.LookupString(orderId));
        FpCurve curve = new FpCurve(first, new BigInteger(StringResources.LookupString(secondId)), new BigInteger(StringResources.LookupString(thirdId)));
        return new ECDomainParameters(curve, curve.CreatePoint(selector, new BigInteger(StringResources.LookupString(pointId))), order);
    }

    /// <summary>
    /// Only keys registered in the static constructor have entries.
    /// </summary>
    public static ECDomainParameters GetEvaluator(EncodedText key)
    {
        return (ECDomainParameters)EvaluatorRegistry[key];
    }
}
