#region Using Directives


using Torsavex.Licensing.Properties;

#endregion

namespace Torsavex.Licensing
{
	/// <summary>
	/// Represents a restriction that marks a license as a beta license.
	/// </summary>
	public class BetaRestriction : Restriction
	{

		#region Default Constructors

		/// <summary>
		/// Initializes a new instance of the BetaRestriction class.
		/// </summary>
		public BetaRestriction()
		{
			this.m_buildType	  = string.Empty;
			this.m_recentChanges  = string.Empty;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the name of the restriction.
		/// </summary>
		public override string Name
		{
			get	{ return Resources.BetaRestrictionName; }
		}

		private string m_buildType;
		/// <summary>
		/// Gets or sets either the type of build or a message.
		/// </summary>
		public string BuildType
		{
			get { return m_buildType; }
			set { m_buildType = value;	}
		}

		private string m_recentChanges;
		/// <summary>
		/// A message the default dialog should show to make the beta recipient aware of recent changes.
		/// </summary>
		public string RecentChanges
		{
			get { return m_recentChanges; }
			set { m_recentChanges = value; }
		}
		#endregion

	}

}
