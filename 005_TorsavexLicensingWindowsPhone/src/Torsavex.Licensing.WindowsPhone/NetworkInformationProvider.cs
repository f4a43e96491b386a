/*
 * Lists the device's domain names and IP addresses by filtering the platform's host-name list by
 * type. Each property rereads the list on every access and returns display names in enumeration
 * order, or an empty sequence when nothing matches.
 */
using System.Collections.Generic;
using Torsavex.Licensing;

internal sealed class NetworkInformationProvider : INetworkInformation
{
	public static readonly INetworkInformation Instance;

	static NetworkInformationProvider()
	{
		NetworkInformationProvider.Instance = new NetworkInformationProvider();
		return;
	}
	public NetworkInformationProvider()
	{
		return;
	}

	public System.Collections.Generic.IEnumerable<string> NetworkDomains
	{
		get
		{
			System.Collections.Generic.List<string> domains;
			domains = new System.Collections.Generic.List<string>();
			foreach (Windows.Networking.HostName hostName in Windows.Networking.Connectivity.NetworkInformation.GetHostNames())
			{
				// Only domain-name entries pass here; address entries are left to NetworkIPs.
				if (hostName.Type == Windows.Networking.HostNameType.DomainName)
				{
					domains.Add(hostName.DisplayName);
				}
			}
			return domains;
		}
	}
	public System.Collections.Generic.IEnumerable<string> NetworkIPs
	{
		get
		{
			System.Collections.Generic.List<string> addresses;
			addresses = new System.Collections.Generic.List<string>();
			foreach (Windows.Networking.HostName hostName in Windows.Networking.Connectivity.NetworkInformation.GetHostNames())
			{
				// Both address families pass, so a host with one IPv4 and one IPv6 entry yields
				// two strings.
				if (hostName.Type == Windows.Networking.HostNameType.Ipv4 || hostName.Type == Windows.Networking.HostNameType.Ipv6)
				{
					addresses.Add(hostName.DisplayName);
				}
			}
			return addresses;
		}
	}
}
