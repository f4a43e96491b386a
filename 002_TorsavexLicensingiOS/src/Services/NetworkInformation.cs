using System.Collections.Generic;
using System.Net.NetworkInformation;
using Torsavex.Licensing;

/// <summary>
/// The network domain of this machine: its DNS domain, or its host name when it belongs to none.
/// </summary>
internal sealed class NetworkInformation : INetworkInformation
{
	public static readonly NetworkInformation Instance = new NetworkInformation();

	public IEnumerable<string> NetworkDomains
	{
		get
		{
			IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
			return new[] { string.IsNullOrEmpty(properties.DomainName) ? properties.HostName : properties.DomainName };
		}
	}
}
