using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Torsavex.Licensing;

/// <summary>
/// The running application: its name, how many copies of it run, when it started, whether it runs
/// under a hypervisor and whether it runs at design time.
/// </summary>
internal sealed class EnvironmentInformation : IEnvironmentInformation
{
	public static readonly EnvironmentInformation Instance = new EnvironmentInformation();

	public string ApplicationName
	{
		get
		{
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null)
				return entry.GetName().Name;

			using (Process process = Process.GetCurrentProcess())
				return process.ProcessName;
		}
	}

	public int InstanceCount
	{
		get
		{
			using (Process process = Process.GetCurrentProcess())
			{
				Process[] processes = Process.GetProcessesByName(process.ProcessName);
				foreach (Process other in processes)
					other.Dispose();
				return Math.Max(1, processes.Length);
			}
		}
	}

	public DateTime StartupTime
	{
		get { return LicenseDates.ProgramStart; }
	}

	public bool IsVirtualEnvironment
	{
		get
		{
			// The CPU reports the "hypervisor" flag when the machine is a guest of a hypervisor.
			return File.Exists("/proc/cpuinfo") && File.ReadAllText("/proc/cpuinfo").Contains(" hypervisor");
		}
	}

	public string GetLicenseUsageMode(ILicenseContext context)
	{
		return LicenseManager.UsageMode == LicenseUsageMode.Designtime ? LiteralDecoder.DecodeLiteral("", 62839) : LiteralDecoder.DecodeLiteral("", 60514);
	}
}
