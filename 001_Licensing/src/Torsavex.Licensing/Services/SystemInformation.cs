/*
 * Builds machine identifiers from Linux proc and sys files and from the network interfaces. Every
 * property reads again on each get and caches nothing. The list properties sort their values
 * ordinally, so the result does not depend on enumeration order. A missing file or an unreadable
 * value yields an empty result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Torsavex.Licensing;

/// <summary>
/// The hardware of this machine, read from the operating system (the Linux /proc and /sys trees);
/// a value the system does not show is empty.
/// </summary>
internal sealed class SystemInformation : ISystemInformation
{
	/// <summary>
	/// Holds cpuinfo field names from both the x86-style and ARM-style layouts; whichever ones are
	/// present are kept in file order.
	/// </summary>
	private static readonly string[] ProcessorKeys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };

	public string ProcessorId
	{
		get
		{
			if (!File.Exists("/proc/cpuinfo"))
				return string.Empty;

			var values = new List<string>();
			// TakeWhile stops at the first blank line, so only the first processor block counts;
			// for example, "cpu family : 6" and "model : 158" give "6-158".
			foreach (string line in File.ReadLines("/proc/cpuinfo").TakeWhile(l => l.Trim().Length > 0))
			{
				// Requiring exactly two parts drops any line whose value itself contains a colon.
				string[] pair = line.Split(':');
				if (pair.Length == 2 && ProcessorKeys.Contains(pair[0].Trim()))
					values.Add(pair[1].Trim());
			}
			return string.Join("-", values);
		}
	}

	public string[] EthernetCards
	{
		get
		{
			return NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet || n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
				.Select(n => n.GetPhysicalAddress().ToString())
				.Where(a => a.Length > 0 && a.Any(c => c != '0'))
				.OrderBy(a => a, StringComparer.Ordinal)
				.ToArray();
		}
	}

	public string[] DiskSerialNumbers
	{
		get
		{
			if (!Directory.Exists("/sys/block"))
				return new string[0];

			return Directory.GetDirectories("/sys/block")
				.Select(d => ReadValue(Path.Combine(d, "serial")).Length > 0 ? ReadValue(Path.Combine(d, "serial")) : ReadValue(Path.Combine(d, "device", "serial")))
				.Where(s => s.Length > 0)
				.OrderBy(s => s, StringComparer.Ordinal)
				.ToArray();
		}
	}

	public string MotherboardSerialNumber
	{
		get { return ReadValue("/sys/class/dmi/id/board_serial"); }
	}

	public string BiosSerialNumber
	{
		get { return ReadValue("/sys/class/dmi/id/product_serial"); }
	}

	public string SystemName
	{
		get { return Environment.MachineName; }
	}

	/// <summary>
	/// Returns trimmed file content, or empty when the file is missing or an access or IO error
	/// occurs; any other exception propagates.
	/// </summary>
	private static string ReadValue(string path)
	{
		try
		{
			return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
		}
		catch (UnauthorizedAccessException)
		{
			return string.Empty;
		}
		catch (IOException)
		{
			return string.Empty;
		}
	}
}
