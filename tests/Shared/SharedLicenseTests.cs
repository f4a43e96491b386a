using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests.Shared
{
	/// <summary>
	/// Tests of the public API that every part shares: ECDSA keys, XML licenses built, signed, loaded and validated.
	/// </summary>
	public class SharedLicenseTests
	{
		private static readonly byte[] Data = Encoding.UTF8.GetBytes("license data");

		[Theory]
		[InlineData(ECDsaKeySize.KeySize112bit)]
		[InlineData(ECDsaKeySize.KeySize192bit)]
		[InlineData(ECDsaKeySize.KeySize256bit)]
		[InlineData(ECDsaKeySize.KeySize384bit)]
		[InlineData(ECDsaKeySize.KeySize521bit)]
		public void ECDsaSignatureSignsAndVerifiesWithEachKeySize(ECDsaKeySize keySize)
		{
			var signer = new ECDsaSignature(keySize);
			signer.CreateKeyPair();
			byte[] signature = signer.SignData(Data);

			Assert.True(signer.VerifyData(Data, signature));
			byte[] changed = (byte[])Data.Clone();
			changed[0] ^= 1;
			Assert.False(signer.VerifyData(changed, signature));
		}

		[Fact]
		public void ECDsaSignatureFromKeysSignsWithThePrivateKeyAndVerifiesWithThePublicKey()
		{
			var keys = new ECDsaSignature(ECDsaKeySize.KeySize256bit);
			keys.CreateKeyPair();
			byte[] signature = ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey).SignData(Data);

			var verifier = ECDsaSignature.FromKeys(keys.PublicKey);
			Assert.True(verifier.VerifyData(Data, signature));
			Assert.Throws<InvalidOperationException>(() => verifier.SignData(Data));
		}

		[Fact]
		public void XmlLicenseBuilderSignsLoadsAndValidatesALicense()
		{
			var builder = new XmlLicenseBuilder(NewSigner());
			builder.AddOrUpdate(NewLicense("L-built"));
			builder.Sign();
			string xml = builder.ToXml();
			Assert.True(builder.Validate());

			var loaded = new XmlLicenseBuilder(builder.SignatureProvider);
			loaded.LoadXml(xml);
			Assert.True(loaded.Validate());
			loaded.SignatureProvider = NewSigner();
			Assert.False(loaded.Validate());
			ILicense license = Assert.Single(loaded.ToLicenses());
			Assert.Equal("L-built", license.Id);
			Assert.Equal("ACME", license.Licensee.Company);
			Assert.Equal("Product", license.Product.Name);
			Assert.Equal(new[] { "Any" }, license.Components);
			Assert.Equal("Pro", Assert.Single(license.Features).Name);
			Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(license.Fields).Value);
			Assert.Equal(30, Assert.IsType<TrialRestriction>(license.Restrictions.First()).ExpireDays);
			Assert.Equal("example.com", Assert.IsType<DomainRestriction>(license.Restrictions.Last()).Domain);
		}

		[Fact]
		public void XmlLicenseManagerReturnsTheSignedLicense()
		{
			string xml = NewSignedXml("L-valid");
			var manager = new XmlLicenseManager();

			Assert.Equal("L-valid", manager.Validate(xml).Id);
			Assert.True(manager.IsValid(xml));
		}

		[Fact]
		public void XmlLicenseManagerReportsEachFailure()
		{
			string xml = NewSignedXml("L-failures");
			var unsigned = new XmlLicenseBuilder();
			unsigned.AddOrUpdate(new XmlLicense(new XElement("License")) { Id = "L-unsigned" });

			AssertStatus(LicenseStatus.InvalidSignature, xml.Replace("L-failures", "L-changed"));
			AssertStatus(LicenseStatus.NoSignature, unsigned.ToXml());
			AssertStatus(LicenseStatus.BadLicenseFormat, "not xml");
			Assert.False(new XmlLicenseManager().IsValid(xml.Replace("L-failures", "L-changed")));
		}

		private static void AssertStatus(LicenseStatus status, string xml)
		{
			var error = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(xml));
			Assert.Equal(status, error.Status);
		}

		private static ECDsaSignature NewSigner()
		{
			var signer = new ECDsaSignature(ECDsaKeySize.KeySize192bit);
			signer.CreateKeyPair();
			return signer;
		}

		private static string NewSignedXml(string id)
		{
			var builder = new XmlLicenseBuilder(NewSigner());
			var license = new XmlLicense(new XElement("License")) { Id = id };
			license.Components.Add("Any");
			builder.AddOrUpdate(license);
			builder.Sign();
			return builder.ToXml();
		}

		private static ILicense NewLicense(string id)
		{
			var license = new XmlLicense(new XElement("License"))
			{
				Id = id,
				IssueDate = DateTime.UtcNow.AddDays(-1),
				Licensee = new Licensee { Name = "Jane", Company = "ACME" },
				Product = new Product { Name = "Product", Version = "1.0" }
			};
			license.Components.Add("Any");
			license.Features.Add(new Feature("Pro") { Description = "Professional" });
			license.Fields.Add(new Field("Seats", new byte[] { 1, 2, 3 }));
			license.Restrictions.Add(new TrialRestriction { ExpireDays = 30 });
			license.Restrictions.Add(new DomainRestriction { Domain = "example.com" });
			return license;
		}
	}
}
