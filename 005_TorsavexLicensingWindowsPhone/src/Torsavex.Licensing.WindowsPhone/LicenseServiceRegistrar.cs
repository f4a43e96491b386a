/*
 * Registers each platform provider's shared instance under its interface in the current license
 * service collection.
 */
using Torsavex.Licensing;

internal sealed class LicenseServiceRegistrar
{
	public static void RegisterServices()
	{
		Torsavex.Licensing.LicenseServices services;
		services = Torsavex.Licensing.LicenseServices.Current;
		// Reading each Instance field runs that class's static constructor first if it has not
		// already run.
		services.AddService(typeof(Torsavex.Licensing.IEnvironmentInformation), EnvironmentInformation.Instance);
		services.AddService(typeof(Torsavex.Licensing.ISystemInformation), WindowsSystemInformation.Instance);
		services.AddService(typeof(Torsavex.Licensing.INetworkInformation), NetworkInformationProvider.Instance);
	}
}
