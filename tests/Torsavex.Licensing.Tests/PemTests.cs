using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class PemTests
	{
		private static readonly byte[] Data = Encoding.UTF8.GetBytes("data");

		[Theory]
		[InlineData(ECDsaKeySize.KeySize112bit)]
		[InlineData(ECDsaKeySize.KeySize521bit)]
		public void AnEcKeyPemGivesAProviderWithTheSameKeys(ECDsaKeySize keySize)
		{
			var signer = new ECDsaSignature(keySize);
			signer.CreateKeyPair();

			var both = (ECDsaSignature)Pem.ReadSignature(new MemoryStream(WritePem(signer, false)));
			var publicOnly = (ECDsaSignature)Pem.ReadSignature(new MemoryStream(WritePem(signer, true)));

			Assert.Equal((signer.PublicKey, signer.PrivateKey), (both.PublicKey, both.PrivateKey));
			Assert.Equal((signer.PublicKey, null), (publicOnly.PublicKey, publicOnly.PrivateKey));
			Assert.True(publicOnly.VerifyData(Data, both.SignData(Data)));
		}

		[Fact]
		public void AnRsaKeyPemGivesAnRsaSignature()
		{
			using (RSA rsa = RSA.Create(1024))
			{
				var signer = Assert.IsType<RSASignature>(Pem.ReadSignature(Text(rsa.ExportRSAPrivateKeyPem())));
				var verifier = Assert.IsType<RSASignature>(Pem.ReadSignature(Text(rsa.ExportSubjectPublicKeyInfoPem())));
				byte[] signature = signer.SignData(Data);

				Assert.True(rsa.VerifyData(Data, signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
				Assert.True(verifier.VerifyData(Data, signature));
				Assert.True(Pem.ReadSignature(Text(rsa.ExportRSAPublicKeyPem())).VerifyData(Data, signature));
			}
		}

		private static byte[] WritePem(ECDsaSignature signer, bool publicKeyOnly)
		{
			var stream = new MemoryStream();
			signer.WritePem(stream, publicKeyOnly);
			return stream.ToArray();
		}

		private static Stream Text(string text)
		{
			return new MemoryStream(Encoding.ASCII.GetBytes(text));
		}
	}
}
