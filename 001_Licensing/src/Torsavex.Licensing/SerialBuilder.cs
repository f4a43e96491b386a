using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Serial Number Generator
	/// </summary>
	public sealed class SerialBuilder
	{
		#region [ Properties ]

		/// <summary>
		/// Private Key
		/// </summary>
		public string PrivateKey { get; set; }

		/// <summary>
		/// Public Key
		/// </summary>
		public string PublicKey { get; set; }

		/// <summary>
		/// User ID
		/// </summary>
		public int LicenseId { get; set; }

		/// <summary>
		/// License information
		/// </summary>
		public string LicenseInfo { get; set; }

		private DateTime? expire;

		/// <summary>
		/// License expire date
		/// </summary>
		public DateTime? ExpireDate
		{
			get { return this.expire; }
			set { this.expire = value != null ? value.Value.Date : (DateTime?)null; }
		}

		/// <summary>
		/// Trial expire days
		/// </summary>
		public int? ExpireDays { get; set; }

		/// <summary>
		/// Running instance number
		/// </summary>
		public int? RunInstances { get; set; }

		/// <summary>
		/// Domain name
		/// </summary>
		public string DomainName { get; set; }

		/// <summary>
		/// Hardware key (cpu, hdd, etc.)
		/// </summary>
		public string HardwareKey { get; set; }

		#endregion

		/// <summary>
		/// Store File Format
		/// </summary>
		public StringFormat SerialFormat { get; set; }

		#region [ Methods: Serial Number ]
		/// <summary>
		/// Generate a new serial number
		/// </summary>
		/// <returns>Serial number as string</returns>
		public string GenerateSerial(int tokenLength = -1)
		{
			string serial;
			StringLicenseBuilder sb = new StringLicenseBuilder(ECDsaSignature.FromKeys(this.PublicKey, this.PrivateKey));

			StringLicense license = new StringLicense
			{
				Id = this.LicenseId.ToString(),
				Type = this.LicenseInfo,
			};

			if (this.ExpireDate != null)
				license.ExpireDate = this.ExpireDate.Value;

			#region [ Trial Feature ]

			TrialRestriction trial = new TrialRestriction();
			if (this.ExpireDays != null)
				trial.ExpireDays = this.ExpireDays.Value;
			if (this.RunInstances != null)
				trial.RunInstances = this.RunInstances.Value;

			if (trial.ExpireDays != null || trial.RunInstances != null)
			{
				license.Restrictions.Add(trial); //set the trial options
			}

			#endregion

			#region [ Domain Limitation ]

				//add netDomain attribute
			if (!string.IsNullOrEmpty(DomainName))
			{
				DomainRestriction domain = new DomainRestriction();
				domain.Domain = DomainName;
				license.Restrictions.Add(domain);
			}
			#endregion

			#region [ Hardware Limitation ]

			if (!string.IsNullOrEmpty(this.HardwareKey))
			{
				HardwareRestriction hardware = new HardwareRestriction();
				hardware.HardwareKey = this.HardwareKey;
				license.Restrictions.Add(hardware);
			}
			#endregion

			sb.AddOrUpdate(license);
			sb.Sign();
			serial = sb.ToString(this.SerialFormat == StringFormat.Base32
				? BinaryLicenseBuilder.Base32 
				: BinaryLicenseBuilder.Ascii85);

			if (tokenLength > 0 && this.SerialFormat == StringFormat.Base32) // '-' is an ASCII85 character
				serial = KeyHelpers.ToReadableKey(serial, tokenLength);
			return serial;
		}

		/// <summary>
		/// Check if the token value is valid.
		/// </summary>
		/// <param name="serial">token to be checked</param>
		/// <returns>whether the value is valid or not</returns>
		public bool IsValid(string serial)
		{
			if (serial == null)
				throw new ArgumentNullException("serial");
			StringLicenseBuilder sb = new StringLicenseBuilder(ECDsaSignature.FromKeys(this.PublicKey, this.PrivateKey));
			sb.Parse(serial);
			return sb.Validate();

		}
		#endregion

		#region [ Methods: Key Pair ]

		/// <summary>
		/// Create new private & public key pair
		/// </summary>
		public void CreateKeyPair(ECDsaKeySize keySize = ECDsaKeySize.KeySize112bit)
		{
			ECDsaSignature signer = new ECDsaSignature(keySize);
			signer.CreateKeyPair();
			this.PublicKey = signer.PublicKey;
			this.PrivateKey = signer.PrivateKey;
		}

		#endregion
	}
}
