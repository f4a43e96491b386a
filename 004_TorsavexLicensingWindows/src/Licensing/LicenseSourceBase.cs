using System.Collections.Generic;
using Torsavex.Licensing;

/// <summary>
/// A source of parsed licenses.
/// </summary>
internal interface LicenseSourceBase
{
	IEnumerable<ILicense> Licenses { get; }
}
