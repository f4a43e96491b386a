using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The network this machine belongs to.
	/// </summary>
	public interface INetworkInformation
	{
		IEnumerable<string> NetworkDomains { get; }
	}
}
