/*
 * Translates integer validation error codes into LicenseStatus values and throws
 * TorsavexLicenseException for any code other than 14, the code treated as valid. IsValid and the
 * ThrowIf helpers compare against that constant, and every throwing helper passes the code through
 * MapStatus, then attaches either an inner exception or the validation results.
 */
using System;
using System.Collections.Generic;
using Torsavex.Licensing;

internal sealed class LicenseErrors {
	const int NoValidationError = 14;

	public static bool IsValid(int error) {
		return error == NoValidationError;
	}

	public static void ThrowIfNotValid(int error) {
		if (error != NoValidationError) {
			ThrowForStatus(error, null);
		}
	}

	public static void ThrowIfInvalid(int error, IEnumerable<LicenseValidationResult> results) {
		if (error != NoValidationError) {
			ThrowWithResults(error, results);
		}
	}

	public static LicenseStatus MapStatus(int error) {
		// Codes without a case, such as 1 or 15, fall through the switch and return this default,
		// the LicenseStatus member whose value is zero.
		LicenseStatus status = default(LicenseStatus);
		switch (error) {
			case NoValidationError:
				status = LicenseStatus.Valid;
				break;
			case 5:
				status = LicenseStatus.NoLicenseId;
				break;
			case 0:
				status = LicenseStatus.BadLicenseFormat;
				break;
			case 13:
				status = LicenseStatus.BadRestrictionFormat;
				break;
			case 3:
				status = LicenseStatus.NoSignature;
				break;
			case 9:
				status = LicenseStatus.AssemblyNotLicensed;
				break;
			case 10:
				status = LicenseStatus.AssemblyNotSigned;
				break;
			case 7:
				status = LicenseStatus.NoPublicKey;
				break;
			case 4:
				status = LicenseStatus.InvalidSignature;
				break;
			case 2:
				status = LicenseStatus.LicenseExpired;
				break;
			case 6:
				status = LicenseStatus.TimeRollback;
				break;
			case 12:
				status = LicenseStatus.RestrictionNotPassed;
				break;
			case 11:
				status = LicenseStatus.RestrictionExpired;
				break;
			case 8:
				status = LicenseStatus.ComponentNotLicensed;
				break;
		}
		return status;
	}

	/// <summary>
	/// Uses code 0, so the thrown exception always carries BadLicenseFormat.
	/// </summary>
	public static void Throw() { throw new TorsavexLicenseException(MapStatus(0)); }

	public static void ThrowForStatus(int error, Exception innerException = null) { throw new TorsavexLicenseException(MapStatus(error), innerException); }
	public static void ThrowWithResults(int error, IEnumerable<LicenseValidationResult> results) { throw new TorsavexLicenseException(MapStatus(error), results); }
}
