/*
 * Parses PEM blocks from a text reader into BouncyCastle key objects, one block per ReadObject
 * call. ReadObject chooses a reader by the block's type label: labels ending in one
 * run-time-decoded suffix go to ReadPrivateKey, two exact labels go to the public-key readers, and
 * any other label raises an IOException. ReadPrivateKey strips that suffix to learn the key kind
 * and returns either a public/private key pair or a lone private key. A null return means the
 * reader has no more blocks, which ends a caller's read loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.IO.Pem;

internal sealed class PemKeyReader : PemReader
{
	public PemKeyReader (TextReader reader) : base (reader)
	{
	}

	public object ReadObject ()
	{
		PemObject pemObject = ReadPemObject ();
		if (pemObject == null)
			return null;

		// The test is EndsWith, so the text before the suffix is what ReadPrivateKey uses to pick
		// the key kind.
		if (pemObject.Type.EndsWith (StringDecoder.Decode ("", 63283)))
			return ReadPrivateKey (pemObject);

		string type = pemObject.Type;
		if (type == StringDecoder.Decode ("", 59755))
			return ReadPublicKey (pemObject);

		if (type == StringDecoder.Decode ("", 61775))
			return ReadRsaPublicKey (pemObject);

		throw new IOException (string.Concat (StringDecoder.Decode ("", 57595), pemObject.Type));
	}

	private AsymmetricKeyParameter ReadRsaPublicKey (PemObject pemObject)
	{
		RsaPublicKeyStructure parts = RsaPublicKeyStructure.GetInstance (Asn1Object.FromByteArray (pemObject.Content));
		return new RsaKeyParameters (false, parts.Modulus, parts.PublicExponent);
	}

	private AsymmetricKeyParameter ReadPublicKey (PemObject pemObject)
	{
		return PublicKeyFactory.CreateKey (pemObject.Content);
	}

	private object ReadPrivateKey (PemObject pemObject)
	{
		AsymmetricKeyParameter publicKey = null;
		AsymmetricKeyParameter privateKey = null;
		// When the label is the suffix alone, keyType becomes empty and the PrivateKeyInfo branch
		// below runs.
		string keyType = pemObject.Type.Substring (0, pemObject.Type.Length - StringDecoder.Decode ("", 63283).Length).Trim ();
		byte[] content = pemObject.Content;

		IDictionary headers = new Dictionary<object, object> ();
		foreach (PemHeader header in pemObject.Headers)
			headers[header.Name] = header.Value;

		// The non-generic IDictionary indexer returns null for an absent header instead of
		// throwing, so blocks without this header pass.
		if ((string)headers[StringDecoder.Decode ("", 62943)] == StringDecoder.Decode ("", 62515))
			throw new NotSupportedException (StringDecoder.Decode ("", 61055));

		try {
			Asn1Sequence sequence = (Asn1Sequence)Asn1Object.FromByteArray (content);

			if (keyType == StringDecoder.Decode ("", 63610)) {
				// Nine elements are a version plus the eight RSA values, so this rejects
				// multi-prime keys.
				if (sequence.Count != 9)
					throw new InvalidOperationException (StringDecoder.Decode ("", 61528));

				RsaPrivateKeyStructure rsa = RsaPrivateKeyStructure.GetInstance (sequence);
				publicKey = new RsaKeyParameters (false, rsa.Modulus, rsa.PublicExponent);
				privateKey = new RsaPrivateCrtKeyParameters (rsa.Modulus, rsa.PublicExponent, rsa.PrivateExponent, rsa.Prime1, rsa.Prime2, rsa.Exponent1, rsa.Exponent2, rsa.Coefficient);
			} else if (keyType == StringDecoder.Decode ("", 63650)) {
				ECPrivateKeyStructure ec = ECPrivateKeyStructure.GetInstance (sequence);
				// The bare EC structure is wrapped in a PrivateKeyInfo with the curve parameters
				// so PrivateKeyFactory can build the key.
				AlgorithmIdentifier algorithm = new AlgorithmIdentifier (X9ObjectIdentifiers.IdECPublicKey, ec.GetParameters ());
				privateKey = PrivateKeyFactory.CreateKey (new PrivateKeyInfo (algorithm, ec.ToAsn1Object ()));

				DerBitString encodedPublicKey = ec.GetPublicKey ();
				// The public point is optional in the encoding; when it is absent, it is derived
				// from the private scalar so the pair is complete.
				if (encodedPublicKey != null)
					publicKey = PublicKeyFactory.CreateKey (new SubjectPublicKeyInfo (algorithm, encodedPublicKey.GetBytes ()));
				else
					publicKey = ECKeyPairGenerator.DerivePublicKey ((ECPrivateKeyParameters)privateKey);
			} else if (string.IsNullOrEmpty (keyType)) {
				// A lone key, not a pair, is returned here; Pem.ReadSignature handles it in its
				// single-key branch.
				return PrivateKeyFactory.CreateKey (PrivateKeyInfo.GetInstance (sequence));
			} else {
				throw new ArgumentException (string.Concat (StringDecoder.Decode ("", 61587), keyType), StringDecoder.Decode ("", 58818));
			}

			return new AsymmetricCipherKeyPair (publicKey, privateKey);
		} catch (IOException) {
			throw;
		} catch (Exception e) {
			throw new InvalidOperationException (string.Concat (StringDecoder.Decode ("", 61840), keyType, StringDecoder.Decode ("", 59827), e.ToString ()));
		}
	}
}
