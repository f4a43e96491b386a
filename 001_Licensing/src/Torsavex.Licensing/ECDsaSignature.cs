using System;
using System.IO;
using System.Xml;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;

namespace Torsavex.Licensing
{
	/// <summary>
	/// An <see cref="ISignatureProvider"/> implementation that uses ECDSA signatures.
	/// </summary>
	public sealed class ECDsaSignature : ISignatureProvider, System.Xml.Serialization.IXmlSerializable, ISignatureWriter {
		private string publicKey;
		private string privateKey;
		private LicenseSigner signer;

		public static ECDsaSignature FromKeys(string publicKey, string privateKey = null) {
			if (String.IsNullOrEmpty(publicKey) && privateKey == null) {
				throw new ArgumentException("publicKey");
			}

			if (String.IsNullOrEmpty(publicKey) && String.IsNullOrEmpty(privateKey)) {
				throw new ArgumentException("privateKey");
			}

			var codec = new Base32Codec();

			CipherSettings publicKeySettings = null;
			if (!String.IsNullOrEmpty(publicKey)) {
				publicKeySettings = KeyConverter.Create(codec.Decode(publicKey));
			}

			CipherSettings privateKeySettings = null;
			if (!String.IsNullOrEmpty(privateKey)) {
				privateKeySettings = KeyConverter.CreateFromPrivateKey(codec.Decode(privateKey));
			}

			if (publicKeySettings != null && privateKeySettings != null) {
				if(publicKeySettings.KeySize != privateKeySettings.KeySize){
					throw new ArgumentException("Keys do not match key size");
				}
			}

		    var settings = privateKeySettings ?? publicKeySettings;

            return new ECDsaSignature(settings) { PublicKey = publicKey, PrivateKey = privateKey };
		}

		/// <summary>
		/// The size of the generated key pair.
		/// </summary>
		public ECDsaKeySize KeySize {
			get { return signer.Settings.KeySize; }
		}

		/// <summary>
		/// The public key.
		/// </summary>
		public string PublicKey {
			get { return publicKey; }
			internal set { publicKey = value; }
		}

		/// <summary>
		/// The private key. This property is set to null when the <see cref="ECDsaSignature"/> is serialized.
		/// </summary>
		public string PrivateKey {
			get { return privateKey; }
			internal set { privateKey = value; }
		}

		internal LicenseSigner Signer {
			get { return signer; }
		}

		/// <summary>
		/// Initializes an ECDSA signature provider with the default key size.
		/// </summary>
		public ECDsaSignature() : this(ECDsaKeySize.KeySize112bit) { }

		/// <summary>
		/// Initializes an ECDSA signature provider.
		/// </summary>
		/// <param name="keySize">The key size.</param>
		public ECDsaSignature(ECDsaKeySize keySize) {
			signer = new LicenseSigner(KeyConverter.Create(keySize));
		}

		private ECDsaSignature(CipherSettings settings) {
			signer = new LicenseSigner(settings);
		}

		public string AlgorithmName { get { return "ECDSA"; } }

		/// <summary>
		/// Creates a ECDSA key pair. The current <see cref="PublicKey"/> and <see cref="PrivateKey"/> will be replaced.
		/// </summary>
		public void CreateKeyPair() {
			var keyPair = signer.GenerateKeyPair();
			publicKey = keyPair.PublicKey;
			privateKey = keyPair.PrivateKey;
		}

		/// <summary>
		/// Signs the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>A byte array containing the signature.</returns>
		/// <exception cref="System.InvalidOperationException">The private key is not set; unable to sign the data.</exception>
		public byte[] SignData(byte[] data) {
			var key = PrivateKey;
            if (String.IsNullOrEmpty(key))
				throw new InvalidOperationException("The private key is not set; unable to sign the data.");

			return signer.Sign(key, data);
		}

		/// <summary>
		/// Verifies the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="signature">The original signature for the data.</param>
		/// <returns>
		///   <c>true</c> if the data passes verification; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="System.InvalidOperationException">The public key is not set; unable to verify the data.</exception>
		public bool VerifyData(byte[] data, byte[] signature) {
			var key = PublicKey;
            if (String.IsNullOrEmpty(key))
				throw new InvalidOperationException("The public key is not set; unable to verify the data.");

			return signer.Verify(key, data, signature);
		}

		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() {
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader) {
			while (reader.Read()) {
				switch (reader.NodeType) {
					case XmlNodeType.Element:
						if (reader.Name == "PublicKey") {
							if (reader.Read()) {
								var key = reader.ReadContentAsString();

								var codec = new Base32Codec();
								signer = new LicenseSigner(KeyConverter.Create(codec.Decode(key)));
								publicKey = key;
							}
						} else if (reader.Name == "PrivateKey" && reader.Read()) {
							privateKey = reader.ReadContentAsString();
						}
						break;
				}
			}
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer) {
			if (!StringGuidFactory.IsWhitespaceOnly(publicKey)) {
				// don't write the private key!
				writer.WriteElementString("PublicKey", publicKey);
			}
		}
		
		/// <summary>
		/// Writes the signature to the specified file path in PEM format.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="publicKeyOnly">if set to <c>true</c> include the public key only.</param>
		/// <exception cref="System.ArgumentNullException">path</exception>
		public void WritePem(string path, bool publicKeyOnly) {
			if (path == null)
				throw new ArgumentNullException("path");

			using (var writer = new StreamWriter(path)) {
				WritePem(writer, publicKeyOnly);
			}
		}

		/// <summary>
		/// Writes the signature to the specified stream in PEM format.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="publicKeyOnly">if set to <c>true</c> includes the public key only.</param>
		/// <exception cref="System.ArgumentNullException">stream</exception>
		public void WritePem(Stream stream, bool publicKeyOnly) {
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (var writer = new StreamWriter(stream)) {
				WritePem(writer, publicKeyOnly);
			}
		}
		
		private void WritePem(TextWriter writer, bool publicKeyOnly) {
			var pemWriter = new PemWriter(writer);
			if (publicKeyOnly) {
                if (String.IsNullOrEmpty(PublicKey))
					throw new InvalidOperationException("PublicKey has not been set");
				var codec = new Base32Codec();
				var settings = Signer.Settings;
				var publicKey = new ECPublicKeyParameters(settings.Curve.DecodePoint(codec.Decode(PublicKey)), settings.Parameters);
				pemWriter.WriteObject(new MiscPemGenerator(publicKey));
			} else {
                if (String.IsNullOrEmpty(PrivateKey))
					throw new InvalidOperationException("PrivateKey has not been set");
				var codec = new Base32Codec();
				var settings = Signer.Settings;
				var privateKey = new ECPrivateKeyParameters(new BigInteger(codec.Decode(PrivateKey)), settings.Parameters);
				pemWriter.WriteObject(new MiscPemGenerator(privateKey));
			}
		}
	}
}
