using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// A license: its identity, dates, owner, product and what it grants.
	/// </summary>
	public interface ILicense
	{
		string Id { get; set; }
		string Type { get; set; }
		DateTime? IssueDate { get; set; }
		DateTime? ExpireDate { get; set; }
		Licensee Licensee { get; set; }
		Product Product { get; set; }
		ICollection<string> Assemblies { get; }
		ICollection<string> Components { get; }
		ICollection<Feature> Features { get; }
		ICollection<Field> Fields { get; }
		ICollection<Restriction> Restrictions { get; }
	}
}
