using System;
using System.Collections.Generic;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Builds, signs and reads string licenses (serial numbers): licenses in a compact binary form, encoded as text.
	/// </summary>
	public sealed class StringLicenseBuilder : ILicenseBuilder, IReadableLicenseString
	{
		private List<ILicense> licenses;
		private ISignatureProvider signatureProvider;
		private byte[] mask;
		private byte[] signature;

		/// <summary>
		/// Initializes a new instance of the <see cref="StringLicenseBuilder"/> class.
		/// </summary>
		public StringLicenseBuilder()
		{
			licenses = new List<ILicense>();
			mask = ByteUtils.GenerateRandomBytes(StringLicense.DefaultMaskSize);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringLicenseBuilder"/> class using the specified signature provider.
		/// </summary>
		/// <param name="signer">The signature provider.</param>
		public StringLicenseBuilder(ISignatureProvider signer) : this()
		{
			if (signer == null)
				throw new ArgumentNullException("signer");

			signatureProvider = signer;
		}

		/// <summary>
		/// Gets or sets the signature provider used to sign and validate the licenses.
		/// </summary>
		public ISignatureProvider SignatureProvider
		{
			get { return signatureProvider; }
			set { signatureProvider = value; }
		}

		/// <summary>
		/// Adds a license, or replaces the license with the same Id.
		/// </summary>
		public void AddOrUpdate(ILicense license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			int index = licenses.FindIndex(l => l.Id == license.Id);
			if (index != -1)
				licenses[index] = license;
			else
				licenses.Add(license);
		}

		/// <summary>
		/// Removes the license with the Id of the specified license.
		/// </summary>
		public bool Remove(ILicense license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			return licenses.RemoveAll(l => l.Id == license.Id) > 0;
		}

		/// <summary>
		/// Gets the licenses of this builder.
		/// </summary>
		public IEnumerable<ILicense> ToLicenses()
		{
			return licenses;
		}

		/// <summary>
		/// Signs the licenses with the signature provider.
		/// </summary>
		public void Sign()
		{
			signature = GetSignatureProviderOrFail().SignData(BinaryLicenseBuilder.ToSignedData(licenses));
		}

		/// <summary>
		/// Validates the signature of the licenses.
		/// </summary>
		/// <returns><see langword="true"/> if the signature is valid; otherwise <see langword="false"/>.</returns>
		public bool Validate()
		{
			if (ArrayExtensions.IsNullOrEmpty(signature))
				return false;

			return GetSignatureProviderOrFail().VerifyData(BinaryLicenseBuilder.ToSignedData(licenses), signature);
		}

		/// <summary>
		/// Reads a string license, in Base32 or ASCII85 text.
		/// </summary>
		public void Parse(string license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			var parser = new LicenseParser();
			parser.MaskSize = mask.Length;
			licenses = parser.Parse(license);
			signature = parser.Signature;
		}

		/// <summary>
		/// Reads a string license from a stream.
		/// </summary>
		public void Load(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (var reader = new StreamReader(stream))
			{
				Parse(reader.ReadToEnd());
			}
		}

		/// <summary>
		/// Writes the string license to a stream.
		/// </summary>
		public void Save(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (var writer = new StreamWriter(stream))
			{
				writer.Write(ToString());
			}
		}

		/// <summary>
		/// Returns the string license in Base32.
		/// </summary>
		public string ToReadableString()
		{
			return ToString();
		}

		/// <summary>
		/// Returns the string license in Base32.
		/// </summary>
		public override string ToString()
		{
			return ToString(BinaryLicenseBuilder.Base32);
		}

		/// <summary>
		/// Returns the string license in the specified text format: "base32" or "ascii85".
		/// </summary>
		public string ToString(string format)
		{
			if (format == null)
				throw new ArgumentNullException("format");

			return BinaryLicenseBuilder.GetCodec(format).Encode(BinaryLicenseBuilder.ToBytes(licenses, signature, mask));
		}

		private ISignatureProvider GetSignatureProviderOrFail()
		{
			if (signatureProvider == null)
				throw new InvalidOperationException("No signature provider");

			return signatureProvider;
		}
	}
}
