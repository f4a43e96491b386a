using System;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;

/// <summary>
/// The member names the part's callers use on the BouncyCastle types behind its renamed crypto types.
/// </summary>
internal static class BouncyCastleMembers
{
	extension(BigInteger value)
	{
		public byte[] ao() { return value.ToByteArray(); }

		public string ToAdaptedString() { return Hex.ToHexString(value.ToByteArray()); }
	}

	extension(ECPoint point)
	{
		public byte[] xowmshlxcjtytnnflwhyuysksvnjka() { return point.GetEncoded(); }

		public string ToAdaptedString() { return Hex.ToHexString(point.GetEncoded()); }
	}

	extension(ECCurve curve)
	{
		public ECPoint qbavvirlxeavtfdwnycytcerwpddje(byte[] encoded) { return curve.DecodePoint(encoded); }
	}

	extension(X9ECParameters context)
	{
		public ECCurve Parameters { get { return context.Curve; } }

		public BigInteger Size { get { return context.H; } }
	}

	extension(ECPrivateKeyParameters key)
	{
		public BigInteger nqhkftxyawjfrdtlsjwtxrpnnorunj { get { return key.D; } }

		public BigInteger Content { get { return key.D; } }
	}

	extension(ECPublicKeyParameters key)
	{
		public ECPoint rvnikcvvsgyvdcljaiymybmqsqmrpn { get { return key.Q; } }

		public ECPoint Content { get { return key.Q; } }
	}

	extension(ECKeyPairGenerator generator)
	{
		public void xcscgkgwdhxcfgrlkawgcgbcugtrmu(KeyGenerationParameters parameters) { generator.Init(parameters); }

		public AsymmetricCipherKeyPair xcscgkgwdhxcfgrlkawgcgbcugtrmv() { return generator.GenerateKeyPair(); }
	}

	extension(AsymmetricCipherKeyPair pair)
	{
		public AsymmetricKeyParameter oqkpiupncjnsbpqaoownnxtgeqgeql { get { return pair.Public; } }

		public AsymmetricKeyParameter oqkpiupncjnsbpqaoownnxtgeqgfql { get { return pair.Private; } }

		public AsymmetricKeyParameter PublicKey { get { return pair.Public; } }

		public AsymmetricKeyParameter PrivateKey { get { return pair.Private; } }
	}

	extension(ECDsaSigner signer)
	{
		public void stkvtvqpvqsdgmdwxindfvldduvivn(bool forSigning, ICipherParameters parameters) { signer.Init(forSigning, parameters); }

		public BigInteger[] stkvtvqpvqsdgmdwxindfvldduvivo(byte[] message) { return signer.GenerateSignature(message); }

		public bool stkvtvqpvqsdgmdwxindfvldduvivp(byte[] message, BigInteger r, BigInteger s) { return signer.VerifySignature(message, r, s); }
	}

}

/// <summary>
/// Reads the domain parameters of a named curve.
/// </summary>
internal static class KeyReader
{
	public static X9ECParameters Read(string curveName)
	{
		return ECNamedCurveTable.GetByName(curveName);
	}
}

/// <summary>
/// Encodes a key number as the bytes of its magnitude.
/// </summary>
internal static class KeyEncoder
{
	public static byte[] Encode(BigInteger value)
	{
		return value.ToByteArrayUnsigned();
	}
}

/// <summary>
/// Encodes a public key as its SubjectPublicKeyInfo structure.
/// </summary>
internal static class KeyBlobEncoder
{
	public static SubjectPublicKeyInfo CreateKeyInfo(AsymmetricKeyParameter key)
	{
		return SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(key);
	}
}

/// <summary>
/// Reads PEM text into keys and key pairs.
/// </summary>
internal sealed class PemLineReader : Org.BouncyCastle.OpenSsl.PemReader
{
	public PemLineReader(TextReader reader)
		: base(reader)
	{
	}

	public new object ReadPemObject()
	{
		return ReadObject();
	}
}

/// <summary>
/// The source of random bytes handed to the crypto code.
/// </summary>
internal class RandomByteSource : SecureRandom
{
	public override void NextBytes(byte[] buf)
	{
		NextBytes(buf, 0, buf.Length);
	}

	public override void NextBytes(byte[] buf, int off, int len)
	{
		base.NextBytes(buf.AsSpan(off, len));
	}

	public override void NextBytes(System.Span<byte> buffer)
	{
		byte[] bytes = new byte[buffer.Length];
		NextBytes(bytes, 0, bytes.Length);
		bytes.CopyTo(buffer);
	}
}

/// <summary>
/// A block cipher with padding, used block by block (ECB), as the text cipher calls it.
/// </summary>
internal sealed class CipherTransform : PaddedBufferedBlockCipher
{
	public CipherTransform(IBlockCipher cipher)
		: base(new EcbBlockCipher(cipher))
	{
	}

	public CipherTransform(IBlockCipher cipher, IBlockCipherPadding padding)
		: base(new EcbBlockCipher(cipher), padding)
	{
	}

	public void setKey(bool forEncryption, ICipherParameters parameters)
	{
		Init(forEncryption, parameters);
	}

	public byte[] processBytes(byte[] input)
	{
		return DoFinal(input);
	}
}

/// <summary>
/// The fields of a PKCS#1 RSA private key sequence.
/// </summary>
internal sealed class Asn1Decoder
{
	private readonly RsaPrivateKeyStructure structure;

	public Asn1Decoder(Asn1Sequence sequence)
	{
		structure = RsaPrivateKeyStructure.GetInstance(sequence);
	}

	public BigInteger Modulus { get { return structure.Modulus; } }
	public BigInteger PublicExponent { get { return structure.PublicExponent; } }
	public BigInteger PrivateExponent { get { return structure.PrivateExponent; } }
	public BigInteger Prime1 { get { return structure.Prime1; } }
	public BigInteger Prime2 { get { return structure.Prime2; } }
	public BigInteger Exponent1 { get { return structure.Exponent1; } }
	public BigInteger Exponent2 { get { return structure.Exponent2; } }
	public BigInteger Coefficient { get { return structure.Coefficient; } }
}

/// <summary>
/// Encodes a private key as its PKCS#8 structure; the key inside it is read back parsed.
/// </summary>
internal static class PrivateKeyEncoder
{
	public static PrivateKeyDocument CreatePrivateKeyInfo(AsymmetricKeyParameter key)
	{
		return new PrivateKeyDocument(PrivateKeyInfoFactory.CreatePrivateKeyInfo(key));
	}
}

internal sealed class PrivateKeyDocument
{
	private readonly PrivateKeyInfo info;

	public PrivateKeyDocument(PrivateKeyInfo info)
	{
		this.info = info;
	}

	public Asn1Object PrivateKey { get { return info.ParsePrivateKey(); } }
}
