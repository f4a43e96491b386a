using System;
using System.IO;
using System.Linq;
using Torsavex.Licensing;
using Xunit;

public class XmlLicenseTests
{
    [Fact]
    public void SignedBytesKeepWhatFollowsAnEmptySignatureElement()
    {
        Assert.NotEqual(new XmlBytesConverter().ToBytes("<a><Signature/><b>1</b></a>"), new XmlBytesConverter().ToBytes("<a><Signature/><b>2</b></a>"));
    }

    internal static XmlLicense NewLicense()
    {
        return new XmlLicense(null).WithId(Guid.NewGuid().ToString("N")).IssuedAt(DateTime.Today)
            .ForAssembly(typeof(XmlLicenseTests).Assembly).WithComponents(typeof(XmlLicenseTests).FullName)
            .LicensedTo("Ann", company: "Ann Co").ForProduct("Tool", "2.1")
            .WithFeature("Export", "Export to PDF", new byte[] { 1, 2 }).WithField("Seats", new byte[] { 5 });
    }

    internal static string Sign(ILicense license, ECDsaSignature keys, bool formatted = false)
    {
        var builder = new XmlLicenseBuilder(keys).AddLicense(license);
        builder.Sign();
        return builder.ToXml(formatted);
    }

    internal static LicenseStatus Refusal(string xml, Type type = null)
    {
        return Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(xml, type)).Status;
    }

    [Fact]
    public void SignedXmlValidatesFormattedOrNotAndAfterSaveAndLoad()
    {
        var keys = SigningTests.NewKeys();
        var license = NewLicense();
        var builder = new XmlLicenseBuilder(keys).AddLicense(license);
        builder.Sign();
        Assert.True(builder.HasSignature);
        Assert.True(builder.Validate());

        foreach (var xml in new[] { builder.ToXml(false), builder.ToXml(true), builder.ToReadableString() })
        {
            var read = new XmlLicenseManager().Validate(xml, typeof(XmlLicenseTests));
            Assert.Equal(license.Id, read.Id);
            Assert.Equal("Ann Co", read.Licensee.Company);
            Assert.Equal("Export to PDF", read.Features.Single().Description);
            Assert.Equal(new byte[] { 5 }, read.Fields.Single().Value);
        }

        var stream = new MemoryStream();
        builder.Save(stream);
        var loaded = new XmlLicenseBuilder();
        loaded.Load(new MemoryStream(stream.ToArray()));
        Assert.True(loaded.Validate());
        Assert.Equal(license.Id, loaded.ToLicenses().Single().Id);
        loaded.ToLicenses().Single().Product.Name = "Other";
        Assert.False(loaded.Validate());
    }

    [Fact]
    public void ManagerRefusesChangedUnsignedAndMalformedLicenses()
    {
        var keys = SigningTests.NewKeys();
        var xml = Sign(NewLicense(), keys);
        Assert.True(new XmlLicenseManager().IsValid(xml));
        Assert.Equal(LicenseStatus.InvalidSignature, Refusal(xml.Replace("Ann Co", "Bob Co")));
        Assert.False(new XmlLicenseManager().IsValid(xml.Replace("Ann Co", "Bob Co")));

        var unsigned = new XmlLicenseBuilder(keys).AddLicense(NewLicense()).ToXml(false);
        Assert.Equal(LicenseStatus.NoSignature, Refusal(unsigned));
        Assert.Equal(LicenseStatus.BadLicenseFormat, Refusal(xml.Substring(0, xml.Length - 5)));
        // The product's evaluation limit: a license issued more than 30 days ago is refused.
        Assert.Equal(LicenseStatus.BadLicenseFormat, Refusal(Sign(NewLicense().IssuedAt(DateTime.Today.AddDays(-40)), keys)));
    }

    [Fact]
    public void LicenseMatchesTheTypesOfItsAssemblyAndComponents()
    {
        var keys = SigningTests.NewKeys();
        var xml = Sign(NewLicense(), keys);
        Assert.Contains("culture=\"neutral\"", xml);
        Assert.NotNull(new XmlLicenseManager().Validate(xml, typeof(XmlLicenseTests)));
        Assert.Equal(LicenseStatus.ComponentNotLicensed, Refusal(xml, typeof(SigningTests)));
        Assert.Equal(LicenseStatus.AssemblyNotLicensed, Refusal(xml, typeof(string)));

        var onlyOtherVersion = NewLicense();
        onlyOtherVersion.Assemblies.Clear();
        onlyOtherVersion.ForAssembly(typeof(XmlLicenseTests).Assembly.GetName().Name + ", Version=9.0.0.0");
        Assert.Equal(LicenseStatus.AssemblyNotLicensed, Refusal(Sign(onlyOtherVersion, keys), typeof(XmlLicenseTests)));
        onlyOtherVersion.Assemblies.Clear();
        onlyOtherVersion.ForAssembly(typeof(XmlLicenseTests).Assembly.GetName().Name + ", Culture=neutral, PublicKeyToken=null");
        Assert.NotNull(new XmlLicenseManager().Validate(Sign(onlyOtherVersion, keys), typeof(XmlLicenseTests)));
    }
}
