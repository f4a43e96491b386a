/*
 * Base for all restrictions: an Id, an optional expiry date, and a Validate that returns Valid
 * unless the expiry check fails.
 */
using System;
using System.IO;

namespace Torsavex.Licensing
{
	public abstract class Restriction
	{
		private string _id;
		private DateTime? _expireDate;

		protected Restriction()
		{
			_id = string.Empty;
		}

		public abstract string Name { get; }

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public DateTime? ExpireDate
		{
			get { return _expireDate; }
			set { _expireDate = value; }
		}

		public virtual ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (_expireDate.HasValue)
			{
				// The trial state is keyed by the application name joined with Id.
				string s = ((IEnvironmentInformation) context.GetService(typeof (IEnvironmentInformation))).ApplicationName +
				           Id ?? string.Empty;

				try
				{
					var e = new TrialState(s);

					if (e.HasError || e.IsRolledBack)
						return ValidationResult.Expired;

					// Expiry is judged against the trial state's MaxSeenTime rather than the
					// current clock.
					if (_expireDate.Value < e.MaxSeenTime)
						return ValidationResult.Expired;
				}
				catch (IOException)
				{
					// If the trial state cannot be read, the system clock is the fallback.
					if (_expireDate.Value < DateTime.Now)
						return ValidationResult.Expired;
				}
			}

			return ValidationResult.Valid;
		}
	}
}
