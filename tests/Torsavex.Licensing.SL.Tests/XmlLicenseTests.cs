using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Torsavex.Licensing.SL.Tests
{
    public class XmlLicenseTests
    {
        [Fact]
        public void SignedBytesKeepWhatFollowsAnEmptySignatureElement()
        {
            Assert.NotEqual(new XmlBytesConverter().SerializeString("<a><Signature/><b>1</b></a>"), new XmlBytesConverter().SerializeString("<a><Signature/><b>2</b></a>"));
        }

        [Fact]
        public void XmlLicenseComesBackFromItsSignedXmlWithEveryRestriction()
        {
            var license = Licenses.New(
                new BetaRestriction { BuildType = "nightly", RecentChanges = "Fixes" },
                new DomainRestriction { Domain = "example.com", Role = "Admins" },
                new HardwareRestriction { HardwareKey = "ABCDE-FGHIJ", Data = new byte[] { 4 } },
                new TrialRestriction { ExpireDays = 30, RunCount = 5, RunInstances = 2, RunTime = TimeSpan.FromHours(1), Terms = "Terms" },
                new UsageRestriction { Usage = "Native", CanRunInVirtualEnvironment = false });
            license.Licensee = new Licensee { Name = "Jane", Company = "ACME", Data = new byte[] { 9 } };
            license.Product = new Product { Name = "Tool", Version = "2.0", Description = "A tool" };
            license.Features.Add(new Feature("Pro") { Description = "Professional", Key = new byte[] { 1 } });
            license.Fields.Add(new Field("Seats", new byte[] { 1, 2, 3 }));
            string xml = Licenses.Sign(license);

            var loaded = new XmlLicenseBuilder(ECDsaSignature.FromKeys(Licenses.Keys.PublicKey));
            loaded.LoadXml(xml);
            Assert.True(loaded.Validate());
            var read = Assert.Single(loaded.ToLicenses());
            Assert.Equal(license.Id, read.Id);
            Assert.Equal(DateTime.Today.AddDays(10), read.ExpireDate);
            Assert.Equal(new byte[] { 9 }, read.Licensee.Data);
            Assert.Equal("A tool", read.Product.Description);
            Assert.Equal(new byte[] { 1 }, Assert.Single(read.Features).Key);
            Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(read.Fields).Value);
            var r = read.Restrictions.ToArray();
            Assert.Equal("Fixes", Assert.IsType<BetaRestriction>(r[0]).RecentChanges);
            Assert.Equal("Admins", Assert.IsType<DomainRestriction>(r[1]).Role);
            Assert.Equal("ABCDE-FGHIJ", Assert.IsType<HardwareRestriction>(r[2]).HardwareKey);
            var trial = Assert.IsType<TrialRestriction>(r[3]);
            Assert.Equal(new object[] { 30, 5, 2, TimeSpan.FromHours(1), "Terms" }, new object[] { trial.ExpireDays, trial.RunCount, trial.RunInstances, trial.RunTime, trial.Terms });
            Assert.False(Assert.IsType<UsageRestriction>(r[4]).CanRunInVirtualEnvironment);
        }

        [Fact]
        public void XmlLicenseManagerRefusesLicensesWithoutIdOrTooOld()
        {
            Assert.Equal(LicenseStatus.NoLicenseId, Licenses.StatusOf(Licenses.Sign(new XmlLicense(null))));

            // the product's evaluation limit: dates more than 30 days old are refused
            string xml = Licenses.Sign(Licenses.New());
            string old = xml.Replace(XmlDate(DateTime.Today.AddDays(10)), XmlDate(DateTime.Today.AddDays(-40)));
            Assert.Equal(LicenseStatus.BadLicenseFormat, Licenses.StatusOf(old));
        }

        [Fact]
        public void ValidateWithATypeMatchesTheLicensedAssemblyAndComponent()
        {
            var license = Licenses.New().ForAssembly(typeof(XmlLicenseTests).Assembly).WithComponents(typeof(XmlLicenseTests).FullName);
            license.Components.Remove("*");
            string xml = Licenses.Sign(license);

            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(xml, type: typeof(XmlLicenseTests)));
            Assert.Equal(LicenseStatus.ComponentNotLicensed, Licenses.StatusOf(xml, type: typeof(KeyTests)));
            Assert.Equal(LicenseStatus.AssemblyNotLicensed, Licenses.StatusOf(xml, type: typeof(string)));
            string otherVersion = Licenses.Sign(Licenses.New().ForAssembly("Torsavex.Licensing.SL.Tests, Version=2.*, Culture=neutral, PublicKeyToken=null"));
            Assert.Equal(LicenseStatus.AssemblyNotLicensed, Licenses.StatusOf(otherVersion, type: typeof(XmlLicenseTests)));
            string anyVersion = Licenses.Sign(Licenses.New().ForAssembly("Torsavex.Licensing.SL.Tests, Version=1.*, Culture=neutral, PublicKeyToken=null"));
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(anyVersion, type: typeof(XmlLicenseTests)));
            string noVersion = Licenses.Sign(Licenses.New().ForAssembly("Torsavex.Licensing.SL.Tests, Culture=neutral, PublicKeyToken=null"));
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(noVersion, type: typeof(XmlLicenseTests)));
        }

        [Fact]
        public void LicenseableBuildsSignsAndChecksXmlAndStringLicenses()
        {
            var keys = Licenses.Keys;
            var license = new XmlLicense(null).WithUniqueId("L").LicensedTo("Ann", "ann@example.org", "Ann Co")
                .ForProduct("Tool", "2.1").WithFeature("Export", "Export to PDF", new byte[] { 1 })
                .WithField("Seats", new byte[] { 5 }).WithTrialDays(30).ForBetaTesters("Fixes", "beta");
            Assert.Equal(6, license.Id.Length);
            Assert.Equal(2, license.Restrictions.Select(r => r.Id).Distinct().Count());
            Assert.Throws<InvalidOperationException>(() => license.WithField("Seats", new byte[0]));

            var builder = license.SignWithKeys(keys.PublicKey, keys.PrivateKey);
            Assert.IsType<XmlLicenseBuilder>(builder);
            builder.SignatureProvider = ECDsaSignature.FromKeys(keys.PublicKey);
            builder.ValidateSignature();

            var stringLicense = new StringLicense().WithId("7").WithTrialDays(3);
            Assert.True(stringLicense.IsTrial);
            string text = stringLicense.SignWithKeys(keys.PublicKey, keys.PrivateKey).ToReadableString();
            var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
            parsed.Parse(text);
            parsed.ValidateSignature();
        }

        [Fact]
        public void LicenseExceptionsNameTheStatusAndEachFailedRestriction()
        {
            var statuses = Enum.GetValues<LicenseStatus>().Where(s => s != LicenseStatus.Valid).ToArray();
            Assert.Equal(statuses.Length, statuses.Select(s => new TorsavexLicenseException(s).Message).Where(m => m.Length > 0).Distinct().Count());

            var e = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(Licenses.Sign(Licenses.New(new DomainRestriction { Domain = "example.com" }))));
            Assert.Equal(LicenseStatus.RestrictionNotPassed, e.Status);
            Assert.Contains(": (DomainRestriction) RestrictionNotPassed", e.Message);
        }

        private static string XmlDate(DateTime date)
        {
            return System.Xml.XmlConvert.ToString((DateTimeOffset)date, "o");
        }
    }
}
