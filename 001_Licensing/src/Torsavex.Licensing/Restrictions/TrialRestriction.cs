using System;
using System.IO;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Enables you using trial programs. This restriction supports days/run-times/run-instances/run-counts restriction.
	/// </summary>
	public class TrialRestriction : Restriction
	{
		private string m_terms;

		private int? m_expireDays;
		private int? m_runInstances;
		private int? m_runCounts;
		private TimeSpan? m_runTime;

		private TimeSpan? m_timeLeft;

		/// <summary>
		/// Restriction name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "TrialRestriction";
			}
		}

		/// <summary>
		/// The available days of trial period.
		/// </summary>
		public int? ExpireDays
		{
			get
			{
				return this.m_expireDays;
			}
			set
			{
				this.m_expireDays = value;
			}
		}

		/// <summary>
		/// The maximum number of run instances possible.
		/// </summary>
		/// <value>The number of run instances.</value>
		public int? RunInstances
		{
			get
			{
				return this.m_runInstances;
			}
			set
			{
				this.m_runInstances = value;
			}
		}

		/// <summary>
		/// The maximum ran times that you can run this software in trial period.
		/// </summary>
		public int? RunCount
		{
			get
			{
				return this.m_runCounts;
			}
			set
			{
				this.m_runCounts = value;
			}
		}

		/// <summary>
		/// The total available time of usage software in trial period.
		/// </summary>
		public TimeSpan? RunTime
		{
			get
			{
				return this.m_runTime;
			}
			set
			{
				this.m_runTime = value;
			}
		}

		/// <summary>
		/// Trial terms.
		/// </summary>
		public string Terms { get { return this.m_terms; } set { this.m_terms = value; } }

		/// <summary>
		/// If the <see cref="ExpireDays"/> is not null, the time left until expire time.
		/// </summary>
		public TimeSpan? TimeLeft
		{
			get
			{
				return this.m_timeLeft;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrialRestriction"/> class.
		/// </summary>
		public TrialRestriction()
		{
			this.m_terms = string.Empty;
		}
		
		/// <summary>
		/// Validates the license context with specified license cotext.
		/// </summary>
		/// <param name="context">The context that uses this restriction.</param>
		/// <param name="type">The type that uses this.</param>
		/// <param name="instance">The instance that uses this.</param>
		/// <returns>The validation result.</returns>
		public override ValidationResult Validate(ILicenseContext context, Type type, object instance)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			IEnvironmentInformation info = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

			if (this.m_expireDays != null || this.m_runCounts != null)
			{
				string path = info.ApplicationName + this.Name + this.Id;

				try
				{
					EncryptedTrialState provider = new EncryptedTrialState(path);

					if (provider.IsExpired)
					{
						return ValidationResult.Expired;
					}

					if (this.m_expireDays != null)
					{
						var first = provider.LastCheck < provider.LastOnlineCheck ? provider.LastCheck : provider.LastOnlineCheck;

						var exp = first.AddDays(this.m_expireDays.Value);

						var now = DateTime.Now;

						if (now > exp)
						{
                            return ValidationResult.Expired;
						}

						this.m_timeLeft = exp - now;
					}

					if (this.m_runCounts != null)
					{
						if (provider.LaunchCount > this.m_runCounts.Value)
						{
                            return ValidationResult.Expired;
						}
					}
				}
				catch (IOException)
				{

				}

			}

			//Check run instances
			if (this.m_runInstances != null)
			{
				if (info.InstanceCount > this.m_runInstances.Value)
				{
					return Licensing.ValidationResult.NotPassed;
				}
			}

			if (this.m_runTime != null)
			{
				var time = DateTime.Now - info.StartupTime;

				if (time <= this.m_runTime.Value)
				{
					//See TimeLeft
					this.m_timeLeft = this.m_runTime.Value - time;
				}
				else
				{
					//The software past the trial usage time.
                    return Licensing.ValidationResult.Expired;
				}

			}

			return base.Validate(context, type, instance);
		}
	}
}
