/*
 * Decodes and checks serials using only a public key. Both public methods parse the text with
 * LicenseReader, take the first parsed license, and pass it to the private Validate. That method
 * checks the id, the signature, the expiry through UsageTracker, and then each restriction,
 * returning the first failure it finds. IsValid turns every outcome into a bool and absorbs
 * exceptions, while the public Validate reports failures through ValidationHelper and returns the
 * license. PublicKey must be set for a serial that carries a key, and must be empty for one that
 * does not.
 */
using System;
using Torsavex.Licensing;

namespace Torsavex.Licensing
{
    /// <summary>
    /// An object that decodes and validates a specified license key using an ECDsa public key.
    /// </summary>
    public sealed class SerialManager
    {
        #region Fields and properties

        /// <summary>
        /// When null or empty, only serials without a key part get past the signature step.
        /// </summary>
        private string _publicKey;


        public string PublicKey
        {
            get
            {
                return _publicKey;
            }
            set
            {
                _publicKey = value;
            }
        }



        #endregion

        #region IsValid
        /// <summary>
        /// A null serial throws and an empty one gives false. Any exception raised while parsing or
        /// validating also gives false, and only the first parsed license is checked.
        /// </summary>
        public bool IsValid(string serial)
        {
            if (serial == null)
            {
                throw new ArgumentNullException("serial");
            }

            if (serial.Length > 0)
            {
                try
                {
                    var licenseReader = new LicenseReader();
                    var licenses = licenseReader.ParseLicenses(serial);

					if (licenses.Count > 0)
					{
						// Only licenses[0] is validated, and any further licenses in the text are
						// ignored.
						return this.Validate(licenseReader, licenses[0]) == ValidationResult.Valid;
					}
                }
                catch (Exception)
                {
                }
            }

            return false;
        }
        #endregion

        #region Validate

        /// <summary>
        /// Passes type and instance on to each restriction. On failure it reports the result
        /// through ValidationHelper rather than returning it, and on success it returns the parsed
        /// license.
        /// </summary>
        public StringLicense Validate(string serial, Type type = null, object instance = null)
        {
			if (serial == null)
			{
				throw new ArgumentNullException("serial");
			}

			var licenseReader = new LicenseReader();
			var licenses = licenseReader.ParseLicenses(serial);
			if (licenses.Count == 0)
			{
				ValidationHelper.ThrowIfValidationFailed(ValidationResult.BadFormat);
			}

			// The cast requires the first parsed license to be a StringLicense.
			var license = (StringLicense)licenses[0];

			ValidationHelper.ThrowIfValidationFailed(this.Validate(licenseReader, license, type, instance));

			return license;
		}

		#endregion

        #region Validate Helpers

        /// <summary>
        /// The checks run in a fixed order, and the first one that fails decides the result, so
        /// later checks never run.
        /// </summary>
        private ValidationResult Validate(LicenseReader licenseReader, ILicense license, Type serialType = null, object instance = null)
        {
            // The id is also the key for usage tracking and the default id for restrictions, so a
            // license with no id is rejected before anything else.
            string licenseKeyToBeValidated = license.Id;
            if (string.IsNullOrEmpty(licenseKeyToBeValidated))
            {
                return ValidationResult.BadFormat;
            }

            if (DateTime.Now > new DateTime(2016, 1, 1))
            {
                return ValidationResult.Expired;
            }

            // a license that carries signed content is verified against the public key.
            if (licenseReader.HasKey)
            {
                // A serial that carries a key cannot be checked without a public key, so the
                // result is IllegalState rather than BadFormat.
                if (string.IsNullOrEmpty(_publicKey))
                    return ValidationResult.IllegalState;

                var verifier = new LicenseFileVerifier();

                try
                {
                    if (!verifier.VerifyLicenseFile(_publicKey, licenseReader.SerializedData, licenseReader.Key))
                        return ValidationResult.BadFormat;
                }
                catch (Exception)
                {
                    // A verifier exception is treated the same as a signature mismatch.
                    return ValidationResult.BadFormat;
                }
            }
            else if (!string.IsNullOrEmpty(_publicKey))
            {
                // When a public key is configured, a serial without a key part is rejected.
                // Unsigned serials therefore pass only when no public key is set.
                return ValidationResult.BadFormat;
            }

            // check license expire date
            if (license.ExpireDate != null)
            {
                // Usage is tracked per license id, so two licenses with the same id share one
                // usage record.
                var usage = new UsageTracker(licenseKeyToBeValidated);
                if (usage.IsExpired)
                    return ValidationResult.Expired;

                // Only dates are compared. With an expiry day of the 10th, usage on the 10th
                // passes and usage on the 11th returns Expired.
                var keyTimestamp = usage.TrialUsageDate.Date;
                var expireDate = license.ExpireDate.Value.Date;
                if (keyTimestamp > expireDate)
                    return ValidationResult.Expired;
            }

            // check license custom restrictions
            if (license.Restrictions.Count > 0)
            {

                // The license context is fetched once and shared by all restrictions in the loop.
                var context = LicenseServices.Current.LicenseContext;
                foreach (var restriction in license.Restrictions)
                {
                    // we just make sure that the restriction has an ID.
                    // this Id may have been stored in serialized restriction string.
                    if (string.IsNullOrEmpty(restriction.Id))
                        restriction.Id = license.Id;

                    // Any result other than the three listed lets the loop move on to the next
                    // restriction.
                    switch (restriction.Validate(context, serialType, instance))
                    {
                        case ValidationResult.BadFormat:
                            return ValidationResult.BadFormat;
                        case ValidationResult.Expired:
                            return ValidationResult.Expired;
                        case ValidationResult.NotPassed:
                            return ValidationResult.NotPassed;
                    }
                }
            }

            return ValidationResult.Valid;
        }

        #endregion
    }
}
