/*
 * Registers this assembly's singleton providers for environment, system and network information
 * with the current LicenseServices container, keyed by interface type, so that licensing code can
 * look them up.
 */
using Torsavex.Licensing;

internal sealed class
    LicenseServiceRegistrar
{
    public static void RegisterServices ()
    {
        var services =
            LicenseServices.Current;

        services.AddService (
            typeof (IEnvironmentInformation),
            EnvironmentInformation
            .Instance);

        services.AddService (
            typeof (ISystemInformation),
            HardwareInformation
            .Instance);

        services.AddService (
            typeof (INetworkInformation),
            NetworkInformationProvider
            .Instance);
    }
}
