using System;
using Torsavex.Licensing;

/// <summary>
/// Result of the device validation.
/// </summary>
internal sealed class ValidationState
{
	Exception error;

	/// <summary>
	/// Gets or sets an id that is sent with the server request.
	/// </summary>
	/// <value>The request id.</value>
	internal int Code { get; set;}

	/// <summary>
	/// Gets or sets the license validation result.
	/// </summary>
	/// <value>The license validation result.</value>
	internal LicenseValidationResult Error { get; set;}

	/// <summary>
	/// Sets the exception that was thrown if the request failed
	/// or <c>null</c> if no exception was thrown during the request.
	/// </summary>
	/// <value>The exception if one occured, otherwise <c>null</c>.</value>
	internal Exception Exception { set { error = value; } }
}
