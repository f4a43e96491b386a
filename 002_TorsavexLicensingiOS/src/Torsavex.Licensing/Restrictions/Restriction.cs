using System;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Restriction.
	/// </summary>
	public abstract class Restriction
	{
		/// <summary>
		/// Restriction identifier.
		/// </summary>
		public string Id
		{
			get;
			set;
		}

		/// <summary>
		/// Optional expiration date.
		/// </summary>
		public DateTime? ExpireDate
		{
			get;
			set;
		}

		/// <summary>
		/// Restriction name.
		/// </summary>
		public abstract string Name
		{
			get;
		}

		/// <summary>
		/// Creates a new restriction.
		/// </summary>
		protected Restriction()
		{
			Id = string.Empty;
		}

		/// <summary>
		/// Validates this restriction.
		/// </summary>
		/// <returns>The validation result.</returns>
		/// <param name="context">Licensing context.</param>
		/// <param name="type">Type to test against.</param>
		/// <param name="instance">Optional instance.</param>
		public virtual ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (ExpireDate != null)
			{
				string applicationName = ((IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation))).ApplicationName;
				string keyName = applicationName + Name + Id;

				try
				{
					TrialStore data = new TrialStore(keyName);

					if (data.IsClockTampered)
					{
						return ValidationResult.Expired;
					}

					if (ExpireDate.Value < data.LastRunTime)
					{
						return ValidationResult.Expired;
					}
				}
				catch (IOException)
				{
				}
			}

			return ValidationResult.Valid;
		}
	}
}
