using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed class LicenseTokenReader : LicenseTokenReaderBase
{
	public LicenseTokenReader (TextReader reader) : base (reader)
	{
	}

	public object ReadObject ()
	{
		LicenseToken token = ReadToken ();
		if (token == null)
			return null;

		if (token.Type.EndsWith (StringDecoder.Decode ("", 63283)))
			return ReadPrivateKey (token);

		string type = token.Type;
		if (type == StringDecoder.Decode ("", 59755))
			return ReadPublicKey (token);

		if (type == StringDecoder.Decode ("", 61775))
			return ReadRsaPublicKey (token);

		throw new IOException (string.Concat (StringDecoder.Decode ("", 57595), token.Type));
	}

	private KeyBlock ReadRsaPublicKey (LicenseToken token)
	{
		Base64KeyParts parts = Base64KeyParts.FromAsn1 (Asn1Parser.Parse (token.Content));
		return new RsaPublicKeyData (false, parts.Modulus, parts.PublicExponent);
	}

	private KeyBlock ReadPublicKey (LicenseToken token)
	{
		return SignatureFactory.CreateKey (token.Content);
	}

	private object ReadPrivateKey (LicenseToken token)
	{
		KeyBlock publicKey = null;
		KeyBlock privateKey = null;
		string keyType = token.Type.Substring (0, token.Type.Length - StringDecoder.Decode ("", 63283).Length).Trim ();
		byte[] content = token.Content;

		IDictionary headers = new Dictionary<object, object> ();
		foreach (LicenseTokenHeader header in token.Headers)
			headers[header.Name] = header.Value;

		if ((string)headers[StringDecoder.Decode ("", 62943)] == StringDecoder.Decode ("", 62515))
			throw new NotSupportedException (StringDecoder.Decode ("", 61055));

		try {
			Asn1Sequence sequence = (Asn1Sequence)Asn1Parser.Parse (content);

			if (keyType == StringDecoder.Decode ("", 63610)) {
				if (sequence.Count != 9)
					throw new InvalidOperationException (StringDecoder.Decode ("", 61528));

				Asn1Reader rsa = new Asn1Reader (sequence);
				publicKey = new RsaPublicKeyData (false, rsa.Modulus, rsa.PublicExponent);
				privateKey = new RsaPrivateKeyData (rsa.Modulus, rsa.PublicExponent, rsa.PrivateExponent, rsa.Prime1, rsa.Prime2, rsa.Exponent1, rsa.Exponent2, rsa.Coefficient);
			} else if (keyType == StringDecoder.Decode ("", 63650)) {
				Asn1Writer ec = new Asn1Writer (sequence);
				KeyAlgorithm algorithm = new KeyAlgorithm (StringTable.TextPartA07, (Asn1Value)ec.GetParameters ());
				privateKey = PrivateKeyBuilder.Create (new PrivateKeyInfo (algorithm, ec.ToAsn1Object ()));

				Asn1BitString encodedPublicKey = ec.GetPublicKey ();
				if (encodedPublicKey != null)
					publicKey = SignatureFactory.CreateKey (new PublicKeyInfo (algorithm, encodedPublicKey.GetBytes ()));
				else
					publicKey = KeyGenerator.DerivePublicKey ((CipherMessage)privateKey);
			} else if (string.IsNullOrEmpty (keyType)) {
				return PrivateKeyBuilder.Create (PrivateKeyInfo.FromSequence (sequence));
			} else {
				throw new ArgumentException (string.Concat (StringDecoder.Decode ("", 61587), keyType), StringDecoder.Decode ("", 58818));
			}

			return new KeyResult (publicKey, privateKey);
		} catch (IOException) {
			throw;
		} catch (Exception e) {
			throw new InvalidOperationException (string.Concat (StringDecoder.Decode ("", 61840), keyType, StringDecoder.Decode ("", 59827), e.ToString ()));
		}
	}
}
