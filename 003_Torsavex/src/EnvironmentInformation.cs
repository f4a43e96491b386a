/*
 * Supplies the licensing library with facts about the running environment through one shared
 * instance. Virtual-environment and clock-rollback checks always report false, so the usage mode
 * is always "Native". Application name, instance count and startup time come from
 * InstanceCoordinator, and the first read of any of them starts its cross-instance messaging.
 */
using System.Windows;
using Torsavex.Licensing;

internal sealed class EnvironmentInformation : IEnvironmentInformation
{
    /// <summary>
    /// Created once by the static constructor; the registrar adds this same object as the service.
    /// </summary>
    public static readonly EnvironmentInformation Instance;

    static EnvironmentInformation()
    {
        Instance = new EnvironmentInformation();
    }

    public bool IsVirtualEnvironment
    {
        get
        {
            return (false);
        }
    }

    public bool IsSystemClockRollback
    {
        get
        {
            return (false);
        }
    }

    public string ApplicationName
    {
        get
        {
            return (InstanceCoordinator.ApplicationName);
        }
    }

    public int InstanceCount
    {
        get
        {
            return (InstanceCoordinator.InstanceCount);
        }
    }

    public System.DateTime StartupTime
    {
        get
        {
            return (InstanceCoordinator.LastUpdateTime);
        }
    }

    /// <summary>
    /// The context argument is not used; the result depends only on IsVirtualEnvironment.
    /// </summary>
    public string GetLicenseUsageMode(ILicenseContext context)
    {
        return (this.IsVirtualEnvironment ? "Virtual" : "Native");
    }
}
