namespace Torsavex.Licensing
{
    using System;

    /// <summary>
    /// Defines a license restriction upon a beta build.
    /// </summary>
    public class BetaRestriction : Restriction
    {
        String buildType;
        String recentChanges;
        /// <summary>
        /// Gets the name of the restriction.
        /// </summary>
        /// <value>The name.</value>
        public override String Name
        {
            get { return typeof(BetaRestriction).Name; }
        }

        /// <summary>
        /// Gets the type of the Beta build.
        /// </summary>
        /// <value>The build type.</value>
        public String BuildType
        {
            get { return buildType; }
            set { buildType = value; }
        }

        /// <summary>
        /// Gets the recent changes.
        /// </summary>
        /// <value>The recent changes.</value>
        public String RecentChanges
        {
            get { return recentChanges; }
            set { recentChanges = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BetaRestriction"/> class.
        /// </summary>
        public BetaRestriction()
        {
            // Both fields start empty rather than null, so readers get a string until a caller
            // assigns null. This class has no Validate override, so its check is whatever the base
            // Restriction does.
            buildType = string.Empty;
            recentChanges = string.Empty;
        }
    }
}
