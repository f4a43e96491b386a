using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Torsavex.Licensing;
using Xunit;

public class RestrictionTests
{
	private static readonly ECDsaSignature Keys = CreateKeys();

	private static ECDsaSignature CreateKeys()
	{
		var keys = new ECDsaSignature();
		keys.CreateKeyPair();
		return keys;
	}

	private static XmlLicense NewLicense()
	{
		return new XmlLicense(new XElement("license")).WithId("R-" + Guid.NewGuid()).LicensedTo("Bob");
	}

	private static string Sign(params ILicense[] licenses)
	{
		var builder = new XmlLicenseBuilder(ECDsaSignature.FromKeys(Keys.PublicKey, Keys.PrivateKey));
		foreach (var license in licenses)
			builder.AddOrUpdate(license);
		builder.Sign();
		return builder.ToXml();
	}

	// Validates the signed license; returns its status and the validated license.
	private static (LicenseStatus, XmlLicense) Validate(XmlLicense license, Type type = null, XmlLicenseManager manager = null)
	{
		try
		{
			return (LicenseStatus.Valid, (manager ?? new XmlLicenseManager()).Validate(Sign(license), type));
		}
		catch (TorsavexLicenseException ex)
		{
			return (ex.Status, null);
		}
		finally
		{
			TrialFiles.Delete(license);
		}
	}

	// A hardware key as a key generator makes it: one symbol per hash byte, the components, 5 check symbols.
	private static string HardwareKey(ISystemInformation system, HardwareComponents components)
	{
		var key = new StringBuilder();
		foreach (var value in Fingerprints.ComputeHardwareHash(system, components))
			key.Append(Fingerprints.Symbol(value));
		var mask = BitConverter.ToInt32(Encoding.ASCII.GetBytes(key.ToString(0, 4)), 0) & 1048575;
		key.Append(NumberBaseConverter.ConvertToBase((int)components ^ mask, Fingerprints.Alphabet).PadLeft(4, Fingerprints.Alphabet[0]));
		var check = new SeededFnvHash(Fingerprints.Seed).ComputeHash(Encoding.ASCII.GetBytes(key.ToString()));
		foreach (var index in new[] { 0, 4, 9, 13, 15 })
			key.Append(Fingerprints.Alphabet[check[index] % Fingerprints.Alphabet.Length]);
		return KeyHelpers.ToReadableKey(key.ToString(), 5);
	}

	private sealed class OtherMachine : ISystemInformation, IEnvironmentInformation, ILicenseContext
	{
		public string ProcessorId { get { return "other-cpu"; } }
		public string[] EthernetCards { get { return new[] { "001122334455" }; } }
		public string[] DiskSerialNumbers { get { return new[] { "disk" }; } }
		public string MotherboardSerialNumber { get { return "board"; } }
		public string BiosSerialNumber { get { return "bios"; } }
		public string SystemName { get { return "other-host"; } }
		public string ApplicationName { get { return "other-app"; } }
		public int InstanceCount { get { return 3; } }
		public DateTime StartupTime { get { return DateTime.Now; } }
		public bool IsVirtualEnvironment { get { return true; } }
		public string GetLicenseUsageMode(ILicenseContext context) { return "runtime"; }
		public string ContextName { get { return "test"; } }
		public object GetService(Type serviceType) { return this; }
	}

	private sealed class SeatRestriction : Restriction
	{
		public override string Name { get { return "Seats"; } }

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			return Id == "FULL" ? ValidationResult.NotPassed : base.Validate(context, type, instance);
		}
	}

	[Fact]
	public void TrialRestrictionChecksDaysRunCountRunTimeAndInstances()
	{
		var (status, license) = Validate(NewLicense().WithTrialDays(30).WithMaximumRunCount(1).WithTrialRunTime(TimeSpan.FromHours(1)));
		Assert.Equal(LicenseStatus.Valid, status);
		var timeLeft = license.Restrictions.OfType<TrialRestriction>().Single().TimeLeft.Value;
		Assert.InRange(timeLeft, TimeSpan.FromMinutes(1), TimeSpan.FromHours(1));

		Assert.Equal(LicenseStatus.RestrictionExpired, Validate(NewLicense().WithTrialDays(0)).Item1);
		Assert.Equal(LicenseStatus.RestrictionNotPassed, Validate(NewLicense().WithTrialRunTime(TimeSpan.FromTicks(1))).Item1);
		// This run is the first launch: a run count of 0 is already used up.
		Assert.Equal(LicenseStatus.RestrictionExpired, Validate(NewLicense().WithRestrictions(new TrialRestriction { Id = "RUNS0", RunCount = 0 })).Item1);

		var instances = new TrialRestriction { RunInstances = 2 };
		Assert.Equal(ValidationResult.NotPassed, instances.Validate(new OtherMachine(), null, null));
	}

	[Fact]
	public void TrialStoreKeepsItsStateAndCountsOneLaunchPerRun()
	{
		var name = "store-" + Guid.NewGuid();
		try
		{
			var first = new TrialStore(name);
			var again = new TrialStore(name);

			Assert.Equal(1, first.LaunchCount);
			Assert.Equal(1, again.LaunchCount);
			Assert.Equal(first.FirstRunTime, again.FirstRunTime);
			Assert.True(again.LastRunTime >= first.LastRunTime);
			Assert.False(again.IsCorrupted || again.IsClockTampered);

			// A state file that was changed cannot be read back.
			using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
			using (var file = store.CreateFile(string.Format(LiteralDecoder.DecodeLiteral("", 59095), PathKeys.FromName(name))))
				file.Write(new byte[23], 0, 23);
			Assert.True(new TrialStore(name).IsCorrupted);
		}
		finally
		{
			TrialFiles.Delete(name);
		}
	}

	[Fact]
	public void UsageDomainAndBetaRestrictionsUseTheRegisteredServices()
	{
		var domain = NetworkInformation.Instance.NetworkDomains.First();
		var license = NewLicense().UseOnlyAt("runtime").ToRestrictedDomain(domain).ForBetaTesters("New export");
		Assert.Equal(LicenseStatus.Valid, Validate(license).Item1);

		Assert.Equal(LicenseStatus.RestrictionNotPassed, Validate(NewLicense().UseOnlyAt("design")).Item1);
		Assert.Equal(LicenseStatus.RestrictionNotPassed, Validate(NewLicense().ToRestrictedDomain("other.example")).Item1);
		Assert.Equal(ValidationResult.NotPassed, new UsageRestriction { CanRunInVirtualEnvironment = false }.Validate(new OtherMachine(), null, null));
	}

	[Fact]
	public void HardwareRestrictionPassesOnlyOnThisMachine()
	{
		var components = HardwareComponents.Cpu | HardwareComponents.SystemName;

		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().WithHardwareKey(HardwareKey(new SystemInformation(), components))).Item1);
		Assert.Equal(LicenseStatus.RestrictionNotPassed, Validate(NewLicense().WithHardwareKey(HardwareKey(new OtherMachine(), components))).Item1);
	}

	[Fact]
	public void CustomRestrictionIsCreatedThroughTheEvent()
	{
		var manager = new XmlLicenseManager();
		var names = new List<string>();
		manager.CreateCustomRestriction += (sender, e) => { names.Add(e.RestrictionName); e.Restriction = new SeatRestriction(); };

		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().WithRestrictions(new SeatRestriction { Id = "SEAT1" }), null, manager).Item1);
		Assert.Equal(new[] { "Seats" }, names);
		Assert.Equal(LicenseStatus.RestrictionNotPassed, Validate(NewLicense().WithRestrictions(new SeatRestriction { Id = "FULL" }), null, manager).Item1);
		// Without a handler the unknown restriction is left out, as the other parts' readers do.
		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().WithRestrictions(new SeatRestriction { Id = "FULL" })).Item1);
	}

	[Fact]
	public void RestrictionPastItsExpiryDateHasExpired()
	{
		var license = NewLicense().ForBetaTesters("New export");
		try
		{
			var signer = ECDsaSignature.FromKeys(Keys.PublicKey, Keys.PrivateKey);
			var doc = XDocument.Parse(Sign(license));
			doc.Descendants("restriction").Single().SetAttributeValue("expiryDate", DateFormatter.Format(DateTime.Today.AddDays(-1)));
			var data = signer.SignData(new XmlByteConverter().ToBytes(doc.ToString()));
			doc.Descendants("signature").Elements("data").Single().Value = Convert.ToBase64String(data);

			var failure = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(doc.ToString()));
			Assert.Equal(LicenseStatus.RestrictionExpired, failure.Status);

			// A restriction first used before its date has expired once used after it.
			var beta = new BetaRestriction { Id = "B-" + Guid.NewGuid() };
			new TrialStore(EnvironmentInformation.Instance.ApplicationName + beta.Name + beta.Id);
			beta.ExpireDate = DateTime.Now;
			System.Threading.Thread.Sleep(20);
			Assert.Equal(ValidationResult.Expired, beta.Validate(LicenseServices.Current.LicenseContext, null, null));
		}
		finally
		{
			TrialFiles.Delete(license);
		}
	}

	[Fact]
	public void TypedValidationMatchesTheLicensedAssemblyAndComponents()
	{
		var assembly = typeof(RestrictionTests).Assembly;
		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().ForAssembly(assembly), typeof(RestrictionTests)).Item1);
		Assert.Equal(LicenseStatus.AssemblyNotLicensed, Validate(NewLicense().ForAssembly(assembly), typeof(XmlLicense)).Item1);
		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().ForAssembly(assembly.GetName().Name + ", Version=1.*").WithComponents("*"), typeof(RestrictionTests)).Item1);
		Assert.Equal(LicenseStatus.AssemblyNotLicensed, Validate(NewLicense().ForAssembly(assembly.GetName().Name + ", Version=2.*").WithComponents("*"), typeof(RestrictionTests)).Item1);
		Assert.Equal(LicenseStatus.Valid, Validate(NewLicense().ForAssembly(assembly.GetName().Name).WithComponents("*"), typeof(RestrictionTests)).Item1);
		Assert.Equal(LicenseStatus.ComponentNotLicensed, Validate(NewLicense().ForAssembly(assembly).WithComponents("Other.Type"), typeof(RestrictionTests)).Item1);

		var license = NewLicense().ForAssembly(assembly).WithComponents(typeof(RestrictionTests).FullName);
		try
		{
			var xml = Sign(license);
			Assert.True(new XmlLicenseManager().IsValid(xml, typeof(RestrictionTests), this));
			Assert.False(new XmlLicenseManager().IsValid(xml, typeof(LicenseTests), this));
		}
		finally
		{
			TrialFiles.Delete(license);
		}
	}

	[Fact]
	public void ExceptionListsEachFailedLicenseAndRestriction()
	{
		var first = NewLicense().ToRestrictedDomain("other.example");
		var second = NewLicense().UseOnlyAt("design");
		try
		{
			var failure = Assert.Throws<TorsavexLicenseException>(() => new XmlLicenseManager().Validate(Sign(first, second)));

			Assert.Equal(LicenseStatus.RestrictionNotPassed, failure.Status);
			Assert.Contains("ID: " + first.Id + ". Restriction: DomainRestriction. RestrictionNotPassed", failure.Message);
			Assert.Contains("ID: " + second.Id + ". Restriction: UsageRestriction. RestrictionNotPassed", failure.Message);
		}
		finally
		{
			TrialFiles.Delete(first);
			TrialFiles.Delete(second);
		}
	}
}
