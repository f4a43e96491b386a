// The renamed crypto types of this part, joined to the BouncyCastle.Cryptography package they were taken from:
// type names the part's callers use, mapped to the package types, and thin adapters where the callers use another
// shape than the package has now.
global using BigNumber = Org.BouncyCastle.Math.BigInteger;
global using BindingBase = Org.BouncyCastle.Math.EC.ECCurve;
global using Binding = Org.BouncyCastle.Math.EC.FpCurve;
global using EcPoint = Org.BouncyCastle.Crypto.Parameters.ECDomainParameters;
global using DomainParameters = Org.BouncyCastle.Asn1.X9.X9ECParameters;
global using PointDecoder = Org.BouncyCastle.Utilities.Encoders.Hex;
global using PemKeyEntry = Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters;
global using CipherText = Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters;
global using AsymmetricKeyParameter = Org.BouncyCastle.Crypto.AsymmetricKeyParameter;
global using CipherEngine = Org.BouncyCastle.Crypto.Signers.ECDsaSigner;
global using KeyMaterial = Org.BouncyCastle.Crypto.Parameters.ParametersWithRandom;
global using KeyedTransform = Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters;
global using KeyPairHolder = Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair;
global using RsaPublicKey = Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters;
global using RsaPrivateKey = Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters;
global using KeyPairGenerator = Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator;
global using KeyGenerationParameters = Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters;
global using DigestSigner = Org.BouncyCastle.Crypto.Signers.RsaDigestSigner;
global using Digest2 = Org.BouncyCastle.Crypto.Digests.Sha1Digest;
global using PemWriter = Org.BouncyCastle.Utilities.IO.Pem.PemWriter;
global using LicensePayload = Org.BouncyCastle.Utilities.IO.Pem.PemObject;
global using PemHeader = Org.BouncyCastle.Utilities.IO.Pem.PemHeader;
global using Asn1Parser = Org.BouncyCastle.Asn1.Asn1Object;
global using NodeList = Org.BouncyCastle.Asn1.DerSequence;
global using PrivateKeySequence = Org.BouncyCastle.Asn1.Asn1Sequence;
global using BitStringValue = Org.BouncyCastle.Asn1.DerBitString;
global using RsaPublicKeyStructure = Org.BouncyCastle.Asn1.X509.RsaPublicKeyStructure;
global using SubjectPublicKeyInfo = Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo;
global using PrivateKeyFactory = Org.BouncyCastle.Security.PrivateKeyFactory;
global using Asn1Reader = Org.BouncyCastle.Security.PublicKeyFactory;
global using BlockCipherEngine = Org.BouncyCastle.Crypto.IBlockCipher;
global using CipherEngine2 = Org.BouncyCastle.Crypto.Engines.AesEngine;
global using ICipherParameters = Org.BouncyCastle.Crypto.ICipherParameters;
global using KeyBytes = Org.BouncyCastle.Crypto.Parameters.KeyParameter;
global using CipherException = Org.BouncyCastle.Crypto.CryptoException;
global using Element = Node;

using System;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.X509;

/// <summary>
/// A source of random bytes. BouncyCastle 2.x draws through the span overload, which is routed to the array
/// overloads so that derived sources (ByteStreamRandom) serve every draw.
/// </summary>
internal class RandomBase : SecureRandom
{
    public override void NextBytes(Span<byte> buffer)
    {
        byte[] bytes = new byte[buffer.Length];
        NextBytes(bytes, 0, bytes.Length);
        bytes.CopyTo(buffer);
    }
}

internal static class BigNumberConverter
{
    public static byte[] ToByteArray(BigNumber value)
    {
        return BigIntegers.AsUnsignedByteArray(value);
    }
}

internal static class DomainParameterProvider
{
    public static DomainParameters GetByName(string name)
    {
        return SecNamedCurves.GetByName(name);
    }
}

internal static class CurveExtensions
{
    public static Org.BouncyCastle.Math.EC.ECPoint CreatePoint(this BindingBase curve, BigNumber x, BigNumber y, bool withCompression)
    {
        return curve.CreatePoint(x, y);
    }
}

/// <summary>
/// Generates EC key pairs and derives the public key of a private key.
/// </summary>
internal sealed class VerificationContext : ECKeyPairGenerator
{
    public static PemKeyEntry GetPublicKey(CipherText privateKey)
    {
        return new PemKeyEntry(privateKey.Parameters.G.Multiply(privateKey.D).Normalize(), privateKey.Parameters);
    }
}

/// <summary>
/// An ASN.1 element of this part (an Asn1Encodable whose object is given by CreateSelection).
/// </summary>
internal abstract class Node : Asn1Encodable
{
    public abstract Asn1Parser CreateSelection();

    public sealed override Asn1Object ToAsn1Object()
    {
        return CreateSelection();
    }
}

internal sealed class EncodedText : Node
{
    private readonly DerObjectIdentifier identifier;

    public EncodedText(string identifier)
    {
        this.identifier = new DerObjectIdentifier(identifier);
    }

    public override Asn1Parser CreateSelection()
    {
        return identifier;
    }

    public override string ToString()
    {
        return identifier.Id;
    }
}

internal sealed class IndexValue : Node
{
    private readonly DerInteger value;

    public IndexValue(int value)
    {
        this.value = new DerInteger(value);
    }

    public override Asn1Parser CreateSelection()
    {
        return value;
    }
}

internal sealed class ObjectNode : Node
{
    private readonly Asn1Object value;

    public ObjectNode(Asn1Object value)
    {
        this.value = value;
    }

    public override Asn1Parser CreateSelection()
    {
        return value;
    }
}

internal sealed class AlgorithmIdentifier : Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier
{
    public AlgorithmIdentifier(EncodedText algorithm, Node parameters)
        : base((DerObjectIdentifier)algorithm.ToAsn1Object(), parameters == null ? null : parameters.ToAsn1Object())
    {
    }

    internal AlgorithmIdentifier(Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier identifier)
        : base(identifier.Algorithm, identifier.Parameters)
    {
    }

    public EncodedText ObjectId
    {
        get { return new EncodedText(Algorithm.Id); }
    }
}

internal sealed class EcPrivateKeyStructure : Node
{
    private readonly ECPrivateKeyStructure structure;

    public EcPrivateKeyStructure(Asn1Sequence sequence)
    {
        structure = ECPrivateKeyStructure.GetInstance(sequence);
    }

    public Node GetParameters()
    {
        Asn1Object parameters = structure.GetParameters();
        return parameters == null ? null : new ObjectNode(parameters);
    }

    public BitStringValue GetPublicKey()
    {
        return structure.GetPublicKey();
    }

    public override Asn1Parser CreateSelection()
    {
        return structure.ToAsn1Object();
    }
}

/// <summary>
/// PKCS#8 private key info; PrivateKey and KeyData are the parsed private key structure.
/// </summary>
internal sealed class PrivateKeyInfoStructure : Org.BouncyCastle.Asn1.Pkcs.PrivateKeyInfo
{
    public PrivateKeyInfoStructure(Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier algorithm, Asn1Encodable privateKey)
        : base(algorithm, privateKey)
    {
    }

    public AlgorithmIdentifier AlgorithmId
    {
        get { return new AlgorithmIdentifier(PrivateKeyAlgorithm); }
    }

    public new Asn1Object PrivateKey
    {
        get { return ParsePrivateKey(); }
    }

    public Asn1Object KeyData
    {
        get { return ParsePrivateKey(); }
    }
}

internal static class PrivateKeyInfo
{
    public static PrivateKeyInfoStructure CreatePrivateKeyInfo(AsymmetricKeyParameter privateKey)
    {
        var info = PrivateKeyInfoFactory.CreatePrivateKeyInfo(privateKey);
        return new PrivateKeyInfoStructure(info.PrivateKeyAlgorithm, info.ParsePrivateKey());
    }
}

internal static class PublicKeyInfoEncoder
{
    public static SubjectPublicKeyInfo CreatePublicKeyInfo(AsymmetricKeyParameter publicKey)
    {
        return SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey);
    }
}

internal sealed class KeyBlobReader : RsaPrivateKeyStructure
{
    public KeyBlobReader(Asn1Sequence sequence)
        : this(GetInstance(sequence))
    {
    }

    private KeyBlobReader(RsaPrivateKeyStructure key)
        : base(key.Modulus, key.PublicExponent, key.PrivateExponent, key.Prime1, key.Prime2, key.Exponent1, key.Exponent2, key.Coefficient)
    {
    }
}

/// <summary>
/// Something that gives a PEM object.
/// </summary>
internal interface PemBlock : PemObjectGenerator
{
    LicensePayload BuildPayload();

    PemObject PemObjectGenerator.Generate()
    {
        return BuildPayload();
    }
}

internal abstract class PemTextReader : Org.BouncyCastle.Utilities.IO.Pem.PemReader
{
    protected PemTextReader(TextReader reader)
        : base(reader)
    {
    }

    protected LicensePayload ReadPayload()
    {
        return ReadPemObject();
    }
}

internal sealed class BufferedCipher : PaddedBufferedBlockCipher
{
    public BufferedCipher(BlockCipherEngine engine)
        : base(new Org.BouncyCastle.Crypto.Modes.EcbBlockCipher(engine))
    {
    }

    public BufferedCipher(BlockCipherEngine engine, ICipherParameters padding)
        : base(new Org.BouncyCastle.Crypto.Modes.EcbBlockCipher(engine), (IBlockCipherPadding)padding)
    {
    }
}

/// <summary>
/// The padding StringCipher hands to its cipher (PKCS#7).
/// </summary>
internal sealed class KeyParameters : Pkcs7Padding, ICipherParameters
{
}
