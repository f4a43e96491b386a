/*
 * Reads PEM blocks from a text reader and turns each one into key objects according to its type
 * label. ReadItem takes one block from the base PemReader and dispatches on the label. Labels
 * ending in PRIVATE KEY go to ProcessPrivateKey, which parses the ASN.1 body and, for the two
 * typed formats, returns a public/private key pair. Public key labels return a single key
 * parameter. Callers call ReadItem repeatedly until it returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Key file reader.
/// </summary>
internal sealed class PemKeyReader : PemReader
{
	/// <summary>
	/// Creates a new key file reader.
	/// </summary>
	/// <param name="reader">Reader.</param>
	public PemKeyReader(TextReader reader)
		: base(reader)
	{
	}

	/// <summary>
	/// Read an object.
	/// </summary>
	/// <returns>The object.</returns>
	public object ReadItem()
	{
		// A null block means the input is exhausted, and callers use that as the end of their read
		// loop.
		PemObject @object = ReadPemObject();

		if (@object == null)
		{
			return null;
		}

		// This is tested first because EndsWith also matches prefixed labels such as EC PRIVATE
		// KEY, whose prefix becomes the key type.
		if (@object.Type.EndsWith("PRIVATE KEY"))
		{
			return ProcessPrivateKey(@object);
		}
		else if (@object.Type == "PUBLIC KEY")
		{
			return ProcessPublicKey(@object);
		}
		else if (@object.Type == "RSA PUBLIC KEY")
		{
			return ProcessRsaPublicKey(@object);
		}
		else
		{
			// Any other label, for example a certificate block, aborts the read instead of being
			// skipped.
			throw new IOException("Unknown data type: " + @object.Type);
		}
	}

	/// <summary>
	/// Process a data blob.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="pemObject">Object.</param>
	private AsymmetricKeyParameter ProcessRsaPublicKey(PemObject pemObject)
	{
		RsaPublicKeyStructure values = RsaPublicKeyStructure.GetInstance(Asn1Object.FromByteArray(pemObject.Content));
		return new RsaKeyParameters(false, values.Modulus, values.PublicExponent);
	}

	private AsymmetricKeyParameter ProcessPublicKey(PemObject pemObject)
	{
		return PublicKeyFactory.CreateKey(pemObject.Content);
	}

	/// <summary>
	/// Process a signature blob.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="pemObject">Object.</param>
	private object ProcessPrivateKey(PemObject pemObject)
	{
		AsymmetricKeyParameter publicKey = null;
		AsymmetricKeyParameter privateKey = null;
		AlgorithmIdentifier algorithm = null;
		DerBitString point = null;
		// Strips the trailing label and surrounding spaces: "RSA PRIVATE KEY" gives "RSA", and a
		// bare "PRIVATE KEY" gives an empty string.
		string keyType = pemObject.Type.Substring(0, pemObject.Type.Length - "PRIVATE KEY".Length).Trim();
		byte[] content = pemObject.Content;
		IDictionary headers = new Dictionary<object, object>();

		foreach (PemHeader entry in pemObject.Headers)
		{
			headers[entry.Name] = entry.Value;
		}

		// Rejects blocks whose header, named by a decoded literal, holds a particular decoded
		// value; a missing header reads as null through the non-generic IDictionary indexer
		// instead of throwing.
		if ((string)headers[LiteralDecoder.DecodeLiteral("", 62588)] == LiteralDecoder.DecodeLiteral("", 59445))
		{
			throw new NotSupportedException("Unsupported key format.");
		}

		try
		{
			Asn1Sequence sequence = (Asn1Sequence)Asn1Object.FromByteArray(content);

			if (keyType == LiteralDecoder.DecodeLiteral("", 60759))
			{
				// An RSAPrivateKey sequence holds a version and eight integers, so any other count
				// is refused before parsing.
				if (sequence.Count != 9)
				{
					throw new InvalidOperationException("Invalid RSA key sequence.");
				}

				RsaPrivateKeyStructure keyPair = RsaPrivateKeyStructure.GetInstance(sequence);
				publicKey = new RsaKeyParameters(false, keyPair.Modulus, keyPair.PublicExponent);
				privateKey = new RsaPrivateCrtKeyParameters(
					keyPair.Modulus,
					keyPair.PublicExponent,
					keyPair.PrivateExponent,
					keyPair.Prime1,
					keyPair.Prime2,
					keyPair.Exponent1,
					keyPair.Exponent2,
					keyPair.Coefficient);
			}
			else if (keyType == LiteralDecoder.DecodeLiteral("", 60486))
			{
				ECPrivateKeyStructure keyReader = ECPrivateKeyStructure.GetInstance(sequence);
				algorithm = new AlgorithmIdentifier(X9ObjectIdentifiers.LookupKey07, keyReader.GetParameters());
				privateKey = PrivateKeyFactory.CreateKey(new PrivateKeyInfo(algorithm, keyReader));
				point = keyReader.GetPublicKey();

				if (point != null)
				{
					publicKey = PublicKeyFactory.CreateKey(new SubjectPublicKeyInfo(algorithm, point.GetBytes()));
				}
				else
				{
					// Without an embedded point, the public key is derived from the private key.
					publicKey = EcPublicKeyFactory.CreatePublicKey((ECPrivateKeyParameters)privateKey);
				}
			}
			else if (string.IsNullOrEmpty(keyType))
			{
				// An untyped block is parsed as PrivateKeyInfo and returns one key, not a pair, so
				// callers must tell the two results apart by type.
				return PrivateKeyFactory.CreateKey(PrivateKeyInfo.GetInstance(sequence));
			}
			else
			{
				throw new ArgumentException("Unkown data format: " + keyType, "pemObject");
			}

			return new AsymmetricCipherKeyPair(publicKey, privateKey);
		}
		catch (IOException)
		{
			// I/O errors pass through unchanged; everything else, including the exceptions thrown
			// above, is rewrapped with the key type and the original exception text.
			throw;
		}
		catch (Exception ex)
		{
			throw new InvalidOperationException("Error reading the " + keyType + " key: " + ex.ToString());
		}
	}
}
