using System;

namespace Torsavex.Licensing {
    /// <summary>
    /// Use this event args to create a restriction.
    /// </summary>
    public class CreateCustomRestrictionEventArgs : EventArgs {
        private string restrictionName;
        /// <summary>
        /// Stays null until a handler sets it, and null remains a valid value afterwards.
        /// </summary>
        private Restriction restriction;

        /// <summary>
        /// gets the name of the restriction to create.
        /// </summary>
        public string RestrictionName {
            get { return restrictionName; }
        }

        /// <summary>
        /// sets or gets the restriction you want to use. This value may be null.
        /// </summary>
        public Restriction Restriction {
            get { return restriction; }
            set { restriction = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CreateCustomRestrictionEventArgs"/>.
        /// </summary>
        /// <param name="restrictionName">name of the restriction.</param>
        public CreateCustomRestrictionEventArgs(string restrictionName) {
            // Rejecting null here means RestrictionName is never null for handlers.
            if (restrictionName == null)
                throw new ArgumentNullException("restrictionName");
            this.restrictionName = restrictionName;
        }
    }
}
