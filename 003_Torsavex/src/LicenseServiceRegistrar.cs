/*
 * Adds this application's environment, network and system information providers to the current
 * licensing service container.
 */
using Torsavex.Licensing;

internal sealed class LicenseServiceRegistrar
{
    public static void RegisterServices()
    {
        LicenseServices services = LicenseServices.Current;
        services.AddService(typeof(IEnvironmentInformation), EnvironmentInformation.Instance);
        services.AddService(typeof(INetworkInformation), NetworkInformation.Instance);
        // Unlike the other two providers, which are shared static instances, SystemInformation is
        // created anew on each call.
        services.AddService(typeof(ISystemInformation), new SystemInformation());
    }
}
