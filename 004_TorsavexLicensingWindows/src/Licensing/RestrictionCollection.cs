using System.Collections.ObjectModel;

internal sealed class RestrictionCollection:	KeyedCollection<System.Type,Torsavex.Licensing.Restriction>
{
	public	Torsavex.Licensing.Restriction FindByType(System.Type	type)
	{
		if(base.Dictionary!=null)
		{
			Torsavex.Licensing.Restriction	restriction;
			if(base.Dictionary.TryGetValue(type,out	restriction))
			{
				return	restriction;
			}
		}
		return	null;
	}
	protected	override	System.Type	GetKeyForItem(Torsavex.Licensing.Restriction	item)
	{
		return	item.GetType();
	}
}
