using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// A restriction of a license. This part keeps the expiry state of restrictions in <see cref="FileExpiryCache"/>.
	/// </summary>
	public abstract class Restriction
	{
		/// <summary>
		/// The component a license names when it is not given components of its own.
		/// </summary>
		public const string TheLicensing = "Torsavex.Licensing";

		private string id;
		private DateTime? expireDate;

		protected Restriction()
		{
			id = string.Empty;
		}

		public abstract string Name { get; }

		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		public DateTime? ExpireDate
		{
			get { return expireDate; }
			set { expireDate = value; }
		}

		/// <summary>
		/// Validates the restriction: it has expired once the latest time seen passes its expire date.
		/// </summary>
		public virtual ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (expireDate.HasValue)
			{
				var environment = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));
				var cache = new FileExpiryCache(environment.ApplicationName + Id);

				if (cache.Failed || cache.Backdated)
					return ValidationResult.Expired;

				if (expireDate.Value < cache.ExpiresAt)
					return ValidationResult.Expired;
			}

			return ValidationResult.Valid;
		}
	}
}
