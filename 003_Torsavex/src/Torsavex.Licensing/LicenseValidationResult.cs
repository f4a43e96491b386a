/*
 * Holds the outcome of validating one license. The license id is required and fixed, while the
 * status and restriction can be changed after construction.
 */
using System;

namespace Torsavex.Licensing
{
    public class LicenseValidationResult
    {
        readonly string licenseId;
        LicenseStatus status;
        string restriction;
        public string LicenseId => licenseId;
        public LicenseStatus Status { get => status; set => status = value; }
        public string Restriction { get => restriction; set => restriction = value; }
        public LicenseValidationResult(string licenseId)
        {
            if (licenseId == null)
                throw new ArgumentNullException(StringResources.LookupString(12988));

            this.licenseId = licenseId;
            // Restriction starts as an empty string, never null.
            restriction = string.Empty;
        }
    }
}
