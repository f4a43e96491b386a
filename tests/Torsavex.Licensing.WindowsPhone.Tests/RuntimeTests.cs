using System;
using System.Collections.Generic;
using System.Linq;
using Torsavex.Licensing;
using Xunit;

// Swaps a registered service for a while: runs alone, not beside the other test classes.
[CollectionDefinition(nameof(RuntimeTests), DisableParallelization = true)]
public class RuntimeTestsCollection
{
}

[Collection(nameof(RuntimeTests))]
public class RuntimeTests
{
    private sealed class CustomRestriction : Restriction
    {
        public override string Name
        {
            get { return "Custom"; }
        }

        public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
        {
            return ValidationResult.NotPassed;
        }
    }

    private sealed class Network : INetworkInformation
    {
        private readonly string domain;

        public Network(string domain)
        {
            this.domain = domain;
        }

        public IEnumerable<string> NetworkDomains
        {
            get { yield return domain; }
        }
    }

    private static string Unique()
    {
        return Guid.NewGuid().ToString("N");
    }

    private static TorsavexLicenseException Refusal(XmlLicense license, XmlLicenseManager manager = null)
    {
        var xml = XmlLicenseTests.Sign(license, SigningTests.NewKeys());
        return Assert.Throws<TorsavexLicenseException>(() => (manager ?? new XmlLicenseManager()).Validate(xml));
    }

    [Fact]
    public void LibraryRegistersItsServicesAndMakesMachineKeys()
    {
        var context = LicenseServices.Current.LicenseContext;
        Assert.IsType<WindowsSystemInformation>(context.GetService(typeof(ISystemInformation)));
        Assert.IsType<NetworkInformationProvider>(context.GetService(typeof(INetworkInformation)));
        Assert.IsType<EnvironmentInformation>(context.GetService(typeof(IEnvironmentInformation)));

        var key = new HardwareId().ToMachineKey();
        var cpuAndDisk = new HardwareId(HardwareComponents.Cpu | HardwareComponents.Disk).ToMachineKey();
        Assert.Matches("^([A-Z2-9]{5}-){4}[A-Z2-9]{5}$", key);
        Assert.NotEqual(key, cpuAndDisk);
        Assert.True(HardwareId.IsValid(key));
        Assert.True(HardwareId.IsValid(cpuAndDisk));

        var chars = key.Replace("-", string.Empty).ToCharArray();
        chars[5] = chars[5] == 'A' ? 'B' : 'A';
        Assert.False(HardwareId.IsValid(new string(chars)));
        Assert.False(HardwareId.IsValid(key.Substring(0, 24)));
    }

    [Fact]
    public void BuiltInRestrictionsAreReadWithTheirDataAndPass()
    {
        var license = XmlLicenseTests.NewLicense().ForBetaTesters("Fixes", "beta").NotForVirtualEnvironment()
            .WithHardwareKey(new HardwareId().ToMachineKey())
            .WithRestrictions(new TrialRestriction { Id = Unique(), ExpireDays = 30, RunCount = 5, Terms = "Try it" });
        var xml = XmlLicenseTests.Sign(license, SigningTests.NewKeys());

        var read = new XmlLicenseManager().Validate(xml);
        var trial = read.Restrictions.OfType<TrialRestriction>().Single();
        Assert.Equal((30, 5, "Try it"), (trial.ExpireDays, trial.RunCount, trial.Terms));
        Assert.Equal("beta", read.Restrictions.OfType<BetaRestriction>().Single().BuildType);
        Assert.False(read.Restrictions.OfType<UsageRestriction>().Single().CanRunInVirtualEnvironment);
        Assert.Equal(license.Restrictions.OfType<HardwareRestriction>().Single().HardwareKey, read.Restrictions.OfType<HardwareRestriction>().Single().HardwareKey);
    }

    [Fact]
    public void ExpiryStateOnTheLocalFolderCountsRunsAndExpires()
    {
        var license = XmlLicenseTests.NewLicense().WithRestrictions(new TrialRestriction { Id = Unique(), RunCount = 2, ExpireDate = DateTime.Today.AddDays(2) });
        var xml = XmlLicenseTests.Sign(license, SigningTests.NewKeys());
        Assert.True(new XmlLicenseManager().IsValid(xml));
        Assert.True(new XmlLicenseManager().IsValid(xml));
        Assert.Equal(LicenseStatus.RestrictionExpired, Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(xml)).Status);
        Assert.Equal(LicenseStatus.RestrictionExpired, Refusal(XmlLicenseTests.NewLicense().WithRestrictions(new TrialRestriction { Id = Unique(), ExpireDays = 0 })).Status);

        Assert.Equal(LicenseStatus.LicenseExpired, Refusal(XmlLicenseTests.NewLicense().ExpiresAt(DateTime.Today.AddDays(-1))).Status);
        Assert.True(new XmlLicenseManager().IsValid(XmlLicenseTests.Sign(XmlLicenseTests.NewLicense().ExpiresAt(DateTime.Today.AddDays(2)), SigningTests.NewKeys())));
        var expired = XmlLicenseTests.NewLicense().ForBetaTesters("Fixes", expires: DateTime.Today.AddDays(-1));
        Assert.Equal(LicenseStatus.RestrictionExpired, Refusal(expired).Status);
    }

    [Fact]
    public void FailedRestrictionsAreReportedWithTheLicenseAndRestriction()
    {
        var license = XmlLicenseTests.NewLicense().UseOnlyAt("Virtual");
        var error = Refusal(license);
        Assert.Equal(LicenseStatus.RestrictionNotPassed, error.Status);
        var result = error.ValidationResults.Single();
        Assert.Equal((license.Id, "UsageRestriction", LicenseStatus.RestrictionNotPassed), (result.LicenseId, result.Restriction, result.Status));
        Assert.Contains("ID: " + license.Id, error.Message);

        var otherMachine = new HardwareId().ToMachineKey().ToCharArray();
        otherMachine[7] = otherMachine[7] == 'A' ? 'B' : 'A';
        Assert.Equal(LicenseStatus.RestrictionNotPassed, Refusal(XmlLicenseTests.NewLicense().WithHardwareKey(new string(otherMachine))).Status);
    }

    [Fact]
    public void DomainRestrictionPassesOnlyOnTheDomainOfTheHost()
    {
        // This machine may have no DNS domain: the host names come from a network service given as a caller would.
        LicenseServices.Current.AddService(typeof(INetworkInformation), new Network("licensed.example"));
        try
        {
            Assert.True(new XmlLicenseManager().IsValid(XmlLicenseTests.Sign(XmlLicenseTests.NewLicense().ToRestrictedDomain("Licensed.Example"), SigningTests.NewKeys())));
            var error = Refusal(XmlLicenseTests.NewLicense().ToRestrictedDomain("other.example"));
            Assert.Equal((LicenseStatus.RestrictionNotPassed, "DomainRestriction"), (error.Status, error.ValidationResults.Single().Restriction));
        }
        finally
        {
            LicenseServices.Current.AddService(typeof(INetworkInformation), NetworkInformationProvider.Instance);
        }
    }

    [Fact]
    public void CustomRestrictionsComeFromTheEvent()
    {
        var license = XmlLicenseTests.NewLicense().WithRestrictions(new CustomRestriction());
        var xml = XmlLicenseTests.Sign(license, SigningTests.NewKeys());
        Assert.True(new XmlLicenseManager().IsValid(xml));

        var manager = new XmlLicenseManager();
        manager.CreateCustomRestriction += (sender, e) => e.Restriction = e.RestrictionName == "Custom" ? new CustomRestriction() : null;
        var error = Assert.Throws<TorsavexLicenseException>(() => manager.Validate(xml));
        Assert.Equal("Custom", error.ValidationResults.Single().Restriction);
    }

    [Fact]
    public void IdsAndReadableKeys()
    {
        var generator = new IdGenerator("ID-", 12);
        Assert.Matches("^ID-[0-9A-F]{9}$", generator.CreateId());
        generator.Format = IdFormat.Decimal;
        Assert.Matches("^ID-[0-9]{9}$", generator.CreateId());
        generator.Format = IdFormat.Base32;
        Assert.Matches("^ID-[A-Z2-7]{9}$", generator.CreateId());
        Assert.StartsWith("ID", new IdGenerator().CreateId());
        Assert.Equal("ABCD-EFGH-IJ", KeyHelpers.ToReadableKey("ABCDEFGHIJ", 4));
    }
}
