namespace Torsavex.Licensing
{
	/// <summary>
	/// Creates a restriction from its type name.
	/// </summary>
	public interface IRestrictionFactory
	{
		Restriction CreateRestriction(string type);
	}
}
