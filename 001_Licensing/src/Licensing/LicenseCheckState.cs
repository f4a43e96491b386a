using System;
using Torsavex.Licensing;

/// <summary>
/// Holds the state, the result and the error of a license check.
/// </summary>
internal sealed class LicenseCheckState
{
	private int state;
	private LicenseValidationResult result;
	private Exception error;

	/// <summary>
	/// Gets or sets the state of the check.
	/// </summary>
	internal int State
	{
		get { return this.state; }
		set { this.state = value; }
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
