/// <summary>
/// Registers the library's own environment, network and system information services.
/// </summary>
internal static class LicenseServiceRegistrar
{
	public static void RegisterServices()
	{
		Torsavex.Licensing.LicenseServices services = Torsavex.Licensing.LicenseServices.Current;
		services.AddService(typeof(Torsavex.Licensing.IEnvironmentInformation), EnvironmentInformation.Instance);
		services.AddService(typeof(Torsavex.Licensing.INetworkInformation), NetworkInformation.Instance);
		services.AddService(typeof(Torsavex.Licensing.ISystemInformation), new SystemInformation());
	}
}
