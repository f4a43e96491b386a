using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The event arguments that identify a custom restriction by name and carry the
	/// restriction created for it.
	/// </summary>
	public class CreateCustomRestrictionEventArgs : EventArgs
	{
		private string restrictionName;
		private Restriction restriction;

		/// <summary>
		/// Gets the restriction name.
		/// </summary>
		public string RestrictionName
		{
			get { return restrictionName; }
		}
		
		/// <summary>
		/// Gets or sets the restriction.
		/// </summary>
		public Restriction Restriction
		{
			get { return restriction; }
			set { restriction = value; }
		}

		/// <summary>
		/// Initializes a new instance of the CreateCustomRestrictionEventArgs class.
		/// </summary>
		/// <param name="restrictionName">The parsed name of the custom restriction</param>
		public CreateCustomRestrictionEventArgs(string restrictionName)
		{
			if (restrictionName == null) { throw new ArgumentNullException("restrictionName"); }

			this.restrictionName = restrictionName;
		}
	}
}
