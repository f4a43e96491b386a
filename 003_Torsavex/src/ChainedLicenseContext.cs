using System;
using Torsavex.Licensing;

internal sealed class ChainedLicenseContext : ILicenseContext,
    IServiceProvider
{
    private ILicenseContext innerContext;
    public ChainedLicenseContext()
    {
    }

    public string ContextName
    {
        get
        {
            return StringResources.LookupString(10879);
        }
    }
    public object GetService(Type serviceType)
    {
        object service = LicenseServices.Current.GetService(serviceType);

        if (service != null)
        {
            return service;
        }

        if (innerContext != null)
        {
            return innerContext.GetService(serviceType);
        }

        return null;
    }
}
