using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The services that restrictions ask for, and the license context that serves them.
	/// The library registers its own services when it starts.
	/// </summary>
	public sealed class LicenseServices : IServiceProvider
	{
		public static readonly LicenseServices Current = new LicenseServices();

		private static readonly object syncRoot = new object();
		private static ILicenseContext licenseContext;
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		static LicenseServices()
		{
			LicenseServiceRegistrar.RegisterServices();
		}

		private LicenseServices()
		{
		}

		public ILicenseContext LicenseContext
		{
			get
			{
				lock (syncRoot)
				{
					if (licenseContext == null)
						licenseContext = new ChainedLicenseContext();
					return licenseContext;
				}
			}
			set
			{
				lock (syncRoot)
				{
					licenseContext = value;
				}
			}
		}

		public void AddService(Type serviceType, object service)
		{
			if (serviceType == null)
				throw new ArgumentNullException("serviceType");
			if (service == null)
				throw new ArgumentNullException("service");

			lock (syncRoot)
			{
				services[serviceType] = service;
			}
		}

		public object GetService(Type serviceType)
		{
			lock (syncRoot)
			{
				object service;
				return services.TryGetValue(serviceType, out service) ? service : null;
			}
		}
	}
}

/// <summary>
/// The default license context: it serves the services registered with <see cref="Torsavex.Licensing.LicenseServices"/>.
/// </summary>
internal sealed class ChainedLicenseContext : Torsavex.Licensing.ILicenseContext
{
	public string ContextName
	{
		get { return "Torsavex.Licensing"; }
	}

	public object GetService(Type serviceType)
	{
		return Torsavex.Licensing.LicenseServices.Current.GetService(serviceType);
	}
}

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
		services.AddService(typeof(Torsavex.Licensing.ISystemInformation), SystemInformation.Instance);
	}
}
