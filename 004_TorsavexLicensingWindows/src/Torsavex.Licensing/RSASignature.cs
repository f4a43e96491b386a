using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Torsavex.Licensing
{
    /// <summary>
    /// A signature provider using RSA encryption algorithm.
    /// </summary>
    public sealed class RSASignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
    {
        #region Fields
        /// <summary>
        /// Holds the length of the RSA key.
        /// </summary>
        private int _keySize;
        /// <summary>
        /// The keys used for the RSA signature.
        /// </summary>
        private RSAKeys _keys;
        #endregion
        #region Methods
        /// <summary>
        /// Loads an RSASignature from a encoded string.
        /// </summary>
        /// <param name="rsaKey">The encoded string containing the key to load (can be a private
        /// or public key).</param>
        /// <returns>The RSA signature object created.</returns>
        public static RSASignature FromKeys(string rsaKey)
        {
            if (rsaKey == null)
            {
                throw new ArgumentNullException("rsaKey");
            }
            try
            {
                var result = new RSASignature();
                var data = Convert.FromBase64String(rsaKey);
                try
                {
                    result.ParseKeysV2(data);
                }
                catch (Exception)
                {
                    result.ParseKeysV1(data);
                }
                return result;
            }
            catch (Exception)
            {
                throw new InvalidOperationException("The key is invalid.");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new RSA signature provider of the specified key size. The key size must
        /// not be negative.
        /// </summary>
        /// <param name="keySize">The key size for the RSA key.</param>
        public RSASignature(int keySize)
        {
            if (keySize < 0)
            {
                throw new ArgumentOutOfRangeException("keySize");
            }
            _keySize = keySize;
        }
        /// <summary>
        /// Initializes a new RSA signature provider with a key size of 1024 bits.
        /// </summary>
        public RSASignature() : this(1024)
        {
        }
        /// <summary>
        /// Initializes a new RSA signature with an existing key pair.
        /// </summary>
        /// <param name="keys">The key pair to use.</param>
        internal RSASignature(RSAKeys keys)
        {
            if (keys == null)
            {
                throw new ArgumentNullException("keys");
            }
            _keys = keys;
            _keySize = keys.KeySize();
        }
        #endregion

        #region ISignatureProvider Members
        /// <summary>
        /// Gets the signature name.
        /// </summary>
        public string AlgorithmName
        {
            get { return "RSA"; }
        }
        /// <summary>
        /// Generates a new RSA Key.
        /// </summary>
        public void CreateKeyPair()
        {
            // Initialize the key pair generator
            RsaKeyPairGenerator _generator = new RsaKeyPairGenerator();
            _generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(3L), new RandomByteSource(), _keySize, 25));
            // Create the key pair
            AsymmetricCipherKeyPair pair = _generator.GenerateKeyPair();
            // Create the Key
            _keys = new RSAKeys(pair);
        }
        /// <summary>
        /// Signs a piece of data.
        /// </summary>
        /// <param name="data">The data to sign.</param>
        /// <returns>The byte array containing the signature of the specified data.</returns>
        public byte[] SignData(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (_keys == null || _keys.Private == null)
            {
                throw new InvalidOperationException("No private key available.");
            }

            // Create the signer
            RsaDigestSigner _signer = new RsaDigestSigner(new Sha1Digest());
            _signer.Init(true, _keys.Private);
            // Sign the data
            _signer.BlockUpdate(data, 0, data.Length);
            return _signer.GenerateSignature();
        }
        /// <summary>
        /// Verify the signature of a given data.
        /// </summary>
        /// <param name="data">The data to verify the signature.</param>
        /// <param name="signature">The byte array containing the signature to verify.</param>
        /// <returns>True if the signature is valid, False otherwise.</returns>
        public bool VerifyData(byte[] data, byte[] signature)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (signature == null)
            {
                throw new ArgumentNullException("signature");
            }
            if (_keys == null || _keys.Public == null)
            {
                throw new InvalidOperationException("No key available.");
            }

            // Create the signer
            RsaDigestSigner _signer = new RsaDigestSigner(new Sha1Digest());
            _signer.Init(false, _keys.Public);
            // Verity the signature
            _signer.BlockUpdate(data, 0, data.Length);
            return _signer.VerifySignature(signature);
        }
        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// Obtains the schema.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Reads the XML representation of the instance.
        /// </summary>
        /// <param name="reader">The XML element.</param>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            byte[] keysData = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Key")
                {
                    keysData = Convert.FromBase64String(reader.ReadElementContentAsString());
                    ParseKeysV1(keysData);
                }
            }
        }
        /// <summary>
        /// Writes the XML representation of the instance.
        /// </summary>
        /// <param name="writer">The writer used to output the XML.</param>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            byte[] data = ToKeysData(true);
            writer.WriteElementString("Key", Convert.ToBase64String(data));
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes the internal PEM representation of this provider into a stream.
        /// </summary>
        /// <param name="stream">The stream in which writing the PEM data</param>
        /// <param name="publicKeyOnly">If true, only the public key is written.</param>
        public void WritePem(Stream stream, bool publicKeyOnly)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            using (StreamWriter writer = new StreamWriter(stream))
            {
                WritePem(writer, publicKeyOnly);
            }
        }
        #endregion

        #region Private/Internal Methods
        /// <summary>
        /// Writes either the public or private key to the stream.
        /// </summary>
        /// <param name="writer">The stream to which to write</param>
        /// <param name="publicKeyOnly">If true, only the public key is written</param>
        private void WritePem(TextWriter writer, bool publicKeyOnly)
        {
            PemWriter pem = new PemWriter(writer);
            if (publicKeyOnly)
            {
                pem.WriteObject(new MiscPemGenerator(_keys.Public));
            }
            else
            {
                pem.WriteObject(new MiscPemGenerator(_keys.Private));
            }
        }
        /// <summary>
        /// Determines whether this instance holds a private key.
        /// </summary>
        /// <returns>True if this instance holds a private key; False otherwise</returns>
        public bool HasPrivateKey()
        {
            EnsureKeysLoaded();
            return _keys.Private != null;
        }
        /// <summary>
        /// Returns a key that can be used with FromKeys
        /// </summary>
        /// <param name="publicKeyOnly">If true, only the public key is written.</param>
        /// <returns>The exported key.</returns>
        public string ExportKeys(bool publicKeyOnly)
        {
            return Convert.ToBase64String(ToKeysData(publicKeyOnly));
        }
        /// <summary>
        /// Extracts the public key from the key data.
        /// </summary>
        /// <param name="data">The key data.</param>
        private void ParseKeysV1(byte[] data)
        {
            RsaKeyParameters keyParameters = (RsaKeyParameters)PublicKeyFactory.CreateKey(data);
            _keys = new RSAKeys(keyParameters);
        }
        /// <summary>
        /// Extracts the keys from the key data.
        /// </summary>
        /// <param name="data">The key data.</param>
        private void ParseKeysV2(byte[] data)
        {
            var sequence = (Asn1Sequence)Asn1Object.FromByteArray(data);
            if (sequence.Count != 9)
                throw new InvalidOperationException("The key is invalid.");

            var structure = RsaPrivateKeyStructure.GetInstance(sequence);

            RsaKeyParameters pub = new RsaKeyParameters(false,
                                                    structure.Modulus,
                                                    structure.PublicExponent);
            RsaPrivateCrtKeyParameters priv = new RsaPrivateCrtKeyParameters(structure.Modulus,
                                                     structure.PublicExponent,
                                                     structure.PrivateExponent,
                                                     structure.Prime1,
                                                     structure.Prime2,
                                                     structure.Exponent1,
                                                     structure.Exponent2,
                                                     structure.Coefficient);
            _keys = new RSAKeys(new AsymmetricCipherKeyPair(pub, priv));
        }
        /// <summary>
        /// Ensures that the keys are duly loaded.
        /// </summary>
        private void EnsureKeysLoaded()
        {
            if (_keys == null || _keys.Public == null)
            {
                throw new InvalidOperationException("The keys have not been initialized.");
            }
        }
        /// <summary>
        /// Extract the keys serialized data.
        /// </summary>
        /// <param name="publicKeyOnly">If true, only the public key is written.</param>
        /// <returns>A byte array containing the serialized keys.</returns>
        private byte[] ToKeysData(bool publicKeyOnly)
        {
            EnsureKeysLoaded();
            if (publicKeyOnly)
            {
                return SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(_keys.Public).GetDerEncoded();
            }
            if (_keys.Private == null)
            {
                throw new InvalidOperationException("Data does not holds a private key.");
            }

            return PrivateKeyInfoFactory.CreatePrivateKeyInfo(_keys.Private).ParsePrivateKey().GetEncoded();
        }
        #endregion

        #region Inner Classes
        /// <summary>
        /// Holds a pair of keys.
        /// </summary>
        internal sealed class RSAKeys
        {
            #region Fields
            /// <summary>
            /// Gets or sets the public key.
            /// </summary>
            public RsaKeyParameters Public;
            /// <summary>
            /// Gets or sets the private key.
            /// </summary>
            public RsaPrivateCrtKeyParameters Private;
            #endregion

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the RSAKeys class from multiple keys.
            /// </summary>
            /// <param name="keyPair">The key pair to save.</param>
            public RSAKeys(AsymmetricCipherKeyPair keyPair)
            {
                this.Public = (RsaKeyParameters)keyPair.Public;
                this.Private = (RsaPrivateCrtKeyParameters)keyPair.Private;
            }
            /// <summary>
            /// Initializes a new instance of the RSAKeys class from a private key.
            /// </summary>
            /// <param name="privateKey">The private key to hold.</param>
            public RSAKeys(RsaPrivateCrtKeyParameters privateKey)
            {
                this.Public = new RsaKeyParameters(false, privateKey.Modulus, privateKey.PublicExponent);
                this.Private = privateKey;
            }
            /// <summary>
            /// Initializes a new instance of the RSAKeys class from a public key.
            /// </summary>
            /// <param name="publicKey">The public key to hold.</param>
            public RSAKeys(RsaKeyParameters publicKey)
            {
                this.Public = publicKey;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Returns the key size, in bits.
            /// </summary>
            public int KeySize()
            {
                BigInteger modulus = null;
                if (this.Private != null)
                {
                    modulus = this.Private.Modulus;
                }
                else if (Public != null)
                {
                    modulus = this.Public.Modulus;
                }
                return modulus.BitLength;
            }
            #endregion
        }
        #endregion
    }
}
