using System;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace Torsavex.Licensing
{
  /// <summary>
  /// Class that can create, sign and verify data using the RSA algorithm (http://en.wikipedia.org/wiki/RSA)
  /// </summary>
  public sealed class RSASignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
  {
    #region Fields
    private int keySize;
    private RSASignature.RSAKeys keys;
    #endregion

    #region Create methods
    /// <summary>
    /// Create a class instance from RSA keys
    /// </summary>
    /// <param name="rsaKey">Base64-encoded RSA keys</param>
    public static RSASignature FromKeys(string rsaKey)
    {
      if (rsaKey == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 60118));
      try
      {
        RSASignature rsaSignature = new RSASignature();
        byte[] numArray = Convert.FromBase64String(rsaKey);
        try
        {
          rsaSignature.ImportKeyPair(numArray);
        }
        catch (Exception ex)
        {
          rsaSignature.ImportPublicKey(numArray);
        }
        return rsaSignature;
      }
      catch (Exception ex)
      {
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 59474));
      }
    }
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="rsa">RSA keys without a password</param>
    public RSASignature(RSA rsa)
    {
      if (rsa == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58888));
      try
      {
        this.keySize = rsa.KeySize;
        this.keys = new RSASignature.RSAKeys(RsaKeyConverter.ToKeyPair(rsa));
      }
      catch (CryptographicException ex)
      {
        this.keys = new RSASignature.RSAKeys(RsaKeyConverter.ExportPublicKey(rsa));
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="keySize">Size of the key in bits</param>
    public RSASignature(int keySize)
    {
      if (keySize < 0)
        throw new ArgumentOutOfRangeException(LiteralDecoder.DecodeLiteral("", 60655));
      this.keySize = keySize;
    }

    /// <summary>
    /// Default constructor (length of keys is 1024 bits)
    /// </summary>
    public RSASignature()
      : this(1024)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="rsaKeys">RSA public/private keys</param>
    internal RSASignature(RSASignature.RSAKeys rsaKeys)
    {
      if (rsaKeys == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 61077));
      this.keys = rsaKeys;
      this.keySize = rsaKeys.KeySize();
    }

    /// <summary>
    /// Name of the signature.
    /// </summary>
    public string AlgorithmName
    {
      get
      {
        return LiteralDecoder.DecodeLiteral("", 60759);
      }
    }

    /// <summary>
    /// Create keypair for later signing.
    /// </summary>
    public void CreateKeyPair()
    {
      RsaKeyPairGenerator pairGenerator = new RsaKeyPairGenerator();
      pairGenerator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(3L), new SecureRandom(), this.keySize, 25));
      AsymmetricCipherKeyPair keyPair = pairGenerator.GenerateKeyPair();
      this.keys = new RSASignature.RSAKeys(keyPair);
    }

    /// <summary>
    /// Sign specified data
    /// </summary>
    /// <param name="data">Data to be signed</param>
    /// <returns>Data signature</returns>
    public byte[] SignData(byte[] data)
    {
      if (data == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 57476));
      if (this.keys == null || this.keys.Private == null)
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 60630));
      RsaDigestSigner rsaDigestSigner = new RsaDigestSigner(new Sha256Digest());
      rsaDigestSigner.Init(true, this.keys.Private);
      rsaDigestSigner.BlockUpdate(data, 0, data.Length);
      return rsaDigestSigner.GenerateSignature();
    }

    /// <summary>
    /// Verify that the signature matches the specified data.
    /// </summary>
    /// <param name="data">Data to be verified</param>
    /// <param name="signature">Data signature</param>
    /// <returns>Was signature valid</returns>
    public bool VerifyData(byte[] data, byte[] signature)
    {
      if (data == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 57476));
      if (signature == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58984));
      if (this.keys == null || this.keys.Public == null)
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 58496));
      RsaDigestSigner rsaDigestSigner = new RsaDigestSigner(new Sha256Digest());
      rsaDigestSigner.Init(false, this.keys.Public);
      rsaDigestSigner.BlockUpdate(data, 0, data.Length);
      return rsaDigestSigner.VerifySignature(signature);
    }

    #region IXmlSerializable implementation
    /// <summary>
    /// Returns an XML schema
    /// </summary>
    XmlSchema IXmlSerializable.GetSchema()
    {
      return (XmlSchema) null;
    }

    /// <summary>
    /// Read XML data
    /// </summary>
    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      do
      {
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:
            if (reader.Name == LiteralDecoder.DecodeLiteral("", 62728))
            {
              string s = reader.ReadElementContentAsString();
              this.ImportPublicKey(Convert.FromBase64String(s));
              continue;
            }
            continue;
          default:
            continue;
        }
      }
      while (reader.Read());
    }

    /// <summary>
    /// Write XML data
    /// </summary>
    /// <param name="writer">XML writer</param>
    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      byte[] inArray = this.ExportKeyBytes(true);
      writer.WriteElementString(LiteralDecoder.DecodeLiteral("", 62728), Convert.ToBase64String(inArray));
    }
    #endregion

    #region Write and format methods
    /// <summary>
    /// Write RSA keys to a PEM file
    /// </summary>
    /// <param name="path">Path of the destination file</param>
    /// <param name="publicKeyOnly">TRUE, Write public key; FALSE, write private and public keys</param>
    public void WritePem(string path, bool publicKeyOnly)
    {
      if (path == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 62826));
      if (path.Length == 0)
        throw new ArgumentException(LiteralDecoder.DecodeLiteral("", 61613));
      using (StreamWriter streamWriter = new StreamWriter(path))
        this.WritePemTo((TextWriter) streamWriter, publicKeyOnly);
    }

    /// <summary>
    /// Write RSA keys to a PEM stream
    /// </summary>
    /// <param name="stream">Destination stream</param>
    /// <param name="publicKeyOnly">TRUE, Write public key; FALSE, write private and public keys</param>
    public void WritePem(Stream stream, bool publicKeyOnly)
    {
      if (stream == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58494));
      using (StreamWriter streamWriter = new StreamWriter(stream))
        this.WritePemTo((TextWriter) streamWriter, publicKeyOnly);
    }

    /// <summary>
    /// Write RSA keys in PEM format
    /// </summary>
    /// <param name="writer">Text writer</param>
    /// <param name="publicKeyOnly">TRUE, Write public key; FALSE, write private key</param>
    private void WritePemTo(TextWriter writer, bool publicKeyOnly)
    {
      PemWriter pemWriter = new PemWriter(writer);
      if (publicKeyOnly)
        pemWriter.WriteObject(new MiscPemGenerator(this.keys.Public));
      else
        pemWriter.WriteObject(new MiscPemGenerator(this.keys.Private));
    }

    /// <summary>
    /// Does the class have the RSA private key
    /// </summary>
    /// <returns>Has private key</returns>
    public bool HasPrivateKey()
    {
      this.EnsureKeys();
      return this.keys.Private != null;
    }

    /// <summary>
    /// Export the RSA key pair
    /// </summary>
    /// <param name="publicKeyOnly">Should only the public key be exported</param>
    /// <returns>Keys (base64-encoded)</returns>
    public string ExportKeys(bool publicKeyOnly)
    {
      return Convert.ToBase64String(this.ExportKeyBytes(publicKeyOnly));
    }

    /// <summary>
    /// Create a RSA object from the private key
    /// </summary>
    /// <returns>RSA object</returns>
    public RSA ToRSA()
    {
      this.EnsureKeys();
      if (this.keys.Private != null)
        return RsaKeyConverter.ToRsa(this.keys.Private);
      return RsaKeyConverter.ToRsa(this.keys.Public);
    }

    /// <summary>
    /// Create class from a .pem file
    /// </summary>
    /// <param name="keyFile">Full name of the file containing keys</param>
    /// <param name="password">Password for decrypting private key</param>
    public static RSASignature CreateFromKeyFile(string keyFile, SecureString password = null)
    {
      if (keyFile == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 58084));
      using (KeyFileLoader loader = new KeyFileLoader())
        return new RSASignature((RSA) loader.DecodeKey(keyFile, null, password));
    }

    public static RSASignature CreateFromKeyContainer(string container)
    {
      if (container == null)
        throw new ArgumentNullException(LiteralDecoder.DecodeLiteral("", 59421));
      using (KeyFileLoader loader = new KeyFileLoader())
        return new RSASignature((RSA) loader.DecodeKey(null, container, null));
    }

    private void ImportPublicKey(byte[] data)
    {
      RsaKeyParameters publicKey = (RsaKeyParameters) PublicKeyFactory.CreateKey(data);
      this.keys = new RSASignature.RSAKeys(publicKey);
    }

    /// <summary>
    /// Read public (and private RSA keys) in ASN1 format
    /// </summary>
    private void ImportKeyPair(byte[] data)
    {
      Asn1Sequence asn1Sequence = (Asn1Sequence) Asn1Object.FromByteArray(data);
      if (asn1Sequence.Count != 9)
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 62233));
      RsaPrivateKeyStructure privateKeyStructure = RsaPrivateKeyStructure.GetInstance(asn1Sequence);
      RsaKeyParameters publicKey = new RsaKeyParameters(false, privateKeyStructure.Modulus, privateKeyStructure.PublicExponent);
      RsaPrivateCrtKeyParameters privateKey = new RsaPrivateCrtKeyParameters(privateKeyStructure.Modulus, privateKeyStructure.PublicExponent, privateKeyStructure.PrivateExponent, privateKeyStructure.Prime1, privateKeyStructure.Prime2, privateKeyStructure.Exponent1, privateKeyStructure.Exponent2, privateKeyStructure.Coefficient);
      this.keys = new RSASignature.RSAKeys(new AsymmetricCipherKeyPair(publicKey, privateKey));
    }

    private void EnsureKeys()
    {
      if (this.keys == null || this.keys.Public == null)
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 63712));
    }

    /// <summary>
    /// Export RSA keys in ASN.1 format
    /// </summary>
    /// <param name="publicKeyOnly">Should only the RSA public key be exported</param>
    private byte[] ExportKeyBytes(bool publicKeyOnly)
    {
      this.EnsureKeys();
      if (publicKeyOnly)
        return SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(this.keys.Public).GetDerEncoded();
      if (this.keys.Private == null)
        throw new InvalidOperationException(LiteralDecoder.DecodeLiteral("", 61760));
      return PrivateKeyInfoFactory.CreatePrivateKeyInfo(this.keys.Private).ParsePrivateKey().GetEncoded();
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Utility class for serializing RSA keys
    /// </summary>
    internal sealed class RSAKeys
    {
      /// <summary>
      /// Public key
      /// </summary>
      public RsaKeyParameters Public;
      /// <summary>
      /// Private key
      /// </summary>
      public RsaPrivateCrtKeyParameters Private;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="keyPair">RSA keys</param>
      public RSAKeys(AsymmetricCipherKeyPair keyPair)
      {
        this.Public = (RsaKeyParameters) keyPair.Public;
        this.Private = (RsaPrivateCrtKeyParameters) keyPair.Private;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="privateKey">Private key</param>
      public RSAKeys(RsaPrivateCrtKeyParameters privateKey)
      {
        this.Public = new RsaKeyParameters(false, privateKey.Modulus, privateKey.PublicExponent);
        this.Private = privateKey;
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="publicKey">Public key</param>
      public RSAKeys(RsaKeyParameters publicKey)
      {
        this.Public = publicKey;
      }

      /// <summary>
      /// Gets the key size
      /// </summary>
      public int KeySize()
      {
        return (this.Private != null ? this.Private.Modulus : this.Public.Modulus).BitLength;
      }
    }
    #endregion
  }
}
