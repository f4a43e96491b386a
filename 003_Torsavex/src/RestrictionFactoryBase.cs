using System;
using Torsavex.Licensing;

/// <summary>
/// Defines a simple factory for restrictions.
/// </summary>
abstract class RestrictionFactoryBase : IRestrictionFactory
{
    /// <summary>
    /// Creates the restriction.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public virtual Restriction CreateRestriction(String type)
    {
        // Matching uses the simple class name, which is the same string each built-in restriction
        // returns from Name, and the comparison is case-sensitive. Any other name, null included,
        // goes to CreateCustomRestriction, so subclasses decide what an unknown type yields.
        Restriction restriction = null;

        // Find the right class
        if (type == typeof(BetaRestriction).Name)
        {
            restriction = new BetaRestriction();
        }
        else if (type == typeof(DomainRestriction).Name)
        {
            restriction = new DomainRestriction();
        }
        else if (type == typeof(HardwareRestriction).Name)
        {
            restriction = new HardwareRestriction();
        }
        else if (type == typeof(TrialRestriction).Name)
        {
            restriction = new TrialRestriction();
        }
        else if (type == typeof(UsageRestriction).Name)
        {
            restriction = new UsageRestriction();
        }

        else
        {
            // Whatever the custom factory returns, null included, is passed back unchanged.
            restriction = CreateCustomRestriction(type);
        }

        return restriction;
    }

    /// <summary>
    /// Creates the custom restriction, for the specified type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public abstract Restriction CreateCustomRestriction(String type);
}
