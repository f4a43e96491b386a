using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// This class models the base class for a single license restriction.
	/// This class is abstract and cannot be used in any stored license.
	/// </summary>
	public abstract class Restriction
	{
		string id;
		DateTime? expireDate;
		/// <summary>
		/// Gets the name of this restriction type.
		/// </summary>
		public abstract string Name { get; }
		/// <summary>
		/// Gets or sets the unique restriction identifier.
		/// </summary>
		public string Id {
			get{ return id; }
			set {id = value; }
		}

		/// <summary>
		/// Gets the expire date of this restriction.
		/// </summary>
		public DateTime? ExpireDate {
			get{ return expireDate; }
			set {expireDate = value; }
		}

		/// <summary>
		/// Initializes a new instance of the base <see cref="Restriction"/>
		/// class.
		/// </summary>
		protected Restriction ()
		{
			id = string.Empty;
		}
		/// <summary>
		/// Validate the current restriction and returns a <see cref="ValidationResult"/>.
		/// </summary>
		public virtual ValidationResult Validate (ILicenseContext context, Type type, object instance)
		{
			if (expireDate.HasValue) {
				string value = string.Concat (((IEnvironmentInformation)context.GetService (typeof (IEnvironmentInformation))).ApplicationName, Id);
				if (value == null) {
					value = string.Empty;
				}

				string text = value;

				try {
					EncryptedTrialState activation = new EncryptedTrialState (text);
					if (activation.CheckOnline || activation.IsExpired) {
						return ValidationResult.Expired;
					}

					if (expireDate.Value < activation.LastOnlineCheck) {
						return ValidationResult.Expired;
					}
				} catch (System.IO.IOException) {
					if (expireDate.Value < DateTime.Now) {
						return ValidationResult.Expired;
					}
				}
			}

			return ValidationResult.Valid;
		}
	}
}
