using Torsavex.Licensing;

/// <summary>
/// The outcome of checking one license: the internal status code, the public result and the error met.
/// </summary>
internal sealed class ValidationOutcome
{
	public int StatusCode;

	public LicenseValidationResult Result;

	public System.Exception Error;
}
