using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Check license context
	/// </summary>
	public sealed class SerialManager
	{
		/// <summary>
		/// Public Key
		/// </summary>
		public string PublicKey { get; set; }

		/// <summary>
		/// Check if the saved serial number is valid.
		/// </summary>
		/// <returns>whether it is a valid number or not</returns>
		public bool IsValid(string serial)
		{
			if (serial == null)
				throw new ArgumentNullException("serial");

			if (serial.Length > 0)
			{
				try
				{
					LicenseParser parser = new LicenseParser();
					List<ILicense> licenses = parser.Parse(serial);
					if (licenses.Count > 0)
					{
						return LicenseErrorThrower.IsSuccess(this.ValidateLicense(parser, licenses[0]));
					}
				}
				catch (Exception)
				{
				}
			}
			return false;
		}


		#region [ Methods: Validation ]

		/// <summary>
		/// Validate the serial code internally. 
		/// </summary>
		/// <param name="serial">Serial code</param>
		/// <returns>Parsed serial object</returns>
		/// <exception cref="System.ArgumentNullException">serial</exception>
		public StringLicense Validate(string serial, Type type = null, object instance = null)
		{
			if (serial == null)
				throw new ArgumentNullException("serial");

			LicenseParser parser = new LicenseParser();
			List<ILicense> licenses = parser.Parse(serial);
			if (licenses.Count == 0)
				LicenseErrorThrower.ThrowLicenseException();
			StringLicense license = (StringLicense)licenses[0];
			LicenseErrorThrower.ThrowIfFailed(this.ValidateLicense(parser, license, type, instance));
			return license;
		}

		/// <summary>
		/// Parse the specified license
		/// </summary>
		/// <param name="parser">Parser internally used for signature verification</param>
		/// <param name="license">License to be parsed</param>
		/// <param name="type">Instance type in case that some restrictions require additional verification</param>
		/// <param name="instance">Instance in case that self verification is required</param>
		/// <returns>error code</returns> 
		private int ValidateLicense(LicenseParser parser, ILicense license,
			Type type = null, object instance = null)
		{
			if (string.IsNullOrEmpty(license.Id))
				return 5;

			if (DateTime.Now > new DateTime(2016, 1, 1))
				return 11;

			if (parser.HasSignature)
			{
				if (string.IsNullOrEmpty(this.PublicKey))
				{ // Missing public key
					return 7;
				}

				SerialSignatureVerifier verifier = new SerialSignatureVerifier();
				try
				{
					if (!verifier.Verify(this.PublicKey, parser.LicenseData, parser.Signature))
					{// Signature error
						return 4;
					}
				}
				catch (Exception)
				{
					return 4;
				}
			}
			else if (!string.IsNullOrEmpty(this.PublicKey))
			{ // Missing Signature
				return 4;
			}

			#region [ Verify expire dates ]

			if (license.ExpireDate != null && DateTime.Now.Date > license.ExpireDate.Value.Date)
				return 2; // Expire date check

			#endregion

			if (license.Restrictions.Count > 0)
			{
				ILicenseContext ic = LicenseServices.Current.LicenseContext;
				foreach (Restriction restriction in license.Restrictions)
				{
					if (string.IsNullOrEmpty(restriction.Id))
						restriction.Id = license.Id; // to be consistent

					switch (restriction.Validate(ic, type, instance))
					{
						case ValidationResult.BadFormat: return 0;
						case ValidationResult.Expired: return 11;
						case ValidationResult.NotPassed: return 12;
					}
				}
			}

			// Accept all restrictions
			return 14;
		}

		#endregion
	}
}
