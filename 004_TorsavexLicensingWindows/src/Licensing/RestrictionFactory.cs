/*
 * Turns a restriction type name into a new instance: the five built-in names are tried in turn by
 * exact, case-sensitive comparison, and any other name goes to the subclass.
 */
using Torsavex.Licensing;

internal abstract class RestrictionFactory : IRestrictionFactory
{
	public abstract Restriction CreateCustomRestriction(string type);

	public virtual Restriction CreateRestriction(string type)
	{
		Restriction restriction = null;

		if (restriction == null)
		{
			if (type == "BetaRestriction")
				restriction = new BetaRestriction();

			if (restriction == null)
			{
				if (type == "DomainRestriction")
					restriction = new DomainRestriction();
			}

			if (restriction == null)
			{
				if (type == "HardwareRestriction")
					restriction = new HardwareRestriction();
			}

			if (restriction == null)
			{
				if (type == "TrialRestriction")
					restriction = new TrialRestriction();
			}

			if (restriction == null)
			{
				if (type == "UsageRestriction")
					restriction = new UsageRestriction();
			}

			// Only reached when no built-in name matched, for example "trialrestriction" in lower
			// case; whatever the subclass returns, null included, is passed back unchanged.
			if (restriction == null)
				restriction = CreateCustomRestriction(type);
		}

		return restriction;
	}
}
