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
internal sealed class LicenseParser : LicenseTokenizer
{
	/// <summary>
	/// Creates a new key file reader.
	/// </summary>
	/// <param name="reader">Reader.</param>
	public LicenseParser(TextReader reader)
		: base(reader)
	{
	}

	/// <summary>
	/// Read an object.
	/// </summary>
	/// <returns>The object.</returns>
	public object ReadItem()
	{
		BlockReader @object = ReadPemObject();

		if (@object == null)
		{
			return null;
		}

		if (@object.Type.EndsWith("PRIVATE KEY"))
		{
			return ProcessSignature(@object);
		}
		else if (@object.Type == "PUBLIC KEY")
		{
			return ProcessDataEd25519(@object);
		}
		else if (@object.Type == "RSA PUBLIC KEY")
		{
			return ProcessDataRSA(@object);
		}
		else
		{
			throw new IOException("Unknown data type: " + @object.Type);
		}
	}

	/// <summary>
	/// Process a data blob.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="pemObject">Object.</param>
	private AsymmetricKeyBase ProcessDataRSA(BlockReader pemObject)
	{
		RsaValues values = RsaValues.GetInstance(Asn1Parser.Parse(pemObject.Content));
		return new PublicKeyParameters(false, values.Modulus, values.Exponent);
	}

	private AsymmetricKeyBase ProcessDataEd25519(BlockReader pemObject)
	{
		return KeyBlobDecoder.CreateKey(pemObject.Content);
	}

	/// <summary>
	/// Process a signature blob.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="pemObject">Object.</param>
	private object ProcessSignature(BlockReader pemObject)
	{
		AsymmetricKeyBase publicKey = null;
		AsymmetricKeyBase privateKey = null;
		AlgorithmInfo algorithm = null;
		EcPoint2 point = null;
		string keyType = pemObject.Type.Substring(0, pemObject.Type.Length - "PRIVATE KEY".Length).Trim();
		byte[] content = pemObject.Content;
		IDictionary headers = new Dictionary<object, object>();

		foreach (ConfigEntry entry in pemObject.Headers)
		{
			headers[entry.Name] = entry.Value;
		}

		if ((string)headers[LiteralDecoder.DecodeLiteral("", 62588)] == LiteralDecoder.DecodeLiteral("", 59445))
		{
			throw new NotSupportedException("Unsupported key format.");
		}

		try
		{
			Asn1Sequence sequence = (Asn1Sequence)Asn1Parser.Parse(content);

			if (keyType == LiteralDecoder.DecodeLiteral("", 60759))
			{
				if (sequence.Count != 9)
				{
					throw new InvalidOperationException("Invalid RSA key sequence.");
				}

				Asn1SequenceReader keyPair = new Asn1SequenceReader(sequence);
				publicKey = new PublicKeyParameters(false, keyPair.Modulus, keyPair.PublicExponent);
				privateKey = new PrivateKeyParameters(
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
				EcKeyReader keyReader = new EcKeyReader(sequence);
				algorithm = new AlgorithmInfo(ResourceKeys.LookupKey07, (RestrictionNode)keyReader.GetParameters());
				privateKey = KeyFactory.CreateKey(new RsaSequence(algorithm, keyReader));
				point = keyReader.GetPublicKey();

				if (point != null)
				{
					publicKey = KeyBlobDecoder.CreateKey(new SubjectPublicKeyInfo(algorithm, point.GetBytes()));
				}
				else
				{
					publicKey = PublicKeyFactory.CreatePublicKey((EcPublicPoint)privateKey);
				}
			}
			else if (string.IsNullOrEmpty(keyType))
			{
				return KeyFactory.CreateKey(RsaSequence.GetInstance(sequence));
			}
			else
			{
				throw new ArgumentException("Unkown data format: " + keyType, "pemObject");
			}

			return new RsaKeyPair(publicKey, privateKey);
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception ex)
		{
			throw new InvalidOperationException("Error reading the " + keyType + " key: " + ex.ToString());
		}
	}
}
