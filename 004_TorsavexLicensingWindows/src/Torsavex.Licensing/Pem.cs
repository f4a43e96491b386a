/*
 * Turns PEM text into a signature provider: BouncyCastle's PemReader picks out a key pair or a
 * lone key, which is wrapped as ECDsaSignature or RSASignature by key type.
 */
using System;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Utilities.Encoders;

namespace Torsavex.Licensing
{
	public static class Pem
	{
		public static ISignatureProvider ReadSignature(Stream stream)
		{
			// Disposing the StreamReader also closes the caller's stream.
			using (StreamReader reader = new StreamReader(stream))
				return ReadSignature(reader);
		}

		private static ISignatureProvider ReadSignature(TextReader reader)
		{
			AsymmetricKeyParameter key = null;
			AsymmetricCipherKeyPair pair = null;

			object item;

			var pemReader = new PemReader(reader);

			// A lone key is remembered, with a later one replacing an earlier one, while the first
			// key pair ends the scan; other objects are skipped.
			while ((item = pemReader.ReadObject()) != null)
			{
				if (item is AsymmetricKeyParameter)
				{
					key = (AsymmetricKeyParameter) item;
					continue;
				}

				if (item is AsymmetricCipherKeyPair)
				{
					pair = (AsymmetricCipherKeyPair) item;
					break;
				}
			}

			// A pair wins over a lone key; EC keys go through FromPem in hex form, and for RSA the
			// CRT private key is preferred over the public part.
			if (pair != null)
			{
				if (pair.Private is ECPrivateKeyParameters && pair.Public is ECPublicKeyParameters)
				{
					Base32Encoder pemParser = new Base32Encoder();
					string privateKey = pemParser.FromPem(Hex.ToHexString(((ECPrivateKeyParameters) pair.Private).D.ToByteArray()));

					return ECDsaSignature.FromKeys(
					    pemParser.FromPem(Hex.ToHexString(((ECPublicKeyParameters) pair.Public).Q.GetEncoded())),
						privateKey);
				}
				
				if (pair.Private is RsaPrivateCrtKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaPrivateCrtKeyParameters) pair.Private));
				}

				if (pair.Public is RsaKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters) pair.Public));
				}

				throw new NotSupportedException();
			}
			else if (key != null)
			{
				if (key is ECPublicKeyParameters)
				{
					Base32Encoder pemParser = new Base32Encoder();
					var publicKey = pemParser.FromPem(Hex.ToHexString(((ECPublicKeyParameters) key).Q.GetEncoded()));

					// A lone EC public key gives a provider with a null private key.
					return ECDsaSignature.FromKeys(publicKey, null);
				}
				
				if (key is RsaKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters) key));
				}

				throw new NotSupportedException();
			}

			// Input with no key throws here, while an unsupported key type throws
			// NotSupportedException above.
			throw new InvalidOperationException();
		}
	}
}
