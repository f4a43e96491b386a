using System.Collections.Generic;
using Torsavex.Licensing;

/// <summary>
/// Holds the licenses read from a license document.
/// </summary>
internal interface ILicenseContainer
{
    IEnumerable<ILicense> AllLicenses { get; }
}
