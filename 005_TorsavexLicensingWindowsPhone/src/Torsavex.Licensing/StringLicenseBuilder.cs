namespace Torsavex.Licensing
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Builds serial numbers, also known as license keys, in string formats.
	/// </summary>
	public sealed class StringLicenseBuilder : ILicenseBuilder, IReadableLicenseString
	{
		public StringFormat Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}

		/// <summary>
		/// Constructs the <see cref="StringLicenseBuilder"/> instance using the default ECDSA signer.
		/// </summary>
		public StringLicenseBuilder()
		{
            var signer = new ECDsaSignature();

			this.CreateLicenseBuilder(signer);
		}

		/// <summary>
		/// Constructs the <see cref="StringLicenseBuilder"/> instance using the supplied signer.
		/// </summary>
		/// <param name="signer">Signature provider to use.</param>
		public StringLicenseBuilder(ISignatureProvider signer)
		{
			if (signer == null)
			{
				throw new ArgumentNullException("signer");
			}
			
			this.CreateLicenseBuilder(signer);
		}

		private void CreateLicenseBuilder(ISignatureProvider signer)
		{
			this.licenses = new List<ILicense>();
			this.maskValue = ArrayMerger.CreateRandomBytes(StringLicense.DefaultMaskSize);
			this.format = StringFormat.Base32;
			this.signer = signer;
		}

		/// <summary>
		/// Returns a human-readable serial number.
		/// </summary>
		/// <returns>The string license that is human readable.</returns>
		public string ToReadableString()
		{
			return this.ToString();
		}

		/// <summary>
		/// Returns a string license with the format specific to this instance.
		/// </summary>
		/// <param name="format">The format string to use for the string license.</param>
		/// <returns>The serial number in the format of the format string.</returns>
		public string ToString(string format)
		{
			if (format == null)
			{
				throw new ArgumentNullException("format");
			}

			BaseCodec formatProvider = null;
            #region Switch
			switch (format.ToLowerInvariant())
			{
				case "base32":
					formatProvider = new Base32Codec();
					break;
				case "base16":
					formatProvider = new Ascii85Codec();
					break;
				default:
					throw new ArgumentException("The format specified is invalid.");
			}
			#endregion

			var data = this.SerializeLicenses();
			return formatProvider.Encode(data);
		}

		/// <summary>
		/// Returns a string license with the <see cref="StringLicenseBuilder.Format"/> format.
		/// </summary>
		/// <returns>The string license serial number.</returns>
		public override string ToString()
		{
			return this.ToString(this.Format.ToString());
		}

		/// <summary>
		/// Gets or sets the signature provider used by the license builder.
		/// </summary>
		public ISignatureProvider SignatureProvider
		{
			get
			{
				return this.signer;
			}
			set
			{
				this.signer = value;
			}
		}

		/// <summary>
		/// Converts the string license serial number to a collection of licenses.
		/// </summary>
		/// <returns>A collection of licenses.</returns>
		public IEnumerable<ILicense> ToLicenses()
		{
			return this.licenses;
		}

		/// <summary>
		/// Loads licenses from the given stream.
		/// </summary>
		/// <param name="stream">The stream to read from.</param>
		public void Load(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			using (var reader = new StreamReader(stream))
			{
				this.Load(reader);
			}
		}

		/// <summary>
		/// Loads licenses using the provided reader.
		/// </summary>
		/// <param name="reader">The reader to read from.</param>
		public void Load(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			var license = reader.ReadToEnd();

			this.DeserializeLicenses(license);
		}

		/// <summary>
		/// Parses the license serial number into licenses using the created license builder.
		/// </summary>
		/// <param name="license">The license serial number to parse.</param>
		public void Parse(string license)
		{
			this.DeserializeLicenses(license);
		}
		
		/// <summary>
		/// Saves the licenses to the provided stream.
		/// </summary>
		public void Save(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			using (var writer = new StreamWriter(stream))
			{
				this.Save(writer);
			}
		}

		/// <summary>
		/// Saves the licenses to the provided text writer.
		/// </summary>
		public void Save(TextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

		    var output = this.ToString();

			writer.Write(output);
		}

		/// <summary>
		/// Sets the size of the mask.
		/// </summary>
		public void SetMaskSize(int size)
		{
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size");
			}
			
			this.maskValue = ArrayMerger.CreateRandomBytes(size);
		}

		public void SetMask(byte[] mask)
		{
			if (mask == null)
			{
				throw new ArgumentNullException("mask");
			}

			this.maskValue = mask;
		}
		
		/// <summary>
		/// Adds the given license to the licensing collection.
		/// </summary>
		public void AddOrUpdate(ILicense license)
		{
		    if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			var index = this.GetLicenseInformation(license);
			if (index == -1)
			{
				this.licenses.Add(license);
			}
			else
			{
				this.licenses[index] = license;
			}
		}

		/// <summary>
		/// Removes the given license from the licensing collection.
		/// </summary>
		public bool Remove(ILicense license)
		{
		    if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			var index = this.GetLicenseInformation(license);
			if (index != -1)
			{
				this.licenses.RemoveAt(index);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Signs the current instance's <see cref="StringLicense"/> object.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown in any event that prevents signing the data.</exception>
		public void Sign()
		{
			var data = this.ToSignatureData();

			try
			{
				this.signature = this.signer.SignData(data);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("The signing provider raised an exception when signing the data.", ex);
			}
		}

		/// <summary>
		/// Validates the signature of the current object.
		/// </summary>
		/// <returns>True if valid signatures; false if invalid signature.</returns>
		public bool Validate()
		{
			if (this.signature == null)
			{
				return false;
			}

			var data = this.ToSignatureData();

			return this.signer.VerifyData(data, this.signature);
		}

		private int GetLicenseInformation(ILicense license)
		{
			int i = 0;
			while (i < this.licenses.Count)
			{
				var entry = this.licenses[i];
				if (entry.Id == license.Id)
				{
					break;
				}
				i++;
			}

			if (i >= this.licenses.Count)
			{
				return -1;
			}

			return i;
		}

		private byte[] ToSignatureData()
		{
			var signed = new LicenseSerializer();
			signed.Prefix = maskValue;
			signed.WriteLicenses(licenses);

			return signed.SerializedData;
		}

		private byte[] SerializeLicenses()
		{
			var licenseData = new LicenseSerializer();
			licenseData.KeyBytes = signature;
			licenseData.Prefix = maskValue;
			licenseData.WriteLicenses(licenses);

			return licenseData.SignedData;
		}

		private void DeserializeLicenses(string license)
		{
		    var parser = new LicenseParser();
			parser.MaskSize = maskValue.Length;

			licenses = parser.GetLicensesFromFile(license);
            signature = parser.Signature;
		}

	    private List<ILicense> licenses;

		private ISignatureProvider signer;
		
		private StringFormat format;

		private byte[] maskValue;

		private byte[] signature;
	}
}
