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
			LicenseParser pemReader = new LicenseParser(reader);
			AsymmetricKeyBase algo = null;
			RsaKeyPair privateAlgo = null;
			object pemObject = pemReader.ReadItem();

			while (pemObject != null)
			{
				if (pemObject is AsymmetricKeyBase)
				{
					algo = (AsymmetricKeyBase)pemObject;
				}
				else if (pemObject is RsaKeyPair)
				{
					privateAlgo = (RsaKeyPair)pemObject;
					break;
				}

				pemObject = pemReader.ReadItem();
			}

			if (privateAlgo != null)
			{
				if (privateAlgo.Private is EcPublicPoint && privateAlgo.Public is EcPrivateKeyNode)
				{
					Base32Codec encoder = new Base32Codec();
					EcPublicPoint privateKey = (EcPublicPoint)privateAlgo.Private;
					string privateKeyText = encoder.Encode(privateKey.Value.ToByteArray());
					EcPrivateKeyNode publicKey = (EcPrivateKeyNode)privateAlgo.Public;
					return ECDsaSignature.FromKeys(encoder.Encode(publicKey.Point.GetEncoded()), privateKeyText);
				}
				else if (privateAlgo.Private is PrivateKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((PrivateKeyParameters)privateAlgo.Private));
				}
				else if (privateAlgo.Public is PublicKeyParameters)
				{
					return new RSASignature(new RSASignature.RSAKeys((PublicKeyParameters)privateAlgo.Public));
				}

				throw new NotSupportedException("Key type not supported.");
			}

			if (algo == null)
			{
				throw new InvalidOperationException("No public key or private key was provided.");
			}

			if (algo is EcPrivateKeyNode)
			{
				Base32Codec encoder = new Base32Codec();
				EcPrivateKeyNode publicKey = (EcPrivateKeyNode)algo;
				return ECDsaSignature.FromKeys(encoder.Encode(publicKey.Point.GetEncoded()), null);
			}
			else if (algo is PublicKeyParameters)
			{
				return new RSASignature(new RSASignature.RSAKeys((PublicKeyParameters)algo));
			}
			else
			{
				throw new NotSupportedException("Key type not supported.");
			}
		}
	}
}
