using Torsavex.Licensing;

/// <summary>
/// Gives the message of each license status.
/// </summary>
internal static class LicenseStatusMessages
{
	public static string GetStatusMessage(LicenseStatus status)
	{
		switch (status)
		{
			case LicenseStatus.InternalError:
				return "An internal error occurred while validating the license.";
			case LicenseStatus.TimeRollback:
				return "The system clock has been set back.";
			case LicenseStatus.LicenseExpired:
				return "The license has expired.";
			case LicenseStatus.BadLicenseFormat:
				return "The license format is not valid.";
			case LicenseStatus.AssemblyNotLicensed:
				return "The assembly is not licensed.";
			case LicenseStatus.AssemblyNotSigned:
				return "The assembly is not signed.";
			case LicenseStatus.NoLicenseId:
				return "The license has no Id.";
			case LicenseStatus.NoSignature:
				return "The license has no signature.";
			case LicenseStatus.NoPublicKey:
				return "No public key is available to check the license signature.";
			case LicenseStatus.InvalidSignature:
				return "The license signature is not valid.";
			case LicenseStatus.BadRestrictionFormat:
				return "A license restriction is not valid.";
			case LicenseStatus.RestrictionNotPassed:
				return "A license restriction did not pass.";
			case LicenseStatus.RestrictionExpired:
				return "A license restriction has expired.";
			case LicenseStatus.ComponentNotLicensed:
				return "The component is not licensed.";
			default:
				return string.Empty;
		}
	}
}
