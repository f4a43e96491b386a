using System;
using System.Linq;
using System.Net.NetworkInformation;
using Torsavex.Licensing;

/// <summary>
/// The hardware of this machine as far as the runtime tells it: the machine name and the addresses of its network
/// cards. Processor, disk, motherboard and BIOS serials are not available to this part, so they are empty and
/// hardware keys that name them cannot be checked here.
/// </summary>
internal sealed class SystemInformation : ISystemInformation
{
    public static readonly ISystemInformation Instance;

    static SystemInformation()
    {
        Instance = new SystemInformation();
    }

    public string ProcessorId
    {
        get
        {
            return (string.Empty);
        }
    }

    public string[] EthernetCards
    {
        get
        {
            return (NetworkInterface.GetAllNetworkInterfaces()
                .Where(card => card.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(card => card.GetPhysicalAddress().ToString())
                .Where(address => address.Length > 0 && address.Trim('0').Length > 0)
                .OrderBy(address => address, StringComparer.Ordinal)
                .ToArray());
        }
    }

    public string[] DiskSerialNumbers
    {
        get
        {
            return (new string[0]);
        }
    }

    public string MotherboardSerialNumber
    {
        get
        {
            return (string.Empty);
        }
    }

    public string BiosSerialNumber
    {
        get
        {
            return (string.Empty);
        }
    }

    public string SystemName
    {
        get
        {
            return (Environment.MachineName);
        }
    }
}
