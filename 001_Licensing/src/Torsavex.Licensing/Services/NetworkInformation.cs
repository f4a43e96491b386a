using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Torsavex.Licensing;

/// <summary>
/// The DNS domains this machine belongs to.
/// </summary>
internal sealed class NetworkInformation : INetworkInformation
{
	public IEnumerable<string> NetworkDomains
	{
		get
		{
			var domains = new List<string> { IPGlobalProperties.GetIPGlobalProperties().DomainName };
			foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
				domains.Add(item.GetIPProperties().DnsSuffix);

			return domains.Where(d => !string.IsNullOrEmpty(d)).Distinct().ToArray();
		}
	}
}
