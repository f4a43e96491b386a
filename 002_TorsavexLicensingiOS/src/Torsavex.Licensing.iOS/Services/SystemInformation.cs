using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Torsavex.Licensing;

/// <summary>
/// The hardware of this machine, read from the operating system (/proc, /sys and the network interfaces).
/// A component the system does not tell gives an empty value.
/// </summary>
internal sealed class SystemInformation : ISystemInformation
{
	public static readonly SystemInformation Instance = new SystemInformation();

	private static readonly string[] ProcessorKeys = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };

	public string ProcessorId
	{
		get
		{
			var values = new List<string>();
			foreach (string line in ReadText("/proc/cpuinfo").Split('\n'))
			{
				if (line.Trim().Length == 0 && values.Count > 0)
					break;

				int colon = line.IndexOf(':');
				if (colon > 0 && ProcessorKeys.Contains(line.Substring(0, colon).Trim()))
					values.Add(line.Substring(colon + 1).Trim());
			}
			return values.Count > 0 ? string.Join("-", values) : RuntimeInformation.ProcessArchitecture.ToString();
		}
	}

	public string[] EthernetCards
	{
		get
		{
			return NetworkInterface.GetAllNetworkInterfaces()
				.Where(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				.Select(x => x.GetPhysicalAddress().ToString())
				.Where(x => x.Length == 12 && x != "000000000000")
				.Distinct()
				.OrderBy(x => x, StringComparer.Ordinal)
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
				.Select(x => ReadText(Path.Combine(x, "serial")).Length > 0 ? ReadText(Path.Combine(x, "serial")) : ReadText(Path.Combine(x, "device", "serial")))
				.Where(x => x.Length > 0)
				.OrderBy(x => x, StringComparer.Ordinal)
				.ToArray();
		}
	}

	public string MotherboardSerialNumber
	{
		get { return ReadText("/sys/class/dmi/id/board_serial"); }
	}

	public string BiosSerialNumber
	{
		get { return ReadText("/sys/class/dmi/id/product_serial"); }
	}

	public string SystemName
	{
		get { return Environment.MachineName; }
	}

	private static string ReadText(string path)
	{
		try
		{
			return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
		}
		catch (IOException)
		{
			return string.Empty;
		}
		catch (UnauthorizedAccessException)
		{
			return string.Empty;
		}
	}
}
