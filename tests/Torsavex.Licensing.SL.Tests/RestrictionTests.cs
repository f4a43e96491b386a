using System;
using System.Linq;
using System.Threading;
using System.Windows.Messaging;
using Xunit;

namespace Torsavex.Licensing.SL.Tests
{
    public class RestrictionTests
    {
        [Fact]
        public void TrialRestrictionCountsRunsFromOneRunToTheNext()
        {
            string xml = Licenses.Sign(Licenses.New(new TrialRestriction { RunCount = 2 }));

            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(xml));
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(xml));
            Assert.Equal(LicenseStatus.RestrictionExpired, Licenses.StatusOf(xml));
        }

        [Fact]
        public void TrialRestrictionEndsAfterItsDaysAndItsRunTime()
        {
            var license = new XmlLicenseManager().Validate(Licenses.Sign(Licenses.New(new TrialRestriction { ExpireDays = 30, RunTime = TimeSpan.FromHours(1) })));
            var trial = (TrialRestriction)license.Restrictions.Single();
            Assert.InRange(trial.TimeLeft.Value, TimeSpan.FromMinutes(50), TimeSpan.FromHours(1));

            Assert.Equal(LicenseStatus.RestrictionExpired, Licenses.StatusOf(new TrialRestriction { ExpireDays = 0 }));
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(new TrialRestriction { RunTime = TimeSpan.FromTicks(1) }));
        }

        [Fact]
        public void UsageRecordsKeepTheirFileNameFromOneRunToTheNext()
        {
            Assert.Equal(new Guid("59897d92-3d26-aa02-8dec-b10bb016fa4d"), StringHelpers.ToGuid("Torsavex.Licensing.SL.TestsTrialRestrictionL-1"));
        }

        [Fact]
        public void TrialRestrictionCountsTheRunningInstances()
        {
            int instances = InstanceCoordinator.InstanceCount;
            string xml = Licenses.Sign(Licenses.New(new TrialRestriction { RunInstances = instances }));
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(xml));

            // another instance starts: it announces itself to the first one
            Assert.Equal((instances + 1).ToString(), Send("Change"));
            Assert.Equal(instances + 1, InstanceCoordinator.InstanceCount);
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(xml));
            // and reports the count it knows every few seconds
            Assert.Equal((instances + 5).ToString(), Send("Contact:" + (instances + 5)));
            Assert.Equal(instances + 5, InstanceCoordinator.InstanceCount);
        }

        [Fact]
        public void UsageRestrictionChecksTheUsageMode()
        {
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(new UsageRestriction { Usage = "Native", CanRunInVirtualEnvironment = false }));
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(new UsageRestriction { Usage = "Virtual" }));
        }

        [Fact]
        public void DomainRestrictionChecksTheDomainTheApplicationCameFrom()
        {
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(new DomainRestriction { Domain = Environment.MachineName }));
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(new DomainRestriction { Domain = "example.com" }));
        }

        [Fact]
        public void HardwareRestrictionAcceptsTheKeyOfThisMachineOnly()
        {
            var system = (ISystemInformation)LicenseServices.Current.LicenseContext.GetService(typeof(ISystemInformation));
            var components = HardwareComponents.SystemName;
            string key = LicenseKeyCodec.GroupKey(LicenseKeyCodec.FormatKey((int)components, LicenseKeyCodec.CollectHardwareFingerprint(system, components)), 5);
            string other = LicenseKeyCodec.FormatKey((int)components, LicenseKeyCodec.ConvertSegmentsToBytes(new[] { "other-machine" }));

            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(new HardwareRestriction { HardwareKey = key }));
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(new HardwareRestriction { HardwareKey = other }));
        }

        [Fact]
        public void BetaAndCustomRestrictionsAreCreatedByName()
        {
            string xml = Licenses.Sign(Licenses.New(new BetaRestriction { BuildType = "nightly" }, new SeatRestriction()));
            Assert.Equal(LicenseStatus.Valid, Licenses.StatusOf(xml));

            var manager = new XmlLicenseManager();
            manager.CreateCustomRestriction += (sender, e) => e.Restriction = e.RestrictionName == "SeatRestriction" ? new SeatRestriction() : null;
            Assert.Equal(LicenseStatus.RestrictionNotPassed, Licenses.StatusOf(xml, manager));
        }

        [Fact]
        public void RestrictionExpiresOnItsDate()
        {
            var context = LicenseServices.Current.LicenseContext;
            var restriction = new BetaRestriction { Id = Guid.NewGuid().ToString(), ExpireDate = DateTime.Now.AddSeconds(1) };
            Assert.Equal(ValidationResult.Valid, restriction.Validate(context, null, null));

            // a later run, after the date: the first run was before it
            Thread.Sleep(1500);
            Assert.Equal(ValidationResult.Expired, restriction.Validate(context, null, null));
        }

        private static string Send(string message)
        {
            string response = null;
            using (var done = new ManualResetEventSlim())
            {
                var sender = new LocalMessageSender(InstanceCoordinator.ApplicationName, LocalMessageSender.Global);
                sender.SendCompleted += (s, e) => { response = e.Response; done.Set(); };
                sender.SendAsync(message);
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            return response;
        }

        private sealed class SeatRestriction : Restriction
        {
            public override string Name
            {
                get { return "SeatRestriction"; }
            }

            public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
            {
                return ValidationResult.NotPassed;
            }
        }
    }
}
