using System;
using System.IO;
using System.Text;
using Xunit;

namespace Torsavex.Licensing.SL.Tests
{
    public class KeyTests
    {
        private static readonly byte[] Data = Encoding.UTF8.GetBytes("license data");

        [Fact]
        public void RsaKeysSignVerifyAndTravelAsText()
        {
            var keys = new RSASignature();
            keys.CreateKeyPair();
            byte[] signature = keys.SignData(Data);

            Assert.True(RSASignature.FromKeys(keys.ExportKeys(true)).VerifyData(Data, signature));
            Assert.False(keys.VerifyData(Encoding.UTF8.GetBytes("license date"), signature));
            var restored = RSASignature.FromKeys(keys.ExportKeys(false));
            Assert.True(restored.HasPrivateKey());
            Assert.True(keys.VerifyData(Data, restored.SignData(Data)));
            Assert.False(RSASignature.FromKeys(keys.ExportKeys(true)).HasPrivateKey());
        }

        [Fact]
        public void PemGivesBackTheKeysEcdsaAndRsaWrite()
        {
            var ecdsa = new ECDsaSignature();
            ecdsa.CreateKeyPair();
            var both = (ECDsaSignature)Pem.ReadSignature(new MemoryStream(PemOf(ecdsa, false)));
            Assert.Equal(ecdsa.PublicKey, both.PublicKey);
            Assert.Equal(ecdsa.PrivateKey, both.PrivateKey);
            var publicOnly = (ECDsaSignature)Pem.ReadSignature(new MemoryStream(PemOf(ecdsa, true)));
            Assert.Equal(ecdsa.PublicKey, publicOnly.PublicKey);
            Assert.Null(publicOnly.PrivateKey);

            var rsa = new RSASignature();
            rsa.CreateKeyPair();
            Assert.StartsWith("-----BEGIN RSA PRIVATE KEY-----", Encoding.ASCII.GetString(PemOf(rsa, false)));
            var rsaBoth = (RSASignature)Pem.ReadSignature(new MemoryStream(PemOf(rsa, false)));
            Assert.Equal(rsa.ExportKeys(false), rsaBoth.ExportKeys(false));
            var rsaPublic = (RSASignature)Pem.ReadSignature(new MemoryStream(PemOf(rsa, true)));
            Assert.True(rsaPublic.VerifyData(Data, rsa.SignData(Data)));
            Assert.False(rsaPublic.HasPrivateKey());
        }

        [Fact]
        public void StringsEncryptedWithAPasswordDecryptOnlyWithIt()
        {
            string secret = "license text".Encrypt("pw");
            Assert.NotEqual("license text", secret);
            Assert.Equal("license text", secret.Decrypt("pw"));
            Assert.NotEqual("license text", TryDecrypt(secret, "other"));
            Assert.Equal("payroll", "payroll".Encrypt("p\u00e4sswort").Decrypt("p\u00e4sswort"));
            Assert.NotEqual("payroll", TryDecrypt("payroll".Encrypt("p\u00e4sswort"), "p\u00e4ssworX"));

            byte[] key = { 1, 2, 3 };
            Assert.Equal("license text", "license text".Encrypt(key).Decrypt(key));
            Assert.NotEqual(secret, "license text".Encrypt("pw2"));
        }

        private static string TryDecrypt(string secret, string password)
        {
            try
            {
                return secret.Decrypt(password);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static byte[] PemOf(ISignatureWriter keys, bool publicKeyOnly)
        {
            var stream = new MemoryStream();
            keys.WritePem(stream, publicKeyOnly);
            return stream.ToArray();
        }
    }
}
