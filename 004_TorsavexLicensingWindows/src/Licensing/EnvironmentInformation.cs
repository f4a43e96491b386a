/*
 * Supplies one shared IEnvironmentInformation whose properties return fixed values. The exception
 * is StartupTime, which reports when StartupClock was first initialized. GetLicenseUsageMode picks
 * between two decoded strings by checking IsVirtualEnvironment.
 */
using System;
using Torsavex.Licensing;

internal sealed class
    EnvironmentInformation : IEnvironmentInformation
{
    /// <summary>
    /// LicenseServiceRegistrar registers this shared instance, and the class keeps no state of its
    /// own.
    /// </summary>
    public static readonly EnvironmentInformation
        Instance =
            new EnvironmentInformation ();

    public bool IsVirtualEnvironment {
        get { return false; }
    }

    public bool IsSystemClockRollback {
        get { return false; }
    }

    public string ApplicationName {
        get { return String.Empty; }
    }

    public DateTime StartupTime {
        get { return StartupClock.StartTime; }
    }

    public int InstanceCount {
        get { return 0; }
    }

    public string GetLicenseUsageMode(ILicenseContext context) {
        if (!IsVirtualEnvironment) {
            return StringDecoder.Decrypt ("", 62375);
        }

        return StringDecoder.Decrypt ("", 59107);
    }
}
