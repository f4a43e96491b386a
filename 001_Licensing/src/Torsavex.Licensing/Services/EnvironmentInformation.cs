using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Torsavex.Licensing;

/// <summary>
/// The running application: its name, how many instances run, when it started, and whether it runs
/// in a virtual machine or container.
/// </summary>
internal sealed class EnvironmentInformation : IEnvironmentInformation
{
	public string ApplicationName
	{
		get
		{
			Assembly entry = Assembly.GetEntryAssembly();
			return entry != null ? entry.GetName().Name : Process.GetCurrentProcess().ProcessName;
		}
	}

	public int InstanceCount
	{
		get { return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length; }
	}

	public DateTime StartupTime
	{
		get { return Process.GetCurrentProcess().StartTime; }
	}

	public bool IsVirtualEnvironment
	{
		get
		{
			return File.Exists("/.dockerenv") || File.Exists("/run/.containerenv") || Directory.Exists("/sys/hypervisor")
				|| (File.Exists("/proc/cpuinfo") && File.ReadAllText("/proc/cpuinfo").Contains(" hypervisor"));
		}
	}

	/// <summary>
	/// Gets "Runtime", or "Designtime" inside a designer.
	/// </summary>
	public string GetLicenseUsageMode(ILicenseContext context)
	{
		return LicenseManager.UsageMode == LicenseUsageMode.Designtime ? StringDecoder.Decode("", 62477) : StringDecoder.Decode("", 63437);
	}
}
