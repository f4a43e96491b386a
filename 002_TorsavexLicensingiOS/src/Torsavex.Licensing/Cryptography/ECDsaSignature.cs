using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Utilities;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Signs and verifies data with ECDSA on one of the key profiles of <see cref="EcCurveFactory"/>.
	/// The profile's seed gives a fixed k, so r is the profile's tag and a signature carries s only.
	/// </summary>
	public sealed class ECDsaSignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
	{
		private string publicKey;
		private string privateKey;
		private ILicenseSigningKey key;

		/// <summary>
		/// Creates a signature provider from Base32 keys; the key profile follows from their lengths.
		/// </summary>
		public static ECDsaSignature FromKeys(string publicKey, string privateKey = null)
		{
			if (string.IsNullOrEmpty(publicKey) && privateKey == null)
				throw new ArgumentException("publicKey");

			if (string.IsNullOrEmpty(publicKey) && string.IsNullOrEmpty(privateKey))
				throw new ArgumentException("privateKey");

			var codec = new Base32Codec();

			ILicenseSigningKey publicKeyProfile = null;
			if (!string.IsNullOrEmpty(publicKey))
				publicKeyProfile = EcCurveFactory.CreateCurveByLength(codec.Decode(publicKey));

			ILicenseSigningKey privateKeyProfile = null;
			if (!string.IsNullOrEmpty(privateKey))
				privateKeyProfile = EcCurveFactory.CreateCurveByIdentifier(codec.Decode(privateKey));

			if (publicKeyProfile != null && privateKeyProfile != null && publicKeyProfile.KeySize != privateKeyProfile.KeySize)
				throw new ArgumentException("Keys do not match key size");

			return new ECDsaSignature(privateKeyProfile ?? publicKeyProfile) { PublicKey = publicKey, PrivateKey = privateKey };
		}

		public ECDsaSignature() : this(ECDsaKeySize.KeySize112bit)
		{
		}

		public ECDsaSignature(ECDsaKeySize keySize)
		{
			key = EcCurveFactory.CreateCurve(keySize);
		}

		private ECDsaSignature(ILicenseSigningKey key)
		{
			this.key = key;
		}

		public ECDsaKeySize KeySize { get { return key.KeySize; } }

		/// <summary>
		/// The public key (Base32).
		/// </summary>
		public string PublicKey { get { return publicKey; } internal set { publicKey = value; } }

		/// <summary>
		/// The private key (Base32); it is not written with the signature.
		/// </summary>
		public string PrivateKey { get { return privateKey; } internal set { privateKey = value; } }

		public string AlgorithmName { get { return "ECDSA"; } }

		/// <summary>
		/// Creates a new key pair on the key profile; the current keys are replaced.
		/// </summary>
		public void CreateKeyPair()
		{
			var generator = new ECKeyPairGenerator();
			generator.Init(new ECKeyGenerationParameters(key.DomainParameters, new SecureRandom()));
			AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();

			var codec = new Base32Codec();
			publicKey = codec.Encode(((ECPublicKeyParameters)pair.Public).Q.GetEncoded(false));
			privateKey = codec.Encode(BigIntegers.AsUnsignedByteArray((key.DomainParameters.N.BitLength + 7) / 8, ((ECPrivateKeyParameters)pair.Private).D));
		}

		public byte[] SignData(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			if (string.IsNullOrEmpty(privateKey))
				throw new InvalidOperationException("The private key is not set; unable to sign the data.");

			var codec = new Base32Codec();
			var signer = new ECDsaSigner();
			var secret = new ECPrivateKeyParameters(new BigInteger(1, codec.Decode(privateKey)), key.DomainParameters);
			signer.Init(true, new ParametersWithRandom(secret, new FixedRandom(key.Seed)));

			BigInteger[] signature = signer.GenerateSignature(SHA256.HashData(data));

			if (codec.Encode(signature[0].ToByteArray()) != key.SignatureR)
				throw new InvalidOperationException("The signature does not match the key profile.");

			return signature[1].ToByteArray();
		}

		public bool VerifyData(byte[] data, byte[] signature)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			if (signature == null)
				throw new ArgumentNullException("signature");

			if (string.IsNullOrEmpty(publicKey))
				throw new InvalidOperationException("The public key is not set; unable to verify the data.");

			if (signature.Length == 0)
				return false;

			var codec = new Base32Codec();
			var signer = new ECDsaSigner();
			signer.Init(false, new ECPublicKeyParameters(key.Curve.DecodePoint(codec.Decode(publicKey)), key.DomainParameters));

			return signer.VerifySignature(SHA256.HashData(data), new BigInteger(codec.Decode(key.SignatureR)), new BigInteger(signature));
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
					continue;

				if (reader.Name == "PublicKey" && reader.Read())
				{
					var text = reader.ReadContentAsString();
					key = EcCurveFactory.CreateCurveByLength(new Base32Codec().Decode(text));
					publicKey = text;
				}
				else if (reader.Name == "PrivateKey" && reader.Read())
				{
					privateKey = reader.ReadContentAsString();
				}
			}
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// The private key is never written.
			if (!string.IsNullOrWhiteSpace(publicKey))
				writer.WriteElementString("PublicKey", publicKey);
		}

		public void WritePem(string path, bool publicKeyOnly)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			using (var writer = new StreamWriter(path))
				WritePem(writer, publicKeyOnly);
		}

		public void WritePem(Stream stream, bool publicKeyOnly)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (var writer = new StreamWriter(stream))
				WritePem(writer, publicKeyOnly);
		}

		private void WritePem(TextWriter writer, bool publicKeyOnly)
		{
			var codec = new Base32Codec();
			var pemWriter = new PemWriter(writer);

			if (publicKeyOnly)
			{
				if (string.IsNullOrEmpty(publicKey))
					throw new InvalidOperationException("PublicKey has not been set");

				pemWriter.WriteObject(new MiscPemGenerator(new ECPublicKeyParameters(key.Curve.DecodePoint(codec.Decode(publicKey)), key.DomainParameters)));
			}
			else
			{
				if (string.IsNullOrEmpty(privateKey))
					throw new InvalidOperationException("PrivateKey has not been set");

				pemWriter.WriteObject(new MiscPemGenerator(new ECPrivateKeyParameters(new BigInteger(1, codec.Decode(privateKey)), key.DomainParameters)));
			}
		}
	}
}
