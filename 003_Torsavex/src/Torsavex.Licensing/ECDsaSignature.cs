/*
 * Signs and verifies byte data with elliptic-curve keys kept as Base32 strings, and saves those
 * keys as XML or PEM. The curve is fixed when the engine is built: from a key size, or in FromKeys
 * from the decoded private key, else the public key. The key strings are stored apart from the
 * engine and passed to it on each sign or verify call. CreateKeyPair fills both strings; SignData
 * needs the private string and VerifyData the public one. ReadXml rebuilds the engine from the
 * public key it reads, and PEM output decodes keys against the engine's curve, so the keys must
 * belong to that curve.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities.IO.Pem;

namespace Torsavex.Licensing
{
    public sealed class ECDsaSignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
    {
        private string publicKey;
        private string privateKey;
        private EcdsaKeyEngine keyEngine;

        /// <summary>
        /// Builds an instance from Base32 key strings. At least one key must be non-empty, and when
        /// both are given they must decode to the same curve size.
        /// </summary>
        public static ECDsaSignature FromKeys(string publicKey, string privateKey = null)
        {
            if (string.IsNullOrEmpty(publicKey))
            {
                if (privateKey == null)
                    throw new ArgumentException(StringResources.LookupString(16245));
            }
            // This check also catches an empty-string private key with no public key, which passes
            // the null test above.
            if (string.IsNullOrEmpty(publicKey) && string.IsNullOrEmpty(privateKey))
                throw new ArgumentException(StringResources.LookupString(16203));

            Base32Codec codec = new Base32Codec();

            EcdsaKey publicEcdsaKey = null;
            if (!string.IsNullOrEmpty(publicKey))
                publicEcdsaKey = CurveFactory.Create(codec.DecodeBase32(publicKey));

            EcdsaKey privateEcdsaKey = null;
            if (!string.IsNullOrEmpty(privateKey))
                privateEcdsaKey = CurveFactory.CreateFromPrivateKey(codec.DecodeBase32(privateKey));

            if (privateEcdsaKey != null &&
                publicEcdsaKey != null &&
                privateEcdsaKey.CurveKeySize != publicEcdsaKey.CurveKeySize)
                throw new ArgumentException(StringResources.LookupString(16163));

            // The private key chooses the engine's curve when present. Both argument strings are
            // stored unchanged, so a null argument stays null.
            return new ECDsaSignature(privateEcdsaKey != null ? privateEcdsaKey : publicEcdsaKey) { PublicKey = publicKey, PrivateKey = privateKey };
        }

        public ECDsaKeySize KeySize { get { return keyEngine.Source.CurveKeySize; } }
        public string PublicKey { get { return publicKey; } internal set { publicKey = value; } }
        public string PrivateKey { get { return privateKey; } internal set { privateKey = value; } }

        internal EcdsaKeyEngine KeyEngine { get { return keyEngine; } }

        public ECDsaSignature()
            : this(ECDsaKeySize.KeySize112bit)
        {
        }

        public ECDsaSignature(ECDsaKeySize keySize)
        {
            this.keyEngine = new EcdsaKeyEngine(CurveFactory.Create(keySize));
        }

        private ECDsaSignature(EcdsaKey key)
        {
            this.keyEngine = new EcdsaKeyEngine(key);
        }

        public string AlgorithmName { get { return StringResources.LookupString(16188); } }

        /// <summary>
        /// Replaces both key strings with a new pair from the current engine. The curve itself is
        /// not changed.
        /// </summary>
        public void CreateKeyPair()
        {
            GeneratedKeyPair keyPair = this.keyEngine.CreateKeyPair();
            this.publicKey = keyPair.PublicKey;
            this.privateKey = keyPair.PrivateKey;
        }

        public byte[] SignData(byte[] data)
        {
            var privateKey = this.PrivateKey;
            if (string.IsNullOrEmpty(privateKey))
                throw new InvalidOperationException(StringResources.LookupString(16134));
            return this.keyEngine.Sign(privateKey, data);
        }

        public bool VerifyData(byte[] data, byte[] signature)
        {
            var publicKey = this.PublicKey;
            if (string.IsNullOrEmpty(publicKey))
                throw new InvalidOperationException(StringResources.LookupString(16113));
            return this.keyEngine.Verify(publicKey, data, signature);
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

	void IXmlSerializable.ReadXml(XmlReader reader) {
		Base32Codec codec = default(Base32Codec);
		while (reader.Read())
		{
			if (reader.NodeType == XmlNodeType.Element && reader.Name == StringResources.LookupString(16047))
			{
				// Moves from the start element onto its content. If nothing can be read, the
				// loop's next Read ends the scan.
				if (!reader.Read())
					continue;

				var publicKey = reader.ReadContentAsString();
				codec = new Base32Codec();
				// Rebuilding the engine makes the curve follow the public key read from XML,
				// replacing the curve the constructor chose. The private-key element sets only its
				// string and leaves the engine alone.
				this.keyEngine = new EcdsaKeyEngine(CurveFactory.Create(codec.DecodeBase32(publicKey)));
				this.publicKey = publicKey;
			}
			else if (reader.NodeType == XmlNodeType.Element && reader.Name == StringResources.LookupString(16053))
			{
				if (!reader.Read())
					continue;

				this.privateKey = reader.ReadContentAsString();
			}
		}
	}

	/// <summary>
	/// Only the public key is written, so the private key is never saved to XML. A null, empty or
	/// whitespace public key produces no element at all.
	/// </summary>
	void IXmlSerializable.WriteXml(XmlWriter writer) {
		if (StringHelpers.IsNullOrWhiteSpace(this.publicKey) == false)
		{
            writer.WriteElementString(StringResources.LookupString(16047), this.publicKey);
		}
	}

        public void WritePem(string path, bool publicKeyOnly)
        {
            if (path == null)
                throw new ArgumentNullException(StringResources.LookupString(16058));
            // Opening a StreamWriter on a path creates the file or overwrites an existing one.
            using (var stream = new StreamWriter(path))
            {
                this.WritePemCore(stream, publicKeyOnly);
            }
        }

        public void WritePem(Stream stream, bool publicKeyOnly)
        {
            if (stream == null)
                throw new ArgumentNullException(StringResources.LookupString(16005));
            // Disposing this StreamWriter also closes the caller's stream, so the stream cannot be
            // used after this method returns.
            using (var writer = new StreamWriter(stream))
            {
                this.WritePemCore(writer, publicKeyOnly);
            }
        }

        private void WritePemCore(TextWriter textWriter, bool publicKeyOnly)
        {
            var pemWriter = new PemWriter(textWriter);

            // Only one key is written: the public key when the flag is set, otherwise the private
            // key alone.
            if (publicKeyOnly) // public key only
            {
                if (string.IsNullOrEmpty(this.PublicKey))
                    throw new InvalidOperationException(StringResources.LookupString(16014));

   	            var codec = new Base32Codec();

                var key = this.KeyEngine.Source;

                // The decoded bytes are read as an encoded point on the engine's curve, so the
                // public key must belong to that curve.
                var entry = new ECPublicKeyParameters(key.Curve.DecodePoint(codec.DecodeBase32(this.PublicKey)), key.Parameters);
                pemWriter.WriteObject(new KeyPemGenerator(entry));
            }
            else
            {
                if (string.IsNullOrEmpty(this.PrivateKey))
                    throw new InvalidOperationException(StringResources.LookupString(16026));

   	            var codec = new Base32Codec();

                var key = this.KeyEngine.Source;

                // Sign 1 reads the decoded bytes as an unsigned big-endian magnitude, so a set
                // high bit in the first byte does not make the scalar negative.
                var keyParameters = new ECPrivateKeyParameters(new BigInteger(1, codec.DecodeBase32(this.PrivateKey)), key.Parameters);
                pemWriter.WriteObject(new KeyPemGenerator(keyParameters));
            }
        }
    }
}
