/*
 * Checks a license hash against this machine. It reads back from the hash which hardware
 * components the hash covers, computes a fresh hash over those same components from the injected
 * system information, and compares the two. A null or empty hash throws instead of returning
 * false.
 */
#region

using System;
using Torsavex.Licensing;

#endregion

internal sealed class LicenseKeyValidator
{
    private readonly ISystemInformation systemInformation;

    public LicenseKeyValidator(ISystemInformation systemInformation)
    {
        if (systemInformation == null)
            throw new ArgumentNullException("systemInformation");

        this.systemInformation = systemInformation;
    }

    public bool IsKeyValid(string hash)
    {
        if (hash == null)
            throw new ArgumentNullException("hash");

        if (hash.Length == 0)
            throw new ArgumentException("hash has zero length");

        var keys    = (HardwareComponents)HashProvider.GetComponents(hash);
        var source  = HashProvider.ComputeHash(this.systemInformation, keys);

        return HashProvider.MatchesHash(hash, source);
    }
}
