using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Provides data for the <see cref="LicenseValidator.CreateCustomRestriction"/> event.
	/// </summary>
	public class CreateCustomRestrictionEventArgs : EventArgs
	{
		string _restrictionName;
		
		Restriction _restriction;
		
		/// <summary>
		/// Gets the name of the restriction to be created.
		/// </summary>
		public string RestrictionName
		{
			get { return _restrictionName; }
		}
		
		/// <summary>
		/// Gets or sets the restriction that has been created.
		/// </summary>
		public Restriction Restriction
		{
			get { return _restriction; }
			set { _restriction = value; }
		}
		
		/// <summary>
		/// Creates a new <see cref="CreateCustomRestrictionEventArgs"/> instance.
		/// </summary>
		/// <param name="restrictionName">The name of the restriction to create.</param>
		public CreateCustomRestrictionEventArgs(string restrictionName)
		{
			if (restrictionName == null)
				throw new ArgumentNullException("restrictionName");
			
			_restrictionName = restrictionName;
		}
	}
}
