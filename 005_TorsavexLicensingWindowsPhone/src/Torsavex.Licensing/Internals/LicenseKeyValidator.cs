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

        var keys    = (HardwareComponents)HashProvider.wkiffmkeypjkmpitlgojthxmryfkyy(hash);
        var source  = HashProvider.wkiffmkeypjkmpitlgojthxmryfkyy(this.systemInformation, keys);

        return HashProvider.wkiffmkeypjkmpitlgojthxmryfkyy(hash, source);
    }
}
