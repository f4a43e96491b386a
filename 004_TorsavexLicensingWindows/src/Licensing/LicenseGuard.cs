/*
 * Converts integer status codes into LicenseStatus values and exceptions. Only code 14 counts as
 * success, and the ThrowIf helpers compare a code against it. Every failure path passes through
 * DecodeStatus before it builds a TorsavexLicenseException, which can carry an inner exception or
 * a set of validation results.
 */
using System;
using System.Collections.Generic;
using Torsavex.Licensing;

internal sealed class LicenseGuard
{
    /// <summary>
    /// True only for 14; every other code, including 0 and negative values, counts as a failure.
    /// </summary>
    public static bool IsSuccess(int code)
    {
        return code == 14;
    }

    public static void ThrowIfFailed(int code)
    {
        if (code != 14)
        {
            LicenseGuard.ThrowStatusWithException(code, null);
        }
    }

    /// <summary>
    /// The results reach the exception only on failure; on success they are ignored and never
    /// enumerated.
    /// </summary>
    public static void ThrowIfFailedWithResults(int code, IEnumerable<LicenseValidationResult> results)
    {
        if (code != 14)
        {
            LicenseGuard.ThrowStatusWithResults(code, results);
        }
    }

    /// <summary>
    /// Code 1, and any code outside 0 to 14, falls to the default branch; for example,
    /// DecodeStatus(1) returns default(LicenseStatus), the enum's zero value.
    /// </summary>
    public static LicenseStatus DecodeStatus(int code)
    {
        switch (code)
        {
            case 14:
                return LicenseStatus.Valid;
            case 12:
                return LicenseStatus.RestrictionNotPassed;
            case 11:
                return LicenseStatus.RestrictionExpired;
            case 3:
                return LicenseStatus.NoSignature;
            case 2:
                return LicenseStatus.LicenseExpired;
            case 10:
                return LicenseStatus.AssemblyNotSigned;
            case 6:
                return LicenseStatus.TimeRollback;
            case 13:
                return LicenseStatus.BadRestrictionFormat;
            case 0:
                return LicenseStatus.BadLicenseFormat;
            case 7:
                return LicenseStatus.NoPublicKey;
            case 4:
                return LicenseStatus.InvalidSignature;
            case 5:
                return LicenseStatus.NoLicenseId;
            case 9:
                return LicenseStatus.AssemblyNotLicensed;
            case 8:
                return LicenseStatus.ComponentNotLicensed;
            default:
                return default(LicenseStatus);
        }
    }

    /// <summary>
    /// Always throws, using the status that code 0 decodes to, BadLicenseFormat.
    /// </summary>
    public static void ThrowUnlicensed()
    {
        throw new TorsavexLicenseException(LicenseGuard.DecodeStatus(0));
    }

    /// <summary>
    /// Declared void but never returns normally, so callers such as ThrowIfFailed need no code
    /// after the call.
    /// </summary>
    public static void ThrowStatusWithException(int code, Exception innerException = null)
    {
        throw new TorsavexLicenseException(LicenseGuard.DecodeStatus(code), innerException);
    }

    public static void ThrowStatusWithResults(int code, IEnumerable<LicenseValidationResult> results)
    {
        throw new TorsavexLicenseException(LicenseGuard.DecodeStatus(code), results);
    }
}
