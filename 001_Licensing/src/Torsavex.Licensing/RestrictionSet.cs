using System;
using System.Collections.ObjectModel;
using Torsavex.Licensing;

/// <summary>
/// The restrictions of a license, at most one of each type.
/// </summary>
internal sealed class RestrictionSet : KeyedCollection<Type, Restriction>
{
	public Restriction Find(Type type)
	{
		Restriction restriction;
		return Dictionary != null && Dictionary.TryGetValue(type, out restriction) ? restriction : null;
	}

	protected override Type GetKeyForItem(Restriction item)
	{
		return item.GetType();
	}
}
