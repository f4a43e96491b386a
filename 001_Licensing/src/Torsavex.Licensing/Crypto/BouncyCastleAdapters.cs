#pragma warning disable CS8981 // the renamed crypto types keep their lower-case names
// The embedded crypto library of this part under its renamed types: each name below is the
// BouncyCastle.Cryptography type its callers use, or a thin adapter where a name or shape differs.
global using BigNumber = Org.BouncyCastle.Math.BigInteger;
global using BaseNode = Org.BouncyCastle.Math.EC.ECCurve;
global using Binding = Org.BouncyCastle.Math.EC.FpCurve;
global using CurveScalar = Org.BouncyCastle.Math.EC.ECPoint;
global using CurveKeySet = Org.BouncyCastle.Crypto.Parameters.ECDomainParameters;
global using CurveInfo = Org.BouncyCastle.Asn1.X9.X9ECParameters;
global using EncodedString = Org.BouncyCastle.Asn1.DerObjectIdentifier;
global using KeyBlock = Org.BouncyCastle.Crypto.AsymmetricKeyParameter;
global using CipherMessage = Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters;
global using EcdsaPrivateKeyData = Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters;
global using RsaPublicKeyData = Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters;
global using RsaPrivateKeyData = Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters;
global using KeyResult = Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair;
global using KeyGenerator = Org.BouncyCastle.Crypto.Generators.ECKeyPairGenerator;
global using KeyDerivation = Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters;
global using BlockCipher = Org.BouncyCastle.Crypto.Signers.ECDsaSigner;
global using EncryptedPackage = Org.BouncyCastle.Crypto.Parameters.ParametersWithRandom;
global using LicenseToken = Org.BouncyCastle.Utilities.IO.Pem.PemObject;
global using LicenseTokenHeader = Org.BouncyCastle.Utilities.IO.Pem.PemHeader;
global using PemWriter = Org.BouncyCastle.OpenSsl.PemWriter;
global using PemKeyBlock = Org.BouncyCastle.OpenSsl.MiscPemGenerator;
global using Asn1Value = Org.BouncyCastle.Asn1.Asn1Encodable;
global using Asn1Sequence = Org.BouncyCastle.Asn1.Asn1Sequence;
global using Asn1BitString = Org.BouncyCastle.Asn1.DerBitString;
global using KeyAlgorithm = Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier;
global using PrivateKeyInfo = Org.BouncyCastle.Asn1.Pkcs.PrivateKeyInfo;
global using PublicKeyInfo = Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo;
global using SignatureFactory = Org.BouncyCastle.Security.PublicKeyFactory;
global using Base64KeyParts = Org.BouncyCastle.Asn1.X509.RsaPublicKeyStructure;

using System;
using System.Collections;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.Utilities.IO.Pem;

/// <summary>
/// A random source; the span overload used by the crypto library goes through the array overloads,
/// so that a subclass such as <see cref="FixedRandom"/> serves every request.
/// </summary>
internal class RandomSource : SecureRandom
{
	public override void NextBytes(Span<byte> buffer)
	{
		byte[] bytes = new byte[buffer.Length];
		NextBytes(bytes, 0, bytes.Length);
		bytes.CopyTo(buffer);
	}
}

/// <summary>
/// Reads PEM tokens from a text reader.
/// </summary>
internal class LicenseTokenReaderBase : PemReader
{
	protected LicenseTokenReaderBase(TextReader reader) : base(reader)
	{
	}

	protected LicenseToken ReadToken()
	{
		return ReadPemObject();
	}
}

/// <summary>
/// An RSA private key structure read from its ASN.1 sequence.
/// </summary>
internal sealed class Asn1Reader : RsaPrivateKeyStructure
{
	public Asn1Reader(Asn1Sequence sequence) : this(RsaPrivateKeyStructure.GetInstance(sequence))
	{
	}

	private Asn1Reader(RsaPrivateKeyStructure key)
		: base(key.Modulus, key.PublicExponent, key.PrivateExponent, key.Prime1, key.Prime2, key.Exponent1, key.Exponent2, key.Coefficient)
	{
	}
}

/// <summary>
/// An EC private key structure read from its ASN.1 sequence.
/// </summary>
internal sealed class Asn1Writer : ECPrivateKeyStructure
{
	public Asn1Writer(Asn1Sequence sequence) : this(ECPrivateKeyStructure.GetInstance(sequence))
	{
	}

	private Asn1Writer(ECPrivateKeyStructure key) : base(key.PrivateKey, key.Parameters, key.PublicKey)
	{
	}
}

internal static class Asn1Parser
{
	public static Asn1Object Parse(byte[] data)
	{
		return Asn1Object.FromByteArray(data);
	}
}

internal static class PrivateKeyBuilder
{
	public static AsymmetricKeyParameter Create(PrivateKeyInfo info)
	{
		return PrivateKeyFactory.CreateKey(info);
	}
}

internal static class CurveFactory
{
	public static X9ECParameters Parse(string name)
	{
		return ECNamedCurveTable.GetByName(name);
	}
}

internal static class KeyParser
{
	public static byte[] Parse(string hex)
	{
		return Hex.Decode(hex);
	}
}

internal static class KeyEncoder
{
	public static byte[] Encode(BigInteger value)
	{
		return BigIntegers.AsUnsignedByteArray(value);
	}
}

internal static class DictionaryFactory
{
	public static IDictionary Create()
	{
		return new Hashtable();
	}
}

internal static class StringTable
{
	public static readonly DerObjectIdentifier TextPartA07 = X9ObjectIdentifiers.IdECPublicKey;
}

internal static class KeyTableBase
{
	public static readonly DerObjectIdentifier TertiaryKeyP = CryptoProObjectIdentifiers.GostR3410x2001CryptoProA;
	public static readonly DerObjectIdentifier TertiaryKeyQ = CryptoProObjectIdentifiers.GostR3410x2001CryptoProB;
	public static readonly DerObjectIdentifier TertiaryKeyR = CryptoProObjectIdentifiers.GostR3410x2001CryptoProC;
	public static readonly DerObjectIdentifier TertiaryKeyS = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchA;
	public static readonly DerObjectIdentifier TertiaryKeyT = CryptoProObjectIdentifiers.GostR3410x2001CryptoProXchB;
}

internal static class BouncyCastleExtensions
{
	extension(BigInteger)
	{
		public static BigInteger ConstantA => BigInteger.Zero;

		public static BigInteger ConstantB => BigInteger.One;
	}

	extension(ECCurve curve)
	{
		public ECPoint CreatePoint(BigInteger x, BigInteger y, bool withCompression)
		{
			return curve.CreatePoint(x, y);
		}
	}

	extension(KeyGenerator)
	{
		public static ECPublicKeyParameters DerivePublicKey(ECPrivateKeyParameters key)
		{
			return new ECPublicKeyParameters(key.Parameters.G.Multiply(key.D).Normalize(), key.Parameters);
		}
	}

	extension(PrivateKeyInfo)
	{
		public static PrivateKeyInfo FromSequence(Asn1Sequence sequence)
		{
			return PrivateKeyInfo.GetInstance(sequence);
		}
	}

	extension(RsaPublicKeyStructure)
	{
		public static RsaPublicKeyStructure FromAsn1(Asn1Object value)
		{
			return RsaPublicKeyStructure.GetInstance(value);
		}
	}
}
