/// <summary>
/// Checks a license key against the current machine, using a system information source that is
/// required at construction, so VerifyKey never runs without one. The key must be non-null and
/// non-empty. A value extracted from the key is cast to HardwareComponents to select the hardware
/// to sample. The fingerprint of those components is collected from the injected
/// ISystemInformation, and LicenseKeyCodec.VerifyKey compares the key with that fingerprint to give
/// the result.
/// </summary>
internal sealed class HardwareLicenseVerifier
{
    private Torsavex.Licensing.ISystemInformation systemInformation_;

    public HardwareLicenseVerifier(Torsavex.Licensing.ISystemInformation systemInformation)
    {
        if (systemInformation == null)
        {
            throw new System.ArgumentNullException(StringResources.LookupString(13859));
        }

        this.systemInformation_ = systemInformation;
    }

    public bool VerifyKey(string key)
    {
        if (key == null)
        {
            throw new System.ArgumentNullException(StringResources.LookupString(13263));
        }

        if (key.Length == 0)
        {
            throw new System.ArgumentException(StringResources.LookupString(13263));
        }

        var components = (Torsavex.Licensing.HardwareComponents)LicenseKeyCodec.ExtractSerialValue(key);
        byte[] fingerprint = LicenseKeyCodec.CollectHardwareFingerprint(this.systemInformation_, components);
        return LicenseKeyCodec.VerifyKey(key, fingerprint);
    }
}
