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
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;
namespace Torsavex.Licensing
{
/// <summary>
/// Class for performing RSA signatures/verification.
/// </summary>
public sealed class RSASignature : ISignatureProvider, IXmlSerializable, ISignatureWriter
{
#region Member Variables
private int keySize;

private RSAKeys signatureKeys;
#endregion

public static RSASignature FromKeys(string rsaKey)
{
if (rsaKey == null)
{
throw new ArgumentNullException("rsaKey");
}
try
{
RSASignature signer = new RSASignature();
byte[] data = Convert.FromBase64String(rsaKey);
try
{
signer.ReadPrivateKey(data);
}
catch (Exception)
{
signer.ReadPublicKeyInfo(data);
}
return signer;
}
catch (Exception)
{
throw new InvalidOperationException("Internal error: Invalid key data.");
}
}

public RSASignature(int keySize)
{
if (keySize < 0)
{
throw new ArgumentOutOfRangeException("keySize");
}

this.keySize = keySize;
}

public RSASignature()
: this(1024)
{
}

internal RSASignature(RSAKeys keys)
{
if (keys == null)
{
throw new ArgumentNullException("keys");
}
this.signatureKeys = keys;
this.keySize = keys.KeySize();
}

/// <summary>
/// Get the name of this signature class.
/// </summary>
public string AlgorithmName
{
get { return "RSA-SHA"; }
}

/// <summary>
/// Generate a key pair for signatures.
/// </summary>
public void CreateKeyPair()
{
RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
keys.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(3L), new RandomBase(), this.keySize, 25));
AsymmetricCipherKeyPair keyPair = keys.GenerateKeyPair();
this.signatureKeys = new RSAKeys(keyPair);
}

/// <summary>
/// Sign the supplied data.
/// </summary>
///
/// <param name="data">
/// The data that is to be signed.
/// </param>
///
/// <returns>
/// Returns the signature of the data.
/// </returns>
public byte[] SignData(byte[] data)
{
if (data == null)
{
throw new ArgumentNullException("data");
}
if (this.signatureKeys == null || this.signatureKeys.Private == null)
{
throw new InvalidOperationException("Internal error: No RSA key pair is available for signing.");
}
RsaDigestSigner signer = new RsaDigestSigner(new Sha1Digest());
signer.Init(true, this.signatureKeys.Private);
signer.BlockUpdate(data, 0, data.Length);
return signer.GenerateSignature();
}

/// <summary>
/// Verify the supplied signature.
/// </summary>
/// <param name="data">
/// The data that is to be verified.
/// </param>
/// <param name="signature">
/// The signature data associated with the supplied data.
/// </param>
/// <returns>
/// Returns <b>true</b> if the signature is valid.
/// </returns>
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

if (this.signatureKeys == null || this.signatureKeys.Public == null)
{
throw new InvalidOperationException("Internal error: No RSA key pair is available for verifying.");
}
RsaDigestSigner signer = new RsaDigestSigner(new Sha1Digest());
signer.Init(false, this.signatureKeys.Public);
signer.BlockUpdate(data, 0, data.Length);
return signer.VerifySignature(signature);
}
#region IXmlSerializable Members

XmlSchema IXmlSerializable.GetSchema()
{
return null;
}

void IXmlSerializable.ReadXml(XmlReader reader)
{
byte[] keyInfo = null;

while (reader.Read())
{
switch (reader.NodeType)
{
case XmlNodeType.Element:
{
if (reader.Name == "PrivateKeyInfo")
{
keyInfo = Convert.FromBase64String(reader.ReadElementContentAsString());
this.ReadPublicKeyInfo(keyInfo);
}
break;
}
}
}
}

void IXmlSerializable.WriteXml(XmlWriter writer)
{
byte[] keyInfo = this.WriteKeys(true);
writer.WriteElementString("PrivateKeyInfo", Convert.ToBase64String(keyInfo));
}
#endregion

/// <summary>
/// Write the key data in PEM format to the supplied file.
/// </summary>
/// <param name="path">
/// The path to the target output file.
/// </param>
/// <param name="publicKeyOnly">
/// If true, then only the Public Key information is exported.
/// Otherwise, the Private Key is included if it is present.
/// </param>
public void WritePem(string path, bool publicKeyOnly)
{
if (path == null)
{
throw new ArgumentNullException("path");
}

if (path.Length == 0)
{
throw new ArgumentException("Internal error: Invalid output file name specified.");
}

using (StreamWriter output = new StreamWriter(path))
{
WritePem(output, publicKeyOnly);
}
}

/// <summary>
/// Write the key data in PEM format to the supplied stream.
/// </summary>
/// <param name="stream">
/// The target output stream.
/// </param>
/// <param name="publicKeyOnly">
/// If true, then only the Public Key information is exported.
/// Otherwise, the Private Key is included if it is present.
/// </param>
public void WritePem(Stream stream, bool publicKeyOnly)
{
if (stream == null)
{
throw new ArgumentNullException("stream");
}


using (StreamWriter output = new StreamWriter(stream))
{
WritePem(output, publicKeyOnly);
}
}

private void WritePem(TextWriter output, bool publicKeyOnly)
{
PemWriter writer = new PemWriter(output);
if (publicKeyOnly)
{
writer.WriteObject(new KeyPemGenerator(this.signatureKeys.Public));
}
else
{
writer.WriteObject(new KeyPemGenerator(this.signatureKeys.Private));
}
}

public bool HasPrivateKey()
{
this.VerifyPublicKey();
return (this.signatureKeys.Private != null);
}

/// <summary>
/// Export the Public and (optionally) Private Keys to a
/// string in a form suitable for easy transfer.
/// </summary>
/// <param name="publicKeyOnly">
/// Set to true if only the public key information is to be
/// exported.
/// </param>
/// <returns>
/// The key information in a form suitable for easy transfer.
/// </returns>
public string ExportKeys(bool publicKeyOnly)
{
return Convert.ToBase64String(this.WriteKeys(publicKeyOnly));
}

private void ReadPublicKeyInfo(byte[] publicKeyInfo)
{
RsaKeyParameters publicKey = (RsaKeyParameters)PublicKeyFactory.CreateKey(publicKeyInfo);
this.signatureKeys = new RSAKeys(publicKey);
}

private void ReadPrivateKey(byte[] privateKeyInfo)
{
Asn1Sequence sequence = (Asn1Sequence)Asn1Object.FromByteArray(privateKeyInfo);
if (sequence.Count != 9)
{
throw new InvalidOperationException("Internal error: Invalid private key structure.");
}
RsaPrivateKeyStructure keys = RsaPrivateKeyStructure.GetInstance(sequence);
AsymmetricKeyParameter publicKey = null;
AsymmetricKeyParameter privateKey = null;

// Construct new parameters so that uses of these structures
// don't hold references to the original serialized data.
publicKey = new RsaKeyParameters(false, keys.Modulus, keys.PublicExponent);
privateKey = new RsaPrivateCrtKeyParameters(
keys.Modulus,
keys.PublicExponent,
keys.PrivateExponent,
keys.Prime1,
keys.Prime2,
keys.Exponent1,
keys.Exponent2,
keys.Coefficient);
this.signatureKeys = new RSAKeys(new AsymmetricCipherKeyPair(publicKey, privateKey));
}

/// <summary>
/// Throw an exception unless there is a public key available.
/// </summary>
private void VerifyPublicKey()
{
if (this.signatureKeys == null || this.signatureKeys.Public == null)
{
throw new InvalidOperationException("Internal error: No public key data is available.");
}
}

private byte[] WriteKeys(bool publicKeyOnly)
{
this.VerifyPublicKey();
if (publicKeyOnly)
{
return SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(this.signatureKeys.Public).GetDerEncoded();
}
else
{
if (this.signatureKeys.Private == null)
{
throw new InvalidOperationException("Internal error: No private key data is available.");
}
return PrivateKeyInfoFactory.CreatePrivateKeyInfo(this.signatureKeys.Private).ParsePrivateKey().GetEncoded();
}
}

internal sealed class RSAKeys
{
public RsaKeyParameters Public;
public RsaPrivateCrtKeyParameters Private;

public RSAKeys(AsymmetricCipherKeyPair keyPair)
{
this.Public = (RsaKeyParameters)keyPair.Public;
this.Private = (RsaPrivateCrtKeyParameters)keyPair.Private;
}

public RSAKeys(RsaPrivateCrtKeyParameters privateKey)
{
this.Public = new RsaKeyParameters(false, privateKey.Modulus, privateKey.PublicExponent);
this.Private = privateKey;
}

public RSAKeys(RsaKeyParameters publicKey)
{
this.Public = publicKey;
}

public int KeySize()
{
BigInteger modulus = null;
if (this.Private != null)
{
modulus = this.Private.Modulus;
}
else if (this.Public != null)
{
modulus = this.Public.Modulus;
}
return modulus.BitLength;
}
}
}
}
