namespace Torsavex.Licensing
{
    using System;
    using System.IO;

    /// <summary>
    /// Defines a license restriction upon a trial license.
    /// </summary>
    public class TrialRestriction : Restriction
    {
        String terms;
        int? expireDays;
        int? runInstances;
        int? runTimes;
        TimeSpan? runTime;
        TimeSpan? timeLeft;


        /// <summary>
        /// Gets the name of the restriction.
        /// </summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return typeof(TrialRestriction).Name; }
        }

        /// <summary>
        /// Gets the expire days.
        /// </summary>
        /// <value>The expire days.</value>
        public int? ExpireDays
        {
            get { return expireDays; }
            set { expireDays = value; }
        }

        /// <summary>
        /// Gets the run instances.
        /// </summary>
        /// <value>The run instances.</value>
        public int? RunInstances
        {
            get { return runInstances; }
            set { runInstances = value; }
        }

        /// <summary>
        /// Gets the run times.
        /// </summary>
        /// <value>The run times.</value>
        public int? RunCount
        {
            get { return runTimes; }
            set { runTimes = value; }
        }

        /// <summary>
        /// Gets the run time.
        /// </summary>
        /// <value>The run time.</value>
        public TimeSpan? RunTime
        {
            get { return runTime; }
            set { runTime = value; }
        }

        /// <summary>
        /// Gets the legal terms of this instance.
        /// </summary>
        /// <value>The terms.</value>
        public String Terms
        {
            get { return terms; }
            set { terms = value; }
        }

        /// <summary>
        /// Gets the time left.
        /// </summary>
        /// <value>The time left.</value>
        public TimeSpan? TimeLeft
        {
            get { return timeLeft; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrialRestriction"/> class.
        /// </summary>
        public TrialRestriction()
        {
            terms = string.Empty;
        }

        /// <summary>
        /// Validates based on the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public override ValidationResult Validate(ILicenseContext context, Type type, Object instance)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            IEnvironmentInformation environment = (IEnvironmentInformation)context.GetService(typeof(IEnvironmentInformation));

            // Skip if there is nothing to check
            if (runTimes != null || expireDays != null)
            {
                String temp = environment.ApplicationName + this.Name + this.Id;

                try
                {
                    UsageTracker time = new UsageTracker(temp);
                    if (time.IsTampered || time.IsExpired)
                    {
                        return ValidationResult.Expired;
                    }

                    var firstUsage = time.InstallTime;

                    if (expireDays != null)
                    {
                        var timeExpire = firstUsage.AddDays(expireDays.Value);
                        var timeNow = DateTime.Now;

                        if (timeNow > timeExpire)
                        {
                            return ValidationResult.Expired;
                        }

                        timeLeft = timeExpire - timeNow;
                    }

                    if (runTimes != null && time.TrialUsageCount > runTimes.Value)
                    {
                        return ValidationResult.Expired;
                    }
                }
                catch (IOException)
                {
                    return ValidationResult.Expired;
                }
            }

            if (runInstances != null && environment.InstanceCount > runInstances.Value)
            {
                return ValidationResult.NotPassed;
            }

            if (runTime != null)
            {
                var runningTime = DateTime.Now - InstanceCoordinator.LastUpdateTime;
                if (runningTime > runTime.Value)
                {
                    return ValidationResult.NotPassed;
                }

                timeLeft = runTime.Value - runningTime;
            }

            return base.Validate(context, type, instance);
        }
    }
}
