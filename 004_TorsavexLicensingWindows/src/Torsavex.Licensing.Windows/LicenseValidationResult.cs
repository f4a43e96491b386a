using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The outcome of validating one license: its id, its status and the restriction that failed, if any.
	/// </summary>
	public class LicenseValidationResult
	{
		private readonly string licenseId;

		public string LicenseId { get { return licenseId; } }

		public LicenseStatus Status { get; set; }

		public string Restriction { get; set; }

		public LicenseValidationResult(string licenseId)
		{
			if (licenseId == null)
				throw new ArgumentNullException("licenseId");

			this.licenseId = licenseId;
			Restriction = string.Empty;
		}
	}
}
