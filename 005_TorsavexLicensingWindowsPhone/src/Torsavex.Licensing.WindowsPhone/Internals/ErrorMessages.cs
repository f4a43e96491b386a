using System;
using System.Collections.Generic;
using Torsavex.Licensing;

/// <summary>
/// Maps the validation codes of <see cref="XmlLicenseManager"/> to license states and raises them.
/// </summary>
internal static class ErrorMessages
{
	private const int None = 14;

	public static bool IsSuccess(int code)
	{
		return code == None;
	}

	public static LicenseStatus GetStatus(int code)
	{
		switch (code)
		{
			case None: return LicenseStatus.Valid;
			case 0: return LicenseStatus.BadLicenseFormat;
			case 2: return LicenseStatus.LicenseExpired;
			case 3: return LicenseStatus.NoSignature;
			case 4: return LicenseStatus.InvalidSignature;
			case 5: return LicenseStatus.NoLicenseId;
			case 6: return LicenseStatus.TimeRollback;
			case 7: return LicenseStatus.NoPublicKey;
			case 8: return LicenseStatus.ComponentNotLicensed;
			case 9: return LicenseStatus.AssemblyNotLicensed;
			case 10: return LicenseStatus.AssemblyNotSigned;
			case 11: return LicenseStatus.RestrictionExpired;
			case 12: return LicenseStatus.RestrictionNotPassed;
			case 13: return LicenseStatus.BadRestrictionFormat;
			default: return LicenseStatus.InternalError;
		}
	}

	public static void Raise(int code, Exception innerException)
	{
		throw new TorsavexLicenseException(GetStatus(code), innerException);
	}

	public static void Raise<T>(int code, T validationResults) where T : IEnumerable<LicenseValidationResult>
	{
		throw new TorsavexLicenseException(GetStatus(code), validationResults);
	}
}

/// <summary>The description of each license state.</summary>
internal static class LicenseMessages
{
	public static string GetStatusDescription(LicenseStatus status)
	{
		switch (status)
		{
			case LicenseStatus.InternalError: return "An internal error occurred while validating the license.";
			case LicenseStatus.TimeRollback: return "The system time was set back, or the expiry state cannot be read.";
			case LicenseStatus.LicenseExpired: return "The license has expired.";
			case LicenseStatus.BadLicenseFormat: return "The license is not in a valid format.";
			case LicenseStatus.AssemblyNotLicensed: return "No license was found for the assembly.";
			case LicenseStatus.AssemblyNotSigned: return "The assembly is not signed.";
			case LicenseStatus.NoLicenseId: return "The license has no id.";
			case LicenseStatus.NoSignature: return "The license is not signed.";
			case LicenseStatus.NoPublicKey: return "The license has no public key.";
			case LicenseStatus.InvalidSignature: return "The signature of the license is not valid.";
			case LicenseStatus.BadRestrictionFormat: return "A restriction of the license is not in a valid format.";
			case LicenseStatus.RestrictionNotPassed: return "A restriction of the license is not met.";
			case LicenseStatus.RestrictionExpired: return "A restriction of the license has expired.";
			case LicenseStatus.ComponentNotLicensed: return "The component is not licensed.";
			default: return string.Empty;
		}
	}
}
