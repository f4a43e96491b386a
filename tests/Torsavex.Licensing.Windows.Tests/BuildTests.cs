using System;
using System.IO;
using System.Linq;
using System.Text;
using Torsavex.Licensing;
using Xunit;

public class BuildTests
{
    [Fact]
    public void SignedBytesKeepWhatFollowsAnEmptySignatureElement()
    {
        Assert.NotEqual(new RestrictionXmlConverter().ToBytes("<a><licensing/><b>1</b></a>"), new RestrictionXmlConverter().ToBytes("<a><licensing/><b>2</b></a>"));
    }

    private static ECDsaSignature NewKeys(ECDsaKeySize size = ECDsaKeySize.KeySize256bit)
    {
        var keys = new ECDsaSignature(size);
        keys.CreateKeyPair();
        return keys;
    }

    [Fact]
    public void Licenseable_BuildsSignsAndValidatesXmlAndStringLicenses()
    {
        var keys = NewKeys();
        var xml = new XmlLicense(null).WithId("L1").LicensedTo("Ann", "ann@example.org", "Acme")
            .ForProduct("Tool", "1.0").WithFeature("Pro", "Pro mode", new byte[] { 1 })
            .WithField("seats", new byte[] { 5 }).WithTrialDays(30);
        Assert.Equal("Acme", xml.Licensee.Company);
        Assert.Equal("Tool", xml.Product.Name);
        var trial = Assert.IsType<TrialRestriction>(Assert.Single(xml.Restrictions));
        Assert.Equal(30, trial.ExpireDays);
        Assert.Matches("^RES[0-9A-F]{5}$", trial.Id);

        var signed = xml.SignWithKeys(keys.PublicKey, keys.PrivateKey);
        signed.SignatureProvider = ECDsaSignature.FromKeys(keys.PublicKey);
        Assert.True(signed.Validate());

        var text = new StringLicense().WithId("7").WithType("Pro").SignWithKeys(keys.PublicKey, keys.PrivateKey).ToReadableString();
        var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
        parsed.Parse(text);
        Assert.True(parsed.Validate());
        Assert.Equal("Pro", parsed.ToLicenses().Single().Type);
    }

    [Fact]
    public void XmlLicenseManager_ValidatesRsaSignedXml()
    {
        var rsa = new RSASignature();
        rsa.CreateKeyPair();
        var builder = new XmlLicenseBuilder(rsa);
        builder.AddOrUpdate(new XmlLicense(null).WithId("L2R"));
        builder.Sign();
        Assert.Equal("L2R", new XmlLicenseManager().Validate(builder.ToXml()).Id);
    }

    [Theory]
    [InlineData("base32")]
    [InlineData("url")]
    public void StringLicense_RoundTripsInEachFormat(string format)
    {
        var keys = NewKeys(ECDsaKeySize.KeySize192bit);
        var builder = new StringLicenseBuilder(keys);
        var license = new StringLicense().WithId("ABC").WithType("Full").LicensedTo("Dora", company: "Dora Inc")
            .ForProduct("Suite", "2.0").WithComponents("Editor").WithField("f", new byte[] { 9, 9, 9, 9 })
            .WithFeature("Export", "Exports", new byte[] { 1, 2 });
        license.Restrictions.Add(new DomainRestriction { Domain = "example.org" });
        builder.AddOrUpdate(license);
        builder.Sign();
        var text = builder.ToString(format);

        var parsed = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
        parsed.Parse(text);
        Assert.True(parsed.Validate());
        var back = parsed.ToLicenses().Single();
        Assert.Equal("ABC", back.Id);
        Assert.Equal("Dora Inc", back.Licensee.Company);
        Assert.Equal("2.0", back.Product.Version);
        Assert.Equal("Editor", back.Components.Single());
        Assert.Equal(new byte[] { 9, 9, 9, 9 }, back.Fields.Single().Value);
        Assert.Equal("Export", back.Features.Single().Name);
        Assert.Equal("example.org", back.Restrictions.OfType<DomainRestriction>().Single().Domain);

        var tampered = new StringLicenseBuilder(ECDsaSignature.FromKeys(keys.PublicKey));
        tampered.Parse(text);
        tampered.ToLicenses().Single().Type = "Other";
        Assert.False(tampered.Validate());
    }

    [Fact]
    public void SerialBuilder_GeneratesSerialThatValidatesUntilChanged()
    {
        var builder = new SerialBuilder { LicenseId = 42, LicenseInfo = "Pro" };
        builder.CreateKeyPair();
        var serial = builder.GenerateSerial(5);
        Assert.Matches("^[A-Z2-7]{1,5}(-[A-Z2-7]{1,5})+$", serial);
        Assert.True(builder.IsValid(serial));

        int i = serial.Length / 2;
        if (serial[i] == '-') i++;
        var changed = serial.Substring(0, i) + (serial[i] == 'A' ? 'B' : 'A') + serial.Substring(i + 1);
        Assert.False(IsValidSafe(builder, changed));
    }

    private static bool IsValidSafe(SerialBuilder builder, string serial)
    {
        try { return builder.IsValid(serial); }
        catch (TorsavexLicenseException) { return false; }
    }

    [Theory]
    [InlineData(ECDsaKeySize.KeySize112bit)]
    [InlineData(ECDsaKeySize.KeySize192bit)]
    [InlineData(ECDsaKeySize.KeySize256bit)]
    [InlineData(ECDsaKeySize.KeySize384bit)]
    [InlineData(ECDsaKeySize.KeySize521bit)]
    public void ECDsa_KeysFromTheirTextVerifyForEachKeySize(ECDsaKeySize size)
    {
        var keys = NewKeys(size);
        var data = Encoding.UTF8.GetBytes("payload");
        var signature = ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey).SignData(data);
        var verifier = ECDsaSignature.FromKeys(keys.PublicKey);
        Assert.True(verifier.VerifyData(data, signature));
        Assert.False(ECDsaSignature.FromKeys(NewKeys(size).PublicKey).VerifyData(data, signature));
    }

    [Fact]
    public void Rsa_ExportedKeysSignAndVerify()
    {
        var rsa = new RSASignature();
        rsa.CreateKeyPair();
        var data = Encoding.UTF8.GetBytes("payload");
        var signature = RSASignature.FromKeys(rsa.ExportKeys(false)).SignData(data);
        Assert.True(RSASignature.FromKeys(rsa.ExportKeys(true)).VerifyData(data, signature));
        Assert.False(RSASignature.FromKeys(rsa.ExportKeys(true)).VerifyData(new byte[] { 1 }, signature));
    }
}
