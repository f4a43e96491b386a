using System;
using System.Linq;
using Xunit;

namespace Torsavex.Licensing.SL.Tests
{
    public class StringLicenseTests
    {
        [Theory]
        [InlineData("full")]
        [InlineData("simple")]
        public void StringLicenseComesBackFromEachFormat(string format)
        {
            var license = new StringLicense { Id = "7", Type = "Pro", IssueDate = new DateTime(2026, 1, 2, 3, 4, 5), ExpireDate = DateTime.Today.AddDays(3) };
            license.Licensee = new Licensee { Name = "Jane", Url = "https://example.org", Data = new byte[] { 9 } };
            license.Product = new Product { Name = "Tool", Copyright = "ACME" };
            license.Assemblies.Add("Tool, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            license.Components.Add("Tool.Main");
            license.Features.Add(new Feature("Export") { ExpireDate = DateTime.Today, Data = new byte[] { 1 } });
            license.Fields.Add(new Field("Seats", new byte[] { 5 }) { Id = "F1" });
            license.Restrictions.Add(new TrialRestriction { ExpireDays = 5, RunTime = TimeSpan.FromHours(1), Terms = "Terms" });
            license.Restrictions.Add(new UsageRestriction { Usage = "Virtual", CanRunInVirtualEnvironment = true, Id = "U1" });
            var builder = new StringLicenseBuilder(Licenses.Keys);
            builder.AddOrUpdate(license);
            builder.Sign();

            var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(Licenses.Keys.PublicKey));
            parsed.Parse(builder.ToString(format));
            Assert.True(parsed.Validate());
            var read = (StringLicense)Assert.Single(parsed.ToLicenses());
            Assert.Equal(new object[] { "7", "Pro", license.IssueDate, license.ExpireDate }, new object[] { read.Id, read.Type, read.IssueDate, read.ExpireDate });
            Assert.Equal("https://example.org", read.Licensee.Url);
            Assert.Equal("ACME", read.Product.Copyright);
            Assert.Equal("Tool,Version=1.0.0.0,Culture=neutral,PublicKeyToken=null", Assert.Single(read.Assemblies));
            Assert.Equal("Tool.Main", Assert.Single(read.Components));
            Assert.Equal(DateTime.Today, Assert.Single(read.Features).ExpireDate);
            Assert.Equal("F1", Assert.Single(read.Fields).Id);
            Assert.Equal("Terms", ((TrialRestriction)read.Restrictions.First()).Terms);
            var usage = (UsageRestriction)read.Restrictions.Last();
            Assert.Equal(new object[] { "Virtual", true, "U1" }, new object[] { usage.Usage, usage.CanRunInVirtualEnvironment, usage.Id });
        }

        [Fact]
        public void StringLicenseSignatureCoversItsContent()
        {
            var builder = new StringLicenseBuilder(Licenses.Keys);
            builder.AddOrUpdate(new StringLicense { Id = "1", Type = "Standard" });
            builder.SetMaskSize(0);
            builder.Sign();
            string text = builder.ToString();

            var parsed = new StringLicenseBuilder(Licenses.Keys);
            parsed.SetMaskSize(0);
            parsed.Parse(text.Replace(text.Substring(4, 1), text[4] == 'A' ? "B" : "A"));
            Assert.False(parsed.Validate());
            Assert.Throws<TorsavexLicenseException>(() => new StringLicenseBuilder().Parse("not a license!"));
        }

        [Theory]
        [InlineData(StringFormat.Base32)]
        [InlineData(StringFormat.FormattedString)]
        public void SerialBuilderMakesSerialsItAccepts(StringFormat format)
        {
            var serials = new SerialBuilder { LicenseId = 42, LicenseInfo = "Standard", ExpireDays = 30, RunInstances = 2, DomainName = "example.com", SerialFormat = format };
            serials.CreateKeyPair();
            string serial = serials.GenerateSerial(5);
            Assert.True(serials.IsValid(serial));
            if (format == StringFormat.Base32)
                Assert.All(serial.Split('-'), group => Assert.InRange(group.Length, 1, 5));
            else
                Assert.False(Base32Codec.IsValidEncodedText(serial));
            Assert.False(Accepts(serials, serial.Substring(0, 10) + (serial[10] == '2' ? '3' : '2') + serial.Substring(11)));

            var other = new SerialBuilder();
            other.CreateKeyPair();
            other.PrivateKey = serials.PrivateKey;
            Assert.False(other.IsValid(serial));
        }

        private static bool Accepts(SerialBuilder serials, string serial)
        {
            try
            {
                return serials.IsValid(serial);
            }
            catch (TorsavexLicenseException)
            {
                return false;
            }
        }

        [Fact]
        public void SerialManagerRefusesEverySerialAfter2016()
        {
            var serials = new SerialBuilder { LicenseId = 42 };
            serials.CreateKeyPair();
            string serial = serials.GenerateSerial(5);
            var manager = new SerialManager { PublicKey = serials.PublicKey };

            // the product's evaluation limit
            Assert.False(manager.IsValid(serial));
            Assert.Equal(LicenseStatus.LicenseExpired, Assert.Throws<TorsavexLicenseException>(() => manager.Validate(serial)).Status);
            Assert.Equal(LicenseStatus.BadLicenseFormat, Assert.Throws<TorsavexLicenseException>(() => manager.Validate("AAAA")).Status);
        }
    }
}
