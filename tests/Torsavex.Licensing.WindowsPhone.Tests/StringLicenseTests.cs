using System;
using System.Linq;
using Torsavex.Licensing;
using Xunit;

public class StringLicenseTests
{
    private static StringLicenseBuilder Read(string text, ECDsaSignature keys)
    {
        var builder = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
        builder.Parse(text);
        return builder;
    }

    [Fact]
    public void FullLicenseComesBackWithItsDataInEachFormat()
    {
        var keys = SigningTests.NewKeys(ECDsaKeySize.KeySize192bit);
        var license = new StringLicense().WithId("A-1").IssuedAt(new DateTime(2026, 3, 4)).WithType("Pro")
            .LicensedTo("Ann", "ann@example.org", "Ann Co").ForProduct("Tool", "2.1", "A tool")
            .ForAssembly("Tool.Core, Version=2.1.0.0, Culture=neutral, PublicKeyToken=0123456789abcdef")
            .WithComponents("Tool.Main").WithField("Seats", new byte[] { 5, 5, 5, 5, 5, 9 })
            .WithFeature("Export", "Export to PDF", new byte[] { 1, 2 }, new DateTime(2027, 1, 2), new byte[] { 3 })
            .ToRestrictedDomain("example.org", "admin").WithHardwareKey("ABCDE-FGHIJ").UseOnlyAt("Any")
            .ForBetaTesters("Fixes", "beta", new DateTime(2027, 5, 6));
        var builder = new StringLicenseBuilder(keys);
        builder.AddOrUpdate(license);
        builder.Sign();
        Assert.True(builder.Validate());

        foreach (var format in new[] { StringFormat.Base32, StringFormat.Base16 })
        {
            builder.Format = format;
            var text = format == StringFormat.Base32 ? KeyHelpers.ToReadableKey(builder.ToReadableString(), 5) + "\r\n" : builder.ToString();
            var read = Read(text, keys);
            Assert.True(read.Validate());

            var back = read.ToLicenses().Single();
            Assert.Equal("A-1", back.Id);
            Assert.Equal(new DateTime(2026, 3, 4), back.IssueDate);
            Assert.Equal("Pro", back.Type);
            Assert.Equal("ann@example.org", back.Licensee.ContactInfo);
            Assert.Equal("A tool", back.Product.Description);
            Assert.Equal(license.Assemblies.Single(), back.Assemblies.Single());
            Assert.Equal("Tool.Main", back.Components.Single());
            var field = back.Fields.Single();
            Assert.Equal("Seats", field.Name);
            Assert.Equal(new byte[] { 5, 5, 5, 5, 5, 9 }, field.Value);
            var feature = back.Features.Single();
            Assert.Equal(("Export", new DateTime(2027, 1, 2), "Export to PDF"), (feature.Name, feature.ExpireDate, feature.Description));
            var domain = back.Restrictions.OfType<DomainRestriction>().Single();
            Assert.Equal(("example.org", "admin"), (domain.Domain, domain.Role));
            Assert.Equal("ABCDE-FGHIJ", back.Restrictions.OfType<HardwareRestriction>().Single().HardwareKey);
            Assert.Equal("Any", back.Restrictions.OfType<UsageRestriction>().Single().Usage);
            var beta = back.Restrictions.OfType<BetaRestriction>().Single();
            Assert.Equal(("beta", "Fixes", new DateTime(2027, 5, 6)), (beta.BuildType, beta.RecentChanges, beta.ExpireDate));
            // The product's evaluation limit: a full license is read back as a 3-day trial expiring in 3 days.
            Assert.Equal(3, back.Restrictions.OfType<TrialRestriction>().Single().ExpireDays);
            Assert.Equal(DateTime.Today.AddDays(3), back.ExpireDate);

            back.Licensee.Name = "Bob";
            Assert.False(read.Validate());
        }
    }

    [Fact]
    public void CompactLicenseKeepsItsIdAndExpiryAndIsReadAsATrial()
    {
        var keys = SigningTests.NewKeys(ECDsaKeySize.KeySize112bit);
        var builder = new StringLicenseBuilder(keys);
        builder.AddOrUpdate(new StringLicense().WithId("42").ExpiresAt(new DateTime(2030, 1, 1)));
        builder.Sign();
        var text = builder.ToString();
        Assert.Matches("^[A-Z2-7]+$", text);

        var read = Read(text, keys);
        Assert.True(read.Validate());
        var back = (StringLicense)read.ToLicenses().Single();
        Assert.Equal(("42", new DateTime(2030, 1, 1)), (back.Id, back.ExpireDate));
        Assert.True(back.IsTrial);
        Assert.Equal(3, back.Restrictions.OfType<TrialRestriction>().Single().ExpireDays);

        Assert.Throws<TorsavexLicenseException>(() => Read("not a license!", keys));
        Assert.Equal(LicenseStatus.BadLicenseFormat, Assert.Throws<TorsavexLicenseException>(() => Read("AAAA", keys)).Status);
        Assert.Throws<ArgumentException>(() => builder.ToString("base64"));
    }
}
