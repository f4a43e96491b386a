/*
 * A registry that maps each service type to one instance, reached through the single Current
 * instance, plus a lazily created license context. The static constructor fills the registry
 * through LicenseServiceRegistrar.
 */
using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
    public sealed class LicenseServices :
        IServiceProvider
    {
        public static readonly LicenseServices Current = new LicenseServices();
        static object syncRoot = new object();
        /// <summary>
        /// Double-checked locking creates a ChainedLicenseContext on first read if none was set.
        /// The backing field is static. Setting null makes the next read create a fresh default.
        /// </summary>
        public ILicenseContext LicenseContext { get { if (licenseContext == null) { lock (syncRoot) { if (licenseContext == null) licenseContext = new ChainedLicenseContext(); } } return licenseContext; } set { lock (syncRoot) { licenseContext = value; } } }
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        static ILicenseContext licenseContext;
        /// <summary>
        /// Static field initializers run before this body, so Current already exists while
        /// RegisterServices runs.
        /// </summary>
        static LicenseServices()
        {
            LicenseServiceRegistrar.RegisterServices();
        }
        private LicenseServices()
        { }
        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
                throw new ArgumentNullException(StringResources.LookupString(12960));
            if (service == null)
                throw new ArgumentNullException(StringResources.LookupString(12980));

            // A second registration for the same type replaces the first instead of throwing.
            if (!services.ContainsKey(serviceType))
                services.Add(serviceType, service);
            else if (services[serviceType] != service)
                services[serviceType] = service;
        }
        /// <summary>
        /// Returns null for an unregistered type. ContainsKey throws ArgumentNullException for a
        /// null type.
        /// </summary>
        public object GetService(Type serviceType) =>
            services.ContainsKey(serviceType) ? services[serviceType] : null;
    }
}
