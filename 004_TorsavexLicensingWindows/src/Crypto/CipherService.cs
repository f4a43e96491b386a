/*
 * Creates elliptic-curve keys and produces and checks ECDSA signatures over the curve and domain
 * from CipherOptions, carrying keys and the signature's first component as Base32 text.
 * CreateKeyPair draws from a RandomByteSource. Sign instead feeds the signer the bytes of
 * Options.KeyBlob as its randomness, so the first component comes out the same on each call with
 * the same options. Sign requires that component to equal Options.KeyLabel and returns only the
 * second component. Verify rebuilds the first component from KeyLabel, so Sign and Verify must use
 * the same options.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

/// <summary>
/// The class provides signing and verifying methods.
/// </summary>
internal sealed class CipherService
{
	private RandomByteSource m_Random = null;
	private CipherOptions m_Options;

	public CipherOptions Options
	{
		get { return m_Options; }
	}

	/// <summary>
	/// Inites new class instance.
	/// </summary>
	public CipherService(CipherOptions options)
	{
		m_Random = new RandomByteSource ();
		m_Options = options;
	}

	/// <summary>
	/// Generates a key pair.
	/// </summary>
	/// <returns>Key pair.</returns>
	public EnvelopeHeader CreateKeyPair ()
	{
		ECKeyPairGenerator builder = new ECKeyPairGenerator ();
		ECKeyGenerationParameters parameters = new ECKeyGenerationParameters (m_Options.Domain, m_Random);
		builder.Init (parameters);
		AsymmetricCipherKeyPair keyPair = builder.GenerateKeyPair ();
		EnvelopeHeader header = default(EnvelopeHeader);
		Base32Encoder encoder = new Base32Encoder ();
		ECPrivateKeyParameters privateKey = (ECPrivateKeyParameters)keyPair.Private;
		// ToByteArray gives signed big-endian bytes, which Sign reads back with new
		// BigInteger(byte[]), so the private value round-trips through Base32.
		header.PrivateKey = encoder.Encode (privateKey.D.ToByteArray ());
		ECPublicKeyParameters publicKey = (ECPublicKeyParameters)keyPair.Public;
		// GetEncoded gives the standard point encoding that Verify turns back into a point with
		// Curve.DecodePoint.
		header.PublicKey = encoder.Encode (publicKey.Q.GetEncoded ());
		return header;
	}

	/// <summary>
	/// Signs the data with the specified key.
	/// </summary>
	/// <param name="key">Private key.</param>
	/// <param name="input">Input data.</param>
	/// <returns>Signatured data.</returns>
	public byte[] Sign (string key, byte[] input)
	{
		if (key == null)
		throw new ArgumentNullException (StringDecoder.Decrypt("", 58336));
		if (key.Length == 0)
		throw new ArgumentException (StringDecoder.Decrypt("", 58336));
		
		Base32Encoder encoder = new Base32Encoder ();
		ECPrivateKeyParameters privateKey = new ECPrivateKeyParameters (
			new BigInteger (encoder.Decode (key)),
			m_Options.Domain);
		// A new ByteSourceRandom on each call starts again at the beginning of KeyBlob, so the
		// signer receives the same bytes every time. If KeyBlob is shorter than the signer
		// requests, the copy throws.
		RandomByteSource fixedRandom = ByteSourceRandom.Concatenate (new byte[][] { m_Options.KeyBlob });
		ParametersWithRandom state = new ParametersWithRandom (privateKey, fixedRandom);
		ECDsaSigner generator = new ECDsaSigner ();
		generator.Init (true, state);
		BigInteger[] content = generator.GenerateSignature (input);
		
		// Only the second component is returned. This check ensures each returned value belongs
		// with the first component that Verify rebuilds from KeyLabel.
		if (encoder.Encode (content[0].ToByteArray ()) != m_Options.KeyLabel)
			throw new InvalidOperationException (StringDecoder.Decrypt("", 61022));
		
		return content[1].ToByteArray ();
	}

	/// <summary>
	/// Verifies the signed data with public key.
	/// </summary>
	/// <param name="key">Public key.</param>
	/// <param name="message">Original data.</param>
	/// <param name="signature">Signature data.</param>
	/// <returns><c>true</c>, if signature was verified, <c>false</c> otherwise.</returns>
	public bool Verify (string key, byte[] message, byte[] signature)
	{
		if (key == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 60428));
		if (key.Length == 0)
			throw new ArgumentException (StringDecoder.Decrypt("", 60428));
		if (message == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 60396));
		if (signature == null)
			throw new ArgumentNullException (StringDecoder.Decrypt("", 62000));
		
		Base32Encoder encoder = new Base32Encoder ();
		ECPublicKeyParameters publicKey = new ECPublicKeyParameters (
			m_Options.Curve.DecodePoint (encoder.Decode (key)),
			m_Options.Domain);
		ECDsaSigner verifier = new ECDsaSigner ();
		verifier.Init (false, publicKey);
		// The first component comes from KeyLabel rather than from the caller. The signature bytes
		// are read as a signed big-endian integer, which matches the output of Sign's ToByteArray.
		return verifier.VerifySignature (
			message,
			new BigInteger (encoder.Decode (m_Options.KeyLabel)),
			new BigInteger (signature));
	}
}
