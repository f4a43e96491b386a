namespace Torsavex.Licensing
{
    using System;
    using System.Security;

    /// <summary>
    /// Defines a license restriction upon domain level
    /// </summary>
    public class DomainRestriction : Restriction
    {
        String domain;
        String role;

        /// <summary>
        /// Gets the name of this restriction.
        /// </summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return typeof(DomainRestriction).Name; }
        }

        /// <summary>
        /// Gets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public String Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>The role.</value>
        public String Role
        {
            get { return role; }
            set { role = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainRestriction"/> class.
        /// </summary>
        public DomainRestriction()
        {
            domain = string.Empty;
            role = string.Empty;
        }

        /// <summary>
        /// Validates based on the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public override ValidationResult Validate(ILicenseContext context, Type type, Object instance)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The network service must come from the context. If it is missing, this throws
            // instead of returning NotPassed, so a bad context is kept apart from a failed check.
            INetworkInformation network = (INetworkInformation)context.GetService(typeof(INetworkInformation));

            if (network == null)
            {
                throw new InvalidOperationException("Unable to retrieve network service");
            }

            // Checking domain
            foreach (String entry in network.NetworkDomains)
            {
                // A null or empty domain skips the check. Otherwise every reported domain must
                // equal it, ignoring case, and the first one that differs fails. When no domains
                // are reported, the check passes.
                if (!string.IsNullOrEmpty(domain))
                {
                    if (!string.Equals(domain, entry, StringComparison.OrdinalIgnoreCase))
                    {
                        return ValidationResult.NotPassed;
                    }
                }
            }

            // The base validation runs only once the domain check has passed, so its result
            // decides the outcome.
            return base.Validate(context, type, instance);
        }
    }
}
