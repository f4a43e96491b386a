/*
 * Carries the outcome of a license validation: a numeric error code, the LicenseValidationResult,
 * and an exception that can be set here but not read back through this class.
 */
using System;
using System.Xml.Serialization;
using Torsavex.Licensing;

internal sealed class ValidationState {
    private int status;

    private LicenseValidationResult result;

    private Exception error;

    internal int ErrorCode {
        get {
            return status;
        }

        set {
            status = value;
        }
    }

    internal LicenseValidationResult Result {
        get {
            return result;
        }

        set {
            result = value;
        }
    }

    internal Exception Error {
        set {
            error = value;
        }
    }
}
