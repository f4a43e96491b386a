/*
 * Beta-build restriction holding a build type and change notes, both starting empty; it adds no
 * check, so validation is only the inherited expiry test.
 */
namespace Torsavex.Licensing
{
	public class BetaRestriction : Restriction
	{
		private string _buildType;
		private string _recentChanges;

		public BetaRestriction()
		{
			_buildType = string.Empty;
			_recentChanges = string.Empty;
		}

		public override string Name
		{
			get { return "BetaRestriction"; }
		}

		public string BuildType
		{
			get { return _buildType; }
			set { _buildType = value; }
		}

		public string RecentChanges
		{
			get { return _recentChanges; }
			set { _recentChanges = value; }
		}
	}
}
