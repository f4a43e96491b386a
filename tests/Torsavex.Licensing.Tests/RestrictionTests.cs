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
			var twoInstances = new TestContext(new TestEnvironment { InstanceCount = 2 });

			Assert.Equal(LicenseStatus.RestrictionNotPassed, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { RunInstances = 0 })));
			Assert.Equal(ValidationResult.Valid, new TrialRestriction { RunInstances = 2 }.Validate(twoInstances, null, null));
			Assert.Equal(ValidationResult.NotPassed, new TrialRestriction { RunInstances = 1 }.Validate(twoInstances, null, null));
			var license = new XmlLicenseManager().Validate(TestLicenses.SignNew(new TrialRestriction { RunTime = TimeSpan.FromDays(1) }));
			Assert.InRange(((TrialRestriction)license.Restrictions.Single()).TimeLeft.Value, TimeSpan.FromHours(1), TimeSpan.FromDays(1));
			Assert.Equal(LicenseStatus.RestrictionExpired, TestLicenses.StatusOf(TestLicenses.SignNew(new TrialRestriction { RunTime = TimeSpan.FromTicks(1) })));
		}

		[Fact]
		public void UsageRestrictionChecksTheUsageModeAndVirtualEnvironment()
		{
			var virtualMachine = new TestContext(new TestEnvironment { IsVirtualEnvironment = true });
			XmlLicense license = new XmlLicenseManager().Validate(TestLicenses.SignNew(new UsageRestriction { Usage = "Runtime", CanRunInVirtualEnvironment = true }));

			Assert.True(((UsageRestriction)license.Restrictions.Single()).CanRunInVirtualEnvironment);
			Assert.Equal(LicenseStatus.RestrictionNotPassed, TestLicenses.StatusOf(TestLicenses.SignNew(new UsageRestriction { Usage = "Designtime" })));
			Assert.Equal(ValidationResult.NotPassed, new UsageRestriction { CanRunInVirtualEnvironment = false }.Validate(virtualMachine, null, null));
			Assert.Equal(ValidationResult.Valid, new UsageRestriction { CanRunInVirtualEnvironment = false }.Validate(new TestContext(new TestEnvironment()), null, null));
			Assert.Equal(ValidationResult.Valid, new UsageRestriction { CanRunInVirtualEnvironment = true }.Validate(virtualMachine, null, null));
		}

		[Fact]
		public void DomainRestrictionPassesOnlyOnAListedDomain()
		{
			string[] domains = Service<INetworkInformation>().NetworkDomains.ToArray();
			string domain = domains.FirstOrDefault() ?? "corp.example";

			Assert.Equal(LicenseStatus.Valid, TestLicenses.StatusOf(TestLicenses.SignNew(new DomainRestriction { Domain = domain })));
			Assert.Equal(ValidationResult.Valid, new DomainRestriction { Domain = "corp.example" }.Validate(new TestContext(new TestNetwork("corp.example")), null, null));
			Assert.Equal(ValidationResult.NotPassed, new DomainRestriction { Domain = "corp.example" }.Validate(new TestContext(new TestNetwork("other.example")), null, null));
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

		private sealed class TestEnvironment : IEnvironmentInformation
		{
			public string ApplicationName { get { return "test"; } }
			public int InstanceCount { get; set; } = 1;
			public DateTime StartupTime { get; } = DateTime.Now;
			public bool IsVirtualEnvironment { get; set; }

			public string GetLicenseUsageMode(ILicenseContext context)
			{
				return "Runtime";
			}
		}

		/// <summary>
		/// A context that serves the given service and the library's own for the others.
		/// </summary>
		private sealed class TestContext : ILicenseContext
		{
			private readonly object service;

			public TestContext(object service)
			{
				this.service = service;
			}

			public string ContextName
			{
				get { return "test"; }
			}

			public object GetService(Type serviceType)
			{
				return serviceType.IsInstanceOfType(service) ? service : LicenseServices.Current.LicenseContext.GetService(serviceType);
			}
		}
	}
}
