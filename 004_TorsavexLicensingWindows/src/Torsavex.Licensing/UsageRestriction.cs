using System;

namespace Torsavex.Licensing {

    /// <summary>
    /// Provides capability to restrict the license usage to a certain type of usage.
    /// </summary>
    public class UsageRestriction : Restriction {

        /// <summary>
        /// Gets or sets the type of usage that the restriction will check the license for.
        /// </summary>
        public string Usage { get; set; }

        /// <summary>
        /// Gets the human-readable name of the restriction.
        /// </summary>
        /// <returns>The name of the restriction.</returns>
        public override string Name {
            get { return "UsageRestriction"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the software is allowed
        /// to run in a virtual environment.
        /// </summary>
        public bool? CanRunInVirtualEnvironment { get; set; }

        /// <summary>
        /// Runs a validation with the restriction.
        /// </summary>
        /// <param name="context">Context of the license</param>
        /// <param name="type">The type to validate with the license.</param>
        /// <param name="instance">Instance of the type to validate with the license.</param>
        /// <returns>Interger value indicating whether the validation has succeeded or not.</returns>
        public override Torsavex.Licensing.ValidationResult Validate(ILicenseContext context, Type type, object instance) {
            if (context == null)
                throw new ArgumentNullException("context");
            var environment = (IEnvironmentInformation) context.GetService(typeof(IEnvironmentInformation));
            var env = environment;
            if (env == null)
                throw new InvalidOperationException("Environment information not found.");

            var usage = Usage;
            if (!String.IsNullOrEmpty(usage)) {
                if (env.GetLicenseUsageMode(context) != usage)
                    return ValidationResult.NotPassed;
            }

            if (CanRunInVirtualEnvironment != null && !CanRunInVirtualEnvironment.Value && env.IsVirtualEnvironment)
                return ValidationResult.NotPassed;

            return base.Validate(context, type, instance);
        }

    }


}
