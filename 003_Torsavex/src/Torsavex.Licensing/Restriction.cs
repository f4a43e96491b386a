namespace Torsavex.Licensing
{
    using System;

    /// <summary>
    /// Defines an interface for a restriction this license can have.
    /// </summary>
    public abstract class Restriction
    {
        string id;
        DateTime? expireDate;

        /// <summary>
        /// Gets the name of the restriction.
        /// </summary>
        /// <value>The name.</value>
        public abstract String Name
        {
            get;
        }

        /// <summary>
        /// Gets or sets a free text describing this instance.
        /// </summary>
        /// <value>The free text.</value>
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }


        /// <summary>
        /// Gets or sets the expire date of this instance.
        /// </summary>
        /// <value>The expire date.</value>
        public DateTime? ExpireDate
        {
            get
            {
                return expireDate;
            }
            set
            {
                expireDate = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Restriction"/> class.
        /// </summary>
        protected Restriction()
        {
            id = string.Empty;
        }

        /// <summary>
        /// Validates based on the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
		public virtual ValidationResult Validate(ILicenseContext context, Type type, Object instance)
		{
			if (expireDate != null)
			{
				string key = ((IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation))).ApplicationName + this.Id;
				if (key == null)
				{
					key = String.Empty;
				}

				try
				{
					UsageTracker time = new UsageTracker(key);
					if (time.IsTampered || time.IsExpired)
					{
						return ValidationResult.Expired;
					}

					if (expireDate.Value < time.TrialUsageDate)
					{
						return ValidationResult.Expired;
					}
				}
				catch (System.IO.IOException)
				{
					return ValidationResult.Expired;
				}
			}

			return ValidationResult.Valid;
		}
    }
}
