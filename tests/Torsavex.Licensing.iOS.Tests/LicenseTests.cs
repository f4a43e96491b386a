using System;
using System.Linq;
using System.Xml.Linq;
using Torsavex.Licensing;
using Xunit;

public class LicenseTests
{
	private static ISignatureProvider CreateSigner(string algorithm)
	{
		if (algorithm == "RSA")
		{
			var rsa = new RSASignature(1024);
			rsa.CreateKeyPair();
			return rsa;
		}
		var ecdsa = new ECDsaSignature();
		ecdsa.CreateKeyPair();
		return ecdsa;
	}

	private static ISignatureProvider PublicPart(ISignatureProvider signer)
	{
		return signer is RSASignature rsa ? RSASignature.FromKeys(rsa.ExportKeys(true)) : ECDsaSignature.FromKeys(((ECDsaSignature)signer).PublicKey);
	}

	private static XmlLicense NewXmlLicense(string id)
	{
		return new XmlLicense(new XElement("license")).WithId(id).LicensedTo("Bob", "bob@example.com").ForProduct("Prod", "2.0");
	}

	[Fact]
	public void LicenseableSetsTheLicenseAndSignsItThroughItsBuilder()
	{
		var license = NewXmlLicense("L1")
			.WithFeature("Export", "Export data", new byte[] { 1 })
			.WithField("Seats", new byte[] { 5 })
			.WithTrialDays(30)
			.ToRestrictedDomain("example.com");

		Assert.Equal("Bob", license.Licensee.Name);
		Assert.Equal("Prod", license.Product.Name);
		Assert.Equal(30, license.Restrictions.OfType<TrialRestriction>().Single().ExpireDays);
		Assert.Equal("example.com", license.Restrictions.OfType<DomainRestriction>().Single().Domain);
		// The ids keep 5 random characters after their prefix.
		var ids = license.Restrictions.Select(x => x.Id).Concat(license.Features.Select(x => x.Id)).ToList();
		Assert.All(ids, id => Assert.Equal(8, id.Length));
		Assert.Equal(ids.Count, ids.Distinct().Count());
		Assert.IsType<XmlLicenseBuilder>(license.Build());
		Assert.IsType<StringLicenseBuilder>(new StringLicense().Build());

		var keys = new ECDsaSignature();
		keys.CreateKeyPair();
		var builder = license.SignWithKeys(keys.PublicKey, keys.PrivateKey);
		builder.SignatureProvider = ECDsaSignature.FromKeys(keys.PublicKey);
		Assert.Same(builder, builder.ValidateSignature());

		var other = new ECDsaSignature();
		other.CreateKeyPair();
		builder.SignatureProvider = ECDsaSignature.FromKeys(other.PublicKey);
		Assert.Throws<ArgumentException>(() => builder.ValidateSignature());
	}

	[Theory]
	[InlineData("ECDSA")]
	[InlineData("RSA")]
	public void XmlLicenseIsSignedLoadedAndValidated(string algorithm)
	{
		var id = "xml-" + Guid.NewGuid();
		var original = NewXmlLicense(id).WithTrialDays(30).ForBetaTesters("New export");
		try
		{
			var signer = CreateSigner(algorithm);
			var builder = new XmlLicenseBuilder(signer);
			builder.AddOrUpdate(original);
			builder.Sign();
			var xml = builder.ToXml();

			Assert.Equal(id, new XmlLicenseManager().Validate(xml).Id);

			var loaded = new XmlLicenseBuilder();
			loaded.LoadXml(xml);
			// The key inside the document is not trusted for validation.
			Assert.Throws<InvalidOperationException>(() => loaded.Validate());
			loaded.SignatureProvider = PublicPart(signer);
			Assert.True(loaded.Validate());
			var license = loaded.ToLicenses().Single();
			Assert.Equal("Bob", license.Licensee.Name);
			var trial = license.Restrictions.OfType<TrialRestriction>().Single();
			Assert.Equal(30, trial.ExpireDays);
			Assert.Equal(string.Empty, trial.Terms);
			Assert.Equal("New export", license.Restrictions.OfType<BetaRestriction>().Single().RecentChanges);

			var tampered = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(xml.Replace("name=\"Bob\"", "name=\"Eve\"")));
			Assert.Equal(LicenseStatus.InvalidSignature, tampered.Status);
		}
		finally
		{
			TrialFiles.Delete(original);
		}
	}

	[Fact]
	public void CompactStringLicenseRoundTripsInBothFormats()
	{
		var keys = new ECDsaSignature();
		keys.CreateKeyPair();
		var builder = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey));
		builder.AddOrUpdate(new StringLicense().WithId("42"));
		builder.Sign();

		foreach (var format in new[] { StringFormat.Base32, StringFormat.Ascii85 })
		{
			builder.Format = format;
			var text = builder.ToString();
			Assert.Equal(text, builder.ToString(format.ToString()));

			var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
			parsed.Parse(text);
			Assert.True(parsed.Validate());
			var license = parsed.ToLicenses().Single();
			Assert.Equal("42", license.Id);
			// The evaluation build adds a 10-day trial to every license.
			Assert.Equal(10, license.Restrictions.OfType<TrialRestriction>().Single().ExpireDays);
		}

		var other = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
		other.Parse(builder.ToString());
		other.ToLicenses().Single().Id = "43";
		Assert.False(other.Validate());
		Assert.Equal(LicenseStatus.BadLicenseFormat, Assert.Throws<TorsavexLicenseException>(() => other.Parse("~~ not a license ~~")).Status);
	}

	[Fact]
	public void FullStringLicenseKeepsItsData()
	{
		var keys = new ECDsaSignature();
		keys.CreateKeyPair();
		var license = new StringLicense().WithId("X1").LicensedTo("Bob", "bob@example.com", "Example").ForProduct("Prod", "2.0", "A product")
			.WithField("Seats", new byte[] { 7, 7, 7, 7, 1 }).WithFeature("Export", "Export data", new byte[] { 1, 2 })
			.UseOnlyAt("runtime").ForBetaTesters("New export", "rc").ToRestrictedDomain("example.com").WithHardwareKey("KEY");
		var builder = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey));
		builder.AddOrUpdate(license);
		builder.Sign();

		var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
		parsed.Parse(builder.ToString());
		var read = parsed.ToLicenses().Single();

		Assert.Equal("X1", read.Id);
		Assert.Equal("Example", read.Licensee.Company);
		Assert.Equal("A product", read.Product.Description);
		var field = read.Fields.Single();
		Assert.Equal("Seats", field.Name);
		Assert.Equal(new byte[] { 7, 7, 7, 7, 1 }, field.Value);
		Assert.Equal(new byte[] { 1, 2 }, read.Features.Single().Data);
		Assert.Equal("runtime", read.Restrictions.OfType<UsageRestriction>().Single().Usage);
		Assert.Equal("rc", read.Restrictions.OfType<BetaRestriction>().Single().BuildType);
		Assert.Equal("example.com", read.Restrictions.OfType<DomainRestriction>().Single().Domain);
		Assert.Equal("KEY", read.Restrictions.OfType<HardwareRestriction>().Single().HardwareKey);
		// The evaluation build writes a fresh expiry date each time, so a full license never validates.
		Assert.False(parsed.Validate());
	}

	[Fact]
	public void RsaKeysExportAndVerify()
	{
		var rsa = new RSASignature(1024);
		rsa.CreateKeyPair();
		var data = new byte[] { 1, 2, 3 };

		var signer = RSASignature.FromKeys(rsa.ExportKeys(false));
		var verifier = RSASignature.FromKeys(rsa.ExportKeys(true));

		Assert.True(signer.HasPrivateKey());
		Assert.False(verifier.HasPrivateKey());
		Assert.True(verifier.VerifyData(data, signer.SignData(data)));
		Assert.False(verifier.VerifyData(new byte[] { 1, 2, 4 }, signer.SignData(data)));
		Assert.Throws<InvalidOperationException>(() => verifier.SignData(data));
	}

	[Theory]
	[InlineData(ECDsaKeySize.KeySize112bit)]
	[InlineData(ECDsaKeySize.KeySize192bit)]
	[InlineData(ECDsaKeySize.KeySize256bit)]
	[InlineData(ECDsaKeySize.KeySize384bit)]
	[InlineData(ECDsaKeySize.KeySize521bit)]
	public void EcdsaKeysOfEachSizeAreReadBackByFromKeys(ECDsaKeySize size)
	{
		var keys = new ECDsaSignature(size);
		keys.CreateKeyPair();
		var data = new byte[] { 1, 2, 3 };

		var signature = ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey).SignData(data);
		var verifier = ECDsaSignature.FromKeys(keys.PublicKey);

		Assert.Equal(size, verifier.KeySize);
		Assert.True(verifier.VerifyData(data, signature));
	}
}
