/*
 * Collects the settings of one license (id, type text, expiry date, trial day and run limits,
 * domain, hardware key) together with an ECDsa key pair, and turns them into a signed serial
 * string. GenerateSerial builds a StringLicense from the current property values, adds trial,
 * domain and hardware restrictions only when their values are set, signs it through a
 * StringLicenseBuilder, and writes it out in the chosen format. GenerateSerial and IsValid both
 * build their signer from PublicKey and PrivateKey, so the keys must be set first, either directly
 * or by CreateKeyPair. Between calls the builder keeps no state beyond its properties.
 */
using System;
using Torsavex.Licensing;

namespace Torsavex.Licensing
{
    /// <summary>
    /// An object that builds a new ECDsa based license key.
    /// </summary>
    public sealed class SerialBuilder
    {
        #region Fields and properties

        /// <summary>
        /// Decides two things in GenerateSerial: whether the "simple" or the "full" output form is
        /// used, and whether the result may be split into tokens.
        /// </summary>
        private StringFormat _serialFormat;

        public StringFormat SerialFormat
        {
            get
            {
                return this._serialFormat;
            }
            set
            {
                this._serialFormat = value;
            }
        }

        /// <summary>
        /// Passed with PublicKey to ECDsaSignature.FromKeys on every GenerateSerial and IsValid
        /// call, and overwritten by CreateKeyPair.
        /// </summary>
        private string _privateKey;
        private string _publicKey;
        /// <summary>
        /// Written into the license as decimal text, so 0 becomes "0" and 42 becomes "42".
        /// </summary>
        private int _licenseId;
        private string _info;
        private DateTime? _expireDate;
        private int? _expireDays;
        private int? _runInstances;
        private string _serialDomain;
        private string _serialHardwareKey;

        public string PrivateKey
        {
            get
            {
                return _privateKey;
            }
            set
            {
                _privateKey = value;
            }
        }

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

        public int LicenseId
        {
            get
            {
                return _licenseId;
            }
            set
            {
                _licenseId = value;
            }
        }

        public string LicenseInfo
        {
            get
            {
                return _info;
            }
            set
            {
                _info = value;
            }
        }

        public DateTime? ExpireDate
        {
            get
            {
                return _expireDate;
            }
            set
            {
                // Drops the time of day, so a value at 14:30 is stored as midnight of the same
                // day. Null clears the limit, and no expiry date is then written.
                if (value.HasValue)
                    _expireDate = value.Value.Date;
                else
                    _expireDate = null;
            }
        }

        /// <summary>
        /// Together with RunInstances, copied into a TrialRestriction only when it holds a value.
        /// </summary>
        public int? ExpireDays
        {
            get
            {
                return _expireDays;
            }
            set
            {
                _expireDays = value;
            }
        }

        public int? RunInstances
        {
            get
            {
                return _runInstances;
            } 
            set
            {
                _runInstances = value;
            }
        }

        /// <summary>
        /// Null or empty means that no domain restriction is added. HardwareKey below follows the
        /// same rule.
        /// </summary>
        public string DomainName
        {
            get
            {
                return _serialDomain;
            }
            set
            {
                _serialDomain = value;
            }
        }

        public string HardwareKey
        {
            get
            {
                return _serialHardwareKey;
            }
            set
            {
                _serialHardwareKey = value;
            }
        }

        #endregion

        #region API Methods

        #region GenerateSerial

        /// <summary>
        /// Generates a new license key
        /// </summary>
        public string GenerateSerial(int tokenLength = -1)
        {
            // A new builder and signer are made on each call from the keys current at that moment,
            // so a key change affects the next serial.
            var licenseBuilder = new StringLicenseBuilder(ECDsaSignature.FromKeys(PublicKey, PrivateKey));
            var license = new StringLicense { Id = LicenseId.ToString(), Type = LicenseInfo };

            if (ExpireDate != null)
                license.ExpireDate = ExpireDate.Value;

            // The trial restriction is always created but attached only if a limit was given. For
            // example, ExpireDays 30 with RunInstances null attaches it with only the day limit;
            // with both null it is dropped.
            var trial = new TrialRestriction();
            if (ExpireDays != null)
                trial.ExpireDays = ExpireDays.Value;

            if (RunInstances != null)
                trial.RunInstances = RunInstances.Value;

            if (trial.ExpireDays != null || trial.RunInstances != null)
                license.Restrictions.Add(trial);

            // Custom restrictions (Domain Name and Hardware Key) if applies
            if (!String.IsNullOrEmpty(DomainName))
            {
                DomainRestriction domain = new DomainRestriction();
                domain.Domain = DomainName;
                license.Restrictions.Add(domain);
            }

            if (!String.IsNullOrEmpty(HardwareKey))
            {
                HardwareRestriction hardware = new HardwareRestriction();
                hardware.HardwareKey = HardwareKey;
                license.Restrictions.Add(hardware);
            }

            // The license and all its restrictions are handed to the builder before Sign runs, and
            // Sign runs before ToString. The serial is produced only after these two steps.
            licenseBuilder.AddOrUpdate(license);

            licenseBuilder.Sign();

			// FormattedString selects the "simple" form, and every other format selects "full".
			string serial = licenseBuilder.ToString(SerialFormat == StringFormat.FormattedString ? "simple" : "full");
            // The default tokenLength of -1, or 0, leaves the serial unsplit. A FormattedString
            // serial is never split, whatever the length.
            if (tokenLength > 0 && SerialFormat != StringFormat.FormattedString) // '-' is an Ascii85 character
                serial = KeyHelpers.ToReadableKey(serial, tokenLength);
            return serial;
       }

        #endregion

        #region IsValid

        /// <summary>
        /// Checks whether the given license key is valid for the current key pair.
        /// </summary>
        public bool IsValid(string serial)
        {
            // A null serial throws. Any other string goes to Parse, and Validate gives the answer.
            if (serial == null)
                throw new ArgumentNullException("serial");

            // Both keys are used here, so the result applies to the key pair currently held by
            // this builder.
            var licenseBuilder = new StringLicenseBuilder(ECDsaSignature.FromKeys(PublicKey, PrivateKey));
            licenseBuilder.Parse(serial);

            return licenseBuilder.Validate();
        }

        #endregion

        #region CreateKeyPair

        /// <summary>
        /// Replaces both keys from one freshly generated pair of the requested size. The default is
        /// the 112-bit size.
        /// </summary>
        public void CreateKeyPair(ECDsaKeySize keySize = ECDsaKeySize.KeySize112bit)
        {
            var ecdsa = new ECDsaSignature(keySize);
            ecdsa.CreateKeyPair();
            PrivateKey = ecdsa.PrivateKey;
            PublicKey = ecdsa.PublicKey;
        }

        #endregion

        #endregion
    }
}
