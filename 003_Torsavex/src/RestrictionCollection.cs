/// <summary>
/// Holds restrictions keyed by their runtime type, so at most one restriction per concrete class
/// can be added and a second of the same type throws. A derived class is not found under its base
/// type. FindByType returns null instead of throwing when the type is absent or no lookup
/// dictionary exists yet.
/// </summary>
internal sealed class RestrictionCollection
    : System.Collections.ObjectModel.KeyedCollection<System.Type, Torsavex.Licensing.Restriction>
{
    public Torsavex.Licensing.Restriction FindByType(System.Type key)
    {
        var dictionary = base.Dictionary;

        if (dictionary != null)
        {
            Torsavex.Licensing.Restriction value;
            if (base.Dictionary.TryGetValue(key, out value))
            {
                return value;
            }
        }

        return null;
    }

    protected override System.Type GetKeyForItem(Torsavex.Licensing.Restriction item)
    {
        return item.GetType();
    }
}
