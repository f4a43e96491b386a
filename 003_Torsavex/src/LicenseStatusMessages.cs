using Torsavex.Licensing;

internal static class LicenseStatusMessages
{
    public static string GetStatusMessage(LicenseStatus
        status)
    {
        switch (status)
        {
        case LicenseStatus.InternalError:
            return StringResources.LookupString(11111);
        case LicenseStatus.TimeRollback:
            return StringResources.LookupString(11112);
        case LicenseStatus.LicenseExpired:
            return StringResources.LookupString(11074);
        case LicenseStatus.BadLicenseFormat:
            return StringResources.LookupString(11090);
        case LicenseStatus.AssemblyNotLicensed:
            return StringResources.LookupString(11055);
        case LicenseStatus.AssemblyNotSigned:
            return StringResources.LookupString(11065);
        case LicenseStatus.NoLicenseId:
            return StringResources.LookupString(11029);
        case LicenseStatus.NoSignature:
            return StringResources.LookupString(10988);
        case LicenseStatus.NoPublicKey:
            return StringResources.LookupString(10944);
        case LicenseStatus.InvalidSignature:
            return StringResources.LookupString(15994);
        case LicenseStatus.BadRestrictionFormat:
            return StringResources.LookupString(10973);
        case LicenseStatus.RestrictionNotPassed:
            return StringResources.LookupString(10929);
        case LicenseStatus.RestrictionExpired:
            return StringResources.LookupString(10890);
        case LicenseStatus.ComponentNotLicensed:
            return StringResources.LookupString(10854);
        case LicenseStatus.Valid:
        default:
            return string.Empty;
        }
    }
}
