using System;
using System.IO;

namespace Torsavex.Licensing
{
	public static class Pem
	{
		public static ISignatureProvider ReadSignature(Stream stream)
		{
			using (StreamReader reader = new StreamReader(stream))
				return ReadSignature(reader);
		}

		private static ISignatureProvider ReadSignature(TextReader reader)
		{
			KeyPair key = null;
			ContainerResult pair = null;

			object item;

			var pemReader = new PemLineReader(reader);

			while ((item = pemReader.ReadPemObject()) != null)
			{
				if (item is KeyPair)
				{
					key = (KeyPair) item;
					continue;
				}

				if (item is ContainerResult)
				{
					pair = (ContainerResult) item;
					break;
				}
			}

			if (pair != null)
			{
				if (pair.PrivateKey is EcdsaCurveNode && pair.PublicKey is CipherContext)
				{
					Base32Encoder pemParser = new Base32Encoder();
					string pubkey = pemParser.FromPem(((EcdsaCurveNode) pair.PrivateKey).Content.ToAdaptedString());

					return ECDsaSignature.FromKeys(
					    pemParser.FromPem(((CipherContext) pair.PublicKey).Content.ToAdaptedString()),
						pubkey);
				}
				
				if (pair.PrivateKey is RsaModulusNode)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaModulusNode) pair.PrivateKey));
				}

				if (pair.PublicKey is RsaPrivateNode)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaPrivateNode) pair.PublicKey));
				}

				throw new NotSupportedException();
			}
			else if (key != null)
			{
				if (key is CipherContext)
				{
					Base32Encoder pemParser = new Base32Encoder();
					var privkey = pemParser.FromPem(((CipherContext) key).Content.ToAdaptedString());

					return ECDsaSignature.FromKeys(privkey, null);
				}
				
				if (key is RsaPrivateNode)
				{
					return new RSASignature(new RSASignature.RSAKeys((RsaPrivateNode) key));
				}

				throw new NotSupportedException();
			}

			throw new InvalidOperationException();
		}
	}
}
