using System;
using System.Collections.Generic;
using Torsavex.Licensing;

/// <summary>
/// Maps internal result codes to license statuses and raises license exceptions.
/// </summary>
internal sealed class LicenseErrorThrower
{
	/// <summary>
	/// Determines whether a result code reports success.
	/// </summary>
	/// <param name="status">The result code to check.</param>
	public static bool IsSuccess(int status)
	{
		return status == 14;
	}

	/// <summary>
	/// Raises a license exception if the result code does not report success.
	/// </summary>
	/// <param name="status">The result code to check.</param>
	public static void ThrowIfFailed(int status)
	{
		if (status != 14)
			ThrowLicenseException(status, null);
	}

	/// <summary>
	/// Raises a license exception carrying validation results if the result code does not report success.
	/// </summary>
	/// <param name="status">The result code to check.</param>
	/// <param name="results">The validation results to report.</param>
	public static void ThrowIfFailedWithResults(int status, IEnumerable<LicenseValidationResult> results)
	{
		if (status != 14)
			ThrowLicenseExceptionWithResults(status, results);
	}

	/// <summary>
	/// Converts a result code into a license status.
	/// </summary>
	/// <param name="status">The result code to convert.</param>
	public static LicenseStatus ToLicenseStatus(int status)
	{
		switch (status)
		{
			case 14:
				return LicenseStatus.Valid;
			case 13:
				return LicenseStatus.BadRestrictionFormat;
			case 9:
				return LicenseStatus.AssemblyNotLicensed;
			case 5:
				return LicenseStatus.NoLicenseId;
			case 3:
				return LicenseStatus.NoSignature;
			case 0:
				return LicenseStatus.BadLicenseFormat;
			case 10:
				return LicenseStatus.AssemblyNotSigned;
			case 6:
				return LicenseStatus.TimeRollback;
			case 4:
				return LicenseStatus.InvalidSignature;
			case 7:
				return LicenseStatus.NoPublicKey;
			case 12:
				return LicenseStatus.RestrictionNotPassed;
			case 11:
				return LicenseStatus.RestrictionExpired;
			case 2:
				return LicenseStatus.LicenseExpired;
			case 8:
				return LicenseStatus.ComponentNotLicensed;
			default:
				return default(LicenseStatus);
		}
	}

	/// <summary>
	/// Raises a license exception for a malformed license.
	/// </summary>
	public static void ThrowLicenseException()
	{
		throw new TorsavexLicenseException(ToLicenseStatus(0));
	}

	/// <summary>
	/// Raises a license exception with a license status and inner exception.
	/// </summary>
	/// <param name="status">The result code to report.</param>
	/// <param name="internal_">The inner exception to report.</param>
	public static void ThrowLicenseException(int status, Exception internal_ = null)
	{
		throw new TorsavexLicenseException(ToLicenseStatus(status), internal_);
	}

	/// <summary>
	/// Raises a license exception with a license status and validation results.
	/// </summary>
	/// <param name="status">The result code to report.</param>
	/// <param name="results">The validation results to report.</param>
	public static void ThrowLicenseExceptionWithResults(int status, IEnumerable<LicenseValidationResult> results)
	{
		throw new TorsavexLicenseException(ToLicenseStatus(status), results);
	}
}
