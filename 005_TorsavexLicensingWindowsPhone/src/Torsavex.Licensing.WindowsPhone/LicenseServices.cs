using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The services restrictions ask for (environment, network and system information); the library registers its
	/// own when it starts.
	/// </summary>
	public sealed class LicenseServices : IServiceProvider
	{
		public static readonly LicenseServices Current = new LicenseServices();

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
		/// The context licenses are validated in; by default it serves the services registered here.
		/// </summary>
		public ILicenseContext LicenseContext
		{
			get
			{
				lock (services)
				{
					return licenseContext ?? (licenseContext = new ServicesContext(this));
				}
			}
			set
			{
				lock (services)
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

			lock (services)
			{
				services[serviceType] = service;
			}
		}

		public object GetService(Type serviceType)
		{
			lock (services)
			{
				object service;
				return services.TryGetValue(serviceType, out service) ? service : null;
			}
		}

		private sealed class ServicesContext : ILicenseContext
		{
			private readonly LicenseServices owner;

			public ServicesContext(LicenseServices owner)
			{
				this.owner = owner;
			}

			public string ContextName
			{
				get { return "LicenseServices"; }
			}

			public object GetService(Type serviceType)
			{
				return owner.GetService(serviceType);
			}
		}
	}

	/// <summary>
	/// The result of validating one license.
	/// </summary>
	public class LicenseValidationResult
	{
		private readonly string licenseId;

		public LicenseValidationResult(string licenseId)
		{
			if (licenseId == null)
				throw new ArgumentNullException("licenseId");

			this.licenseId = licenseId;
			Restriction = string.Empty;
		}

		public string LicenseId
		{
			get { return licenseId; }
		}

		/// <summary>The name of the restriction that failed, if any.</summary>
		public string Restriction { get; set; }

		public LicenseStatus Status { get; set; }
	}
}
