using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	/// <summary>
	/// Restrictions checked through XmlLicenseManager with the library's own services.
	/// </summary>
	public class RestrictionTests
	{
		private static T Service<T>()
		{
			return (T)LicenseServices.Current.LicenseContext.GetService(typeof(T));
		}

		[Fact]
		public void TrialRestrictionCountsDaysAndReportsTheTimeLeft()
		{
			XmlLicense license = new XmlLicenseManager().Validate(TestLicenses.SignNew(new TrialRestriction { ExpireDays = 30, Terms = "30 days" }));

			var trial = Assert.IsType<TrialRestriction>(Assert.Single(license.Restrictions));
			Assert.Equal("30 days", trial.Terms);
			Assert.InRange(trial.TimeLeft.Value, TimeSpan.FromDays(29.9), TimeSpan.FromDays(30));
			Assert.Equal(LicenseStatus.RestrictionExpired, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { ExpireDays = 0 })));
		}

		[Fact]
		public void TrialRestrictionCountsRuns()
		{
			string xml = TestLicenses.SignNew(new TrialRestriction { RunCount = 2 });

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(xml));
			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(xml));
			Assert.Equal(LicenseStatus.RestrictionExpired, TestLicenses.StatusOf(xml));
		}

		[Fact]
		public void TrialRestrictionLimitsInstancesAndRunTime()
		{
			int instances = Service<IEnvironmentInformation>().InstanceCount;

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { RunInstances = instances })));
			Assert.Equal(LicenseStatus.RestrictionNotPassed, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { RunInstances = instances - 1 })));
			var license = new XmlLicenseManager().Validate(TestLicenses.SignNew(new TrialRestriction { RunTime = TimeSpan.FromDays(1) }));
			Assert.InRange(((TrialRestriction)license.Restrictions.Single()).TimeLeft.Value, TimeSpan.FromHours(1), TimeSpan.FromDays(1));
			Assert.Equal(LicenseStatus.RestrictionExpired, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { RunTime = TimeSpan.FromTicks(1) })));
		}

		[Fact]
		public void UsageRestrictionChecksTheUsageModeAndVirtualEnvironment()
		{
			bool isVirtual = Service<IEnvironmentInformation>().IsVirtualEnvironment;

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new UsageRestriction { Usage = "Runtime" })));
			Assert.Equal(LicenseStatus.RestrictionNotPassed, TestLicenses.StatusOf(TestLicenses.SignNew(new UsageRestriction { Usage = "Designtime" })));
			Assert.Equal(isVirtual ? LicenseStatus.RestrictionNotPassed : LicenseStatus.Valid,
				TestLicenses.StatusOf(TestLicenses.SignNew(new UsageRestriction { CanRunInVirtualEnvironment = false })));
			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new UsageRestriction { CanRunInVirtualEnvironment = true })));
		}

		[Fact]
		public void DomainRestrictionPassesOnlyOnAListedDomain()
		{
			string[] domains = Service<INetworkInformation>().NetworkDomains.ToArray();
			string domain = domains.FirstOrDefault() ?? "corp.example";
			var context = new TestContext(new TestNetwork("corp.example", "other.example"));

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new DomainRestriction { Domain = domain })));
			Assert.Equal(ValidationResult.Valid, new DomainRestriction { Domain = "corp.example" }.Validate(new TestContext(new TestNetwork("corp.example")), null, null));
			Assert.Equal(ValidationResult.NotPassed, new DomainRestriction { Domain = "corp.example" }.Validate(context, null, null));
		}

		[Fact]
		public void HardwareRestrictionPassesWithThisMachinesKeyOnly()
		{
			var components = HardwareComponents.Cpu | HardwareComponents.SystemName;
			string thisMachine = LicenseCodec.ChunkWithDashes(LicenseCodec.FormatKey((int)components,
				LicenseCodec.CollectHardwareData(Service<ISystemInformation>(), components)), 5);
			string otherMachine = LicenseCodec.ChunkWithDashes(LicenseCodec.FormatKey((int)components,
				LicenseCodec.HashStrings(new[] { "other cpu", "other machine" })), 5);

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new HardwareRestriction { HardwareKey = thisMachine })));
			Assert.Equal(LicenseStatus.RestrictionNotPassed, TestLicenses.StatusOf(TestLicenses.SignNew(new HardwareRestriction { HardwareKey = otherMachine })));
			Assert.Equal((int)components, LicenseCodec.DecodeChecksum(thisMachine));
		}

		[Fact]
		public void BetaRestrictionKeepsItsDataAndPasses()
		{
			XmlLicense license = new XmlLicenseManager().Validate(TestLicenses.SignNew(new BetaRestriction { BuildType = "Beta", RecentChanges = "Fixes" }));

			var beta = Assert.IsType<BetaRestriction>(Assert.Single(license.Restrictions));
			Assert.Equal(("Beta", "Fixes"), (beta.BuildType, beta.RecentChanges));
		}

		[Fact]
		public void ACustomRestrictionComesFromTheEventAndARestrictionPastItsExpireDateExpires()
		{
			string xml = TestLicenses.SignNew(new CustomRestriction());
			var manager = new XmlLicenseManager();
			DateTime? expires = null;
			manager.CreateCustomRestriction += (sender, e) => e.Restriction = e.RestrictionName == "Custom" ? new CustomRestriction { ExpireDate = expires } : null;

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(xml, manager));
			expires = DateTime.Now.AddDays(-1);
			Assert.Equal(LicenseStatus.RestrictionExpired, TestLicenses.StatusOf(xml, manager));
			Assert.Equal(LicenseStatus.BadLicenseFormat, TestLicenses.StatusOf(xml));
		}

		private sealed class CustomRestriction : Restriction
		{
			public override string Name
			{
				get { return "Custom"; }
			}
		}

		private sealed class TestNetwork : INetworkInformation
		{
			public TestNetwork(params string[] domains)
			{
				NetworkDomains = domains;
			}

			public IEnumerable<string> NetworkDomains { get; }
		}

		private sealed class TestContext : ILicenseContext
		{
			private readonly INetworkInformation network;

			public TestContext(INetworkInformation network)
			{
				this.network = network;
			}

			public string ContextName
			{
				get { return "test"; }
			}

			public object GetService(Type serviceType)
			{
				return serviceType == typeof(INetworkInformation) ? network : LicenseServices.Current.LicenseContext.GetService(serviceType);
			}
		}
	}
}
