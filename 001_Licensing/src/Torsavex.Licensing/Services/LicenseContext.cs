using System;
using Torsavex.Licensing;

/// <summary>
/// The default license context: it serves the services of <see cref="LicenseServices"/>.
/// </summary>
internal sealed class LicenseContext : ILicenseContext
{
	private readonly IServiceProvider services;

	public LicenseContext(IServiceProvider services)
	{
		this.services = services;
	}

	public string ContextName
	{
		get { return "Torsavex.Licensing"; }
	}

	public object GetService(Type serviceType)
	{
		return services.GetService(serviceType);
	}
}

/// <summary>
/// Registers the library's own services.
/// </summary>
internal static class LicenseServiceRegistrar
{
	public static void RegisterServices(LicenseServices services)
	{
		services.AddService(typeof(IEnvironmentInformation), new EnvironmentInformation());
		services.AddService(typeof(INetworkInformation), new NetworkInformation());
		services.AddService(typeof(ISystemInformation), new SystemInformation());
	}
}
