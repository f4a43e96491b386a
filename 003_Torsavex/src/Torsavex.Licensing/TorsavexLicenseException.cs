using System;
using System.Collections.Generic;
using System.Text;

namespace Torsavex.Licensing {

    /// <summary>
    /// Torsavex Licensing Exception
    /// </summary>
    public class TorsavexLicenseException : Exception {
        /// <summary>
        /// Set only by the status constructors. The message-only constructors leave it at the
        /// default LicenseStatus value.
        /// </summary>
        readonly LicenseStatus _status;
        IEnumerable<LicenseValidationResult> _validationResults;

        /// <summary>
        /// 	gets LicenseStatus
        /// </summary>
        public LicenseStatus Status {
            get { return _status; }
        }

        /// <summary>
        /// 	gets license validation results
        /// </summary>
        public IEnumerable<LicenseValidationResult> ValidationResults {
            get { return _validationResults; }
        }

        /// <summary>
        /// 	gets the message of the exception
        /// </summary>
        /// <returns>Exception message</returns>
        public override string Message {
            // Rebuilt on every read: the base message plus one line per validation result.
            get {
                var sb = new StringBuilder();
                sb.Append(base.Message);
                // Null when no results were given, so this check keeps Message from throwing.
                if (ValidationResults != null)
                    foreach (var validationResult in ValidationResults) {
                        // A line break precedes each entry, so the text never ends with one. An
                        // empty Restriction leaves out the parenthesized part.
                        sb.AppendLine();
                        sb.AppendFormat("License Id {0}: ", validationResult.LicenseId);
                        if (!string.IsNullOrEmpty(validationResult.Restriction))
                            sb.AppendFormat("({0}) ", validationResult.Restriction);
                        sb.Append(validationResult.Status);
                    }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException() { }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(string message) : base(message) { }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(LicenseStatus status) : base(LicenseStatusMessages.GetStatusMessage(status)) {
            _status = status;
        }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(LicenseStatus status, Exception innerException)
            : base(LicenseStatusMessages.GetStatusMessage(status), innerException) {
            _status = status;
            // ValidationResults becomes empty rather than null here, so Message adds no lines
            // either way.
            _validationResults = new LicenseValidationResult[0];
        }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults)
            : base(LicenseStatusMessages.GetStatusMessage(status)) {
            _status = status;
            // The sequence is kept as passed and enumerated again on every read of Message.
            _validationResults = validationResults;
        }

        /// <summary>
        /// 	Initializes a new instance of <see cref = "TorsavexLicenseException" />.
        /// </summary>
        public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults,
                                      Exception innerException)
            : base(LicenseStatusMessages.GetStatusMessage(status), innerException) {
            _status = status;
            _validationResults = validationResults;
        }
    }
}
