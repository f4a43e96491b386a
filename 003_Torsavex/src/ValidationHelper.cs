using System;
using System.Collections.Generic;
using Torsavex.Licensing;

/// <summary>
/// The outcome of validating one XML license.
/// </summary>
internal enum ValidationCode
{
    Valid,
    NoLicenseId,
    TimeSourceInvalid,
    LicenseExpired,
    ComponentNotLicensed,
    RestrictionError,
    RestrictionNotPassed,
    RestrictionExpired,
    InvalidLicenseFile,
    MissingSignature,
    InvalidSignature,
    NoValidLicense
}

internal sealed class ValidationOutcome
{
    public ValidationCode Code;
    public LicenseValidationResult Result;
    public Exception Error;
}

/// <summary>
/// Turns validation outcomes into license statuses and exceptions.
/// </summary>
internal static class ValidationHelper
{
    public static bool IsSuccessful(ValidationCode code)
    {
        return code == ValidationCode.Valid;
    }

    public static LicenseStatus ToLicenseStatus(ValidationCode code)
    {
        switch (code)
        {
            case ValidationCode.Valid: return LicenseStatus.Valid;
            case ValidationCode.NoLicenseId: return LicenseStatus.NoLicenseId;
            case ValidationCode.TimeSourceInvalid: return LicenseStatus.TimeRollback;
            case ValidationCode.LicenseExpired: return LicenseStatus.LicenseExpired;
            case ValidationCode.ComponentNotLicensed: return LicenseStatus.ComponentNotLicensed;
            case ValidationCode.RestrictionError: return LicenseStatus.BadRestrictionFormat;
            case ValidationCode.RestrictionNotPassed: return LicenseStatus.RestrictionNotPassed;
            case ValidationCode.RestrictionExpired: return LicenseStatus.RestrictionExpired;
            case ValidationCode.InvalidLicenseFile: return LicenseStatus.BadLicenseFormat;
            case ValidationCode.MissingSignature: return LicenseStatus.NoSignature;
            case ValidationCode.InvalidSignature: return LicenseStatus.InvalidSignature;
            case ValidationCode.NoValidLicense: return LicenseStatus.AssemblyNotLicensed;
            default: return LicenseStatus.InternalError;
        }
    }

    public static void ThrowLicenseException(ValidationCode code, Exception innerException)
    {
        throw new TorsavexLicenseException(ToLicenseStatus(code), innerException);
    }

    public static void ThrowLicenseException(LicenseValidationResult result, List<LicenseValidationResult> results)
    {
        // a license without id has no result of its own
        throw new TorsavexLicenseException(result != null ? result.Status : LicenseStatus.NoLicenseId, results);
    }

    public static void ThrowIfValidationFailed(ValidationResult result)
    {
        switch (result)
        {
            case ValidationResult.Valid:
                return;
            case ValidationResult.Expired:
                throw new TorsavexLicenseException(LicenseStatus.LicenseExpired);
            case ValidationResult.NotPassed:
                throw new TorsavexLicenseException(LicenseStatus.RestrictionNotPassed);
            case ValidationResult.IllegalState:
                throw new TorsavexLicenseException(LicenseStatus.NoPublicKey);
            default:
                throw new TorsavexLicenseException(LicenseStatus.BadLicenseFormat);
        }
    }
}
