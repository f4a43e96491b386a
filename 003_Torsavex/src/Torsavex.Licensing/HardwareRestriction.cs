namespace Torsavex.Licensing
{
    using System;

    /// <summary>
    /// Defines a license restriction for hardware. It locks a license to a specific pc.
    /// </summary>
    public class HardwareRestriction : Restriction
    {
        String key;
        Byte[] data;


        /// <summary>
        /// Gets the name of the restriction.
        /// </summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return typeof(HardwareRestriction).Name; }
        }

        /// <summary>
        /// Gets the hardware key of this instance.
        /// </summary>
        /// <value>The hardware key.</value>
        public string HardwareKey
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public Byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareRestriction"/> class.
        /// </summary>
        public HardwareRestriction()
        {
            // The key defaults to an empty string and the data to a zero-length array, so neither
            // is null until a caller assigns one.
            key = string.Empty;
            data = new Byte[0];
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

            // The system service is required. Its absence throws rather than returning NotPassed,
            // so a misconfigured context is distinguishable from a key that does not match.
            ISystemInformation system = (ISystemInformation)context.GetService(typeof(ISystemInformation));
            if (system == null)
            {
                throw new InvalidOperationException("Unable to retrieve network service");
            }

            // A new verifier is built from the system service on every call. If it rejects the
            // key, validation fails at once and the base validation is never reached.
            HardwareLicenseVerifier keyDetector = new HardwareLicenseVerifier(system);
            if (!keyDetector.VerifyKey(key))
            {
                return ValidationResult.NotPassed;
            }

            // The base validation runs only for a key the verifier accepted.
            return base.Validate(context, type, instance);
        }
    }
}
