using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The outcome of validating one license: its id, its status and the restriction that failed.
	/// </summary>
	public class LicenseValidationResult
	{
		private readonly string licenseId;
		private LicenseStatus status;
		private string restriction;

		public string LicenseId { get { return licenseId; } }

		public LicenseStatus Status { get { return status; } set { status = value; } }

		public string Restriction { get { return restriction; } set { restriction = value; } }

		public LicenseValidationResult(string licenseId)
		{
			if (licenseId == null)
				throw new ArgumentNullException("licenseId");

			this.licenseId = licenseId;
			restriction = string.Empty;
		}
	}
}
