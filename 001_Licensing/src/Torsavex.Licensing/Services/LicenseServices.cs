using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The services that restrictions ask for (environment, network and system information), and the
	/// license context that serves them. The library registers its own services when it starts
	/// (each part's LicenseServiceRegistrar; the context is each part's ChainedLicenseContext).
	/// </summary>
	public sealed class LicenseServices : IServiceProvider
	{
		public static readonly LicenseServices Current = new LicenseServices();

		private static readonly object SyncRoot = new object();
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		private ILicenseContext licenseContext;

		static LicenseServices()
		{
			LicenseServiceRegistrar.RegisterServices();
		}

		private LicenseServices()
		{
		}

		/// <summary>
		/// Gets or sets the context that licenses are validated in.
		/// </summary>
		public ILicenseContext LicenseContext
		{
			get
			{
				lock (SyncRoot)
				{
					return licenseContext ?? (licenseContext = new ChainedLicenseContext());
				}
			}
			set
			{
				lock (SyncRoot)
				{
					licenseContext = value;
				}
			}
		}

		/// <summary>
		/// Adds a service, or replaces the service of the same type.
		/// </summary>
		public void AddService(Type serviceType, object service)
		{
			if (serviceType == null)
				throw new ArgumentNullException("serviceType");
			if (service == null)
				throw new ArgumentNullException("service");

			lock (SyncRoot)
			{
				services[serviceType] = service;
			}
		}

		public object GetService(Type serviceType)
		{
			lock (SyncRoot)
			{
				object service;
				return services.TryGetValue(serviceType, out service) ? service : null;
			}
		}
	}
}
