using System.Collections;

internal sealed class ProviderCatalog
{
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

        EvaluatorRegistry[KeyConstants.KeyText15] = CreateEvaluator(47654, 47544, 47433, 47607, BigNumber.One, 47167);
        EvaluatorRegistry[KeyConstants.KeyText18] = CreateEvaluator(47654, 47544, 47433, 47607, BigNumber.One, 47167);
        EvaluatorRegistry[KeyConstants.KeyText16] = CreateEvaluator(17418, 47982, 47920, 48092, BigNumber.One, 47810);
        EvaluatorRegistry[KeyConstants.KeyText19] = CreateEvaluator(47402, 47246, 47184, 47356, BigNumber.Zero, 47764);
        EvaluatorRegistry[KeyConstants.KeyText17] = CreateEvaluator(47402, 47246, 47184, 47356, BigNumber.Zero, 47764);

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

    private static EcPoint CreateEvaluator(int firstId, int secondId, int thirdId, int orderId, BigNumber selector, int pointId)
    {
        BigNumber first = new BigNumber(StringResources.LookupString(firstId));
        BigNumber order = new BigNumber(StringResources.LookupString(orderId));
        Binding binding = new Binding(first, new BigNumber(StringResources.LookupString(secondId)), new BigNumber(StringResources.LookupString(thirdId)));
        return new EcPoint(binding, binding.CreatePoint(selector, new BigNumber(StringResources.LookupString(pointId)), false), order);
    }

    public static EcPoint GetEvaluator(EncodedText key)
    {
        return (EcPoint)EvaluatorRegistry[key];
    }
}
