using System;
using System.Text;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
    /// <summary>
    /// The exception that is thrown if the license is invalid or could not be found.
    /// </summary>
    public class TorsavexLicenseException : Exception
    {
        private readonly LicenseStatus status;
        private IEnumerable<LicenseValidationResult> validationResults;

        public LicenseStatus Status
        {
            get { return this.status; }
        }

        public IEnumerable<LicenseValidationResult> ValidationResults
        {
            get { return this.validationResults; }
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>The error message that explains the reason for the exception.</returns>
        public override string Message
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(base.Message);

                if (this.ValidationResults != null)
                {
                    foreach (LicenseValidationResult result in this.ValidationResults)
                    {
                        sb.AppendLine();
                        sb.AppendFormat("ID: {0}. ", result.LicenseId);

                        // Append restriction if any
                        if (!string.IsNullOrEmpty(result.Restriction)) { sb.AppendFormat("Restriction: {0}. ", result.Restriction); }

                        sb.Append(result.Status);
                    }
                }
                
                return sb.ToString();
            }
        }


        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class.
        /// </summary>
        public TorsavexLicenseException()
            : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public TorsavexLicenseException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a specified error message and a reference to the inner exception
        /// that this exception is wrapping.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is wrapping.</param>
        public TorsavexLicenseException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a LicenseStatus representing the underlying error.
        /// </summary>
        /// <param name="status">The error indicating what went wrong.</param>
        public TorsavexLicenseException(LicenseStatus status)
            : base(LicenseStatusMessages.GetStatusMessage(status))
        {
            this.status = status;
        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a LicenseStatus representing the underlying error and a reference
        /// to the inner exception that this exception is wrapping.
        /// </summary>
        /// <param name="status">The error indicating what went wrong.</param>
        /// <param name="innerException">The exception that is wrapping.</param>
        public TorsavexLicenseException(LicenseStatus status, Exception innerException)
            : base(LicenseStatusMessages.GetStatusMessage(status), innerException)
        {
            this.status = status;
            this.validationResults = new LicenseValidationResult[] { };
        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a LicenseStatus representing the underlying error and a reference
        /// to the validation results that contains the underlying error
        /// </summary>
        /// <param name="status">The error indicating what went wrong.</param>
        /// <param name="validationResults">The validation results that contain the underlying error.</param>
        public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults)
            : base(LicenseStatusMessages.GetStatusMessage(status))
        {
            this.status = status;
            this.validationResults = validationResults;
        }

        /// <summary>
        /// Initializes a new instance of the TorsavexLicenseException class with
        /// a LicenseStatus representing the underlying error, a reference
        /// to the validation result that contains additional information
        /// to the exception, as well as a reference to the inner
        /// exception that this exception is wrapping.
        /// </summary>
        /// <param name="status">The error indicating what went wrong.</param>
        /// <param name="validationResults">The validation results that contains resulting information, can be used to retrieve the licenseId or restriction</param>
        /// <param name="innerException">The exception that is wrapping.</param>
        public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults, Exception innerException)
            : base(LicenseStatusMessages.GetStatusMessage(status), innerException)
        {
            this.status = status;
            this.validationResults = validationResults;
        }
    }
}
