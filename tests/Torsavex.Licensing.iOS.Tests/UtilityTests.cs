using System;
using System.IO;
using System.Linq;
using Torsavex.Licensing;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void SignedBytesKeepWhatFollowsAnEmptySignatureElement()
	{
		Assert.NotEqual(new XmlByteConverter().ToBytes("<a><signature/><b>1</b></a>"), new XmlByteConverter().ToBytes("<a><signature/><b>2</b></a>"));
	}

	[Fact]
	public void RsaPemFilesGiveBackTheKeys()
	{
		var rsa = new RSASignature(1024);
		rsa.CreateKeyPair();
		var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pem");
		try
		{
			rsa.WritePem(path, false);
			var read = (RSASignature)Pem.ReadSignature(path);
			Assert.Equal(rsa.ExportKeys(false), read.ExportKeys(false));
		}
		finally
		{
			File.Delete(path);
		}

		var stream = new MemoryStream();
		rsa.WritePem(stream, true);
		var publicOnly = (RSASignature)Pem.ReadSignature(new MemoryStream(stream.ToArray()));
		Assert.False(publicOnly.HasPrivateKey());
		Assert.Equal(rsa.ExportKeys(true), publicOnly.ExportKeys(true));
	}

	[Fact]
	public void EcPemGivesAnEcdsaSignature()
	{
		var keys = new ECDsaSignature(ECDsaKeySize.KeySize112bit);
		// A private key with its top bit set: the PEM reader then gives it a sign byte (15 bytes).
		do keys.CreateKeyPair(); while (new Base32Codec().Decode(keys.PrivateKey)[0] < 0x80);
		var stream = new MemoryStream();
		keys.WritePem(stream, false);

		var read = Assert.IsType<ECDsaSignature>(Pem.ReadSignature(new MemoryStream(stream.ToArray())));
		var data = new byte[] { 1, 2, 3 };
		Assert.Equal(keys.PublicKey, read.PublicKey);
		Assert.True(ECDsaSignature.FromKeys(keys.PublicKey).VerifyData(data, read.SignData(data)));
	}

	[Fact]
	public void StringsAreEncryptedWithAPassword()
	{
		var encrypted = "text".Encrypt("pw");
		Assert.NotEqual("text", encrypted);
		Assert.Equal("text", encrypted.Decrypt("pw"));
		Assert.Equal("text", "text".Encrypt(new byte[] { 1, 2 }).Decrypt(new byte[] { 1, 2 }));

		Assert.NotEqual("text", TryDecrypt(encrypted, "other"));

		var nonAscii = "payroll".Encrypt("p\u00e4sswort");
		Assert.Equal("payroll", nonAscii.Decrypt("p\u00e4sswort"));
		Assert.NotEqual("payroll", TryDecrypt(nonAscii, "p\u00e4ssworX"));
	}

	private static string TryDecrypt(string encrypted, string password)
	{
		try { return encrypted.Decrypt(password); }
		catch (InvalidOperationException) { return null; }
	}

	[Fact]
	public void IdsHaveTheirFormatAndLengthWithThePrefix()
	{
		var hex = new IdGenerator("AB", 8) { Format = IdFormat.Hex }.CreateId();
		var decimals = new IdGenerator("AB", 8) { Format = IdFormat.Decimal }.CreateId();
		var base32 = new IdGenerator("AB", 8) { Format = IdFormat.Base32 }.CreateId();

		Assert.All(new[] { hex, decimals, base32 }, id => Assert.Equal(8, id.Length));
		Assert.All(new[] { hex, decimals, base32 }, id => Assert.StartsWith("AB", id));
		Assert.All(hex.Substring(2), c => Assert.Contains(c, "0123456789abcdef"));
		Assert.All(decimals.Substring(2), c => Assert.True(char.IsDigit(c)));
		Assert.True(Base32Codec.IsValidBase32String(base32.Substring(2)));
		Assert.NotEqual(IdGenerator.Create("AB", 12), IdGenerator.Create("AB", 12));
	}

	[Fact]
	public void KeysAreGroupedAndProductsCopied()
	{
		Assert.Equal("ABCD-EFGH-IJ", KeyHelpers.ToReadableKey("ABCDEFGHIJ", 4));
		Assert.Equal("ABC-DEF", KeyHelpers.ToReadableKey("AB-CDEF", 3));

		var product = new Product { Id = "P", Name = "Prod", Version = "2.0", Copyright = "(c)", Url = "http://example.com", Description = "A product" };
		var copy = new Product(product);
		Assert.Equal(new[] { "P", "Prod", "2.0", "(c)", "http://example.com", "A product" }, new[] { copy.Id, copy.Name, copy.Version, copy.Copyright, copy.Url, copy.Description });
	}
}
