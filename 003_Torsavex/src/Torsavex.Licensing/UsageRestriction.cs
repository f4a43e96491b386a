namespace Torsavex.Licensing
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Defines a license restriction upon the usage mode.
    /// </summary>
    public class UsageRestriction : Restriction
    {
        /// <summary>
        /// Gets the name of the restriction.
        /// </summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return typeof(UsageRestriction).Name; }
        }

        /// <summary>
        /// Gets the usage mode that is needed for this restriction.
        /// </summary>
        /// <value>The usage.</value>
        public string Usage { get; set; }

        /// <summary>
        /// Gets or sets a boolean that determines if this restriction can run in a virtual environment.
        /// </summary>
        /// <value>The can run in virtual environment.</value>
        public bool? CanRunInVirtualEnvironment { get; set; }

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

            // The environment service is required. Its absence throws rather than returning
            // NotPassed.
            IEnvironmentInformation environment = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));
            if (environment == null)
            {
                throw new InvalidOperationException("Unable to retrieve environment information");
            }

            var usage = Usage;
            // A null or empty Usage accepts any mode. Otherwise the mode reported for this context
            // must equal it exactly, using case-sensitive ordinal string comparison.
            if (!string.IsNullOrEmpty(usage))
            {
                if (environment.GetLicenseUsageMode(context) != usage )
                {
                    return ValidationResult.NotPassed;
                }
            }
            // A null value means there is no virtual-environment rule, and true also allows
            // everything. Only an explicit false rejects, and then only when IsVirtualEnvironment
            // is true.
            if (CanRunInVirtualEnvironment != null)
            {
                if ((bool)CanRunInVirtualEnvironment == false)
                {
                    if (environment.IsVirtualEnvironment == true)
                    {
                        return ValidationResult.NotPassed;
                    }
                }
            }

            // The base validation is reached only when both the usage check and the
            // virtual-environment check have passed.
            return base.Validate(context, type, instance);
        }
    }
}
