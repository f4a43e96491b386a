using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// The result of validating one license: its Id, the restriction that failed and the status.
	/// </summary>
	public class LicenseValidationResult
	{
		private readonly string licenseId;

		public LicenseValidationResult(string licenseId)
		{
			if (licenseId == null)
				throw new ArgumentNullException("licenseId");

			this.licenseId = licenseId;
			Restriction = string.Empty;
		}

		public string LicenseId
		{
			get { return licenseId; }
		}

		public string Restriction { get; set; }

		public LicenseStatus Status { get; set; }
	}
}
