using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The running application and its environment.
	/// </summary>
	public interface IEnvironmentInformation
	{
		string ApplicationName { get; }
		int InstanceCount { get; }
		DateTime StartupTime { get; }
		bool IsVirtualEnvironment { get; }
		string GetLicenseUsageMode(ILicenseContext context);
	}
}
