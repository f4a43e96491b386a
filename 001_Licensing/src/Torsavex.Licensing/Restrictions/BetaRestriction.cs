namespace Torsavex.Licensing
{
	/// <summary>
	/// Enables you checking the build type of the product using a license.
	/// </summary>
	public class BetaRestriction : Restriction
	{
		private string m_buildType;
		private string m_recentChanges;

		/// <summary>
		/// Restriction name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "BetaRestriction";
			}
		}

		/// <summary>
		/// The current build type.
		/// </summary>
		public string BuildType { get { return this.m_buildType; } set { this.m_buildType = value; } }

		/// <summary>
		/// The recent changes of the product.
		/// </summary>
		public string RecentChanges { get { return this.m_recentChanges; } set { this.m_recentChanges = value; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="BetaRestriction"/> class.
		/// </summary>
		public BetaRestriction()
		{
			this.m_buildType = string.Empty;
			this.m_recentChanges = string.Empty;
		}
	}
}
