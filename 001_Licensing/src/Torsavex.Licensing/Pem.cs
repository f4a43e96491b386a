using System;
using System.IO;
using Torsavex.Licensing;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

namespace Torsavex.Licensing
{
	/// <summary>
	/// This class provides methods for reading keys encoded using the
	/// Privacy Enhanced Mail encoding standard.
	/// </summary>
	public static class Pem
	{
		/// <summary>
		/// Reads an ECDSA or RSA key, depending on the PEM file contents.
		/// </summary>
		/// <param name="fileName">Name of the PEM file to read.</param>
		/// <returns>Signature provider for the key found in the PEM file.</returns>
		public static ISignatureProvider ReadSignature (string fileName)
		{
			using (StreamReader reader = new StreamReader(fileName)) {
				return ReadSignature (reader);
			}
		}

		/// <summary>
		/// Reads an ECDSA or RSA key in PEM format.
		/// </summary>
		/// <param name="stream">Stream containing the PEM formatted string.</param>
		/// <returns>Signature provider for the key found in the stream.</returns>
		public static ISignatureProvider ReadSignature (Stream stream)
		{
			using (StreamReader reader = new StreamReader (stream)) {
				return ReadSignature (reader);
			}
		}

		/// <summary>
		/// Reads an ECDSA or RSA key, depending on the PEM file contents.
		/// </summary>
		/// <param name="reader">Reader containing the PEM formatted string.</param>
		/// <returns>Signature provider for the key found in the reader.</returns>
		private static ISignatureProvider ReadSignature (TextReader reader)
		{
			AsymmetricKeyParameter element = null;
			AsymmetricCipherKeyPair eckeys = null;
			object eles;
			PemKeyReader pemReader = new PemKeyReader(reader);
			while ((eles = pemReader.ReadObject ()) != null) {
				if (eles is AsymmetricKeyParameter) {
					element = (AsymmetricKeyParameter)eles;
				} else {
					if (eles is AsymmetricCipherKeyPair) {
						eckeys = (AsymmetricCipherKeyPair)eles;
						break;
					}
				}
			}

			if (eckeys != null) {
				if (eckeys.Private is ECPrivateKeyParameters && eckeys.Public is ECPublicKeyParameters) {
					Base32Codec codec = new Base32Codec ();
					ECPrivateKeyParameters priv = (ECPrivateKeyParameters)eckeys.Private;
					string privateKey = codec.Encode (priv.D.ToByteArray ());
					ECPublicKeyParameters pub = (ECPublicKeyParameters)eckeys.Public;
					return ECDsaSignature.FromKeys (codec.Encode (pub.Q.GetEncoded ()), privateKey);
				}

				if (eckeys.Private is RsaPrivateCrtKeyParameters)
					return new RSASignature (new RSASignature.RSAKeys ((RsaPrivateCrtKeyParameters)eckeys.Private));

				if (!(eckeys.Public is RsaKeyParameters))
					throw new NotSupportedException ("This license library currently does not support ECDSA public keys. Encode them as RSA public key");

				return new RSASignature (new RSASignature.RSAKeys ((RsaKeyParameters)eckeys.Public));
			} else if (element != null) {
				if (element is ECPublicKeyParameters) {
					Base32Codec codec = new Base32Codec ();
					ECPublicKeyParameters pub = (ECPublicKeyParameters)element;
					return ECDsaSignature.FromKeys (codec.Encode (pub.Q.GetEncoded ()), null);
				}

				if (!(element is RsaKeyParameters))
					throw new NotSupportedException ("This license library currently does not support ECDSA public keys. Encode them as RSA public key");

				return new RSASignature (new RSASignature.RSAKeys ((RsaKeyParameters)element));
			}

			throw new InvalidOperationException ("PEM did not specify a valid private or public key");
		}
	}
}
