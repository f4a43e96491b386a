using System;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Provides capability to build (generate, etc.) products serial numbers.
    /// </summary>
    public sealed class SerialBuilder
    {
        private System.DateTime? expireDate;

        #region Properties

        /// <summary>
        /// Gets or sets the format of the serial.
        /// </summary>
        public StringFormat SerialFormat { get; set; }

        /// <summary>
        /// Gets or sets the private key for signing the serial.
        /// </summary>
        public string PrivateKey { get; set; }

        /// <summary>
        /// Gets or sets the public key for signing the serial.
        /// </summary>
        public string PublicKey { get; set; }

        /// <summary>
        /// Gets or sets the id of the license.
        /// </summary>
        public int LicenseId { get; set; }

        /// <summary>
        /// Gets or sets license information such as type or level of license.
        /// </summary>
        public string LicenseInfo { get; set; }

        /// <summary>
        /// Gets or sets the date when the license will expire. Use only if the license is for expiration.
        /// </summary>
        public System.DateTime? ExpireDate {
            get { return expireDate; }
            set {
                expireDate = (value != null) ? value.Value.Date : (System.DateTime?)null; 
            }
        }

        /// <summary>
        /// Gets or sets the number of days the license will be available.
        /// </summary>
        public int? ExpireDays { get; set; }

        /// <summary>
        /// Gets or sets the number of allowed application instances.
        /// </summary>
        public int? RunInstances { get; set; }

        /// <summary>
        /// Gets or sets the domain name.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets the hardware key (computer-specific hardware)
        /// </summary>
        public string HardwareKey { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Generates serial number using information provided in the serial builder properties.
        /// </summary>
        /// <returns>Returns serial number string.</returns>
        public string GenerateSerial(int tokenLength = -1) {
            var license = CreateMasterLicense();
            if (ExpireDate != null)
                license.ExpireDate = ExpireDate;
            var tr = new TrialRestriction();
            if (ExpireDays != null)
                tr.ExpireDays = ExpireDays;
            if (RunInstances != null)
                tr.RunInstances = RunInstances;
            if (tr.ExpireDays != null || tr.RunInstances != null)
                license.Restrictions.Add(tr);

            if (!String.IsNullOrEmpty(DomainName)) {
                var dr = new DomainRestriction();
                dr.Domain = DomainName;
                license.Restrictions.Add(dr);
            }

            if (!String.IsNullOrEmpty(HardwareKey)) {
                var hr = new HardwareRestriction();
                hr.HardwareKey = HardwareKey;
                license.Restrictions.Add(hr);
            }

            var sb = new StringLicenseBuilder(CreateSignatureProvider());
            sb.AddOrUpdate(license);
            sb.Sign();
            string serial = sb.ToString(SerialFormat == StringFormat.Compressed ? "url" : "base32");

            if (tokenLength > 0) {
               return KeyHelpers.ToReadableKey(serial, tokenLength);
            }

            return serial;
        }

        /// <summary>
        /// Determies if serial is valid.
        /// Throws <see cref="ArgumentNullException"/> if serial parameter is null.
        /// </summary>
        /// <param name="serial">The serial.</param>
        /// <returns>Returns true if serial valid, otherwise false.</returns>
        public bool IsValid(string serial) {
            if (serial == null)
                throw new System.ArgumentNullException("serial");

            var licBuilder = new StringLicenseBuilder(CreateSignatureProvider());
            licBuilder.Parse(serial);
            return licBuilder.Validate();
        }

        /// <summary>
        /// Creates a signature provider that is used for signing the serial with the given keys.
        /// </summary>
        /// <returns>Returns an ECDSA signature provider.</returns>
        private ECDsaSignature CreateSignatureProvider() {
            return ECDsaSignature.FromKeys(PublicKey, PrivateKey);
        }


        /// <summary>
        /// Creates a new instance of the <see cref="Torsavex.Licensing.StringLicense"/> class 
        /// and sets its properties.
        /// </summary>
        /// <returns>Returns a new license.</returns>
        private StringLicense CreateMasterLicense() {
            var license = new StringLicense() {
                Id = this.LicenseId.ToString(),
                Type = LicenseInfo,
            };
            return license;
        }



        /// <summary>
        /// Creates an ECDSA key pair with a specific key size.
        /// </summary>
        /// <param name="keySize">The size of the keys.</param>
        public void CreateKeyPair(ECDsaKeySize keySize = ECDsaKeySize.KeySize112bit) {
            var s = new ECDsaSignature(keySize);
            s.CreateKeyPair();
            this.PrivateKey = s.PrivateKey;
            this.PublicKey = s.PublicKey;
        }


        #endregion
    }
}
