/*
 * Maps each LicenseStatus value to a message string taken from the Strings resource class. A Valid
 * status, and any value not listed in the switch, yields String.Empty instead of a message.
 */
using System;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Represents a class of helper methods that return
    /// messages describing license statuses.
    /// </summary>
    static class LicenseStatusMessages
    {
        /// <summary>
        /// Returns a string describing a status of license.
        /// </summary>
        public static string GetStatusMessage(LicenseStatus licenseStatus)
        {
            // Each case returns at once, so the order of the cases has no effect. A new
            // LicenseStatus member needs its own case here; otherwise it falls to the default
            // branch and gets an empty message.
            switch (licenseStatus)
            {
                case LicenseStatus.InternalError:
                    return Strings.GlobalMessage_LicenseInternalError;
                case LicenseStatus.TimeRollback:
                    return Strings.GlobalMessage_LicenseTimeRollback;
                case LicenseStatus.LicenseExpired:
                    return Strings.GlobalMessage_LicenseExpired;
                case LicenseStatus.BadLicenseFormat:
                    return Strings.GlobalMessage_BadLicenseFormat;
                case LicenseStatus.AssemblyNotLicensed:
                    return Strings.GlobalMessage_AssemblyNotLicensed;
                case LicenseStatus.AssemblyNotSigned:
                    return Strings.GlobalMessage_AssemblyNotSigned;
                case LicenseStatus.NoLicenseId:
                    return Strings.GlobalMessage_NoLicenseId;
                case LicenseStatus.NoSignature:
                    return Strings.GlobalMessage_NoSignature;
                case LicenseStatus.NoPublicKey:
                    return Strings.GlobalMessage_NoPublicKey;
                case LicenseStatus.InvalidSignature:
                    return Strings.GlobalMessage_InvalidSignature;
                case LicenseStatus.BadRestrictionFormat:
                    return Strings.GlobalMessage_BadRestrictionFormat;
                case LicenseStatus.RestrictionNotPassed:
                    return Strings.GlobalMessage_RestrictionNotPassed;
                case LicenseStatus.RestrictionExpired:
                    return Strings.GlobalMessage_RestrictionExpired;
                case LicenseStatus.ComponentNotLicensed:
                    return Strings.GlobalMessage_ComponentNotLicensed;
                // Valid shares the default branch, so a passing status and an unlisted value (such
                // as an arbitrary number cast to LicenseStatus) both return String.Empty and
                // cannot be told apart by the result.
                case LicenseStatus.Valid:
                default:
                    return String.Empty;
            }
        }
    }
}
