using System;
using System.Collections.Generic;
using System.Text;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The exception thrown when there is an error in the license.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class TorsavexLicenseException : Exception
	{
		readonly LicenseStatus _status;
		
		IEnumerable<LicenseValidationResult> _validationResults;
		
		/// <summary>
		/// Gets the status of the license when <see cref="LicenseValidator.LoadLicense"/> was called.
		/// If the license validation fails, the status will be <see cref="LicenseStatus.Invalid"/>.
		/// </summary>
		public LicenseStatus Status
		{
			get { return _status; }
		}
		
		/// <summary>
		/// Gets a read-only collection of validation results resulting from the final <see cref="LicenseValidator.AssertValidLicense()"/>.
		/// </summary>
		public IEnumerable<LicenseValidationResult> ValidationResults
		{
			get { return _validationResults; }
		}
		
		/// <summary>
		/// Gets a message describing why the license threw this exception.
		/// </summary>
		public override string Message
		{
			get {
				var sb = new StringBuilder();
				sb.Append(base.Message);
				if (ValidationResults != null) {
					foreach (var item in ValidationResults) {
						sb.AppendLine();
						sb.AppendFormat("ID: {0}", item.LicenseId);
						if (!string.IsNullOrEmpty(item.Restriction))
							sb.AppendFormat("Restriction: {0}", item.Restriction);
						sb.Append(item.Status);
					}
				}
				return sb.ToString();
			}
		}
		
		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException()
		{}
		
		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="message">A message describing why this exception was thrown.</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(string message) : base(message)
		{}
		
		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="message">A message describing why this exception was thrown.</param>
		/// <param name="innerException">A reference to an inner exception.</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(string message, Exception innerException) : base(message, innerException)
		{}
		
		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="status">The status of the license.</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(LicenseStatus status) : base(LicenseMessages.GetStatusDescription(status))
		{
			_status = status;
		}

		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="status">The status of the license.</param>
		/// <param name="innerException">A reference to an inner exception</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(LicenseStatus status, Exception innerException)
			: base(LicenseMessages.GetStatusDescription(status), innerException)
		{
			_status = status;
			_validationResults = new LicenseValidationResult[0];
		}

		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="status">The status of the license.</param>
		/// <param name="validationResults">A collection of validation results.</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults)
			: base(LicenseMessages.GetStatusDescription(status))
		{
			_status = status;
			_validationResults = validationResults;
		}

		/// <summary>
		/// Creates a new <see cref="TorsavexLicenseException"/>.
		/// </summary>
		/// <param name="status">The status of the license.</param>
		/// <param name="validationResults">A collection of validation results.</param>
		/// <param name="innerException">A reference to an inner exception</param>
		/// <returns>A new <see cref="TorsavexLicenseException"/> instance.</returns>
		public TorsavexLicenseException(LicenseStatus status, IEnumerable<LicenseValidationResult> validationResults, Exception innerException)
			: base(LicenseMessages.GetStatusDescription(status), innerException)
		{
			_status = status;
			_validationResults = validationResults;
		}
	}
}
