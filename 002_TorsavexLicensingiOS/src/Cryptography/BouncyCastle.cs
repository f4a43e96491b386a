// The embedded crypto library of this part: the BouncyCastle.Cryptography 2.7.0 types its files call.
global using AesEngine = Org.BouncyCastle.Crypto.Engines.AesEngine;
global using AlgorithmIdentifier = Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier;
global using Asn1Object = Org.BouncyCastle.Asn1.Asn1Object;
global using Asn1Sequence = Org.BouncyCastle.Asn1.Asn1Sequence;
global using AsymmetricCipherKeyPair = Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair;
global using AsymmetricKeyParameter = Org.BouncyCastle.Crypto.AsymmetricKeyParameter;
global using BigInteger = Org.BouncyCastle.Math.BigInteger;
global using BigIntegers = Org.BouncyCastle.Utilities.BigIntegers;
global using CryptoException = Org.BouncyCastle.Crypto.CryptoException;
global using DerBitString = Org.BouncyCastle.Asn1.DerBitString;
global using ECCurve = Org.BouncyCastle.Math.EC.ECCurve;
global using ECDomainParameters = Org.BouncyCastle.Crypto.Parameters.ECDomainParameters;
global using ECNamedCurveTable = Org.BouncyCastle.Asn1.X9.ECNamedCurveTable;
global using ECPrivateKeyParameters = Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters;
global using ECPrivateKeyStructure = Org.BouncyCastle.Asn1.Sec.ECPrivateKeyStructure;
global using ECPublicKeyParameters = Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters;
global using FpCurve = Org.BouncyCastle.Math.EC.FpCurve;
global using Hex = Org.BouncyCastle.Utilities.Encoders.Hex;
global using IBlockCipher = Org.BouncyCastle.Crypto.IBlockCipher;
global using IBlockCipherPadding = Org.BouncyCastle.Crypto.Paddings.IBlockCipherPadding;
global using ISO10126d2Padding = Org.BouncyCastle.Crypto.Paddings.ISO10126d2Padding;
global using KeyParameter = Org.BouncyCastle.Crypto.Parameters.KeyParameter;
global using DerObjectIdentifier = Org.BouncyCastle.Asn1.DerObjectIdentifier;
global using MiscPemGenerator = Org.BouncyCastle.OpenSsl.MiscPemGenerator;
global using PaddedBufferedBlockCipher = Org.BouncyCastle.Crypto.Paddings.PaddedBufferedBlockCipher;
global using PemHeader = Org.BouncyCastle.Utilities.IO.Pem.PemHeader;
global using PemObject = Org.BouncyCastle.Utilities.IO.Pem.PemObject;
global using PemObjectGenerator = Org.BouncyCastle.Utilities.IO.Pem.PemObjectGenerator;
global using PemReader = Org.BouncyCastle.Utilities.IO.Pem.PemReader;
global using PemWriter = Org.BouncyCastle.OpenSsl.PemWriter;
global using Pkcs7Padding = Org.BouncyCastle.Crypto.Paddings.Pkcs7Padding;
global using PrivateKeyFactory = Org.BouncyCastle.Security.PrivateKeyFactory;
global using PrivateKeyInfo = Org.BouncyCastle.Asn1.Pkcs.PrivateKeyInfo;
global using PrivateKeyInfoFactory = Org.BouncyCastle.Pkcs.PrivateKeyInfoFactory;
global using PublicKeyFactory = Org.BouncyCastle.Security.PublicKeyFactory;
global using RsaDigestSigner = Org.BouncyCastle.Crypto.Signers.RsaDigestSigner;
global using RsaKeyGenerationParameters = Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters;
global using RsaKeyPairGenerator = Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator;
global using RsaKeyParameters = Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters;
global using RsaPrivateCrtKeyParameters = Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters;
global using RsaPrivateKeyStructure = Org.BouncyCastle.Asn1.Pkcs.RsaPrivateKeyStructure;
global using RsaPublicKeyStructure = Org.BouncyCastle.Asn1.X509.RsaPublicKeyStructure;
global using SecureRandom = Org.BouncyCastle.Security.SecureRandom;
global using Sha256Digest = Org.BouncyCastle.Crypto.Digests.Sha256Digest;
global using SubjectPublicKeyInfo = Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo;
global using SubjectPublicKeyInfoFactory = Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory;
global using X9ECParameters = Org.BouncyCastle.Asn1.X9.X9ECParameters;

/// <summary>
/// Derives the public key of an EC private key.
/// </summary>
internal static class EcPublicKeyFactory
{
	public static AsymmetricKeyParameter CreatePublicKey(ECPrivateKeyParameters privateKey)
	{
		return new ECPublicKeyParameters(privateKey.AlgorithmName, privateKey.Parameters.G.Multiply(privateKey.D).Normalize(), privateKey.Parameters);
	}
}
