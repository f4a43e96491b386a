using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The services that restrictions ask for; the library registers its own when it starts.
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
						licenseContext = new LicenseContext2();
					return licenseContext;
				}
			}
			set
			{
				lock (syncRoot)
					licenseContext = value;
			}
		}

		public void AddService(Type serviceType, object service)
		{
			if (serviceType == null)
				throw new ArgumentNullException("serviceType");
			if (service == null)
				throw new ArgumentNullException("service");

			services[serviceType] = service;
		}

		public object GetService(Type serviceType)
		{
			object service;
			return services.TryGetValue(serviceType, out service) ? service : null;
		}
	}
}
