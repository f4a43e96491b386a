using System;
using System.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class HelperJobTests
	{
		[Fact]
		public void SignedBytesKeepWhatFollowsAnEmptySignatureElement()
		{
			Assert.NotEqual(new SignedXmlPacker().ToBytes("<a><SignatureProvider/><b>1</b></a>"), new SignedXmlPacker().ToBytes("<a><SignatureProvider/><b>2</b></a>"));
		}

		[Fact]
		public void StringEncrypterDecryptsWithThePasswordOnly()
		{
			string encrypted = "text".Encrypt("pw");
			string nonAscii = "payroll".Encrypt("p\u00e4sswort");

			Assert.Equal("text", encrypted.Decrypt("pw"));
			Assert.Equal("text", "text".Encrypt(new byte[] { 1, 2 }).Decrypt(new byte[] { 1, 2 }));
			Assert.NotEqual("text", TryDecrypt(encrypted, "other"));
			Assert.Equal("payroll", nonAscii.Decrypt("p\u00e4sswort"));
			Assert.NotEqual("payroll", TryDecrypt(nonAscii, "p\u00e4ssworX"));
		}

		private static string TryDecrypt(string encrypted, string password)
		{
			try
			{
				return encrypted.Decrypt(password);
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		[Theory]
		[InlineData(IdFormat.Hex, "^[0-9a-f]{16}$", "[a-f]")]
		[InlineData(IdFormat.Decimal, "^[0-9]{16}$", "[0-9]")]
		[InlineData(IdFormat.Base32, "^[A-Z2-7]{16}$", "[A-Z]")]
		public void IdGeneratorGivesIdsOfTheAskedLength(IdFormat format, string pattern, string somewhere)
		{
			var generator = new IdGenerator(string.Empty, 16) { Format = format };
			string[] ids = Enumerable.Range(0, 5).Select(i => generator.CreateId()).ToArray();

			Assert.All(ids, id => Assert.Matches(pattern, id));
			Assert.Matches(somewhere, string.Concat(ids));
			Assert.Equal(5, ids.Distinct().Count());
		}

		[Fact]
		public void KeyHelpersGroupsAKeyAndProductCopies()
		{
			var product = new Product { Id = "P", Name = "Name", Version = "1", Copyright = "C", Url = "U", Description = "D" };
			var copy = new Product(product);

			Assert.Equal("ABCD-EFGH-IJ", KeyHelpers.ToReadableKey("AB-CDEFGHIJ", 4));
			Assert.Equal((product.Id, product.Name, product.Version, product.Copyright, product.Url, product.Description),
				(copy.Id, copy.Name, copy.Version, copy.Copyright, copy.Url, copy.Description));
		}
	}
}
