using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Raised when a restriction that is not built in has to be created.
	/// </summary>
	public interface ICreateCustomRestriction
	{
		event EventHandler<CreateCustomRestrictionEventArgs> CreateCustomRestriction;
	}
}
