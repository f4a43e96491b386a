using System;
using System.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class StringLicenseTests
	{
		[Fact]
		public void AStringLicenseComesBackFromItsTextWithItsData()
		{
			var signer = new ECDsaSignature(ECDsaKeySize.KeySize192bit);
			signer.CreateKeyPair();
			var license = new StringLicense
			{
				Id = "SL-1",
				Type = "Standard",
				IssueDate = new DateTime(2024, 1, 2, 3, 4, 5),
				Licensee = new Licensee { Id = "C1", Name = "Jane", Company = "ACME", Url = "https://acme.example", Data = new byte[] { 9 } },
				Product = new Product { Id = "P1", Name = "Product", Version = "2.0", Description = "A product" }
			};
			license.Assemblies.Add("MyAssembly, Version=1.0.*, Culture=neutral, PublicKeyToken=null");
			license.Components.Add("My.Component");
			license.Features.Add(new Feature("Pro") { Id = "F1", ExpireDate = new DateTime(2031, 1, 1), Key = new byte[] { 1 }, Data = new byte[] { 2 } });
			license.Fields.Add(new Field("Seats", new byte[] { 5 }) { Id = "S" });
			license.Restrictions.Add(new BetaRestriction { BuildType = "Beta", RecentChanges = "Fixes" });
			license.Restrictions.Add(new DomainRestriction { Domain = "example.com", Role = "Admin" });
			license.Restrictions.Add(new HardwareRestriction { HardwareKey = "KEY", Data = new byte[] { 3 } });
			license.Restrictions.Add(new TrialRestriction { Id = "T", ExpireDate = new DateTime(2030, 1, 1), ExpireDays = 10, RunCount = 5, RunInstances = 1, RunTime = TimeSpan.FromHours(2), Terms = "Terms" });
			license.Restrictions.Add(new UsageRestriction { Usage = "Designtime", CanRunInVirtualEnvironment = false });
			var builder = new StringLicenseBuilder(signer);
			builder.AddOrUpdate(license);
			builder.Sign();

			var reader = new StringLicenseBuilder(ECDsaSignature.FromKeys(signer.PublicKey));
			reader.Parse(builder.ToString());

			Assert.True(reader.Validate());
			var read = Assert.IsType<StringLicense>(Assert.Single(reader.ToLicenses()));
			Assert.Equal(("SL-1", "Standard", license.IssueDate), (read.Id, read.Type, read.IssueDate));
			Assert.Equal(("C1", "Jane", "ACME", "https://acme.example"), (read.Licensee.Id, read.Licensee.Name, read.Licensee.Company, read.Licensee.Url));
			Assert.Equal(new byte[] { 9 }, read.Licensee.Data);
			Assert.Equal(("P1", "Product", "2.0", "A product"), (read.Product.Id, read.Product.Name, read.Product.Version, read.Product.Description));
			Assert.Equal(license.Assemblies, read.Assemblies);
			Assert.Equal(license.Components, read.Components);
			Feature feature = Assert.Single(read.Features);
			Assert.Equal(("Pro", "F1", new DateTime(2031, 1, 1)), (feature.Name, feature.Id, feature.ExpireDate.Value));
			Assert.Equal(new byte[] { 5 }, Assert.Single(read.Fields).Value);
			Assert.Equal("Fixes", read.Restrictions.OfType<BetaRestriction>().Single().RecentChanges);
			Assert.Equal("Admin", read.Restrictions.OfType<DomainRestriction>().Single().Role);
			Assert.Equal(new byte[] { 3 }, read.Restrictions.OfType<HardwareRestriction>().Single().Data);
			TrialRestriction trial = read.Restrictions.OfType<TrialRestriction>().Single();
			Assert.Equal(("T", new DateTime(2030, 1, 1), 10, 5, 1, TimeSpan.FromHours(2), "Terms"),
				(trial.Id, trial.ExpireDate.Value, trial.ExpireDays.Value, trial.RunCount.Value, trial.RunInstances.Value, trial.RunTime.Value, trial.Terms));
			UsageRestriction usage = read.Restrictions.OfType<UsageRestriction>().Single();
			Assert.Equal(("Designtime", false), (usage.Usage, usage.CanRunInVirtualEnvironment.Value));
			Assert.True(read.IsBeta);
		}

		[Fact]
		public void AChangedStringLicenseDoesNotValidate()
		{
			var signer = new ECDsaSignature();
			signer.CreateKeyPair();
			var builder = new StringLicenseBuilder(signer);
			builder.AddOrUpdate(new StringLicense { Id = "SL-2" });
			builder.Sign();
			var reader = new StringLicenseBuilder(signer);
			reader.Parse(builder.ToString(BinaryLicenseBuilder.Ascii85));

			((StringLicense)reader.ToLicenses().Single()).Id = "SL-3";
			Assert.False(reader.Validate());
		}
	}
}
