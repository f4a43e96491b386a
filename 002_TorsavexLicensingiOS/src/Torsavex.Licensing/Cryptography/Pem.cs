/*
 * Turns a PEM key file into a signature provider. The public overloads open a reader and pass it
 * to one private method, which reads items until the end, keeping the last single key and stopping
 * at the first key pair. A pair yields a provider built from its private material where supported;
 * otherwise the kept key yields an ECDSA or RSA provider with only public material.
 */
using System;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Class for reading PEM files.
	/// </summary>
	public static class Pem
	{
		/// <summary>
		/// Read a signature file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <returns>Signature.</returns>
		public static ISignatureProvider ReadSignature(string fileName)
		{
			using (StreamReader reader = new StreamReader(fileName))
				return ReadSignature(reader);
		}

		/// <summary>
		/// Read a signature file.
		/// </summary>
		/// <param name="stream">Stream.</param>
		/// <returns>Signature.</returns>
		public static ISignatureProvider ReadSignature(Stream stream)
		{
			// Disposing the StreamReader also closes the caller's stream.
			using (StreamReader reader = new StreamReader(stream))
				return ReadSignature(reader);
		}

		/// <summary>
		/// Read a signature file.
		/// </summary>
		/// <param name="reader">Text reader.</param>
		/// <returns>Signature.</returns>
		private static ISignatureProvider ReadSignature(TextReader reader)
		{
			PemKeyReader pemReader = new PemKeyReader(reader);
			AsymmetricKeyParameter algo = null;
			AsymmetricCipherKeyPair privateAlgo = null;
			object pemObject = pemReader.ReadItem();

			while (pemObject != null)
			{
				if (pemObject is AsymmetricKeyParameter)
				{
					algo = (AsymmetricKeyParameter)pemObject;
				}
				else if (pemObject is AsymmetricCipherKeyPair)
				{
					privateAlgo = (AsymmetricCipherKeyPair)pemObject;
					// A pair ends the loop, so later blocks are never read and a pair always
					// outranks any earlier single key.
					break;
				}

				pemObject = pemReader.ReadItem();
			}

			if (privateAlgo != null)
			{
				if (privateAlgo.Private is ECPrivateKeyParameters && privateAlgo.Public is ECPublicKeyParameters)
				{
					Base32Codec encoder = new Base32Codec();
					ECPrivateKeyParameters privateKey = (ECPrivateKeyParameters)privateAlgo.Private;
					// The EC provider takes Base32 text, here the private scalar D and below the
					// encoded public point Q.
					string privateKeyText = encoder.Encode(privateKey.D.ToByteArray());
					ECPublicKeyParameters publicKey = (ECPublicKeyParameters)privateAlgo.Public;
					return ECDsaSignature.FromKeys(encoder.Encode(publicKey.Q.GetEncoded()), privateKeyText);
				}
				else if (privateAlgo.Private is RsaPrivateCrtKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaPrivateCrtKeyParameters)privateAlgo.Private));
				}
				else if (privateAlgo.Public is RsaKeyParameters)
				{
					// RSA pairs without CRT private parameters fall back to a public-only
					// provider.
					return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters)privateAlgo.Public));
				}

				throw new NotSupportedException("Key type not supported.");
			}

			// Reached when the input held no key blocks at all.
			if (algo == null)
			{
				throw new InvalidOperationException("No public key or private key was provided.");
			}

			if (algo is ECPublicKeyParameters)
			{
				Base32Codec encoder = new Base32Codec();
				ECPublicKeyParameters publicKey = (ECPublicKeyParameters)algo;
				// A null private key text gives a provider built from the public point alone.
				return ECDsaSignature.FromKeys(encoder.Encode(publicKey.Q.GetEncoded()), null);
			}
			else if (algo is RsaKeyParameters)
			{
				return new RSASignature(new RSASignature.RSAKeys((RsaKeyParameters)algo));
			}
			else
			{
				throw new NotSupportedException("Key type not supported.");
			}
		}
	}
}
