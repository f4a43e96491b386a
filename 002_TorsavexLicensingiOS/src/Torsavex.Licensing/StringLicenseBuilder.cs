using System;
using System.Collections.Generic;
using System.IO;

namespace Torsavex.Licensing {
	#region StringLicenseBuilder

	/// <summary>Provides methods to build multi-license strings.</summary>
	public sealed class StringLicenseBuilder : ILicenseBuilder, IReadableLicenseString {
		private List<ILicense> licenses;
		private ISignatureProvider signatureProvider;
		private StringFormat format;
		private byte[] mask;
		private byte[] signature;

		#region Properties

		/// <summary>Gets or sets the output format of this license string.</summary>
		public StringFormat Format { get { return format; } set { format = value; } }

		public StringLicenseBuilder() {
			Initialize(null);
		}

		public StringLicenseBuilder(ISignatureProvider signer) {
			if(signer == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58649));
			Initialize(signer);
		}

		private void Initialize(ISignatureProvider signer) {
			licenses = new List<ILicense>();

			mask = CipherHelpers.GenerateRandomBytes(StringLicense.DefaultMaskSize);
			signatureProvider = signer;
			format = StringFormat.Base32;
		}

		#region Overridden Methods

		/// <summary>Gets the textual representation of this license string. </summary>
		/// <returns>A string that represents this license string, encoded as Base32.</returns>
		/// <remarks>Same as the <see cref="ToString()"/> method.</remarks>
		public string ToReadableString() => ToString();

		/// <summary>Gets the textual representation of this license string using the specified printing format.</summary>
		/// <param name="format">A format string value.</param>
		/// <returns>A string that represents this license string, using the specified format.</returns>
		/// <remarks>In contrast to <see cref="ToReadableString()"/> and <see cref="ToString()"/>, this method allows choosing the format.</remarks>
		public string ToString(string format) {
			if(format == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58633));

			ITextEncoder encoder;
			var name = format.ToLowerInvariant();
			if(name == LiteralDecoder.DecodeLiteral("", 61992)) encoder = new Base32Codec();
			else if(name == LiteralDecoder.DecodeLiteral("", 62767)) encoder = new Ascii85Codec();
			else throw new ArgumentException(LiteralDecoder.DecodeLiteral("", 59258));

			var licenseBytes = GetSignedBytes();
			return encoder.Encode(licenseBytes);
		}

		/// <summary>Gets the textual representation of this license string.</summary>
		/// <returns>A string that represents this license string, encoded as Base32.</returns>
		public override string ToString() {
			return ToString(Format.ToString());
		}

		#endregion

		#endregion

		#region Licence Management

		/// <summary>Gets or sets the <see cref="ISignatureProvider"/> used to sign and validate this license string.</summary>
		public ISignatureProvider SignatureProvider { get { return signatureProvider; } set { signatureProvider = value; } }

		/// <summary>Creates an instance of the actual contents of the license string.</summary>
		/// <returns>An enumeration of <see cref="ILicense"/> objects, which represents the contents of this license string.</returns>
		public IEnumerable<ILicense> ToLicenses() => licenses;

		#endregion

		#region IReadableLicenseString members

		#region Serialization

		/// <summary>Reads a license string from the specified stream.</summary>
		/// <param name="stream">The stream to read from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is a null reference.</exception>
		public void Load(Stream stream) {
			if(stream == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58494));

			using(var r = new StreamReader(stream)) Load(r);
		}

		/// <summary>Reads a license string using the specified text input.</summary>
		/// <param name="reader">The input to read from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is a null reference.</exception>
		public void Load(TextReader reader) {
			if (reader == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 60964));
			var contents = reader.ReadToEnd();

			StringLicenseParser parser = new StringLicenseParser();
			parser.MaskSize = mask.Length;
			licenses = parser.Parse(contents);
			signature = parser.Signature;
		}

		/// <summary>Deserializes a license string using the specified string value.</summary>
		/// <param name="license">A license string value.</param>
		public void Parse(string license) {
			StringLicenseParser reader = new StringLicenseParser();

			reader.MaskSize = mask.Length;
			licenses = reader.Parse(license);
			signature = reader.Signature;
		}

		/// <summary>Writes the license string to the specified stream.</summary>
		/// <param name="stream">The destination stream to write to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is a null reference.</exception>
		public void Save(Stream stream) {
			if(stream == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58494));

			using(var w = new StreamWriter(stream)) Save(w);
		}

		/// <summary>Writes the license string using the specified text output.</summary>
		/// <param name="writer">The destination to write the license string to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is a null reference.</exception>
		public void Save(TextWriter writer) {
			if(writer == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 61629));

			writer.Write(ToString());
		}

		#endregion

		#region Mask Management

		/// <summary>Sets the size of the data to use for masking the license contents.</summary>
		/// <param name="size">The size of the mask in bytes.</param>
		/// <remarks>A random data array is generated automatically and used as mask.</remarks>
		public void SetMaskSize(int size) {
if (size < 0) throw new ArgumentOutOfRangeException(LiteralDecoder.DecodeLiteral("", 63687));
			mask = CipherHelpers.GenerateRandomBytes(size);
		}

		/// <summary>Assigns a custom data array as mask.</summary>
		/// <param name="mask">The mask.</param>
		/// <exception cref="ArgumentNullException"><paramref name="mask"/> is a null reference.</exception>
		public void SetMask(byte[] mask) {
			if(mask == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 60612));
			this.mask = mask;
		}

		#endregion

		#region ILicense member management

		/// <summary>Adds or updates the specified license.</summary>
		/// <param name="license">The license to add or update.</param>
		/// <exception cref="ArgumentNullException"><paramref name="license"/> is a null reference.</exception>
		public void AddOrUpdate(ILicense license) {
			if(license == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 62873));
			var i = IndexOf(license);
			if(i != -1) licenses[i] = license;
			else licenses.Add(license);
		}

		/// <summary>Removes the specified license.</summary>
		/// <param name="license">The license to remove.</param>
		/// <returns>True if the license was found and removed; otherwise, false.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="license"/> is a null reference.</exception>
		public bool Remove(ILicense license) {
			if(license == null) throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 62873));
			var i = IndexOf(license);
			if(i != -1) {
				licenses.RemoveAt(i);
				return true;
			}
			return false;
		}

		#endregion

		#region Signing/Validating

		/// <summary>Signs this license string using the assigned signature provider.</summary>
		/// <exception cref="InvalidOperationException">No signature provider found for signing the license string, or signing failed.</exception>
		public void Sign() {
			ISignatureProvider signer = GetSignatureProvider();
			var licenseBytes = GetLicenseBytes();
			try {
				signature = signer.SignData(licenseBytes);
			} catch(Exception ex) {
				throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 59316), ex);
			}
		}

		/// <summary>Validates the signature of this license string with the assigned signature provider.</summary>
		/// <returns>True if validation succeeded; otherwise, false.</returns>
		/// <exception cref="InvalidOperationException">No signature provider found for validating the license string.</exception>
		public bool Validate() {
			if (signature == null) return false;

			ISignatureProvider signer = GetSignatureProvider();
			var licenseBytes = GetLicenseBytes();
			return signer.VerifyData(licenseBytes, signature);
		}

		private ISignatureProvider GetSignatureProvider() {
			if(signatureProvider == null) throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 61491));
			return signatureProvider;
		}

		#endregion

		#region Working

		private int IndexOf(ILicense license) {
			for(var i = 0; i < licenses.Count; i++) 
				if(licenses[i].Id == license.Id) return i;

			return -1;
		}

		byte[] GetLicenseBytes() {
			var serializer = new LicenseSerializer { Extra = mask };
			serializer.SerializeLicenses(licenses);
            return serializer.Header;
		}

		private byte[] GetSignedBytes() {
			var serializer = new LicenseSerializer { Signature = signature, Extra = mask };
			serializer.SerializeLicenses(licenses);
			return serializer.Payload;
		}

		#endregion

		#endregion
	}

	#endregion
}
