#region Using Directives

using System;
using System.IO;

using Torsavex.Licensing.Properties;
#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a restriction that restricts the usage of the license to a specified number of days since its first use.
	/// </summary>
	public class TrialRestriction : Restriction
	{
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the TrialRestriction class.
		/// </summary>
		public TrialRestriction()
		{
			this.m_terms			= string.Empty;
		}

		#endregion

		#region Protected Properties

		/// <summary>
		/// Gets the name of the constraint.
		/// </summary>
		public override string Name
		{
			get { return Resources.TrialRestrictionName; }
		}

		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if(context == null)
				throw new ArgumentNullException("context");

			IEnvironmentInformation environmentInformation
				= (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

			if(this.m_expireDays.HasValue
				|| this.m_runCount.HasValue)
			{
				string tag
					= environmentInformation.ApplicationName + this.Name + this.Id;

				try
				{
					TrialStore storage = new TrialStore(tag);

					if(storage.IsCorrupted
						|| storage.IsClockTampered)
					{
						return ValidationResult.Expired;
					}

					DateTime firstRunTime = storage.FirstRunTime;

					if(this.m_expireDays.HasValue)
					{
						DateTime expireDays
							= firstRunTime.AddDays(this.m_expireDays.Value);
						DateTime now
							= DateTime.Now;
						if(now > expireDays)
							return ValidationResult.Expired;

						this.m_timeLeft
							= new TimeSpan?(expireDays - now);
					}

					if(this.m_runCount.HasValue
						&& storage.LaunchCount > this.m_runCount.Value)
					{
						return ValidationResult.Expired;
					}
				}
				catch(IOException)
				{
					return ValidationResult.NotPassed;
				}
			}

			if(this.m_runInstances.HasValue
				&& environmentInformation.InstanceCount > this.m_runInstances.Value)
			{
				return ValidationResult.NotPassed;
			}

			// Were the runtime limits set?
			if(this.m_runTime.HasValue)
			{
				// Yes the runtime limits were set.
				// So get the run time.
				TimeSpan runTime
					= DateTime.Now - LicenseDates.ProgramStart;

				// Has the runtime exceeded our limit?
				if(runTime > this.m_runTime.Value)
					return ValidationResult.NotPassed;

				// The runtime has not exceeded our limit
				// So store our time left and continue.
				m_timeLeft
					= new TimeSpan?(this.m_runTime.Value - runTime);
			}

			return base.Validate(context, type, instance);
		} 

		#endregion

		#region Public Properties

		private string m_terms;
		/// <summary>
		///  Gets or sets the legal terms for the trial.
		/// </summary>
		public string Terms
		{
			get { return m_terms; }
			set { m_terms = value; }
		}

		private int? m_expireDays;
		/// <summary>
		/// Gets or sets the number of days after the first run at which the license will expire.
		/// </summary>
		public int? ExpireDays
		{
			get { return m_expireDays; }
			set { m_expireDays = value; }
		}


		private int? m_runInstances;
		/// <summary>
		/// Gets or sets the maximum number of programs that may run at one time using the same license.
		/// </summary>
		public int? RunInstances
		{
			get { return m_runInstances; }
			set { m_runInstances = value; }
		}

		private int? m_runCount;
		/// <summary>
		/// Gets or sets the maximum number of times an application that uses a licensed component can run.
		/// </summary>
		public int? RunCount
		{
			get { return m_runCount; }
			set { m_runCount = value; }
		}

		private TimeSpan? m_runTime;
		/// <summary>
		/// Gets or sets the maximum amount of time that a program using the licensed component may run.
		/// </summary>
		public TimeSpan? RunTime
		{
			get { return m_runTime; }
			set { m_runTime = value; }
		}

		private TimeSpan? m_timeLeft;
		/// <summary>
		/// Gets the remaining time of the license's time trial.
		/// </summary>
		public TimeSpan? TimeLeft
		{
			get { return m_timeLeft; }
		}

		#endregion
	}
}
