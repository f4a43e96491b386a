using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// A trial: days from the first run, a number of runs, running instances and a running time.
	/// </summary>
	public class TrialRestriction : Restriction
	{
		private string terms;
		private int? expireDays;
		private int? runInstances;
		private int? runCount;
		private TimeSpan? runTime;
		private TimeSpan? timeLeft;

		public TrialRestriction()
		{
			terms = string.Empty;
		}

		public override string Name
		{
			get { return "TrialRestriction"; }
		}

		public int? ExpireDays
		{
			get { return expireDays; }
			set { expireDays = value; }
		}

		public int? RunInstances
		{
			get { return runInstances; }
			set { runInstances = value; }
		}

		public int? RunCount
		{
			get { return runCount; }
			set { runCount = value; }
		}

		public TimeSpan? RunTime
		{
			get { return runTime; }
			set { runTime = value; }
		}

		public string Terms
		{
			get { return terms; }
			set { terms = value; }
		}

		public TimeSpan? TimeLeft
		{
			get { return timeLeft; }
		}

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			var environment = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

			if (expireDays != null || runCount != null)
			{
				var cache = new FileExpiryCache(environment.ApplicationName + Name + Id);
				if (cache.Failed || cache.Backdated)
					return ValidationResult.Expired;

				if (expireDays != null)
				{
					var expire = cache.WrittenAt.AddDays(expireDays.Value);
					var now = DateTime.Now;
					if (now > expire)
						return ValidationResult.Expired;
					timeLeft = expire - now;
				}

				if (runCount != null && cache.Count > runCount.Value)
					return ValidationResult.Expired;
			}

			if (runInstances != null && environment.InstanceCount > runInstances.Value)
				return ValidationResult.NotPassed;

			if (runTime != null)
			{
				var usage = DateTime.Now - environment.StartupTime;
				if (usage > runTime.Value)
					return ValidationResult.NotPassed;
				timeLeft = runTime.Value - usage;
			}

			return base.Validate(context, type, instance);
		}
	}
}
