using System;
using System.IO;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Torsavex.Licensing;
using Xunit;

public class SigningTests
{
    internal static ECDsaSignature NewKeys(ECDsaKeySize size = ECDsaKeySize.KeySize256bit)
    {
        var signature = new ECDsaSignature(size);
        signature.CreateKeyPair();
        return signature;
    }

    [Theory]
    [InlineData(ECDsaKeySize.KeySize112bit, 29)]
    [InlineData(ECDsaKeySize.KeySize192bit, 49)]
    [InlineData(ECDsaKeySize.KeySize256bit, 65)]
    [InlineData(ECDsaKeySize.KeySize384bit, 97)]
    [InlineData(ECDsaKeySize.KeySize521bit, 133)]
    public void EachKeySizeSignsVerifiesAndWritesPem(ECDsaKeySize size, int publicKeyBytes)
    {
        var keys = NewKeys(size);
        var data = Encoding.UTF8.GetBytes(new string('x', 200) + "license data");
        var codec = new Base32Codec();
        Assert.Equal(publicKeyBytes, codec.Decode(keys.PublicKey).Length);

        var signature = ECDsaSignature.FromKeys(keys.PublicKey, keys.PrivateKey).SignData(data);
        var verifier = ECDsaSignature.FromKeys(keys.PublicKey);
        Assert.True(verifier.VerifyData(data, signature));
        Assert.False(verifier.VerifyData(Encoding.UTF8.GetBytes(new string('x', 200) + "license datA"), signature));
        Assert.False(ECDsaSignature.FromKeys(NewKeys(size).PublicKey).VerifyData(data, signature));
        Assert.Throws<InvalidOperationException>(() => verifier.SignData(data));

        var pem = new MemoryStream();
        keys.WritePem(pem, true);
        var publicKey = (ECPublicKeyParameters)new PemReader(new StringReader(Encoding.ASCII.GetString(pem.ToArray()))).ReadObject();
        Assert.Equal(keys.PublicKey, codec.Encode(publicKey.Q.GetEncoded()));
        pem = new MemoryStream();
        keys.WritePem(pem, false);
        Assert.StartsWith("-----BEGIN EC PRIVATE KEY-----", Encoding.ASCII.GetString(pem.ToArray()));
    }

    [Fact]
    public void LicenseableBuildsSignsAndChecksXmlAndStringLicenses()
    {
        var keys = NewKeys();
        var license = new XmlLicense(null).WithUniqueId("L").LicensedTo("Ann", "ann@example.org", "Ann Co", "https://example.org", new byte[] { 7 })
            .ForProduct("Tool", "2.1", "A tool").WithFeature("Export", "Export to PDF", new byte[] { 1, 2 })
            .WithField("Seats", new byte[] { 5 }).WithTrialDays(30).ForBetaTesters("Fixes", "beta");
        Assert.Equal(6, license.Id.Length);
        Assert.Equal("Ann Co", license.Licensee.Company);
        Assert.Equal("2.1", license.Product.Version);
        Assert.Equal(30, license.Restrictions.OfType<TrialRestriction>().Single().ExpireDays);
        Assert.Matches("^RES[0-9A-F]{5}$", license.Restrictions.OfType<TrialRestriction>().Single().Id);
        Assert.Throws<InvalidOperationException>(() => license.WithField("Seats", new byte[0]));

        var builder = license.SignWithKeys(keys.PublicKey, keys.PrivateKey);
        Assert.IsType<XmlLicenseBuilder>(builder);
        builder.SignatureProvider = ECDsaSignature.FromKeys(keys.PublicKey);
        builder.ValidateSignature();

        var stringLicense = new StringLicense().WithId("7").ExpiresAt(new DateTime(2030, 1, 1)).WithTrialDays(3);
        Assert.IsType<StringLicenseBuilder>(stringLicense.Build());
        Assert.True(stringLicense.IsTrial);
        stringLicense.SignWithKeys(keys.PublicKey, keys.PrivateKey).ValidateSignature();
    }
}
