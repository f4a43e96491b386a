using Torsavex.Licensing;

internal sealed partial class EnvironmentInformation
{
	/// <summary>When this process started using the library.</summary>
	public System.DateTime StartupTime
	{
		get
		{
			return StartTimeProvider.StartTime;
		}
	}

	/// <summary>How the license is used here: on a virtual machine or natively.</summary>
	public string GetLicenseUsageMode(ILicenseContext context)
	{
		return this.IsVirtualEnvironment ? "Virtual" : "Native";
	}
}
