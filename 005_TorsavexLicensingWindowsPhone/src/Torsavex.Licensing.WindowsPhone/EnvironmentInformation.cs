/*
 * Answers environment queries with fixed values through one shared object: never virtual, an empty
 * application name and zero running instances.
 */
using Torsavex.Licensing;

internal sealed partial class EnvironmentInformation : IEnvironmentInformation
{
	public static readonly EnvironmentInformation Instance;

	static EnvironmentInformation()
	{
		EnvironmentInformation.Instance = new EnvironmentInformation();
		return;
	}
	public EnvironmentInformation()
	{
		return;
	}

	public bool IsVirtualEnvironment
	{
		get
		{
			return false;
		}
	}
	public string ApplicationName
	{
		get
		{
			return "";
		}
	}
	public int InstanceCount
	{
		get
		{
			return 0;
		}
	}
}
