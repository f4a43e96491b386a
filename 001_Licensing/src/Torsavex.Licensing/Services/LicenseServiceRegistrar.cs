using Torsavex.Licensing;

/// <summary>
/// Registers the library's own services.
/// </summary>
internal static class LicenseServiceRegistrar
{
	public static void RegisterServices()
	{
		LicenseServices services = LicenseServices.Current;
		services.AddService(typeof(IEnvironmentInformation), new EnvironmentInformation());
		services.AddService(typeof(INetworkInformation), new NetworkInformation());
		services.AddService(typeof(ISystemInformation), new SystemInformation());
	}
}
