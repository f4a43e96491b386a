using System;

namespace Torsavex.Licensing {
    /// <summary>
    /// Provides capability to restrict the usage of a license by
    /// limiting the number of application instances that can be run
    /// and the number of days that the license is available.
    /// </summary>
    public class TrialRestriction : Restriction {
        private string terms;
        private int? expireDays;
        private int? runInstances;
        private int? runCount;
        private TimeSpan? runTime;
        private TimeSpan? timeLeft;

        /// <summary>
        /// Gets the human-readable name of the restriction.
        /// </summary>
        /// <returns>The name of the restriction.</returns>
        public override string Name {
            get { return "TrialRestriction"; }
        }

        /// <summary>
        /// Gets or sets the number of days the license will be available.
        /// </summary>
        public int? ExpireDays {
            get { return expireDays; }
            set { expireDays = value; }
        }

        /// <summary>
        /// Gets or sets the number of allowed application instances.
        /// </summary>
        public int? RunInstances {
            get { return runInstances; }
            set { runInstances = value; }
        }

        /// <summary>
        /// Gets or sets the number of runs allowed.
        /// </summary>
        public int? RunCount {
            get { return runCount; }
            set { runCount = value; }
        }

        /// <summary>
        /// Gets or sets the usage time period allowed.
        /// </summary>
        public TimeSpan? RunTime {
            get { return runTime; }
            set { runTime = value; }
        }

        /// <summary>
        /// Gets or sets the EULA (end user license agreement).
        /// </summary>
        public string Terms {
            get { return terms; }
            set { terms = value; }
        }

        /// <summary>
        /// Gets the time that is left for usage of the license.  Returns null when unlimited.
        /// </summary>
        public TimeSpan? TimeLeft {
            get { return timeLeft; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrialRestriction"/> class.
        /// </summary>
        public TrialRestriction() {
            terms = String.Empty;
        }

        /// <summary>
        /// Runs a validation with the restriction.
        /// </summary>
        /// <param name="context">Context of the license</param>
        /// <param name="type">The type to validate with the license.</param>
        /// <param name="instance">Instance of the type to validate with the license.</param>
        /// <returns>Interger value indicating whether the validation has succeeded or not.</returns>
        public override Torsavex.Licensing.ValidationResult Validate(ILicenseContext context, Type type, object instance) {
            if (context == null)
                throw new ArgumentNullException("context");

            var environment = (IEnvironmentInformation) context.GetService(typeof(IEnvironmentInformation));

            if (runCount != null || expireDays != null) {
                var storeName = environment.ApplicationName + Name + Id;

                try {
                    var fs = new TrialState(storeName);
                    if (fs.HasError || fs.IsRolledBack)
                        return ValidationResult.Expired;

                    var licenseCreation = fs.LastRunTime;
                    var today = DateTime.Now;
                    if (expireDays != null) {
                        var expire = licenseCreation.AddDays(expireDays.Value);
                        if (today > expire)
                            return ValidationResult.Expired;
                        timeLeft = expire - today;
                    }
                    if (runCount != null && fs.RunCount > runCount.Value) {
                        return ValidationResult.Expired;
                    }
                } catch (System.IO.IOException) {

                }
            }

            if (runInstances != null && environment.InstanceCount > runInstances.Value) {
                return ValidationResult.NotPassed;
            }
            if (runTime != null) {
                var usage = DateTime.Now - StartupClock.StartTime;

                if (usage > runTime.Value) return ValidationResult.NotPassed;

                timeLeft = (runTime.Value - usage);
            }
            return base.Validate(context, type, instance);
        }


    }
}
