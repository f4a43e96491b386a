/*
 * Reports the machine's domain names and IP addresses by listing host names from the Windows
 * connectivity API and filtering them by host-name type. Each property read enumerates again and
 * builds a new list, so results follow the current network state and are not cached.
 */
using System;
using System.Collections.Generic;
using Torsavex.Licensing;
using Windows.Networking.Connectivity;

internal sealed class
    NetworkInformationProvider : INetworkInformation
{
    public static readonly INetworkInformation
        Instance =
            new NetworkInformationProvider ();

    public IEnumerable<string> NetworkDomains {
        get {
            var result =
                new List<string> ();

            // Entries of every other type are skipped, and each domain name's display name is kept
            // in enumeration order.
            foreach (var hostName in
                NetworkInformation.GetHostNames ()) {
                if (hostName
                    .Type != Windows.Networking
                    .HostNameType.DomainName) continue;

                result.Add (
                    hostName
                        .DisplayName);
            }

            return result;
        }
    }

    public IEnumerable<string> NetworkIPs {
        get {
            var result =
                new List<string> ();

            foreach (var hostName in
                NetworkInformation.GetHostNames ()) {
                // IPv4 and IPv6 display strings go into one list, and other types fall through the
                // switch, so a machine without addresses yields an empty list rather than null.
                switch (hostName
                    .Type) {

                    case Windows.Networking.HostNameType
                        .Ipv4:
                    {
                        result
                            .Add (
                                hostName
                                    .DisplayName);

                        break;
                    }

                    case Windows.Networking.HostNameType
                        .Ipv6:
                    {
                        result
                            .Add (
                                hostName
                                    .DisplayName);

                        break;
                    }
                }
            }

            return result;
        }
    }
}
