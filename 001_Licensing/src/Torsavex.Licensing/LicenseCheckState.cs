using System;
using Torsavex.Licensing;

/// <summary>
/// Holds the state, the result and the error of a license check.
/// </summary>
internal sealed class LicenseCheckState
{
	internal int status;
	internal LicenseValidationResult result;
	internal Exception error;

	/// <summary>
	/// Gets or sets the state of the check.
	/// </summary>
	internal int State
	{
		get { return this.status; }
		set { this.status = value; }
	}

	/// <summary>
	/// Gets or sets the validation result.
	/// </summary>
	internal LicenseValidationResult Result
	{
		get { return this.result; }
		set { this.result = value; }
	}

	/// <summary>
	/// Sets the error raised during the check.
	/// </summary>
	internal Exception Error
	{
		set { this.error = value; }
	}

	public LicenseCheckState()
	{
	}
}
