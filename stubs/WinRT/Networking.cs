// Stand-in for Windows.Networking (HostName, HostNameType) and Windows.Networking.Connectivity.NetworkInformation
// (WinRT): the host names of this machine, from its network interfaces (addresses) and its DNS domain name.
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Windows.Networking
{
    public enum HostNameType
    {
        DomainName = 0,
        Ipv4 = 1,
        Ipv6 = 2,
    }

    public sealed partial class HostName
    {
        public HostName(string hostName, HostNameType type)
        {
            DisplayName = hostName;
            Type = type;
        }

        public string DisplayName { get; }

        public HostNameType Type { get; }
    }
}

namespace Windows.Networking.Connectivity
{
    public static partial class NetworkInformation
    {
        public static IReadOnlyList<HostName> GetHostNames()
        {
            var names = new List<HostName>();
            var props = IPGlobalProperties.GetIPGlobalProperties();
            if (!string.IsNullOrEmpty(props.DomainName))
                names.Add(new HostName(props.HostName + "." + props.DomainName, HostNameType.DomainName));
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                foreach (var address in nic.GetIPProperties().UnicastAddresses)
                {
                    var ip = address.Address;
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                        names.Add(new HostName(ip.ToString(), HostNameType.Ipv4));
                    else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                        names.Add(new HostName(ip.ToString(), HostNameType.Ipv6));
                }
            }
            return names;
        }
    }
}
