using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Signs and verifies data (its SHA-256 hash) with ECDSA keys, held as Base32 strings.
	/// </summary>
	public sealed class ECDsaSignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
	{
		private string publicKey;
		private string privateKey;
		private CipherService service;

		public static ECDsaSignature FromKeys(string publicKey, string privateKey = null)
		{
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");

			ECDsaSignature signature = new ECDsaSignature(CurveFactory.Create(new Base32Encoder().Decode(publicKey)));
			signature.publicKey = publicKey;
			signature.privateKey = privateKey;
			return signature;
		}

		public ECDsaSignature()
			: this(ECDsaKeySize.KeySize112bit)
		{
		}

		public ECDsaSignature(ECDsaKeySize keySize)
			: this(CurveFactory.Create(keySize))
		{
		}

		private ECDsaSignature(CipherOptions options)
		{
			service = new CipherService(options);
		}

		public string PublicKey
		{
			get { return publicKey; }
		}

		public string PrivateKey
		{
			get { return privateKey; }
		}

		public string AlgorithmName
		{
			get { return "ECDSA"; }
		}

		public void CreateKeyPair()
		{
			EnvelopeHeader keys = service.CreateKeyPair();
			privateKey = keys.PrivateKey;
			publicKey = keys.PublicKey;
		}

		public byte[] SignData(byte[] data)
		{
			if (string.IsNullOrEmpty(privateKey))
				throw new InvalidOperationException("No private key available.");

			return service.Sign(privateKey, SHA256.HashData(data));
		}

		public bool VerifyData(byte[] data, byte[] signature)
		{
			if (string.IsNullOrEmpty(publicKey))
				throw new InvalidOperationException("No public key available.");

			return service.Verify(publicKey, SHA256.HashData(data), signature);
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
				if (reader.Name == "PublicKey")
				{
					publicKey = reader.ReadElementContentAsString();
					service = new CipherService(CurveFactory.Create(new Base32Encoder().Decode(publicKey)));
				}
			}
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(publicKey))
				writer.WriteElementString("PublicKey", publicKey);
		}

		public void WritePem(Stream stream, bool publicKeyOnly)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (StreamWriter writer = new StreamWriter(stream))
			{
				Base32Encoder encoder = new Base32Encoder();
				CipherOptions options = service.Options;
				AsymmetricKeyParameter key;
				if (publicKeyOnly)
				{
					if (string.IsNullOrEmpty(publicKey))
						throw new InvalidOperationException("No public key available.");
					key = new ECPublicKeyParameters(options.Curve.DecodePoint(encoder.Decode(publicKey)), options.Domain);
				}
				else
				{
					if (string.IsNullOrEmpty(privateKey))
						throw new InvalidOperationException("No private key available.");
					key = new ECPrivateKeyParameters(new BigInteger(encoder.Decode(privateKey)), options.Domain);
				}
				new PemWriter(writer).WriteObject(new MiscPemGenerator(key));
			}
		}
	}
}
