using System;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Crypto.Parameters;

namespace Torsavex.Licensing
{
	/// <summary>
	/// An <see cref="ISignatureProvider"/> that signs with RSA (PKCS #1 v1.5, SHA-1), from the keys of a PEM file.
	/// </summary>
	public sealed class RSASignature : ISignatureProvider
	{
		private readonly RSAKeys keys;

		internal RSASignature(RSAKeys keys)
		{
			if (keys == null)
				throw new ArgumentNullException("keys");

			this.keys = keys;
		}

		public string AlgorithmName
		{
			get { return "RSA"; }
		}

		public byte[] SignData(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (keys.Private == null)
				throw new InvalidOperationException("The private key is not set; unable to sign the data.");

			var signer = new RsaDigestSigner(new Sha1Digest());
			signer.Init(true, keys.Private);
			signer.BlockUpdate(data, 0, data.Length);
			return signer.GenerateSignature();
		}

		public bool VerifyData(byte[] data, byte[] signature)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (signature == null)
				throw new ArgumentNullException("signature");

			var signer = new RsaDigestSigner(new Sha1Digest());
			signer.Init(false, keys.Public);
			signer.BlockUpdate(data, 0, data.Length);
			return signer.VerifySignature(signature);
		}

		/// <summary>
		/// The public key and, when known, the private key.
		/// </summary>
		internal sealed class RSAKeys
		{
			public readonly RsaKeyParameters Public;
			public readonly RsaPrivateCrtKeyParameters Private;

			public RSAKeys(RsaPrivateCrtKeyParameters privateKey)
			{
				Public = new RsaKeyParameters(false, privateKey.Modulus, privateKey.PublicExponent);
				Private = privateKey;
			}

			public RSAKeys(RsaKeyParameters publicKey)
			{
				Public = publicKey;
			}
		}
	}
}
