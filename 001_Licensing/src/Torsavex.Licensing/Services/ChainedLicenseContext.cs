using System;
using Torsavex.Licensing;

/// <summary>
/// The default license context: it serves the services registered with <see cref="LicenseServices"/>.
/// </summary>
internal sealed class ChainedLicenseContext : ILicenseContext
{
	public string ContextName
	{
		get { return "Torsavex.Licensing"; }
	}

	public object GetService(Type serviceType)
	{
		return LicenseServices.Current.GetService(serviceType);
	}
}
