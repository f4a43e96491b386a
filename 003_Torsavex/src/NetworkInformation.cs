/*
 * Gives the licensing library the network identity of the running application as one shared
 * instance. The only domain reported is the host of the URI the application was loaded from.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Torsavex.Licensing;

internal sealed class NetworkInformation : INetworkInformation
{
    public static readonly INetworkInformation Instance;

    static NetworkInformation()
    {
        Instance = new NetworkInformation();
    }

    public IEnumerable<string> NetworkDomains
    {
        get
        {
            // Needs a running Application with a host; the result holds exactly one entry.
            Uri uri = Application.Current.Host.Source;
            return (new[] { uri.Host });
        }
    }

    public IEnumerable<string> NetworkIPs
    {
        get
        {
            // Reading this property always throws.
            throw (new NotSupportedException());
        }
    }
}
