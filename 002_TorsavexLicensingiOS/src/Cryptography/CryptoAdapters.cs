// The embedded crypto library of this part: its renamed types are BouncyCastle.Cryptography 2.7.0 types,
// reached under the names (and obfuscated member names) that the files of this part call.
global using AlgorithmInfo = Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier;
global using Asn1Parser = Org.BouncyCastle.Asn1.Asn1Object;
global using Asn1Sequence = Org.BouncyCastle.Asn1.Asn1Sequence;
global using AsymmetricKeyBase = Org.BouncyCastle.Crypto.AsymmetricKeyParameter;
global using BigNumber = Org.BouncyCastle.Math.BigInteger;
global using Binding = Org.BouncyCastle.Crypto.Parameters.ECDomainParameters;
global using BindingBase = Org.BouncyCastle.Math.EC.ECCurve;
global using BlockReader = Org.BouncyCastle.Utilities.IO.Pem.PemObject;
global using CompositeKey = Org.BouncyCastle.Math.EC.FpCurve;
global using ConfigEntry = Org.BouncyCastle.Utilities.IO.Pem.PemHeader;
global using CryptoException = Org.BouncyCastle.Crypto.CryptoException;
global using DefaultKeyProvider = Org.BouncyCastle.Crypto.Engines.AesEngine;
global using DigestAlgorithm = Org.BouncyCastle.Crypto.Digests.Sha256Digest;
global using EcPoint2 = Org.BouncyCastle.Asn1.DerBitString;
global using EcPrivateKeyNode = Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters;
global using EcPublicPoint = Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters;
global using IKeyWrapper = Org.BouncyCastle.Crypto.Paddings.IBlockCipherPadding;
global using IReaderFactory = Org.BouncyCastle.Utilities.IO.Pem.PemObjectGenerator;
global using IStreamCipher = Org.BouncyCastle.Crypto.IBlockCipher;
global using KeyBlobDecoder = Org.BouncyCastle.Security.PublicKeyFactory;
global using KeyFactory = Org.BouncyCastle.Security.PrivateKeyFactory;
global using KeyGenParameters = Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters;
global using KeyPairGenerator = Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator;
global using KeyParameters = Org.BouncyCastle.Crypto.Parameters.KeyParameter;
global using KeyRecord = Org.BouncyCastle.Asn1.X9.X9ECParameters;
global using LicenseTokenizer = Org.BouncyCastle.Utilities.IO.Pem.PemReader;
global using LookupKey = Org.BouncyCastle.Asn1.DerObjectIdentifier;
global using PemPublicKeyObject = Org.BouncyCastle.OpenSsl.MiscPemGenerator;
global using PemWriter = Org.BouncyCastle.OpenSsl.PemWriter;
global using PrivateKeyEncoder = Org.BouncyCastle.Pkcs.PrivateKeyInfoFactory;
global using PrivateKeyParameters = Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters;
global using PublicKeyParameters = Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters;
global using RandomInitVector = Org.BouncyCastle.Crypto.Paddings.ISO10126d2Padding;
global using RestrictionNode = Org.BouncyCastle.Asn1.Asn1Object;
global using RsaKeyPair = Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair;
global using RsaSequence = Org.BouncyCastle.Asn1.Pkcs.PrivateKeyInfo;
global using RsaValues = Org.BouncyCastle.Asn1.X509.RsaPublicKeyStructure;
global using SecureRandom = Org.BouncyCastle.Security.SecureRandom;
global using Signer = Org.BouncyCastle.Crypto.Signers.RsaDigestSigner;
global using SubjectPublicKeyEncoder = Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory;
global using SubjectPublicKeyInfo = Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo;

using System;
using System.Collections;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

internal static class CryptoAdapters
{
	extension(BigNumber)
	{
		public static BigNumber sbanjlwlrsqohhsrqxxuwddancdymw => BigNumber.One;

		public static BigNumber sbanjlwlrsqohhsrqxxuwddancdxmw => BigNumber.Zero;
	}

	extension(Asn1Object)
	{
		public static Asn1Object Parse(byte[] data) => Asn1Object.FromByteArray(data);
	}

	extension(ECCurve curve)
	{
		public ECPoint ysybhdxtkiwcnxilsgrggnaadatnec(BigNumber x, BigNumber y, bool withCompression) => curve.CreatePoint(x, y);
	}

	extension(X9ECParameters record)
	{
		public ECCurve ideveqfqhxfsdrrapasfcunqyhfavf => record.Curve;

		public BigNumber ideveqfqhxfsdrrapasfcunqyhfbvf => record.H;
	}

	extension(EcPublicPoint key)
	{
		public BigNumber Value => key.D;
	}

	extension(EcPrivateKeyNode key)
	{
		public ECPoint Point => key.Q;
	}

	extension(RsaValues values)
	{
		public BigNumber Exponent => values.PublicExponent;
	}
}

internal static class KeyRecordLoader
{
	public static KeyRecord cm(string name)
	{
		return ECNamedCurveTable.GetByName(name);
	}
}

internal static class BigNumberEncoder
{
	public static byte[] Encode(BigNumber value)
	{
		return BigIntegers.AsUnsignedByteArray(value);
	}

	public static byte[] vwneivyqvmosggflxispplrxdmuiko(BigNumber value)
	{
		return Encode(value);
	}
}

internal static class OidConverter
{
	public static byte[] ToBytes(string hex)
	{
		return Hex.Decode(hex);
	}
}

internal static class TableFactory
{
	public static IDictionary bz()
	{
		return new Hashtable();
	}
}

internal static class PublicKeyFactory
{
	public static AsymmetricKeyBase CreatePublicKey(EcPublicPoint privateKey)
	{
		return new EcPrivateKeyNode(privateKey.AlgorithmName, privateKey.Parameters.G.Multiply(privateKey.D).Normalize(), privateKey.Parameters);
	}
}

/// <summary>
/// Reads the fields of an RSA private key sequence (PKCS#1 RSAPrivateKey).
/// </summary>
internal sealed class Asn1SequenceReader : RsaPrivateKeyStructure
{
	public Asn1SequenceReader(Asn1Sequence sequence)
		: this(RsaPrivateKeyStructure.GetInstance(sequence))
	{
	}

	private Asn1SequenceReader(RsaPrivateKeyStructure key)
		: base(key.Modulus, key.PublicExponent, key.PrivateExponent, key.Prime1, key.Prime2, key.Exponent1, key.Exponent2, key.Coefficient)
	{
	}
}

/// <summary>
/// Reads an EC private key sequence (SEC 1 ECPrivateKey).
/// </summary>
internal sealed class EcKeyReader : Asn1Encodable
{
	private readonly ECPrivateKeyStructure key;

	public EcKeyReader(Asn1Sequence sequence)
	{
		key = ECPrivateKeyStructure.GetInstance(sequence);
	}

	public Asn1Object GetParameters()
	{
		return key.GetParameters();
	}

	public EcPoint2 GetPublicKey()
	{
		return key.GetPublicKey();
	}

	public override Asn1Object ToAsn1Object()
	{
		return key.ToAsn1Object();
	}
}

/// <summary>
/// A padded block cipher over a block engine; without a padding it pads as PKCS#7.
/// </summary>
internal sealed class BlockCipher : PaddedBufferedBlockCipher
{
	public BlockCipher(IStreamCipher engine)
		: base(engine, new Pkcs7Padding())
	{
	}

	public BlockCipher(IStreamCipher engine, IKeyWrapper padding)
		: base(engine, padding)
	{
	}

	public byte[] Process(byte[] data)
	{
		return DoFinal(data);
	}
}
