using Torsavex.Licensing;
using Torsavex.Licensing.Properties;

/// <summary>
/// Provides methods that can create Restriction instances.
/// </summary>
internal abstract class RestrictionFactoryBase : IRestrictionFactory
{

    /// <summary>
    /// Creates a new Restriction instance with the specified type.
    /// </summary>
    /// <param name="type">The restriction type name.</param>
    /// <returns>The restriction.</returns>
    virtual public Restriction CreateRestriction(string type)
    {
        Restriction restriction = null;

        if(type == Resources.BetaRestrictionName)
            restriction = new BetaRestriction();

        else if(type == Resources.DomainRestrictionName)
            restriction = new DomainRestriction();

        else if(type == Resources.HardwareRestrictionName)
            restriction = new HardwareRestriction();

        else if(type == Resources.TrialRestrictionName)
            restriction = new TrialRestriction();

        else if(type == Resources.UsageRestrictionName)
            restriction = new UsageRestriction();

        else
            restriction = CreateCustomRestriction(type);

        return restriction;
    }

    /// <summary>
    /// Creates a new Restriction type specific to the RestrictionFactory.
    /// </summary>
    /// <param name="type">The restriction type name.</param>
    /// <returns>The restriction.</returns>
    public abstract Restriction CreateCustomRestriction(string type);
}
