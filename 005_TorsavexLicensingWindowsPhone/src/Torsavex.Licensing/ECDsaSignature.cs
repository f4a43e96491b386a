namespace Torsavex.Licensing
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Math;
    using Org.BouncyCastle.OpenSsl;

    /// <summary>
    /// Implements a signature system based on elliptic curve cryptography.
    /// </summary>
    public sealed class ECDsaSignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
    {
        /// <summary>
        /// The public key.
        /// </summary>
        private string pubKey;

        /// <summary>
        /// The private key.
        /// </summary>
        private string privKey;

        /// <summary>
        /// The signer that works with the keys.
        /// </summary>
        private LicenseSigner signer;

        /// <summary>
        /// Provides a factory method for creating signatures from the contents of the keys themselves.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <param name="privateKey">The private key (optional).</param>
        /// <returns>An instance of an ECDsaSignature</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the public key is null.</exception>
        public static ECDsaSignature FromKeys(string publicKey, string privateKey = null)
        {
            ECDsaSignature o;
            if (publicKey == null)
            {
                throw new ArgumentNullException("publicKey");
            }

            Base32Codec x = new Base32Codec();
            o = new ECDsaSignature(CurveFactory.CreateCurve(x.Decode(publicKey)));

            o.PublicKey = publicKey;
            o.PrivateKey = privateKey;

            return o;
        }

        /// <summary>
        /// Gets the public key.
        /// </summary>
        public string PublicKey
        {
            get { return this.pubKey; }
            internal set { this.pubKey = value; }
        }

        /// <summary>
        /// Gets the private key.
        /// </summary>
        public string PrivateKey
        {
            get { return this.privKey; }
            internal set { this.privKey = value; }
        }

        /// <summary>
        /// Gets a reference to the underlying signer.
        /// </summary>
        internal LicenseSigner Signer
        {
            get { return this.signer; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECDsaSignature"/> class.
        /// </summary>
        public ECDsaSignature()
            : this(ECDsaKeySize.KeySize112bit)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECDsaSignature"/> class.
        /// </summary>
        /// <param name="keySize">The key size.</param>
        public ECDsaSignature(ECDsaKeySize keySize)
        {
            this.signer = new LicenseSigner(CurveFactory.CreateCurve(keySize));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECDsaSignature"/> class.
        /// </summary>
        /// <param name="settings">The curve settings to use.</param>
        /// <remarks>
        /// This constructor is specially added to support the FromKeys(string, string) factory method.
        /// </remarks>
        private ECDsaSignature(CryptoSettingsBase settings)
        {
            this.signer = new LicenseSigner(settings);
        }

        /// <summary>
        /// Gets the algorithm name.
        /// </summary>
        /// <value>ECDSA</value>
        public string AlgorithmName
        {
            get { return SignatureProviders.ECDSA; }
        }

        /// <summary>
        /// Generates the key pair and assigns them to the
        /// public and private keys.
        /// </summary>
        public void CreateKeyPair()
        {
            GeneratedKeyPair k = this.signer.CreateKeyPair();

            this.pubKey = k.PublicKey;
            this.privKey = k.PrivateKey;
        }

        /// <summary>
        /// Signs the supplied <paramref name="data"/> with the current instance of the <see cref="ECDsaSignature"/>.
        /// </summary>
        /// <param name="data">The data to sign.</param>
        /// <returns>The signature of the data.</returns>
        /// <exception cref="System.InvalidOperationException">The private key is null.</exception>
        public byte[] SignData(byte[] data)
        {
            string k = this.PrivateKey;

            if (string.IsNullOrEmpty(k))
            {
                throw new InvalidOperationException("Private Key is null");
            }

            return this.signer.SignData(k, System.Security.Cryptography.SHA256.HashData(data));
        }

        /// <summary>
        /// Verifies the signature of the data.
        /// </summary>
        /// <param name="data">The data to verify.</param>
        /// <param name="signature">The signature.</param>
        /// <returns>True if the verification passes</returns>
        /// <exception cref="System.InvalidOperationException">Public Key is null</exception>
        public bool VerifyData(byte[] data, byte[] signature)
        {
            string pk = this.PublicKey;
            if (string.IsNullOrEmpty(pk))
            {
                throw new InvalidOperationException("Public Key is null");
            }

            return this.signer.VerifyData(pk, System.Security.Cryptography.SHA256.HashData(data), signature);
        }

#region IXmlSerializable implementation

        /// <summary>
        /// Gets the schema for this serializable item.
        /// </summary>
        /// <returns>A <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is 
        /// produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml"/>
        /// method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml"/>
        /// method.</returns>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the object values from the specified reader instance.
        /// </summary>
        /// <param name="reader">The reader.</param>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            Base32Codec x = null;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "PublicKey")
                        {
                            if (reader.Read())
                            {
                                string publicKey = reader.ReadContentAsString();
                                x = new Base32Codec();
                                this.signer = new LicenseSigner(CurveFactory.CreateCurve(x.Decode(publicKey)));
                                this.PublicKey = publicKey;
                            }
                        }
                        else if (reader.Name == "PrivateKey")
                        {
                            if (reader.Read())
                            {
                                this.PrivateKey = reader.ReadContentAsString();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the object to the specified writer instance.
        /// </summary>
        /// <param name="writer">The writer.</param>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (!string.IsNullOrWhiteSpace(this.PublicKey))
            {
                writer.WriteElementString("PublicKey", this.PublicKey);
            }
        }
#endregion

        /// <summary>
        /// Writes the PEM file.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="publicKeyOnly">if set to <c>true</c> [public key only].</param>
        /// <exception cref="System.ArgumentNullException">stream</exception>
        public void WritePem(Stream stream, bool publicKeyOnly)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            using (StreamWriter sw = new StreamWriter(stream))
            {
                this.WritePem(sw, publicKeyOnly);
            }
        }

        /// <summary>
        /// Writes the PEM file.
        /// </summary>
        /// <param name="sw">The text stream writer.</param>
        /// <param name="publicKeyOnly">if set to <c>true</c> [public key only].</param>
        /// <exception cref="System.InvalidOperationException">
        /// PublicKey is null or empty
        /// or
        /// PrivateKey is null or empty
        /// </exception>
        private void WritePem(TextWriter sw, bool publicKeyOnly)
        {
            PemWriter pemWriter2 = new PemWriter(sw);

            if (publicKeyOnly)
            {
                if (string.IsNullOrEmpty(this.PublicKey))
                {
                    throw new InvalidOperationException("PublicKey is null or empty");
                }

                Base32Codec x = new Base32Codec();
                CryptoSettingsBase settings = this.Signer.Settings;
                ECPublicKeyParameters publicKey = new ECPublicKeyParameters(settings.Curve.DecodePoint(x.Decode(this.PublicKey)), settings.Parameters);
                pemWriter2.WriteObject(new MiscPemGenerator(publicKey));
            }
            else
            {
                if (string.IsNullOrEmpty(this.PrivateKey))
                {
                    throw new InvalidOperationException("PrivateKey is null or empty");
                }

                Base32Codec x = new Base32Codec();
                CryptoSettingsBase settings = this.Signer.Settings;
                ECPrivateKeyParameters privateKey = new ECPrivateKeyParameters(new BigInteger(x.Decode(this.PrivateKey)), settings.Parameters);
                pemWriter2.WriteObject(new MiscPemGenerator(privateKey));
            }
        }
    }
}
