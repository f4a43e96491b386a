/*
 * Turns a restriction name into a new restriction object, building the five built-in kinds itself
 * and passing any other name to the derived class.
 */
using Torsavex.Licensing;

internal abstract class RestrictionFactoryBase : IRestrictionFactory
{
	public virtual Restriction CreateRestriction(string type)
	{
		Restriction r = null;
		// Names must match exactly, including case.
		if (type == "BetaRestriction")
		{
			r = new BetaRestriction();
		}
		else if (type == "DomainRestriction")
		{
			r = new DomainRestriction();
		}
		else if (type == "HardwareRestriction")
		{
			r = new HardwareRestriction();
		}
		else if (type == "TrialRestriction")
		{
			r = new TrialRestriction();
		}
		else if (type == "UsageRestriction")
		{
			r = new UsageRestriction();
		}
		else
		{
			// Any other name, null included, goes to the subclass, and its result is returned
			// unchanged.
			r = this.CreateRestrictionFromEvent(type);
		}
		return r;
	}
	public abstract Restriction CreateRestrictionFromEvent(string type);
}
