using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torsavex.Licensing;
using Xunit;

public class RuntimeTests
{
    private static readonly ECDsaSignature Keys = CreateKeys();

    private static ECDsaSignature CreateKeys()
    {
        var keys = new ECDsaSignature(ECDsaKeySize.KeySize256bit);
        keys.CreateKeyPair();
        return keys;
    }

    private static string Sign(ILicense license)
    {
        var builder = new XmlLicenseBuilder(Keys);
        builder.AddOrUpdate(license);
        builder.Sign();
        return builder.ToXml();
    }

    private static XmlLicense NewLicense()
    {
        return new XmlLicense(null).WithId("T" + Guid.NewGuid().ToString("N"));
    }

    private static LicenseStatus StatusOf(string xml, XmlLicenseManager manager = null, Type type = null)
    {
        try
        {
            (manager ?? new XmlLicenseManager()).Validate(xml, type);
            return LicenseStatus.Valid;
        }
        catch (TorsavexLicenseException e)
        {
            return e.Status;
        }
    }

    private static string MachineKey(HardwareComponents components)
    {
        var info = (ISystemInformation)LicenseServices.Current.GetService(typeof(ISystemInformation));
        var fingerprint = LicenseKeyCodec.GetHardwareFingerprint(info, components);
        return LicenseKeyCodec.FormatKeyGroups(LicenseKeyCodec.ToEncodedString((int)components, fingerprint), 5);
    }

    [Fact]
    public void Services_AreRegisteredByTheLibraryAndReachedThroughItsContext()
    {
        ILicenseContext context = LicenseServices.Current.LicenseContext;
        Assert.IsAssignableFrom<IEnvironmentInformation>(context.GetService(typeof(IEnvironmentInformation)));
        Assert.IsAssignableFrom<INetworkInformation>(context.GetService(typeof(INetworkInformation)));
        var system = Assert.IsAssignableFrom<ISystemInformation>(context.GetService(typeof(ISystemInformation)));
        Assert.Equal(Environment.MachineName, system.SystemName);
        Assert.NotEmpty(system.ProcessorId);
    }

    [Fact]
    public void TrialAndUsageRestrictions_SurviveTheXmlRoundTripWithTheirData()
    {
        var license = NewLicense().WithTrialDays(30).WithMaximumRunCount(50).UseOnlyAt("Native");
        ((TrialRestriction)license.Restrictions.First(r => r is TrialRestriction)).Terms = "Try it";
        var back = new XmlLicenseManager().Validate(Sign(license));

        var trial = back.Restrictions.OfType<TrialRestriction>().Single();
        Assert.Equal(30, trial.ExpireDays);
        Assert.Equal(50, trial.RunCount);
        Assert.Equal("Try it", trial.Terms);
        Assert.Equal("Native", back.Restrictions.OfType<UsageRestriction>().Single().Usage);
    }

    [Fact]
    public void TrialState_PersistsInAFileWhoseNameDoesNotChangeBetweenRuns()
    {
        Assert.Equal(new Guid("d71bc837-4549-2dc7-bfba-361594019ed4"), HashUtility.ComputeHashGuid("Torsavex"));

        string key = "state-" + Guid.NewGuid().ToString("N");
        var first = new TrialState(key);
        var second = new TrialState(key);
        Assert.False(second.HasError);
        Assert.Equal(first.RunCount + 1, second.RunCount);
        Assert.Equal(first.LastRunTime, second.LastRunTime);
        Assert.True(File.Exists(StateFile(key)));
    }

    private static string StateFile(string key)
    {
        return Path.Combine(TestFolder.Root, "LocalState", $"Activation_{HashUtility.ComputeHashGuid(key)}.dat");
    }

    [Fact]
    public void Restrictions_PastTheirDaysRunCountOrDate_AreExpired()
    {
        // a trial first run 31 days ago, in an earlier run of the program
        var license = NewLicense().WithTrialDays(30);
        string path = StateFile("TrialRestriction" + license.Restrictions.Single().Id);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(DateTime.Now.AddDays(-31).Ticks);
            w.Write(DateTime.Now.AddDays(-1).Ticks);
            w.Write(1);
        }
        Assert.Equal(LicenseStatus.RestrictionExpired, StatusOf(Sign(license)));

        var xml = Sign(NewLicense().WithMaximumRunCount(2));
        Assert.Equal(LicenseStatus.Valid, StatusOf(xml));
        Assert.Equal(LicenseStatus.Valid, StatusOf(xml));
        Assert.Equal(LicenseStatus.RestrictionExpired, StatusOf(xml));

        // XML licenses always carry a restriction date ten days ahead; a restriction with a past date is expired
        var dated = new BetaRestriction { Id = "RES" + Guid.NewGuid().ToString("N"), ExpireDate = DateTime.Now.AddDays(-1) };
        Assert.Equal(ValidationResult.Expired, dated.Validate(LicenseServices.Current.LicenseContext, null, null));
    }

    [Fact]
    public void UsageRestriction_PassesOnlyInItsUsageMode()
    {
        Assert.Equal(LicenseStatus.Valid, StatusOf(Sign(NewLicense().UseOnlyAt("Native").NotForVirtualEnvironment())));
        var e = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(Sign(NewLicense().UseOnlyAt("Virtual"))));
        Assert.Equal(LicenseStatus.RestrictionNotPassed, e.Status);
        Assert.Equal("UsageRestriction", e.ValidationResults.Single().Restriction);
        Assert.Contains("UsageRestriction", e.Message);
    }

    [Fact]
    public void DomainRestriction_ChecksTheHostDomains()
    {
        string domain = new NetworkInformationProvider().NetworkDomains.FirstOrDefault() ?? "example.org";
        var restriction = new XmlLicenseManager().Validate(Sign(NewLicense().ToRestrictedDomain(domain)))
            .Restrictions.OfType<DomainRestriction>().Single();
        Assert.Equal(domain, restriction.Domain);
        Assert.Equal(ValidationResult.Valid, restriction.Validate(new Context(domain), null, null));
        Assert.Equal(ValidationResult.NotPassed, restriction.Validate(new Context("other.net"), null, null));
    }

    [Fact]
    public void HardwareRestriction_PassesWithThisMachinesKeyOnly()
    {
        var components = HardwareComponents.Cpu | HardwareComponents.SystemName;
        string key = MachineKey(components);
        Assert.Matches("^([^-]{5}-){4}[^-]{5}$", key);
        Assert.Equal((int)components, LicenseKeyCodec.ParseChecksum(key));
        Assert.Equal(LicenseStatus.Valid, StatusOf(Sign(NewLicense().WithHardwareKey(key))));

        string other = key.Substring(0, 6) + (key[6] == 'A' ? 'B' : 'A') + key.Substring(7);
        Assert.Equal(LicenseStatus.RestrictionNotPassed, StatusOf(Sign(NewLicense().WithHardwareKey(other))));
    }

    [Fact]
    public void BetaAndCustomRestrictions_AreReadBackAndValidated()
    {
        var license = NewLicense().ForBetaTesters("fixes", "nightly").WithRestrictions(new CustomRestriction { Pass = false });
        var manager = new XmlLicenseManager();
        var created = new List<string>();
        manager.CreateCustomRestriction += (s, e) => { created.Add(e.RestrictionName); e.Restriction = new CustomRestriction { Pass = false }; };

        Assert.Equal(LicenseStatus.RestrictionNotPassed, StatusOf(Sign(license), manager));
        Assert.Equal(new[] { "Custom" }, created);

        var beta = new XmlLicenseManager().Validate(Sign(NewLicense().ForBetaTesters("fixes", "nightly"))).Restrictions.OfType<BetaRestriction>().Single();
        Assert.Equal("nightly", beta.BuildType);
        Assert.Equal("fixes", beta.RecentChanges);
    }

    [Fact]
    public void ValidateForType_MatchesTheLicensedAssemblyAndComponent()
    {
        var xml = Sign(NewLicense().ForAssembly(typeof(RuntimeTests).Assembly).WithComponents(typeof(RuntimeTests).FullName));

        Assert.NotNull(new XmlLicenseManager().Validate(xml, typeof(RuntimeTests)));
        Assert.Equal(LicenseStatus.ComponentNotLicensed, StatusOf(xml, type: typeof(Context)));
        Assert.Equal(LicenseStatus.AssemblyNotLicensed, StatusOf(xml, type: typeof(string)));
        var noVersion = Sign(NewLicense().ForAssembly(typeof(RuntimeTests).Assembly.GetName().Name + ", Culture=neutral, PublicKeyToken=null").WithComponents(typeof(RuntimeTests).FullName));
        Assert.NotNull(new XmlLicenseManager().Validate(noVersion, typeof(RuntimeTests)));
    }

    [Fact]
    public void Pem_ReadsBackRsaAndEcdsaKeys()
    {
        var rsa = new RSASignature();
        rsa.CreateKeyPair();
        var fromPrivate = (RSASignature)Pem.ReadSignature(PemOf(rsa, false));
        var fromPublic = (RSASignature)Pem.ReadSignature(PemOf(rsa, true));
        Assert.True(fromPrivate.HasPrivateKey());
        Assert.Equal(rsa.ExportKeys(false), fromPrivate.ExportKeys(false));
        Assert.Equal(rsa.ExportKeys(true), fromPublic.ExportKeys(true));

        var ec = (ECDsaSignature)Pem.ReadSignature(PemOf(Keys, false));
        Assert.Equal(Keys.PublicKey, ec.PublicKey);
        Assert.Equal(Keys.PrivateKey, ec.PrivateKey);
        var ecPublic = (ECDsaSignature)Pem.ReadSignature(PemOf(Keys, true));
        Assert.Equal(Keys.PublicKey, ecPublic.PublicKey);
        Assert.Null(ecPublic.PrivateKey);
    }

    private static Stream PemOf(ISignatureWriter writer, bool publicKeyOnly)
    {
        var stream = new MemoryStream();
        writer.WritePem(stream, publicKeyOnly);
        return new MemoryStream(stream.ToArray());
    }

    [Fact]
    public void StringEncryption_RoundTripsOnlyWithThePassword()
    {
        string secret = "text".Encrypt("pw");
        Assert.NotEqual("text", secret);
        Assert.Equal("text", secret.Decrypt("pw"));
        Assert.Equal("text", "text".Encrypt(new byte[] { 1, 2, 3 }).Decrypt(new byte[] { 1, 2, 3 }));
        Assert.Throws<InvalidOperationException>(() => secret.Decrypt("other"));
        Assert.Equal("payroll", "payroll".Encrypt("p\u00e4sswort").Decrypt("p\u00e4sswort"));
        Assert.Throws<InvalidOperationException>(() => "payroll".Encrypt("p\u00e4sswort").Decrypt("p\u00e4ssworX"));
    }

    [Fact]
    public void StatusMessages_NameEachFailure()
    {
        var texts = Enum.GetValues<LicenseStatus>().Where(s => s != LicenseStatus.Valid)
            .Select(s => new TorsavexLicenseException(s).Message).ToList();
        Assert.DoesNotContain(texts, string.IsNullOrEmpty);
        Assert.Equal(texts.Count, texts.Distinct().Count());
    }

    private sealed class CustomRestriction : Restriction
    {
        public bool Pass;

        public override string Name { get { return "Custom"; } }

        public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
        {
            return Pass ? ValidationResult.Valid : ValidationResult.NotPassed;
        }
    }

    private sealed class Context : ILicenseContext, INetworkInformation
    {
        private readonly string domain;

        public Context(string domain) { this.domain = domain; }

        public string ContextName { get { return "test"; } }

        public IEnumerable<string> NetworkDomains { get { yield return domain; } }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(INetworkInformation) ? this : LicenseServices.Current.GetService(serviceType);
        }
    }
}
